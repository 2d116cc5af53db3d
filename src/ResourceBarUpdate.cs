/*
 * Shows the current credits in this object's Text, refreshed every frame.
 */
using UnityEngine;

public class ResourceBarUpdate : MonoBehaviour
{
	private UnityEngine.UI.Text text;
	
	void Start()
	{
		text = gameObject.GetComponent<UnityEngine.UI.Text>();
	}
	
	void Update ()
	{
		text.text = Galrazo.EventSystem.GameManager.Instance.ResourceManager.Credits + string.Empty;
	}
}
