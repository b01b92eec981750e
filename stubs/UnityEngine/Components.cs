// Stand-in for the Unity engine: camera, renderers, 2D physics, sound and UI components. Nothing
// is drawn and no sound comes out.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        static readonly List<Camera> cameras = new List<Camera>();

        public Color backgroundColor = Color.black;
        public float orthographicSize = 5;

        public Camera()
        {
            cameras.Add(this);
        }

        /// <summary>The active scene's camera.</summary>
        public static Camera main
        {
            get
            {
                cameras.RemoveAll(c => c.gameObject.gone);
                return cameras.Find(c => c.gameObject.activeInHierarchy && Engine.InScene(c.gameObject));
            }
        }
    }

    public class Material
    {
        public Vector2 mainTextureOffset;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        /// <summary>The sprite's size at scale 1, given by the scene's set-up.</summary>
        public Vector2 size = new Vector2(1, 1);
        Material instance;

        public Bounds bounds
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                return new Bounds { size = new Vector3(Mathf.Abs(size.x * scale.x), Mathf.Abs(size.y * scale.y), 0) };
            }
        }

        public Material material => instance ??= new Material();
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
        public bool flipX;
    }

    public struct ColliderDistance2D
    {
        public float distance;
    }

    /// <summary>A box, sized by the scene's set-up and scaled by its object's scale.</summary>
    public class Collider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);

        /// <summary>The gap between the two boxes; negative, the depth of their overlap.</summary>
        public ColliderDistance2D Distance(Collider2D collider)
        {
            Vector3 a = transform.position, b = collider.transform.position, sa = transform.lossyScale, sb = collider.transform.lossyScale;
            float dx = Mathf.Abs(a.x - b.x) - (Mathf.Abs(size.x * sa.x) + Mathf.Abs(collider.size.x * sb.x)) / 2;
            float dy = Mathf.Abs(a.y - b.y) - (Mathf.Abs(size.y * sa.y) + Mathf.Abs(collider.size.y * sb.y)) / 2;
            float distance = dx > 0 && dy > 0 ? System.MathF.Sqrt(dx * dx + dy * dy) : System.MathF.Max(dx, dy);
            return new ColliderDistance2D { distance = distance };
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop = true;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = clip != null;

        public void Stop() => isPlaying = false;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.black;
    }

    public class Image : Behaviour
    {
        public Color color = Color.white;
        public float fillAmount = 1;
    }
}
