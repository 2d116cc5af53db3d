// Stand-in for Vexe.Runtime.Types (VFW, the Vexe inspector framework): BetterBehaviour and the inspector
// attributes the scripts use, written for this project's stand-in engine. Inspector-only attributes carry
// nothing; the engine stand-in's serializer treats [Serialize] and [Save] as [SerializeField] (by name).
using System;
using UnityEngine;

namespace Vexe.Runtime.Types
{
	/// <summary>A MonoBehaviour whose inspector VFW draws; at run time it is a plain MonoBehaviour.</summary>
	public abstract class BetterBehaviour : MonoBehaviour
	{
	}

	/// <summary>Declares an inspector category of the class.</summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class DefineCategoryAttribute : Attribute
	{
		public readonly string name;
		public readonly string[] explicitMembers;

		public DefineCategoryAttribute(string name, params string[] explicitMembers)
		{
			this.name = name;
			this.explicitMembers = explicitMembers;
		}
	}

	/// <summary>Puts the member in the named inspector category.</summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Method)]
	public class CategoryAttribute : Attribute
	{
		public readonly string name;

		public CategoryAttribute(string name)
		{
			this.name = name;
		}
	}

	/// <summary>Shows the member in the inspector.</summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Method)]
	public class ShowAttribute : Attribute
	{
	}

	/// <summary>Hides the member in the inspector.</summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Method)]
	public class HideAttribute : Attribute
	{
	}

	/// <summary>Serializes the member (also when private), like [SerializeField].</summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class SaveAttribute : Attribute
	{
	}

	/// <summary>Serializes the member (also when private), like [SerializeField].</summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class SerializeAttribute : Attribute
	{
	}
}
