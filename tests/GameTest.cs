using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the game from the start, as the player does through the host's commands: its own
/// save folder, a fixed seed, the scripts' statics as they were before any test ran, no sound playing,
/// the invariant number format, and the log kept for reading.
/// </summary>
public abstract class GameTest : IDisposable
{
	static readonly List<KeyValuePair<FieldInfo, object>> statics = Snapshot();
	protected readonly string saveDir;
	protected readonly StringWriter log = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected GameTest()
	{
		foreach(KeyValuePair<FieldInfo, object> s in statics)
			s.Key.SetValue(null, Copy(s.Value));
		AudioController.playing.Clear();
		CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;
		saveDir = Path.Combine(Path.GetTempPath(), "bass-test-" + Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("BASS_SAVE_DIR", saveDir);
		Environment.SetEnvironmentVariable("BASS_SEED", "7");
		Console.SetOut(log);
		Host.Start();
	}

	public void Dispose()
	{
		Console.SetOut(console);
		Engine.Reset();
		if(Directory.Exists(saveDir))
			Directory.Delete(saveDir, true);
	}

	/// <summary>The static fields of the game's scripts and of the stand-ins outside the engine.</summary>
	static List<KeyValuePair<FieldInfo, object>> Snapshot()
	{
		List<KeyValuePair<FieldInfo, object>> list = new List<KeyValuePair<FieldInfo, object>>();
		foreach(Assembly a in new Assembly[] { typeof(GameManager).Assembly, typeof(ES2).Assembly })
			foreach(Type t in a.GetTypes())
			{
				if(t.ContainsGenericParameters || t.Namespace == "UnityEngine")
					continue;
				foreach(FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if(!f.IsLiteral && !f.IsInitOnly)
						list.Add(new KeyValuePair<FieldInfo, object>(f, Copy(f.GetValue(null))));
			}
		return list;
	}

	static object Copy(object value)
	{
		Array a = value as Array;
		return a != null ? a.Clone() : value;
	}

	/// <summary>Runs the host's commands, one a line.</summary>
	protected void Do(string commands)
	{
		foreach(string line in commands.Split('\n'))
			Host.Do(line);
	}

	protected void Wait(float seconds)
	{
		Host.Wait(seconds);
	}

	/// <summary>Waits (up to a limit) until the condition holds; false when it never did.</summary>
	protected bool WaitUntil(Func<bool> condition, float seconds)
	{
		for(float t = 0; t < seconds; t += Host.Frame)
		{
			if(condition())
				return true;
			Engine.Step(Host.Frame);
		}
		return condition();
	}

	protected static T Find<T>() where T : UnityEngine.Object
	{
		return (T)UnityEngine.Object.FindObjectOfType(typeof(T));
	}

	protected static string Text(string name)
	{
		return Host.Find(name).GetComponent<UILabel>().text;
	}

	protected static T Saved<T>(string tag)
	{
		return ES2.Load<T>("Bass.txt?tag=" + tag);
	}

	protected static T[] SavedArray<T>(string tag)
	{
		return ES2.LoadArray<T>("Bass.txt?tag=" + tag);
	}

	protected static void Save<T>(T value, string tag)
	{
		ES2.Save<T>(value, "Bass.txt?tag=" + tag);
	}

	protected static void Save<T>(T[] value, string tag)
	{
		ES2.Save<T>(value, "Bass.txt?tag=" + tag);
	}

	/// <summary>From the start to the main menu, ready for input.</summary>
	protected void ToMenu()
	{
		Assert.True(WaitUntil(delegate { return Application.loadedLevelName == "mainmenu"; }, 10));
		Wait(1);
	}

	/// <summary>From the main menu through the map to the open spot shown first, ready to cast.</summary>
	protected GameManager ToSpot()
	{
		Do("tap MapBtn\nwait 1\ntap MapGo");
		Assert.True(WaitUntil(delegate { return Find<GameManager>() != null; }, 5));
		Wait(1);
		return Find<GameManager>();
	}
}
