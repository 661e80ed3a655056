using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds each scene that Application.LoadLevel names, as the engine would load the editor's scene:
/// objects, components, inspector values and references, and the events wired in the editor.
/// Only what the scripts use is built.
/// </summary>
public static partial class Scenes
{
	/// <summary>Objects that stand for prefabs: scene lookups leave them out.</summary>
	static readonly List<GameObject> prefabs = new List<GameObject>();

	public static void Load(string name)
	{
		prefabs.Clear();
		if(name == "title")
			Title();
		else if(name == "mainmenu")
			Menu();
		else
			Point(name);
	}

	static void Title()
	{
		PS_Plugin hub = Make<PS_Plugin>("PS_Plugin", null);
		hub.storeItems = new StoreItem[] { Item("gems_small", true), Item("gems_middle", true), Item("gems_large", true), Item("premium", false) };
		Make<PS_SNSManager>("SNS", hub.gameObject);
		Add<PS_LeaderBoad>(Make<PS_GooglePlayManager>("GooglePlay", hub.gameObject).gameObject);
		Make<PS_StoreManager>("Store", hub.gameObject);
		Make<PS_BannerAdManager>("Banner", hub.gameObject);
		Make<PS_TapjoyManager>("Tapjoy", hub.gameObject);
		Make<TitleManager>("Title", null);
	}

	static StoreItem Item(string sku, bool isConsumable)
	{
		StoreItem item = new StoreItem();
		item.SKU = sku;
		item.isConsumable = isConsumable;
		return item;
	}

	// ---- the small helpers that stand for the editor's work

	public static GameObject Obj(string name, GameObject parent)
	{
		GameObject go = new GameObject(name);
		if(parent != null)
			go.transform.parent = parent.transform;
		return go;
	}

	public static GameObject Obj(string name, GameObject parent, Vector3 localPosition)
	{
		GameObject go = Obj(name, parent);
		go.transform.localPosition = localPosition;
		return go;
	}

	public static T Add<T>(GameObject go) where T : Component
	{
		return go.AddComponent<T>();
	}

	public static T Make<T>(string name, GameObject parent) where T : Component
	{
		return Obj(name, parent).AddComponent<T>();
	}

	/// <summary>A button whose click runs target.method(args) while it is enabled.</summary>
	public static UIButton Button(string name, GameObject parent, MonoBehaviour target, string method, params object[] args)
	{
		UIButton button = Make<UIButton>(name, parent);
		button.onClick.Add(new EventDelegate(target, method, args));
		return button;
	}

	/// <summary>A tween that waits to be played (Once), whose end calls target.onFinished.</summary>
	public static T Tween<T>(GameObject go, MonoBehaviour target, string onFinished) where T : UITweener
	{
		T tween = go.AddComponent<T>();
		tween.enabled = false;
		tween.duration = 0.3f;
		if(onFinished != null)
			tween.onFinished.Add(new EventDelegate(target, onFinished));
		return tween;
	}

	public static GameObject Inactive(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	/// <summary>
	/// Fills the named inspector fields of c: a script of the game gets the scene's object of that
	/// type; anything else a new child (of c, or of parent) named after the field (an array "name:N"
	/// gets N children).
	/// </summary>
	public static void Fill(Component c, string fields)
	{
		Fill(c, fields, c.gameObject);
	}

	public static void Fill(Component c, string fields, GameObject parent)
	{
		foreach(string entry in fields.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
		{
			string[] p = entry.Split(':');
			FieldInfo f = c.GetType().GetField(p[0]);
			if(f.FieldType.IsArray)
			{
				Array a = (Array)f.GetValue(c);
				if(p.Length > 1)
				{
					a = Array.CreateInstance(f.FieldType.GetElementType(), int.Parse(p[1]));
					f.SetValue(c, a);
				}
				for(int i = 0; i < a.Length; i++)
					a.SetValue(Part(parent, p[0] + i, f.FieldType.GetElementType()), i);
			}
			else
			{
				f.SetValue(c, Part(parent, p[0], f.FieldType));
			}
		}
	}

	static object Part(GameObject parent, string name, Type type)
	{
		if(type == typeof(GameObject))
			return Obj(name, parent);
		if(type == typeof(Transform))
			return Obj(name, parent).transform;
		if(type.Assembly == typeof(GameManager).Assembly)
		{
			foreach(GameObject go in Engine.Objects)
			{
				Component found = go.GetComponent(type);
				if(found != null && !prefabs.Contains(go.transform.root.gameObject))
					return found;
			}
		}
		return Obj(name, parent).AddComponent(type);
	}
}
