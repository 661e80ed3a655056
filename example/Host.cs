using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Plays the engine's part: registers the scene loader, runs the frames and passes the player's
/// input on as the UI library sends it.
/// </summary>
public static class Host
{
	public const float Frame = 1f / 30f;

	public static void Start()
	{
		Engine.Reset();
		Engine.SceneLoader = Scenes.Load;
		Application.LoadLevel("title");
	}

	public static void Do(string line)
	{
		string[] w = line.Trim().Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if(w.Length == 0 || w[0].StartsWith("#"))
			return;
		switch(w[0])
		{
		case "tap":
			Touch(w[1], "OnClick", null);
			break;
		case "press":
			Touch(w[1], "OnPress", true);
			break;
		case "release":
			Touch(w[1], "OnPress", false);
			break;
		case "stick":
			Stick(Number(w[1]), Number(w[2]));
			break;
		case "wait":
			Wait(Number(w[1]));
			break;
		case "show":
			Show();
			break;
		case "answer":
			Answer(w[1]);
			break;
		default:
			Console.WriteLine("? " + line);
			break;
		}
	}

	static float Number(string s)
	{
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	public static void Wait(float seconds)
	{
		int frames = Mathf.RoundToInt(seconds / Frame);
		for(int i = 0; i < frames && !Engine.QuitRequested; i++)
		{
			Engine.Step(Frame);
		}
	}

	/// <summary>The active object of that name, or null.</summary>
	public static GameObject Find(string name)
	{
		foreach(GameObject go in Engine.Objects)
		{
			if(go.name == name && go.activeInHierarchy)
				return go;
		}
		return null;
	}

	/// <summary>The pointer goes to the object (UI positions are pixels from the screen's centre), then the touch is passed on.</summary>
	public static void Touch(string name, string message, object arg)
	{
		GameObject go = Find(name);
		if(go == null)
		{
			Console.WriteLine("no " + name);
			return;
		}
		Vector3 p = go.transform.position;
		Input.mousePosition = new Vector3(Screen.width / 2f + p.x, Screen.height / 2f + p.y, 0);
		UICamera.Notify(go, message, arg);
	}

	/// <summary>Drags the on-screen stick to x,y (each -1..1); 0 0 lets it go.</summary>
	public static void Stick(float x, float y)
	{
		Joystick stick = (Joystick)UnityEngine.Object.FindObjectOfType(typeof(Joystick));
		if(stick == null)
		{
			Console.WriteLine("no stick");
			return;
		}
		if(x == 0 && y == 0)
		{
			UICamera.Notify(stick.gameObject, "OnPress", false);
			return;
		}
		UICamera.Notify(stick.gameObject, "OnPress", true);
		UICamera.Notify(stick.gameObject, "OnDrag", (new Vector2(x, y) - stick.position) * stick.radius);
		// a drag reaches the stick once a frame
		Engine.Step(Frame);
	}

	static void Answer(string result)
	{
		if(AndroidRateUsPopUp.Open == null)
		{
			Console.WriteLine("no dialog");
			return;
		}
		AndroidRateUsPopUp.Open.Answer((AndroidDialogResult)Enum.Parse(typeof(AndroidDialogResult), result.ToUpperInvariant()));
	}

	/// <summary>The scene's name and what the screen shows: active labels, sprites and sliders.</summary>
	public static void Show()
	{
		Console.WriteLine("scene " + Application.loadedLevelName);
		foreach(GameObject go in Engine.Objects)
		{
			if(!go.activeInHierarchy)
				continue;
			UILabel label = go.GetComponent<UILabel>();
			if(label != null && label.enabled && label.text != "")
				Console.WriteLine("  " + go.name + ": " + label.text);
			UISprite sprite = go.GetComponent<UISprite>();
			if(sprite != null && sprite.enabled && sprite.spriteName != null && sprite.spriteName != "")
				Console.WriteLine("  " + go.name + " [" + sprite.spriteName + "]" + (sprite.fillAmount < 1 ? " " + sprite.fillAmount.ToString("F2", CultureInfo.InvariantCulture) : ""));
			UISlider slider = go.GetComponent<UISlider>();
			if(slider != null)
				Console.WriteLine("  " + go.name + " = " + slider.value.ToString("F2", CultureInfo.InvariantCulture));
		}
	}
}
