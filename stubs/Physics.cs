// Stand-in for the Unity engine's 2D physics: bodies without gravity, axis-aligned boxes and circles, trigger and
// collision messages, a moving body pushed back out of what it hits. No rotation.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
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
					if (t.GetComponent<Rigidbody2D>() != null) return t.GetComponent<Rigidbody2D>();
				return null;
			}
		}
		internal virtual Vector2 half { get { return Vector2.zero; } }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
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
			if (ca != null && cb != null) return d.x * d.x + d.y * d.y < Square(ca.radius + cb.radius + grow);
			if (ca != null || cb != null)
			{
				CircleCollider2D circle = ca ?? cb;
				Vector2 box = (ca != null ? b : a).half;
				float x = Math.Max(Math.Abs(d.x) - box.x - grow, 0), y = Math.Max(Math.Abs(d.y) - box.y - grow, 0);
				return x * x + y * y < circle.radius * circle.radius;
			}
			return Math.Abs(d.x) < a.half.x + b.half.x + grow && Math.Abs(d.y) < a.half.y + b.half.y + grow;
		}

		static float Square(float f) { return f * f; }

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

		// one step: bodies move, then each pair of enabled colliders with a body on one side is checked
		internal static void step()
		{
			List<Collider2D> colliders = Engine.objects.Where(go => go.alive && go.activeInHierarchy)
				.SelectMany(go => go.components.OfType<Collider2D>()).Where(c => c.alive && c.enabled).ToList();
			foreach (Rigidbody2D body in Engine.objects.Where(go => go.alive && go.activeInHierarchy).Select(go => go.GetComponent<Rigidbody2D>()))
				if (body != null && !body.isKinematic) body.transform.Translate(body.velocity * Time.deltaTime);
			HashSet<Tuple<Collider2D, Collider2D>> now = new HashSet<Tuple<Collider2D, Collider2D>>();
			List<Action> messages = new List<Action>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider2D a = colliders[i], b = colliders[j];
					Rigidbody2D ra = a.body, rb = b.body;
					if ((ra == null && rb == null) || ReferenceEquals(ra, rb)) continue;
					Tuple<Collider2D, Collider2D> pair = Tuple.Create(a, b);
					bool trigger = a.isTrigger || b.isTrigger, was = contacts.Contains(pair);
					if (!overlap(a, b, was && !trigger ? margin : 0)) continue;
					now.Add(pair);
					if (!trigger) pushOut(a, b);
					if (was) continue;
					if (trigger) messages.Add(() => { if (a.alive && b.alive) { Engine.sendTo(a.gameObject, "OnTriggerEnter2D", b); Engine.sendTo(b.gameObject, "OnTriggerEnter2D", a); } });
					else messages.Add(() => { if (a.alive && b.alive) { Engine.sendTo(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject }); Engine.sendTo(b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject }); } });
				}
			foreach (Tuple<Collider2D, Collider2D> pair in contacts)
				if (!now.Contains(pair) && (pair.Item1.isTrigger || pair.Item2.isTrigger) && pair.Item1.alive && pair.Item2.alive)
				{
					Collider2D a = pair.Item1, b = pair.Item2;
					messages.Add(() => { Engine.sendTo(a.gameObject, "OnTriggerExit2D", b); Engine.sendTo(b.gameObject, "OnTriggerExit2D", a); });
				}
			contacts = now;
			foreach (Action message in messages) message();
		}
	}
}
