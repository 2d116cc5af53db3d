/*
 * Unlocks tutorial stages: AddTowers reactivates input, allows building and shows the action bar,
 * and AddCredit shows the credit and health bars. Both look up these objects by name in the object
 * manager.
 */
using Galrazo.EventSystem;
using UnityEngine;

public class TutorialScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void AddTowers()
    {
        GameManager.Instance.InputManager.SetActive(true);
		GameManager.Instance.InputManager.CanBuild(true);
        GameManager.Instance.ObjectManager.Get("PlayerActionBar").SetActive(true);
    }

    public void AddCredit()
    {
        GameManager.Instance.ObjectManager.Get("PlayerCreditBar").SetActive(true);
        GameManager.Instance.ObjectManager.Get("PlayerHealthBar").SetActive(true);
    }

}
