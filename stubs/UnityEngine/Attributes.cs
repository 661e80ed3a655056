// Stand-in for the engine (UnityEngine): inspector attributes and small enums.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	public enum TextAnchor { UpperCenter, UpperRight }
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2 }
	public enum Space { World, Self }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum SystemLanguage { English, Japanese }
}
