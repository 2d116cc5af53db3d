/*
 * Each frame points this dome's up axis against the Sun's forward direction, or along it when
 * night is set.
 */
using UnityEngine;
using Galrazo.EventSystem;

public class DaySkyDomeScript : MonoBehaviour
{
    private GameObject sun;
    public bool night = false;

   
    
	void Start () 
    {
        sun = GameManager.Instance.ObjectManager.Get("Sun");
	}
	
	void Update () 
    {
        if (!night)
        {
            transform.up = -sun.transform.forward;
        }
        else
        { 
            transform.up = sun.transform.forward;
        }
        
        
	}
}
