/*
 * Drives the game from standard input: Main points EngineHost at Scenes.Build, loads the Menu
 * level, then hands each line to Run until input ends or EngineHost reports a quit. Run splits a
 * line on spaces and maps its first token to an EngineHost input call or a scene query. Call and
 * Arg find an object by name and send it a message with a converted argument. Show, Members and
 * Fmt print an object's components with their public or serialized fields and public properties,
 * found through reflection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Galrazo.Example
{
	/// <summary>
	/// The start: loads "Menu", then runs the commands read from standard input, one a line, until the
	/// input ends or the game quits (see DESIGN.md, "The start").
	/// </summary>
	public static class Program
	{
		/// <summary>
		/// Numbers are parsed and printed with the invariant culture, so the decimal mark is '.'
		/// whatever the machine's locale.
		/// </summary>
		static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

		public static void Main(string[] args)
		{
			EngineHost.SceneBuilder = Scenes.Build;
			EngineHost.LoadLevel("Menu");
			string line;
			while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
			{
				// An exception from one command is printed, and the loop goes on with the next
				// line.
				try { Run(line); }
				catch (Exception e) { Console.WriteLine("error: " + e); }
			}
		}

		/// <summary>Runs one command line.</summary>
		public static void Run(string line)
		{
			string[] t = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			// Blank lines and lines whose first token starts with # are skipped.
			if (t.Length == 0 || t[0].StartsWith("#")) return;
			// The arguments are joined back with single spaces, so a multi-word name still matches
			// when it was typed with extra spaces.
			string rest = string.Join(" ", t.Skip(1));
			float v;
			switch (t[0])
			{
				case "load": if (rest != "") { EngineHost.LoadLevel(rest); return; } break;
				case "frames":
					int n;
					if (t.Length == 2 && int.TryParse(t[1], out n)) { EngineHost.RunFrames(n); return; }
					break;
				case "key": case "hold": case "release":
					KeyCode key;
					if (t.Length != 2 || !ParseKey(t[1], out key)) break;
					if (t[0] == "key") EngineHost.Key(key);
					else if (t[0] == "hold") EngineHost.Hold(key);
					else EngineHost.Release(key);
					return;
				case "button": if (rest != "") { EngineHost.Button(rest); return; } break;
				case "axis":
					// The last token is the value and the tokens between are the axis name: "axis
					// Mouse X 0.5" sets "Mouse X" to 0.5.
					if (t.Length >= 3 && Num(t[t.Length - 1], out v)) { EngineHost.Axis(string.Join(" ", t.Skip(1).Take(t.Length - 2)), v); return; }
					break;
				case "mouse":
					float y;
					if (t.Length == 3 && Num(t[1], out v) && Num(t[2], out y)) { EngineHost.Mouse(v, y); return; }
					break;
				case "pad": if (t.Length == 2) { EngineHost.Pad(t[1]); return; } break;
				case "dpad": if (t.Length == 2) { EngineHost.DPad(t[1]); return; } break;
				case "padaxis": if (t.Length == 3 && Num(t[2], out v)) { EngineHost.PadAxis(t[1], v); return; } break;
				case "click": if (rest != "") { EngineHost.Click(rest); return; } break;
				case "call": Call(t); return;
				case "show":
					GameObject[] found = Named(rest).ToArray();
					if (found.Length == 0) { Console.WriteLine("no object named " + rest); return; }
					foreach (GameObject go in found) Show(go);
					return;
				default: Console.WriteLine("unknown command: " + t[0]); return;
			}
			// Reached only through a break: a known command whose arguments are missing or do not
			// parse.
			Console.WriteLine("bad command: " + line.Trim());
		}

		static bool Num(string s, out float v) { return float.TryParse(s, NumberStyles.Float, Inv, out v); }

		// A KeyCode name (any case), or a digit for its Alpha key.
		static bool ParseKey(string s, out KeyCode key)
		{
			// A lone digit becomes its Alpha key, so "5" parses as Alpha5.
			if (s.Length == 1 && char.IsDigit(s[0])) s = "Alpha" + s;
			// Enum.TryParse also accepts plain numbers such as "97"; the int check rejects them,
			// so only key names pass.
			return Enum.TryParse(s, true, out key) && !int.TryParse(s, out _);
		}

		static IEnumerable<GameObject> Named(string name) { return EngineHost.SceneObjects.Where(g => g.name == name); }

		/// <summary>
		/// call OBJECT METHOD [ARG]: the longest token prefix that names an object is OBJECT; ARG is
		/// converted to the method's parameter type.
		/// </summary>
		static void Call(string[] t)
		{
			// k tokens form the name, leaving at least one for the method. For "call Big Door Open
			// 3", k=3 tries "Big Door Open" and k=2 finds "Big Door", with method "Open" and
			// argument "3". Fewer than three tokens skip the loop.
			for (int k = t.Length - 2; k >= 1; k--)
			{
				string name = string.Join(" ", t.Skip(1).Take(k));
				// Among objects with the same name, an active one is preferred.
				GameObject go = Named(name).OrderBy(g => g.activeInHierarchy ? 0 : 1).FirstOrDefault();
				if (go == null) continue;
				string method = t[k + 1];
				string arg = t.Length > k + 2 ? string.Join(" ", t.Skip(k + 2)) : null;
				go.SendMessage(method, arg == null ? null : Arg(go, method, arg));
				return;
			}
			Console.WriteLine("no object for: " + string.Join(" ", t));
		}

		static object Arg(GameObject go, string method, string arg)
		{
			foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>())
				foreach (MethodInfo m in b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (m.Name != method || m.GetParameters().Length != 1) continue;
					Type p = m.GetParameters()[0].ParameterType;
					// If a conversion throws, the next matching method is tried; if none converts,
					// the raw string is sent.
					try
					{
						if (p.IsEnum) return Enum.Parse(p, arg, true);
						if (p == typeof(string) || p == typeof(object)) return arg;
						return Convert.ChangeType(arg, p, Inv);
					}
					catch (Exception) { }
				}
			return arg;
		}

		// show OBJECT: the object and each component's members, one a line.
		static void Show(GameObject go)
		{
			Console.WriteLine(go.name + ": active " + go.activeSelf + " (in hierarchy " + go.activeInHierarchy + "), tag " + go.tag
				+ ", layer " + go.layer + ", position " + Fmt(go.transform.position)
				+ (go.transform.parent != null ? ", parent " + go.transform.parent.name : ""));
			foreach (Component c in go.GetComponents<Component>())
			{
				Console.WriteLine("  " + c.GetType().Name + (c is Behaviour b ? (b.enabled ? "" : " (disabled)") : ""));
				foreach (var member in Members(c)) Console.WriteLine("    " + member.Key + " = " + member.Value);
			}
		}

		static IEnumerable<KeyValuePair<string, string>> Members(object o, int depth = 0)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			// DeclaredOnly lists each class's own members at its level of the walk, so none
			// repeat. The walk stops before the engine base classes and object.
			for (Type t = o.GetType(); t != null && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(flags))
				{
					// Static fields and the hidden backing fields of auto-properties are left out.
					if (f.IsStatic || f.Name.Contains("k__BackingField")) continue;
					if (!f.IsPublic && !f.GetCustomAttributes(true).Any(a => a is SerializeField || a.GetType().Name == "SaveAttribute" || a.GetType().Name == "SerializeAttribute")) continue;
					yield return new KeyValuePair<string, string>(f.Name, Fmt(f.GetValue(o), depth));
				}
				foreach (PropertyInfo p in t.GetProperties(flags))
				{
					if (p.GetMethod == null || !p.GetMethod.IsPublic || p.GetIndexParameters().Length > 0) continue;
					string value;
					// A property whose getter throws is left out rather than ending the listing.
					try { value = Fmt(p.GetValue(o), depth); }
					catch (Exception) { continue; }
					yield return new KeyValuePair<string, string>(p.Name, value);
				}
			}
		}

		/// <summary>
		/// Magnitudes under 0.0005 print as 0, so -0.0001 shows "0" rather than "-0"; 1.23456 shows
		/// "1.235".
		/// </summary>
		static string F(float f) { return (Math.Abs(f) < 0.0005f ? 0f : f).ToString("0.###", Inv); }

		/// <summary>A value, plainly: objects by name, lists by count and their first items.</summary>
		static string Fmt(object v, int depth = 0)
		{
			if (v == null) return "null";
			// Unity's == reports a destroyed object as null even though the reference is still
			// set.
			if (v is UnityEngine.Object o) return o == null ? "null (destroyed)" : o.name;
			// Tested before IEnumerable, since a string is also enumerable.
			if (v is string s) return "\"" + s + "\"";
			if (v is float f) return F(f);
			if (v is double d) return d.ToString("0.###", Inv);
			if (v is Vector2 v2) return "(" + F(v2.x) + ", " + F(v2.y) + ")";
			if (v is Vector3 v3) return "(" + F(v3.x) + ", " + F(v3.y) + ", " + F(v3.z) + ")";
			if (v is Quaternion q) return "euler " + Fmt(q.eulerAngles);
			if (v is Color c) return "RGBA(" + F(c.r) + ", " + F(c.g) + ", " + F(c.b) + ", " + F(c.a) + ")";
			// Covers integers, bools and enums; they are tested before the collection checks.
			if (v is IConvertible) return Convert.ToString(v, Inv);
			// Nested collections (depth above 0) show only their count. At depth 0 the first five
			// entries are shown, and ", ..." marks any more.
			if (v is IDictionary dict)
				return "count " + dict.Count + (depth > 0 ? "" : " {" + string.Join(", ", dict.Keys.Cast<object>().Take(5).Select(k => Fmt(k, 1) + ": " + Fmt(dict[k], 1))) + (dict.Count > 5 ? ", ..." : "") + "}");
			if (v is IEnumerable e)
			{
				object[] items = e.Cast<object>().ToArray();
				return "count " + items.Length + (depth > 0 ? "" : " [" + string.Join(", ", items.Take(5).Select(x => Fmt(x, 1))) + (items.Length > 5 ? ", ..." : "") + "]");
			}
			Type t = v.GetType();
			// Serializable types outside System are opened into their members. Members passes
			// depth+1, so a value nested two levels down falls back to ToString.
			if (depth <= 1 && t.IsDefined(typeof(SerializableAttribute), false) && (t.Namespace == null || !t.Namespace.StartsWith("System")))
				return "{" + string.Join(", ", Members(v, depth + 1).Select(m => m.Key + " = " + m.Value)) + "}";
			return v.ToString();
		}
	}
}
