using UnityEngine;
namespace Galrazo.EventSystem.Towers
{
	/// <summary>
	/// The loadout picked on the galaxy map: one tower type per slot, filled in the order a, b, x
	/// and y, with "none" for an empty slot. It survives the load into a planet, where
	/// InputManager finds it by name.
	/// </summary>
	public class TowerConfiguration : MonoBehaviour, ITowerConfiguration
	{
		private static readonly string[] slotNames = { "a", "b", "x", "y" };
		[SerializeField]
		private string[] slots = { "none", "none", "none", "none" };

		void Awake()
		{
			// A configuration left from an earlier visit to the galaxy map gives way to the new one.
			foreach (TowerConfiguration other in FindObjectsOfType<TowerConfiguration>())
			{
				if (other != this)
					DestroyImmediate(other.gameObject);
			}
			DontDestroyOnLoad(gameObject);
		}

		/// <summary>
		/// Returns the slot the type went into, or "" when all four are taken.
		/// </summary>
		public string registerTower(string type)
		{
			for (int i = 0; i < slots.Length; i++)
			{
				if (slots[i] == "none")
				{
					slots[i] = type;
					return slotNames[i];
				}
			}
			return "";
		}

		/// <summary>
		/// Returns the slot the type held, or "" when it held none; the later slots move up one.
		/// </summary>
		public string deregisterTower(string type)
		{
			int index = System.Array.IndexOf(slots, type);
			if (index < 0)
				return "";
			for (int i = index; i < slots.Length - 1; i++)
			{
				slots[i] = slots[i + 1];
			}
			slots[slots.Length - 1] = "none";
			return slotNames[index];
		}

		public bool isReady()
		{
			return slots[0] != "none";
		}

		public string aTower()
		{
			return slots[0];
		}

		public string bTower()
		{
			return slots[1];
		}

		public string xTower()
		{
			return slots[2];
		}

		public string yTower()
		{
			return slots[3];
		}
	}
}
