/*
 * Tilts this object a few degrees toward the mouse, easing each frame relative to its starting
 * rotation.
 */
using UnityEngine;

public class TiltWindow : MonoBehaviour
{
	private Vector2 mRot = Vector2.zero;
	public Vector2 range = new Vector2(5f, 3f);
	private Transform mTrans;
	private Quaternion mStart;
	
	void Start () { mTrans = transform; mStart = mTrans.localRotation; }
	
	void Update ()
	{
		Vector3 mp = Input.mousePosition;
		float halfWidth = Screen.width * 0.5f;
		float halfHeight = Screen.height * 0.5f;
		// Maps the mouse to -1..1 from the screen centre, e.g. the right edge gives x = 1, a yaw
		// of range.x = 5 degrees.
		float x = Mathf.Clamp ((mp.x - halfWidth) / halfWidth, -1f, 1f);
		float y = Mathf.Clamp ((mp.y - halfHeight) / halfHeight, -1f, 1f);
		mRot = Vector2.Lerp (mRot, new Vector2 (x, y), Time.deltaTime * 5f);
		mTrans.localRotation = mStart * Quaternion.Euler(-mRot.y * range.y, mRot.x * range.x, 0f);
	}
}
