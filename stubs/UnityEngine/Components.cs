// Stand-in for Unity's built-in components (UnityEngine, UnityEngine.UI, UnityEngine.EventSystems): plain data, no physics or rendering.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 centerOfMass;

		public float drag;

		public Vector3 velocity;
	}

	public class Collider : Component
	{
	}

	public struct WheelFrictionCurve
	{
		public float stiffness;
	}

	public class WheelCollider : Collider
	{
		public float motorTorque;

		public float brakeTorque;

		public float steerAngle;

		public float rpm;

		public WheelFrictionCurve sidewaysFriction;
	}

	public class HingeJoint : Component
	{
		public Rigidbody connectedBody;
	}

	public class Camera : Behaviour
	{
	}

	public class Sprite : Object
	{
	}

	public class AnimationClip : Object
	{
		public float length = 1f;
	}

	// Plays nothing: keeps the name of the clip played.
	public class Animation : Behaviour
	{
		public string played;

		public AnimationClip clip = new AnimationClip();

		public void Play(string animation)
		{
			played = animation;
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : MonoBehaviour
	{
		public Sprite sprite;
	}

	public class Button : MonoBehaviour
	{
		public bool interactable = true;
	}

	public class Text : MonoBehaviour
	{
		public string text;
	}
}

namespace UnityEngine.EventSystems
{
	// No UI raycaster here: no touch is over a UI object.
	public class EventSystem : MonoBehaviour
	{
		public static EventSystem current;

		public virtual void Awake()
		{
			current = this;
		}

		public bool IsPointerOverGameObject(int pointerId)
		{
			return false;
		}
	}
}
