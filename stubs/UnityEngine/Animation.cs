// Stand-in for the engine (UnityEngine): legacy animation clips, states and their events.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationEvent
	{
		public string functionName = "";
		public float time;
	}

	public class AnimationClip : Object
	{
		public float length;
		internal readonly List<AnimationEvent> events = new List<AnimationEvent>();
		public void AddEvent(AnimationEvent evt) { events.Add(evt); }
	}

	public class AnimationState
	{
		internal AnimationClip clip;
		public string name;
		public float speed = 1f;
		public float time;
		public bool enabled;
		internal bool fresh;
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		readonly List<AnimationState> states = new List<AnimationState>();

		public void AddClip(AnimationClip clip, string newName)
		{
			AnimationState s = this[newName];
			if (s == null)
			{
				s = new AnimationState();
				states.Add(s);
			}
			s.name = newName;
			s.clip = clip;
		}

		public AnimationState this[string name]
		{
			get
			{
				foreach (AnimationState s in states)
					if (s.name == name) return s;
				return null;
			}
		}

		public bool Play()
		{
			if (clip == null) return false;
			if (this[clip.name] == null) AddClip(clip, clip.name);
			return Play(clip.name);
		}
		public bool Play(string animation)
		{
			AnimationState s = this[animation];
			if (s == null) return false;
			foreach (AnimationState o in states)
				if (o != s) Halt(o);
			if (!s.enabled)
			{
				s.enabled = true;
				s.time = 0f;
				s.fresh = true;
			}
			return true;
		}

		public void Stop()
		{
			foreach (AnimationState s in states) Halt(s);
		}
		static void Halt(AnimationState s)
		{
			s.enabled = false;
			s.time = 0f;
		}

		// One frame: the playing states move on and fire the events they pass.
		internal void Advance(float dt)
		{
			foreach (AnimationState s in states.ToArray())
			{
				if (!s.enabled) continue;
				float from = s.time, to = from + dt * s.speed, len = s.clip.length;
				bool first = s.fresh;
				s.fresh = false;
				// A state that reaches its clip's length fires its last events and stops here, as
				// if every clip played once; Unity follows the wrap mode and can loop.
				if (to >= len)
				{
					Fire(s, from, len, first);
					if (s.time == from) Halt(s);
				}
				else
				{
					Fire(s, from, to, first);
					if (s.enabled && s.time == from) s.time = to;
				}
			}
		}

		/// <summary>
		/// An event whose function no script on the object has is skipped silently here; Unity logs
		/// a no-receiver error.
		/// </summary>
		void Fire(AnimationState s, float from, float to, bool includeFrom)
		{
			foreach (AnimationEvent e in s.clip.events.ToArray())
			{
				if (m_Destroyed || !gameObject.activeInHierarchy) return;
				if ((e.time > from || (includeFrom && e.time == from)) && e.time <= to)
					gameObject.SendMessage(e.functionName, SendMessageOptions.DontRequireReceiver);
			}
		}

		internal override void CloneFrom(Component original)
		{
			base.CloneFrom(original);
			foreach (AnimationState s in ((Animation)original).states)
			{
				AddClip(s.clip, s.name);
				this[s.name].speed = s.speed;
			}
		}
	}
}
