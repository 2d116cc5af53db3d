/*
 * Hides five lock overlays when the scene starts, and each Disable method later shows one of them
 * again.
 */
using UnityEngine;

public class ButtonPanelManager : MonoBehaviour {
	public GameObject SniperLock;
	public GameObject RocketLock;
	public GameObject MachineLock;
	public GameObject PoisonLock;
	public GameObject MiningLock;

	public GameObject SniperButton;
	public GameObject RocketButton;
	public GameObject MiningButton;
	public GameObject MachineButton;
	public GameObject PoisonButton;

	void Start() {
		SniperLock.SetActive(false);
		RocketLock.SetActive(false);
		MachineLock.SetActive(false);
		PoisonLock.SetActive(false);
		MiningLock.SetActive(false);
		LockBars();
	}
	
	void Update() {

	}

	private void LockBars() {
		
	}

	/// <summary>
	/// If a Disable method is called before Start runs, its lock is hidden again, because Start
	/// sets every lock inactive.
	/// </summary>
	public void DisableSniper() {
		SniperLock.SetActive(true);
	}

	public void DisableRocket() {
		RocketLock.SetActive(true);
	}

	public void DisableMachine() {
		MachineLock.SetActive(true);
	}

	public void DisablePoison() {
		PoisonLock.SetActive(true);
	}

	public void DisableMining() {
		MiningLock.SetActive(true);
	}
}
