// Stand-in for NGUI (input): buttons, the UI camera that passes touches on, and event delegates run by method name.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick()
	{
		if (enabled && isEnabled) EventDelegate.Execute(onClick);
	}
}

public class UICamera : MonoBehaviour
{
	// The host's way to pass a touch: funcName (OnClick, OnPress, OnDrag) goes to go while UI input is live.
	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go == null || !go.activeInHierarchy) return;
		bool any = false, live = false;
		foreach (GameObject o in Engine.Objects)
			foreach (UICamera cam in o.GetComponents<UICamera>())
			{
				any = true;
				if (cam.enabled && o.activeInHierarchy) live = true;
			}
		if (any && !live) return;
		go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}
}

public class EventDelegate
{
	public MonoBehaviour target;
	public string methodName;
	object[] mArgs;

	public EventDelegate(MonoBehaviour target, string methodName, params object[] args)
	{
		this.target = target;
		this.methodName = methodName;
		mArgs = args;
	}

	public void Execute()
	{
		foreach (MethodInfo m in target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
		{
			if (m.Name == methodName && m.GetParameters().Length == mArgs.Length)
			{
				m.Invoke(target, mArgs);
				return;
			}
		}
	}

	public static void Execute(List<EventDelegate> list)
	{
		for (int i = 0; i < list.Count; i++) list[i].Execute();
	}
}
