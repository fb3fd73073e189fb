// Stand-in for the Unity engine: a plain 2D physics with boxes, gravity and ground.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public enum ForceMode2D { Force, Impulse }

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float gravityScale = 1;
		public float mass = 1;

		public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) {
			velocity += force * (1 / mass) * (mode == ForceMode2D.Impulse ? 1 : Host.FrameLength);
		}
	}

	/// <summary>A box of the given size centred on its transform.</summary>
	public class Collider2D : Behaviour {
		public bool isTrigger;
		public Vector2 size = new Vector2(1, 1);
	}

	public class Collision2D {
		internal Collision2D(GameObject other) { gameObject = other; }
		public GameObject gameObject { get; private set; }
	}

	public static class Physics2D {
		internal static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();

		static (int, int) Pair(int a, int b) { return (Math.Min(a, b), Math.Max(a, b)); }

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true) {
			if (ignore) ignored.Add(Pair(layer1, layer2));
			else ignored.Remove(Pair(layer1, layer2));
		}

		public static bool GetIgnoreLayerCollision(int layer1, int layer2) { return ignored.Contains(Pair(layer1, layer2)); }

		/// <summary>The first enabled collider on a layer of the mask whose box the circle touches.</summary>
		public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) {
			return Host.Live<Collider2D>().FirstOrDefault(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0 && Touches(c, point, radius));
		}

		static bool Touches(Collider2D c, Vector2 point, float radius) {
			Vector2 centre = c.transform.position;
			float dx = Math.Max(Math.Abs(point.x - centre.x) - c.size.x / 2, 0);
			float dy = Math.Max(Math.Abs(point.y - centre.y) - c.size.y / 2, 0);
			return dx * dx + dy * dy <= radius * radius;
		}

		/// <summary>
		/// Moves each body by its velocity under gravity. A body with a solid collider stops on top of a
		/// solid collider that has no body (the ground).
		/// </summary>
		internal static void Step(float dt) {
			List<Collider2D> colliders = Host.Live<Collider2D>().Where(c => c.enabled && !c.isTrigger).ToList();
			List<Collider2D> ground = colliders.Where(c => c.GetComponent<Rigidbody2D>() == null).ToList();
			foreach (Rigidbody2D body in Host.Live<Rigidbody2D>()) {
				body.velocity.y -= 9.81f * body.gravityScale * dt;
				Vector3 from = body.transform.position;
				Vector3 to = from + (Vector3)(body.velocity * dt);
				foreach (Collider2D own in colliders.Where(c => c.gameObject == body.gameObject))
					foreach (Collider2D g in ground) {
						Vector2 centre = g.transform.position;
						float top = centre.y + g.size.y / 2, half = own.size.y / 2;
						if (Math.Abs(to.x - centre.x) < (own.size.x + g.size.x) / 2 && from.y - half >= top - 1e-4f && to.y - half < top) {
							to.y = top + half;
							body.velocity.y = 0;
						}
					}
				body.transform.position = to;
			}
		}
	}
}
