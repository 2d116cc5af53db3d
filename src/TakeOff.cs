/*
 * Plays a two-leg takeoff animation. Takeoff() hides input and the player objects, moves the
 * camera to a fixed pose and fixes both legs' endpoints. Update then moves the object along leg
 * one over time1 seconds and leg two over time2 seconds, then loads GalaxyMap.
 */
using UnityEngine;
using Galrazo.EventSystem;

public class TakeOff : MonoBehaviour 
{
	private bool first = true;
	public Vector3 cameraPosition;
	public Vector3 cameraRotation;

	private bool takeoff = false;

	public Vector3 target1;
	public Vector3 target2;
	
	public float time1;
	public float time2;

	private float timer = 0;

	private Vector3 start1;
	private Vector3 stop1;

	private Vector3 start2;
	private Vector3 stop2;

	

	public void Takeoff() {
		GameManager.Instance.InputManager.SetActive(false);
		
		GameManager.Instance.ObjectManager.Get("Player").SetActive(false);
		GameManager.Instance.ObjectManager.Get("PlayerActionBar").SetActive(false);
		GameManager.Instance.ObjectManager.Get("PlayerCreditBar").SetActive(false);
		GameManager.Instance.ObjectManager.Get("PlayerHealthBar").SetActive(false);

		GameManager.Instance.ObjectManager.Get("Camera").transform.position = cameraPosition;
		GameManager.Instance.ObjectManager.Get("Camera").transform.rotation = Quaternion.Euler(cameraRotation);

		start1 = gameObject.transform.position;
		// Offsets use the object's local axes at call time, so target1 (0,5,0) puts stop1 five
		// units along transform.up.
		stop1 = gameObject.transform.position + 
				target1.x * gameObject.transform.right + 
				target1.y * gameObject.transform.up + 
				target1.z * gameObject.transform.forward;

		start2 = stop1;
		stop2 = start2 +
			target2.x * gameObject.transform.right +
			target2.y * gameObject.transform.up +
			target2.z * gameObject.transform.forward;

		takeoff = true;
	}

	void Update()
	{
		if(!takeoff) {
			return;
		}
		if(first) {
			// timer is normalized progress from 0 to 1; with time1 = 2, it passes 1 after about
			// two seconds.
			timer += Time.deltaTime * (1/time1);
		}
		else {
			timer += Time.deltaTime * (1/time2);
		}

		if(timer > 1 && first) {
			first = false;
			// Any overshoot past 1 is dropped, so leg two starts exactly at start2.
			timer = 0;
		}
		if(timer > 1 && !first) {
			GameManager.Instance.SwitchScene("GalaxyMap");
			// Disabling stops later frames from calling SwitchScene again.
			enabled = false;
		}
		else if(first) {
			gameObject.transform.position = Vector3.Lerp(start1, stop1, timer);
		}
		else {
			gameObject.transform.position = Vector3.Lerp(start2, stop2, timer);
		}
	}
}
