/*
 * Shows the resource manager's current credit count in this object's Text component, refreshed
 * every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using Galrazo.EventSystem;

public class CreditBarUpdate : MonoBehaviour {

    private Text text;

	void Start () {

        text = gameObject.GetComponent<Text>();
	}
	void Update () {

        text.text = GameManager.Instance.ResourceManager.Credits + "";
	}
}
