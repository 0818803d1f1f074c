using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test: a fresh engine stand-in, empty PlayerPrefs in a temp file, and the game's
/// static fields back at their launch values, so each test is a new launch of the game.
/// Builds objects as a scene would hold them.
/// </summary>
public abstract class GameTest
{
	protected GameTest()
	{
		PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "game-tests-prefs.txt");
		Host.Reset();
		if (launch == null)
		{
			launch = new Dictionary<FieldInfo, object>();
			foreach (Type type in typeof(menu).Assembly.GetTypes())
			{
				if (type.IsGenericTypeDefinition) continue;
				RuntimeHelpers.RunClassConstructor(type.TypeHandle);
				foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!field.IsLiteral && !field.IsInitOnly) launch[field] = field.GetValue(null);
			}
		}
		foreach (var pair in launch) pair.Key.SetValue(null, pair.Value);
	}

	static Dictionary<FieldInfo, object> launch;

	/// <summary>A GameObject of the scene, optionally under a parent, optionally inactive.</summary>
	protected static GameObject Go(string name, bool active = true, GameObject parent = null)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		if (!active) go.SetActive(false);
		return go;
	}

	/// <summary>A GameObject holding a UI Text, as a label in a canvas.</summary>
	protected static UnityEngine.UI.Text Label(string name, bool active = true)
	{
		return Go(name, active).AddComponent<UnityEngine.UI.Text>();
	}
}
