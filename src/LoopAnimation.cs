/*
 * Sets this object's legacy Animation component to loop at start.
 */
using UnityEngine;

public class LoopAnimation : MonoBehaviour
{
    
	void Start () 
    {
        
        gameObject.animation.wrapMode = WrapMode.Loop;
	}
	void Update () 
    {
	    
	}
}
