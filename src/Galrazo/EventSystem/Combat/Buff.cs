using UnityEngine;
using Galrazo.EventSystem;

namespace Galrazo.EventSystem.Combat
{
	/// <summary>
	/// Buff.cs : The interface/blueprint for what all buffs should look like.
	/// </summary>
	public interface Buff
	{
		/// <summary>
		/// The length of time in seconds that the buff will last.
		/// 
		/// Negative values will last forever.
		/// Negative values start the buff cooldown when the buff ends.
		/// </summary>
		double duration
		{
			// A negative duration never expires by itself, so its cooldown starts only when the
			// buff ends.
			get;
			set;
		}

		/// <summary>
		/// The delay between one buff execution and another.
		/// 
		/// Values &lt; 0 will never execute subsequent buffs.
		/// </summary>
		double coolDown
		{
			// A negative coolDown makes the buff run once. Zero or more sets the gap before the
			// next run.
			get;
			set;
		}

		/// <summary>
		/// The current remaining time until the buff will last.
		/// 
		/// When the timer is not greater than 0, the buff ends.
		/// </summary>
		double cdTimer
		{
			// The buff ends at zero as well as below it, since only a value above zero keeps it
			// running.
			get;
			set;
		}

		double timer
		{
			get;
			set;
		}

		/// <summary>
		/// The Start(GameObject) method is called when the buff attaches to the game object before any other
		/// functions are called.
		/// </summary>
		/// <param name='gameObject'>
		/// Game object.
		/// </param>
		void Start(GameObject gameObject);

		/// <summary>
		/// The Tick() method is called when the buff attaches to the game object then ticks once per interval.
		/// </summary>
		/// <param name='gameObject'>
		/// Game object.
		/// </param>
		void Tick(GameObject gameObject);

		/// <summary>
		/// The End() method is called when the buff is removed from the game object.
		/// </summary>
		/// <param name='gameObject'>
		/// Game object.
		/// </param>
		void End(GameObject gameObject);
	}
}
