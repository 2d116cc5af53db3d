/*
 * Serializable records that pair a priority with either a patrol route (DefensibleInfo) or the
 * nearest pathing node (ThreatInfo). The full constructors start assetsAllocated at 0, while the
 * parameterless ones leave every field at its default.
 */
using UnityEngine;
using Galrazo.Enemies.AI;
using Galrazo.Utility;

[System.Serializable]

public class DefensibleInfo {
    public DefensibleInfo() { }
    public DefensibleInfo(PatrolRoute route, int priority) {
        this.assetsAllocated = 0;
        this.patrol = route;
        this.priority = priority;
    }
    public int assetsAllocated;
    public int priority;
    public PatrolRoute patrol;
}

[System.Serializable]

public class ThreatInfo {
    public ThreatInfo() { }
    public ThreatInfo(PathingNode node, int priority) {
        this.assetsAllocated = 0;
        this.nearestNode = node;
        this.priority = priority;
    }
    public int assetsAllocated;
    public int priority;
    public PathingNode nearestNode;
}
