// Stand-in for the engine (UnityEngine): rigidbodies, sphere colliders and the collision messages.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public bool isKinematic;
	}

	public class Collider : Component
	{
		internal virtual float Radius() { return 0.5f; }
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		internal override float Radius() { return radius; }
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public struct RaycastHit { }

	internal static class Collisions
	{
		static readonly HashSet<long> touching = new HashSet<long>();

		internal static void Reset() { touching.Clear(); }

		// Sends OnCollisionEnter to both objects when their spheres start to overlap.
		internal static void Step()
		{
			List<Collider> cols = new List<Collider>();
			List<Vector3> centres = new List<Vector3>();
			List<float> radii = new List<float>();
			List<bool> hasBodies = new List<bool>();
			foreach (GameObject go in Engine.objects)
			{
				if (go.m_Destroyed || !go.activeInHierarchy) continue;
				Collider col = null;
				bool hasBody = false;
				foreach (Component c in go.m_Components)
				{
					if (c is Rigidbody) hasBody = true;
					if ((object)col == null && c is Collider) col = (Collider)c;
				}
				if ((object)col == null) continue;
				cols.Add(col);
				centres.Add(go.transform.position);
				radii.Add(col.Radius() * MaxAxis(go.transform.lossyScale));
				hasBodies.Add(hasBody);
			}
			HashSet<long> now = new HashSet<long>();
			List<Collider[]> started = new List<Collider[]>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
				{
					// Pairs count when either side has a Rigidbody, kinematic or not, and every
					// shape is a sphere; Unity sends collision messages only when a non-kinematic
					// body is involved and tests each collider's real shape.
					if (!hasBodies[i] && !hasBodies[j]) continue;
					float r = radii[i] + radii[j];
					if ((centres[j] - centres[i]).sqrMagnitude > r * r) continue;
					long key = ((long)cols[i].m_GameObject.m_InstanceID << 32) | (uint)cols[j].m_GameObject.m_InstanceID;
					now.Add(key);
					if (!touching.Contains(key)) started.Add(new Collider[] { cols[i], cols[j] });
				}
			touching.Clear();
			touching.UnionWith(now);
			foreach (Collider[] p in started)
			{
				Send(p[0], p[1]);
				Send(p[1], p[0]);
			}
		}

		static void Send(Collider to, Collider other)
		{
			if (to.m_GameObject.m_Destroyed || other.m_GameObject.m_Destroyed) return;
			Collision c = new Collision();
			c.gameObject = other.m_GameObject;
			to.m_GameObject.SendMessage("OnCollisionEnter", c, SendMessageOptions.DontRequireReceiver);
		}

		static float MaxAxis(Vector3 s)
		{
			return Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
		}
	}
}
