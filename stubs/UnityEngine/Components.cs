// Stand-in for the engine (UnityEngine): Component, Behaviour, MonoBehaviour and the yield instructions.
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.transform; } }
		public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }
		public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }

		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }

		public void SendMessage(string methodName, object value) { m_GameObject.SendMessage(methodName, value); }

		public Renderer renderer { get { return m_GameObject.renderer; } }
		public Animation animation { get { return m_GameObject.animation; } }
		public AudioSource audio { get { return m_GameObject.audio; } }
		public Rigidbody rigidbody { get { return m_GameObject.rigidbody; } }

		// Instantiate: after the serialized fields are copied, copies what is kept outside them.
		internal virtual void CloneFrom(Component original) { }
	}

	public class Behaviour : Component
	{
		internal bool m_Enabled = true, m_Awoken, m_Started, m_EnableSent, m_Queued;
		internal Engine.TypeHandlers m_Handlers;

		public bool enabled
		{
			get { return m_Enabled; }
			// Disabling sends no OnDisable here, unlike Unity.
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				Engine.EnabledChanged(this);
			}
		}

		internal override void CloneFrom(Component original) { m_Enabled = ((Behaviour)original).m_Enabled; }
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, 0f, false); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate, true); }
		public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		/// <summary>
		/// A method that is not found, or returns no IEnumerator, gives null here with no error
		/// logged; Unity logs an error when the coroutine can't be started.
		/// </summary>
		public Coroutine StartCoroutine(string methodName)
		{
			IEnumerator routine = Engine.CallByName(this, methodName) as IEnumerator;
			return routine == null ? null : Engine.StartCoroutine(this, routine);
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		internal bool endOfFrame; // else the next frame
		internal int frame;
	}
}
