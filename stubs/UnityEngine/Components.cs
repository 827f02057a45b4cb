// Stand-in for the Unity engine (UnityEngine): renderers and materials, the camera, audio,
// particles and legacy animation. The renderer draws nothing, the audio source writes what it plays
// to the log, and particles only keep whether they play.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        readonly Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();

        Material() { }

        public Material(Material source)
        {
            name = source.name;
            renderQueue = source.renderQueue;
            m_Colors = new Dictionary<string, Color>(source.m_Colors);
        }

        public int renderQueue { get; set; } = 2000;

        /// <summary>A colour property exists once it has been set.</summary>
        public bool HasProperty(string propertyName)
        {
            return m_Colors.ContainsKey(propertyName);
        }

        public Color GetColor(string propertyName)
        {
            return m_Colors[propertyName];
        }

        public void SetColor(string propertyName, Color color)
        {
            m_Colors[propertyName] = color;
        }
    }

    public class Renderer : Component
    {
        Material[] m_Materials = new Material[0];
        bool m_Instanced;

        public Material sharedMaterial
        {
            // With no material this stub throws on the empty array, whereas Unity returns null
            // from sharedMaterial.
            get { return m_Materials[0]; }
            set { m_Materials = new[] { value }; m_Instanced = false; }
        }

        public Material material { get { return materials[0]; } }

        /// <summary>The first read gives this renderer its own copies, so the shared assets stay as they are.</summary>
        public Material[] materials
        {
            get
            {
                if (!m_Instanced)
                {
                    m_Materials = Array.ConvertAll(m_Materials, m => new Material(m));
                    m_Instanced = true;
                }
                return (Material[])m_Materials.Clone();
            }
            set
            {
                m_Materials = (Material[])value.Clone();
                m_Instanced = true;
            }
        }

        internal override Component CloneTo(GameObject owner)
        {
            var clone = (Renderer)base.CloneTo(owner);
            clone.m_Materials = (Material[])m_Materials.Clone();
            clone.m_Instanced = false;
            return clone;
        }
    }

    public class MeshRenderer : Renderer { }

    public class Camera : Behaviour
    {
        /// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (var go in Host.Objects)
                {
                    var camera = go.GetComponent<Camera>();
                    if (camera != null && camera.enabled && go.activeInHierarchy && go.tag == "MainCamera")
                        return camera;
                }
                return null;
            }
        }
    }

    public class AudioClip : Object
    {
        AudioClip() { }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // isPlaying stays true here until Stop is called, whereas Unity clears it once a
            // non-looping clip has finished.
            isPlaying = true;
            Debug.Log(string.Format("[audio] {0} plays {1}{2}", name, clip == null ? "nothing" : clip.name, loop ? " (loop)" : ""));
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            Debug.Log(string.Format("[audio] {0} plays {1}", name, oneShot.name));
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // Unity's Play() also plays the child particle systems by default; this stub sets only
            // its own flag, and it has no Stop, so isPlaying never turns false.
            isPlaying = true;
        }
    }

    public enum WrapMode { Once, Loop }

    public struct Keyframe
    {
        public float time;
        public float value;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }
    }

    /// <summary>This stand-in interpolates linearly between the keys.</summary>
    public class AnimationCurve
    {
        readonly Keyframe[] m_Keys;

        public AnimationCurve(params Keyframe[] keys)
        {
            m_Keys = keys;
        }

        internal float lastTime { get { return m_Keys[m_Keys.Length - 1].time; } }

        public float Evaluate(float time)
        {
            if (time <= m_Keys[0].time)
                return m_Keys[0].value;
            for (int i = 1; i < m_Keys.Length; i++)
            {
                Keyframe a = m_Keys[i - 1], b = m_Keys[i];
                if (time <= b.time)
                    return a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
            }
            return m_Keys[m_Keys.Length - 1].value;
        }
    }

    /// <summary>Curves on a transform's "localPosition.x", ".y" or ".z"; the length is the last key's time.</summary>
    public class AnimationClip : Object
    {
        readonly List<Tuple<string, string, AnimationCurve>> m_Curves = new List<Tuple<string, string, AnimationCurve>>();

        public float length { get; private set; }

        public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
        {
            // The type argument is ignored here; Unity binds the curve to a property of that
            // component type.
            m_Curves.Add(Tuple.Create(relativePath, propertyName, curve));
            length = Math.Max(length, curve.lastTime);
        }

        public void SampleAnimation(GameObject go, float time)
        {
            foreach (var curve in m_Curves)
            {
                Transform target = curve.Item1 == string.Empty ? go.transform : go.transform.Find(curve.Item1);
                Vector3 p = target.localPosition;
                float value = curve.Item3.Evaluate(time);
                switch (curve.Item2)
                {
                    case "localPosition.x": p.x = value; break;
                    case "localPosition.y": p.y = value; break;
                    case "localPosition.z": p.z = value; break;
                }
                target.localPosition = p;
            }
        }
    }

    /// <summary>Plays a clip over its length, sampling it once a frame.</summary>
    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationClip> m_Clips = new Dictionary<string, AnimationClip>();
        AnimationClip m_Playing;
        float m_Time;

        public AnimationClip clip { get; set; }

        public bool isPlaying { get { return m_Playing != null; } }

        public void AddClip(AnimationClip newClip, string newName)
        {
            m_Clips[newName] = newClip;
        }

        public AnimationClip GetClip(string clipName)
        {
            AnimationClip found;
            m_Clips.TryGetValue(clipName, out found);
            return found;
        }

        public bool Play()
        {
            return Play(clip);
        }

        public bool Play(string animation)
        {
            return Play(GetClip(animation));
        }

        bool Play(AnimationClip playing)
        {
            m_Playing = playing;
            m_Time = 0;
            return playing != null;
        }

        void Update()
        {
            if (m_Playing == null)
                return;
            m_Time = Math.Min(m_Time + Time.deltaTime, m_Playing.length);
            m_Playing.SampleAnimation(gameObject, m_Time);
            if (m_Time >= m_Playing.length)
                m_Playing = null;
        }
    }
}
