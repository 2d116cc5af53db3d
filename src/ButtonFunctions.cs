/*
 * Two UI helpers: one logs a fixed message when called, the other fades a full-screen image out
 * after a delay when the scene starts. It can also fade the image back in and then load another
 * scene by name.
 */
using UnityEngine;

public class DebugLOG : MonoBehaviour {
	public void WriteToLog() {
		Debug.Log("button has been pressed");
	}
}

public class FadeInOut : MonoBehaviour {
	
	private UnityEngine.UI.Image image;
	private bool sceneEnding = false;
	private bool sceneStarting = true;
	public float delayTime = 1f;
	private float delayTimer;
	public float fadeSpeed = 1.5f;
	public float minThreshold = 0.05f;
	
	private string name;
	
	void Awake() {
		image = gameObject.GetComponent<UnityEngine.UI.Image>();
		delayTimer = 0;
	}
	
	void Update() {
		delayTimer += Time.deltaTime;


		if(sceneStarting && delayTimer >= delayTime)
			StartScene();
		if(sceneEnding && delayTimer >= delayTime)
			EndScene();
	}
	
	void FadeToClear() {
		// Lerp with t = fadeSpeed * deltaTime closes a fixed share of the remaining gap each
		// frame, e.g. 1.5 * 0.02 = 3%, so alpha only nears its target, hence the thresholds in
		// StartScene and EndScene.
		image.color = Color.Lerp(image.color, Color.clear, fadeSpeed * Time.deltaTime);
	}
	
	void FadeToBlack() {
		image.color = Color.Lerp(image.color, Color.black, fadeSpeed * Time.deltaTime);
	}
	
	void StartScene() {
		FadeToClear ();
		if (image.color.a <= minThreshold) {
			image.color = Color.clear;
			gameObject.SetActive(false);
			sceneStarting = false;
		}
	}
	
	void EndScene() {
		FadeToBlack();
		if (image.color.a >= .99f) {
			sceneEnding = false;
			Application.LoadLevel(name);
		}
	}
	
	public void EndScene(string name) {
		delayTimer = 0;
		gameObject.SetActive(true);
		image.color = Color.clear;
		this.name = name;
		sceneStarting = false;
		sceneEnding = true;
	}
}
