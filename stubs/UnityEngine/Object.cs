// Stand-in for Unity's UnityEngine.Object: the engine can't be had here.
// A destroyed object compares equal to null, as in Unity.
namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		internal bool destroyed;

		internal virtual bool alive { get { return !destroyed; } }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || !a.alive, bNull = b is null || !b.alive;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object other) { return ReferenceEquals(this, other); }

		public override int GetHashCode() { return base.GetHashCode(); }

		// Copies a GameObject with its children and components; the copy is active and awake.
		public static Object Instantiate(Object original)
		{
			return Engine.Clone((GameObject)original);
		}

		// At the end of the frame.
		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		// After t seconds of scaled time.
		public static void Destroy(Object obj, float t)
		{
			Engine.destroys.Add(new Engine.PendingDestroy { target = obj, time = t, frame = Engine.frame });
		}

		public static void DontDestroyOnLoad(Object target)
		{
			((GameObject)target).kept = true;
		}
	}
}
