/*
 * On start, registers this object with the Mission object's Mission component, when that component
 * exists.
 */
using Galrazo.EventSystem;
using UnityEngine;

public class Objective : MonoBehaviour
{
    void Start()
    {
        Mission mission = GameManager.Instance.ObjectManager.Get("Mission").GetComponent<Mission>();
        if (mission != null)
        {
            mission.RegisterObjective(gameObject);
        }
    }
}
