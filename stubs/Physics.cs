// Stand-in for the Unity engine's 2D physics: bodies without gravity, axis-aligned boxes and circles, trigger and
// collision messages, a moving body pushed back out of what it hits. No rotation.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		/// <summary>
		/// Nothing here applies gravity, unlike Unity, where a body falls by default through its
		/// gravity scale of 1.
		/// </summary>
		public Vector2 velocity;
		public float mass = 1;
		public float angularVelocity;
		public bool isKinematic;

		public void AddForce(Vector2 force) { velocity += force / mass * Time.deltaTime; }
		public void AddTorque(float torque) { angularVelocity += torque / mass * Time.deltaTime; }
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;

		internal Rigidbody2D body
		{
			get
			{
				for (Transform t = transform; !ReferenceEquals(t, null); t = t.parent)
				{
					Rigidbody2D found = t.GetComponent<Rigidbody2D>();
					if (found != null) return found;
				}
				return null;
			}
		}
		internal virtual Vector2 half { get { return Vector2.zero; } }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		/// <summary>
		/// Size and radius are used as given, unlike Unity, which scales them by the object's
		/// transform scale.
		/// </summary>
		internal override Vector2 half { get { return size / 2; } }
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		internal override Vector2 half { get { return new Vector2(radius, radius); } }
	}

	public class Collision2D
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
	}

	public static class Physics2D
	{
		internal static HashSet<Tuple<Collider2D, Collider2D>> contacts = new HashSet<Tuple<Collider2D, Collider2D>>();
		const float margin = 0.05f; // a solid contact lasts while the two stay this close

		static bool overlap(Collider2D a, Collider2D b, float grow)
		{
			Vector2 d = (Vector2)(a.transform.position - b.transform.position);
			CircleCollider2D ca = a as CircleCollider2D, cb = b as CircleCollider2D;
			if (ca != null && cb != null)
			{
				float reach = ca.radius + cb.radius + grow;
				return d.x * d.x + d.y * d.y < reach * reach;
			}
			if (ca != null || cb != null)
			{
				CircleCollider2D circle = ca ?? cb;
				Vector2 box = (ca != null ? b : a).half;
				float x = Math.Max(Math.Abs(d.x) - box.x - grow, 0), y = Math.Max(Math.Abs(d.y) - box.y - grow, 0);
				return x * x + y * y < circle.radius * circle.radius;
			}
			return Math.Abs(d.x) < a.half.x + b.half.x + grow && Math.Abs(d.y) < a.half.y + b.half.y + grow;
		}

		// the body that moves is pushed back out along the shallower axis, its velocity on that axis set to 0
		static void pushOut(Collider2D a, Collider2D b)
		{
			Rigidbody2D body = a.body;
			Collider2D mover = a, other = b;
			if (body == null || body.isKinematic) { body = b.body; mover = b; other = a; }
			if (body == null || body.isKinematic) return;
			Vector2 d = (Vector2)(mover.transform.position - other.transform.position);
			float x = mover.half.x + other.half.x - Math.Abs(d.x), y = mover.half.y + other.half.y - Math.Abs(d.y);
			if (x <= 0 || y <= 0) return;
			if (x < y) { body.transform.Translate(new Vector3(Math.Sign(d.x) * x, 0, 0)); body.velocity.x = 0; }
			else { body.transform.Translate(new Vector3(0, Math.Sign(d.y) * y, 0)); body.velocity.y = 0; }
		}

		// a message to the objects of both colliders, each told of the other
		static Action both(Collider2D a, Collider2D b, string message, object toA, object toB)
		{
			return () => { if (a.alive && b.alive) { Engine.sendTo(a.gameObject, message, toA); Engine.sendTo(b.gameObject, message, toB); } };
		}

		// one step: bodies move, then each pair of enabled colliders with a body on one side is checked
		internal static void step()
		{
			List<GameObject> live = Engine.objects.Where(go => go.alive && go.activeInHierarchy).ToList();
			foreach (Rigidbody2D moving in live.Select(go => go.GetComponent<Rigidbody2D>()))
				if (moving != null && !moving.isKinematic) moving.transform.Translate(moving.velocity * Time.deltaTime);
			List<Collider2D> colliders = live.SelectMany(go => go.components.OfType<Collider2D>()).Where(c => c.alive && c.enabled).ToList();
			List<Rigidbody2D> bodies = colliders.Select(c => c.body).ToList();
			HashSet<Tuple<Collider2D, Collider2D>> now = new HashSet<Tuple<Collider2D, Collider2D>>();
			List<Action> messages = new List<Action>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider2D a = colliders[i], b = colliders[j];
					if ((bodies[i] == null && bodies[j] == null) || ReferenceEquals(bodies[i], bodies[j])) continue;
					Tuple<Collider2D, Collider2D> pair = Tuple.Create(a, b);
					bool trigger = a.isTrigger || b.isTrigger, was = contacts.Contains(pair);
					if (!overlap(a, b, was && !trigger ? margin : 0)) continue;
					now.Add(pair);
					if (!trigger) pushOut(a, b);
					if (was) continue;
					if (trigger) messages.Add(both(a, b, "OnTriggerEnter2D", b, a));
					else messages.Add(both(a, b, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject }, new Collision2D { gameObject = a.gameObject }));
				}
			// Only pairs with a trigger get an exit message, and no Stay messages are sent, while
			// Unity also sends OnCollisionExit2D and Stay messages on each step.
			foreach (Tuple<Collider2D, Collider2D> pair in contacts)
				if (!now.Contains(pair) && (pair.Item1.isTrigger || pair.Item2.isTrigger))
					messages.Add(both(pair.Item1, pair.Item2, "OnTriggerExit2D", pair.Item2, pair.Item1));
			contacts = now;
			foreach (Action message in messages) message();
		}
	}
}
