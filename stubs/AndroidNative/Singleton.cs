// Stand-in for the Android native plug-in (SA.Common.Pattern): one instance of a plug-in behaviour, made on first use.
using System;
using System.Collections;
using UnityEngine;

namespace SA.Common.Pattern
{
	public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
	{
		static T instance;

		// Made on its own object kept across scenes; once the engine has destroyed it, the next use makes a new one.
		public static T Instance
		{
			get
			{
				if (instance == null) {
					GameObject go = new GameObject(typeof(T).Name);
					DontDestroyOnLoad(go);
					instance = go.AddComponent<T>();
				}
				return instance;
			}
		}

		// The plug-in answers on a later frame, as the real one answers through engine messages.
		public void Later(Action answer)
		{
			StartCoroutine(NextFrame(answer));
		}

		IEnumerator NextFrame(Action answer)
		{
			yield return null;
			answer();
		}
	}
}
