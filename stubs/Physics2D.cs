// Stand-in for Unity's 2D physics: circle bodies (a Rigidbody2D with a CircleCollider2D) move under their
// velocity and gravity, bounce off every other collider without loss, and raise trigger and collision messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1;
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
	}

	public class Collision2D
	{
		public GameObject gameObject;
		public Collider2D collider;
	}

	static class Physics2D
	{
		const float Gravity = -9.81f;
		static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)> ();

		internal static void Reset () { touching.Clear (); }

		internal static void Step (float dt)
		{
			Collider2D[] all = Engine.objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<Collider2D> ()).Where (c => c.enabled).ToArray ();
			// Only colliders without a Rigidbody2D are hit, so two moving bodies pass through each
			// other, unlike Unity.
			Collider2D[] statics = all.Where (c => c.GetComponent<Rigidbody2D> () == null).ToArray ();
			foreach (CircleCollider2D circle in all.OfType<CircleCollider2D> ()) {
				Rigidbody2D body = circle.GetComponent<Rigidbody2D> ();
				if (body == null) continue;
				body.velocity = body.velocity + new Vector2 (0, Gravity * body.gravityScale * dt);
				float radius = circle.radius * Scale (circle.transform);
				// Small steps, so that a fast ball cannot pass through a box or a wall.
				int steps = Math.Max (1, (int)Math.Ceiling (body.velocity.magnitude * dt / (radius / 2)));
				for (int i = 0; i < steps; i++) {
					circle.transform.position = circle.transform.position + (Vector3)(body.velocity * (dt / steps));
					foreach (Collider2D other in statics) Contact (circle, body, radius, other);
				}
			}
		}

		static float Scale (Transform t) { return Math.Max (Math.Abs (t.lossyScale.x), Math.Abs (t.lossyScale.y)); }

		static void Contact (CircleCollider2D circle, Rigidbody2D body, float radius, Collider2D other)
		{
			Vector2 d = (Vector2)circle.transform.position - (Vector2)other.transform.position;
			Vector2 normal;
			float depth;
			var box = other as BoxCollider2D;
			if (box != null) {
				float hx = box.size.x * Math.Abs (other.transform.lossyScale.x) / 2, hy = box.size.y * Math.Abs (other.transform.lossyScale.y) / 2;
				Vector2 outside = d - new Vector2 (Math.Clamp (d.x, -hx, hx), Math.Clamp (d.y, -hy, hy));
				float distance = outside.magnitude;
				if (distance > 0) {
					normal = outside * (1 / distance);
					depth = radius - distance;
				} else if (hx - Math.Abs (d.x) < hy - Math.Abs (d.y)) {
					normal = new Vector2 (d.x < 0 ? -1 : 1, 0);
					depth = radius + hx - Math.Abs (d.x);
				} else {
					normal = new Vector2 (0, d.y < 0 ? -1 : 1);
					depth = radius + hy - Math.Abs (d.y);
				}
			} else {
				float distance = d.magnitude;
				normal = distance > 0 ? d * (1 / distance) : Vector2.up;
				depth = radius + ((CircleCollider2D)other).radius * Scale (other.transform) - distance;
			}
			if (depth <= 0 || !other.enabled) {
				touching.Remove ((circle, other));
				return;
			}
			if (circle.isTrigger || other.isTrigger) {
				// A pair is only remembered here; separating sends no OnTriggerExit2D and contact
				// sends no OnTriggerStay2D, both of which Unity sends.
				if (touching.Add ((circle, other))) {
					circle.gameObject.SendMessage ("OnTriggerEnter2D", other);
					other.gameObject.SendMessage ("OnTriggerEnter2D", circle);
				}
				return;
			}
			circle.transform.position = circle.transform.position + (Vector3)(normal * depth);
			float along = body.velocity.x * normal.x + body.velocity.y * normal.y;
			if (along >= 0) return;
			// A perfect mirror bounce, where Unity's default material has no bounciness and the
			// body just stops along the normal.
			body.velocity = body.velocity - normal * (2 * along);
			circle.gameObject.SendMessage ("OnCollisionEnter2D", new Collision2D { gameObject = other.gameObject, collider = other });
			other.gameObject.SendMessage ("OnCollisionEnter2D", new Collision2D { gameObject = circle.gameObject, collider = circle });
		}
	}
}
