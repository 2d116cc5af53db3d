/*
 * Scales a range into a force (range 10 gives 14) and tests recursively whether a transform is
 * anywhere below another.
 */
using UnityEngine;

public static class Helpers {
		public static float GetForceBasedOnRange(float range) {
				return range * 1.4f;
		}
		
		public static bool isChild(this Transform me, Transform possibleParent) {
				if (me.parent == null)
						return false;
				if (me.parent == possibleParent)
						return true;
				else
						return isChild(me.parent, possibleParent);
		}
}
