/*
 * Stand-in for the game engine's built-in components (not the engine itself): 2D bodies and
 * circle contacts without gravity, an animator that plays clips the host gives it, renderers
 * that only hold their values, and audio sources that log instead of sounding.
 */
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Rigidbody2D : Component
    {
        public Vector2 velocity;
        private Vector2 mForce;

        public Vector2 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public void AddForce(Vector2 force)
        {
            mForce += force;
        }

        internal void Move(float step)
        {
            velocity += mForce * step;
            mForce = Vector2.zero;
            transform.position += (Vector3)(velocity * step);
        }
    }

    public sealed class CircleCollider2D : Component
    {
        public float radius = 0.5f;
    }

    public sealed class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    public static class Physics2D
    {
        private static readonly HashSet<(CircleCollider2D, CircleCollider2D)> sContacts = new HashSet<(CircleCollider2D, CircleCollider2D)>();

        /// <summary>
        /// Moves the bodies, then sends OnCollisionEnter2D to both objects of each pair of circles,
        /// one of them with a body, that has just begun to overlap.
        /// </summary>
        public static void Simulate(float step)
        {
            List<(CircleCollider2D circle, bool moves)> circles = new List<(CircleCollider2D, bool)>();
            foreach (GameObject go in Engine.Objects)
            {
                Rigidbody2D body = go.activeInHierarchy ? go.GetComponent<Rigidbody2D>() : null;
                body?.Move(step);
                CircleCollider2D circle = go.activeInHierarchy ? go.GetComponent<CircleCollider2D>() : null;
                if (circle != null)
                {
                    circles.Add((circle, body != null));
                }
            }
            for (int i = 0; i < circles.Count; i++)
            {
                for (int j = i + 1; j < circles.Count; j++)
                {
                    CircleCollider2D a = circles[i].circle, b = circles[j].circle;
                    if (!circles[i].moves && !circles[j].moves)
                    {
                        continue;
                    }
                    if (Vector2.Distance(a.transform.position, b.transform.position) >= a.radius + b.radius)
                    {
                        sContacts.Remove((a, b));
                    }
                    else if (sContacts.Add((a, b)))
                    {
                        a.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                        b.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
                    }
                }
            }
        }

        internal static void Clear()
        {
            sContacts.Clear();
        }
    }

    public struct AnimatorStateInfo
    {
        internal string mName;

        public bool IsName(string name)
        {
            return name == mName;
        }
    }

    /// <summary>
    /// Plays named clips the host gives it. At a clip's end it sends the clip's end event to its
    /// object and plays the next clip; a clip of length 0 loops.
    /// </summary>
    public sealed class Animator : Component
    {
        private readonly Dictionary<string, (float length, string next, string endEvent)> mClips = new Dictionary<string, (float, string, string)>();
        private float mTime;

        public string currentClip { get; private set; }

        public void AddClip(string name, float length = 0f, string next = null, string endEvent = null)
        {
            mClips[name] = (length, next, endEvent);
            currentClip = currentClip ?? name;
        }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            currentClip = stateName;
            mTime = mClips.TryGetValue(stateName, out var clip) ? normalizedTime * clip.length : 0f;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { mName = currentClip };
        }

        internal override void Tick(float deltaTime)
        {
            string name = currentClip;
            if (name == null || !mClips.TryGetValue(name, out var clip) || clip.length <= 0f || mTime >= clip.length)
            {
                return;
            }
            mTime += deltaTime;
            if (mTime >= clip.length)
            {
                if (clip.endEvent != null)
                {
                    SendMessage(clip.endEvent);
                }
                if (clip.next != null && currentClip == name)
                {
                    Play(clip.next, 0, 0f);
                }
            }
        }
    }

    public sealed class Sprite : Object { }

    public sealed class SpriteRenderer : Component
    {
        public Color color = Color.white;
    }

    public sealed class Material
    {
        public Color color = Color.white;
        public Vector2 mainTextureOffset;
    }

    public sealed class MeshRenderer : Component
    {
        public Material material = new Material();
        public string sortingLayerName;
        public int sortingOrder;
    }

    public sealed class TrailRenderer : Component
    {
        public float time;
        public float widthMultiplier;
    }

    /// <summary>Logs "NAME: plays" and the like instead of sounding; its time runs in real time.</summary>
    public sealed class AudioSource : Component
    {
        private bool mPaused;

        public float time;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            mPaused = false;
            time = 0f;
            Debug.Log(name + ": plays");
        }

        public void Stop()
        {
            isPlaying = mPaused = false;
            Debug.Log(name + ": stops");
        }

        public void Pause()
        {
            if (isPlaying)
            {
                isPlaying = false;
                mPaused = true;
                Debug.Log(name + ": pauses");
            }
        }

        public void UnPause()
        {
            if (mPaused)
            {
                isPlaying = true;
                mPaused = false;
                Debug.Log(name + ": resumes");
            }
        }

        internal override void Tick(float deltaTime)
        {
            if (isPlaying)
            {
                time += Engine.FRAME;
            }
        }
    }
}
