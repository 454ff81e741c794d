// Stand-in for Unity's physics components: the engine can't be had here. The engine's fixed step
// moves the bodies and finds the overlaps of sphere colliders (Engine.StepPhysics).
namespace UnityEngine
{
	public enum ForceMode { Acceleration }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool useGravity = true;
		public bool isKinematic;
		public bool detectCollisions = true;

		// Acceleration: a change of velocity per second, whatever the mass.
		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (!isKinematic) velocity += force * Time.fixedDeltaTime;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}
}
