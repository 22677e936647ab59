// Stands in for Unity's rendering classes: Renderer (MeshRenderer, SkinnedMeshRenderer,
// SpriteRenderer, TrailRenderer) with sorting and materials, Material (shader and named
// properties), Shader (found by name) and ParticleSystem (play state). Nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Shader : Object
    {
        static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();

        /// <summary>The shader of that name; every name is taken as one the build includes.</summary>
        public static Shader Find(string name)
        {
            if (name == null) return null;
            if (!s_Shaders.TryGetValue(name, out Shader s) || !s) s_Shaders[name] = s = new Shader { name = name };
            return s;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Vector4> m_Vectors = new Dictionary<string, Vector4>();
        readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();

        public Shader shader { get; set; }

        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            m_Vectors = new Dictionary<string, Vector4>(source.m_Vectors);
            m_Floats = new Dictionary<string, float>(source.m_Floats);
        }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

        public void SetVector(string name, Vector4 value) { m_Vectors[name] = value; }
        public Vector4 GetVector(string name) { return m_Vectors.TryGetValue(name, out Vector4 v) ? v : Vector4.zero; }
        public void SetColor(string name, Color value) { m_Vectors[name] = new Vector4(value.r, value.g, value.b, value.a); }
        public Color GetColor(string name) { Vector4 v = GetVector(name); return new Color(v.x, v.y, v.z, v.w); }
        public void SetFloat(string name, float value) { m_Floats[name] = value; }
        public float GetFloat(string name) { return m_Floats.TryGetValue(name, out float f) ? f : 0f; }
        public void SetInt(string name, int value) { m_Floats[name] = value; }
        public int GetInt(string name) { return (int)GetFloat(name); }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        Material[] m_Shared = new Material[0];
        bool m_Instanced;

        public Material[] sharedMaterials
        {
            get { return (Material[])m_Shared.Clone(); }
            set { m_Shared = value == null ? new Material[0] : (Material[])value.Clone(); m_Instanced = false; }
        }

        public Material sharedMaterial
        {
            get { return m_Shared.Length > 0 ? m_Shared[0] : null; }
            set
            {
                if (m_Shared.Length == 0) m_Shared = new Material[1];
                m_Shared[0] = value;
                m_Instanced = false;
            }
        }

        // Reading materials gives this renderer its own copies of the shared ones, once, as Unity does.
        public Material[] materials
        {
            get
            {
                if (!m_Instanced)
                {
                    for (int i = 0; i < m_Shared.Length; i++)
                        if (m_Shared[i] != null) m_Shared[i] = new Material(m_Shared[i]) { name = m_Shared[i].name + " (Instance)" };
                    m_Instanced = true;
                }
                return (Material[])m_Shared.Clone();
            }
            set { sharedMaterials = value; m_Instanced = true; }
        }

        public Material material
        {
            get { Material[] all = materials; return all.Length > 0 ? all[0] : null; }
            set { sharedMaterial = value; m_Instanced = true; }
        }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public sealed class TrailRenderer : Renderer
    {
        public float time { get; set; } = 5f;
        public void Clear() { }
    }

    public sealed class ParticleSystem : Component
    {
        bool m_Playing, m_Paused;
        float m_Time;

        public bool isPlaying { get { return m_Playing && !m_Paused; } }
        public bool isStopped { get { return !m_Playing && !m_Paused; } }
        /// <summary>Seconds simulated since the system last started.</summary>
        public float time { get { return m_Time; } set { m_Time = value; } }

        public void Play() { Play(true); }
        public void Play(bool withChildren)
        {
            foreach (ParticleSystem p in Family(withChildren)) { p.m_Playing = true; p.m_Paused = false; }
        }

        public void Stop() { Stop(true); }
        public void Stop(bool withChildren)
        {
            foreach (ParticleSystem p in Family(withChildren)) { p.m_Playing = false; p.m_Paused = false; }
        }

        public void Pause() { Pause(true); }
        public void Pause(bool withChildren)
        {
            foreach (ParticleSystem p in Family(withChildren)) if (p.m_Playing) { p.m_Playing = false; p.m_Paused = true; }
        }

        // Fast-forwards by t seconds (from the start when restart) and leaves the system paused.
        public void Simulate(float t, bool withChildren = true, bool restart = true, bool fixedTimeStep = true)
        {
            foreach (ParticleSystem p in Family(withChildren))
            {
                p.m_Time = (restart ? 0f : p.m_Time) + t;
                p.m_Playing = false;
                p.m_Paused = true;
            }
        }

        ParticleSystem[] Family(bool withChildren)
        {
            return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
        }
    }
}

// Scripts import this namespace; this enum is the only part of it that stands in here.
namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off = 0, On = 1, TwoSided = 2, ShadowsOnly = 3 }
}
