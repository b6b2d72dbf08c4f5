// Stand-in for the engine's built-in components and assets (UnityEngine): no renderer, no sound
// device and no animation player; each keeps the state the scripts set, so a host can show it.
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class TextAsset : Object { }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public int sortingOrder;
        public string sortingLayerName = "Default";
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1, volume = 1;
        public bool isPlaying;
        /// <summary>The last clip played at a point (there is no sound device).</summary>
        public static AudioClip lastClipAtPoint;

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => PlayClipAtPoint(clip, position, 1);
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) => lastClipAtPoint = clip;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();
    }

    /// <summary>Moves its object by its velocity, under gravity times gravityScale, one fixed step a frame.</summary>
    public class Rigidbody2D : Component
    {
        public float gravityScale = 1;
        public Vector2 velocity;
        public float angularVelocity;

        public void AddForce(Vector2 force) => velocity = (Vector3)velocity + (Vector3)force * Time.deltaTime;
        public void AddTorque(float torque) => angularVelocity += torque * Time.deltaTime;

        internal void Simulate()
        {
            if (!gameObject.activeInHierarchy) return;
            velocity.y -= 9.81f * gravityScale * Time.deltaTime;
            transform.position += (Vector3)velocity * Time.deltaTime;
            transform.Rotate(new Vector3(0, 0, angularVelocity * Time.deltaTime));
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    /// <summary>Alive for its duration after it starts playing; starts on enable, as when set to play on awake.</summary>
    public class ParticleSystem : Component
    {
        public float duration = 1;
        public int maxParticles = 100;
        public float startSpeed, startSize = 1, startRotation;
        public bool enableEmission = true;
        float startedAt = float.NegativeInfinity;

        void OnEnable() => Play();
        public void Play() => startedAt = Time.time;
        public void Play(bool withChildren)
        {
            foreach (var p in withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this }) p.Play();
        }

        public bool IsAlive(bool withChildren) =>
            (withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this })
                .Any(p => Time.time < p.startedAt + p.duration);
    }

    /// <summary>Keeps the last trigger and state it was given; nothing is animated.</summary>
    public class Animator : Behaviour
    {
        public string lastTrigger, state;
        public void SetTrigger(string name) => lastTrigger = name;
        public void Play(string stateName) => state = stateName;
    }
}
