using Galrazo.EventSystem;
using System.Collections.Generic;
using UnityEngine;

public class Mission : MonoBehaviour
{
    public readonly Dictionary<GameObject, bool> objectives = new Dictionary<GameObject, bool>();

    void Start()
    {
    
    }

    // Update is called once per frame
    void Update()
    {
        // Takeoff is called once, when no objectives remain; the mission then stops updating.
        if (objectives.Keys.Count == 0)
        {
            GameManager.Instance.ObjectManager.Get("Ship").GetComponent<TakeOff>().Takeoff();
            enabled = false;
        }
    }

    public void RegisterObjective(GameObject objective)
    {
        // Add throws on an object registered twice.
        objectives.Add(objective, true);
    }

    public void ObjectiveDestroyed(GameObject objective)
    {
        objectives.Remove(objective);
    }

    private void IsMissionAccomplished()
    {
    
    }
}
