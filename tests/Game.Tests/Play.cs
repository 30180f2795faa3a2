using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does (the root prefab, then the Home screen) on a fresh data folder,
/// and drives it through frames and taps only.
/// </summary>
public static class Play {
	public static readonly List<string> log = new List<string>();

	/// <summary>
	/// A new process of the game: the engine stand-in reset, every static of the game and of the
	/// plugin stand-ins back to its initial value, an empty data folder (or the one given, to start again).
	/// </summary>
	public static void NewProcess(string dataPath = null, SystemLanguage language = SystemLanguage.Japanese) {
		Host.Reset();
		foreach (var assembly in new[] { typeof(HomeScreen).Assembly, typeof(UIWidget).Assembly }) {
			foreach (var type in assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition && t.Namespace != "UnityEngine")) {
				foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)) {
					if (!field.IsLiteral && !field.IsInitOnly) field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
				}
				if (type.TypeInitializer != null) RunTypeInitializer(type);
			}
		}
		Application.persistentDataPath = dataPath ?? Directory.CreateTempSubdirectory("game-test").FullName;
		Application.systemLanguage = language;
		Resources.folder = Path.Combine(AppContext.BaseDirectory, "Resources");
		Host.Reset();
		log.Clear();
		Host.onLog = log.Add;
	}

	/// <summary>
	/// Runs the static initializer again (TypeInitializer.Invoke does nothing once the type is initialized).
	/// </summary>
	static void RunTypeInitializer(Type type) {
		var method = new System.Reflection.Emit.DynamicMethod("cctor", null, Type.EmptyTypes, type.Module, true);
		var il = method.GetILGenerator();
		il.Emit(System.Reflection.Emit.OpCodes.Call, type.TypeInitializer);
		il.Emit(System.Reflection.Emit.OpCodes.Ret);
		method.Invoke(null, null);
	}

	/// <summary>
	/// The first scene: the root prefab, then the screen, then a few frames.
	/// </summary>
	public static GameObject Start(string screen = "Home") {
		var root = UnityEngine.Object.Instantiate(Resources.Load("Root")) as GameObject;
		Frames(0.1f);
		Linker.Get<ScreenRoot>().ChangeScreen(screen);
		Frames(0.5f);
		return root;
	}

	public static void Frames(float seconds) {
		for (var i = 0; i < Math.Max(1, (int)Math.Round(seconds * 30)); i++) {
			Host.Frame(1f / 30);
		}
	}

	/// <summary>
	/// The active object of that name (the first found).
	/// </summary>
	public static GameObject Find(string name) {
		return UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).FirstOrDefault(g => g.name == name && g.activeInHierarchy);
	}

	public static void Tap(string name) {
		var target = Find(name);
		Assert.True(target != null, "nothing active is named " + name);
		Host.Tap(target);
		Frames(0.1f);
	}

	public static void NoException() {
		Assert.True(Host.ExceptionCount == 0, string.Join("\n", log.Where(l => l.StartsWith("Exception"))));
	}
}
