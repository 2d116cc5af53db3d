using System;
using UnityEngine;
using Galrazo.EventSystem;

namespace Galrazo.Example
{
	/// <summary>
	/// Small helpers the scene builders share: objects as a scene holds them, prefabs as assets, and
	/// the GameManager's ObjectManager keys.
	/// </summary>
	static class Build
	{
		/// <summary>A scene object with the given components, under parent (if any), at a position.</summary>
		public static GameObject Obj(string name, Transform parent, Vector3 position, params Type[] components)
		{
			var go = new GameObject(name);
			if (parent != null) go.transform.SetParent(parent, false);
			go.transform.position = position;
			foreach (Type t in components) go.AddComponent(t);
			return go;
		}

		public static GameObject Obj(string name, params Type[] components) { return Obj(name, null, Vector3.zero, components); }

		/// <summary>A prefab: an asset root that gets no messages until it is instantiated.</summary>
		public static GameObject Prefab(string name, params Type[] components)
		{
			GameObject go = EngineHost.Prefab(name);
			foreach (Type t in components) go.AddComponent(t);
			return go;
		}

		/// <summary>An ObjectManager key, as the GameManager's inspector would hold it.</summary>
		public static GameObject Register(string key, GameObject go)
		{
			GameManager.Instance.ObjectManager.Add(key, go);
			return go;
		}
	}
}
