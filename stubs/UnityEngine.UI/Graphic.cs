// Stands in for Unity's UI graphics core: Graphic, MaskableGraphic, BaseMeshEffect, VertexHelper and
// UIVertex. A Graphic marked dirty calls its dirty-vertices callbacks at once and rebuilds its mesh
// at the end of the frame (EngineHost.Frame) or on Canvas.ForceUpdateCanvases(): OnPopulateMesh
// fills a VertexHelper, every enabled BaseMeshEffect on the object modifies it, and the resulting
// vertex list is kept in Graphic.builtVertices.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public struct UIVertex
    {
        public Vector3 position;
        public Vector3 normal;
        public Vector4 tangent;
        public Color32 color;
        public Vector4 uv0;
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        static Material s_DefaultUI;
        public static Material defaultGraphicMaterial
        {
            get { return s_DefaultUI ?? (s_DefaultUI = new Material(Shader.Find("UI/Default")) { name = "Default UI Material" }); }
        }

        [SerializeField] protected Material m_Material;
        [SerializeField] Color m_Color = Color.white;
        [NonSerialized] UnityAction m_OnDirtyVertsCallback;
        [NonSerialized] bool m_VertsDirty;
        [NonSerialized] List<UIVertex> m_Built = new List<UIVertex>();

        public virtual Color color
        {
            get { return m_Color; }
            set { if (m_Color.Equals(value)) return; m_Color = value; SetVerticesDirty(); }
        }
        public virtual Material material
        {
            get { return m_Material != null ? m_Material : defaultGraphicMaterial; }
            set { m_Material = value; }
        }
        public RectTransform rectTransform { get { return transform as RectTransform; } }

        /// <summary>Stand-in: the vertices of the last rebuild, after the mesh effects ran.</summary>
        public IReadOnlyList<UIVertex> builtVertices { get { return m_Built; } }

        public virtual void SetAllDirty() { SetVerticesDirty(); }

        public virtual void SetVerticesDirty()
        {
            if (!IsActive()) return;
            m_VertsDirty = true;
            if (!s_Queue.Contains(this)) s_Queue.Add(this);
            if (m_OnDirtyVertsCallback != null) m_OnDirtyVertsCallback();
        }

        public void RegisterDirtyVerticesCallback(UnityAction action) { m_OnDirtyVertsCallback += action; }

        protected override void OnEnable() { SetAllDirty(); }
        protected override void OnDisable() { s_Queue.Remove(this); }

        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
            Rect r = rectTransform.rect;
            AddQuad(vh, r.xMin, r.yMin, r.xMax, r.yMax, new Rect(0f, 0f, 1f, 1f));
        }

        // One quad, bottom-left, top-left, top-right, bottom-right, as Unity's simple image.
        protected void AddQuad(VertexHelper vh, float x0, float y0, float x1, float y1, Rect uv)
        {
            Color32 c = color;
            int start = vh.currentVertCount;
            vh.AddVert(new Vector3(x0, y0), c, new Vector2(uv.xMin, uv.yMin));
            vh.AddVert(new Vector3(x0, y1), c, new Vector2(uv.xMin, uv.yMax));
            vh.AddVert(new Vector3(x1, y1), c, new Vector2(uv.xMax, uv.yMax));
            vh.AddVert(new Vector3(x1, y0), c, new Vector2(uv.xMax, uv.yMin));
            vh.AddTriangle(start, start + 1, start + 2);
            vh.AddTriangle(start + 2, start + 3, start);
        }

        void Rebuild()
        {
            if (!this || !m_VertsDirty || !IsActive()) return;
            m_VertsDirty = false;
            var vh = new VertexHelper();
            OnPopulateMesh(vh);
            foreach (BaseMeshEffect effect in GetComponents<BaseMeshEffect>())
                if (effect.enabled) effect.ModifyMesh(vh);
            m_Built = vh.m_Verts;
        }

        static readonly List<Graphic> s_Queue = new List<Graphic>();

        static Graphic() { EngineHost.Frame += RebuildDirty; }

        // Graphics dirtied while this runs wait for the next call, as in Unity. A failing mesh
        // effect is reported and the others still rebuild.
        internal static void RebuildDirty()
        {
            Graphic[] batch = s_Queue.ToArray();
            s_Queue.Clear();
            foreach (Graphic g in batch)
                try { g.Rebuild(); } catch (Exception ex) { EngineHost.Report(ex); }
        }
    }

    public abstract class MaskableGraphic : Graphic { }

    public abstract class BaseMeshEffect : UIBehaviour
    {
        [NonSerialized] Graphic m_Graphic;

        protected Graphic graphic
        {
            get { if (m_Graphic == null) m_Graphic = GetComponent<Graphic>(); return m_Graphic; }
        }

        protected override void OnEnable() { if (graphic != null) graphic.SetVerticesDirty(); }
        protected override void OnDisable() { if (graphic != null) graphic.SetVerticesDirty(); }

        public abstract void ModifyMesh(VertexHelper vh);
    }

    public class VertexHelper : IDisposable
    {
        internal List<UIVertex> m_Verts = new List<UIVertex>();

        public int currentVertCount { get { return m_Verts.Count; } }

        public void Clear() { m_Verts = new List<UIVertex>(); }
        public void Dispose() { Clear(); }

        public void PopulateUIVertex(ref UIVertex vertex, int i) { vertex = m_Verts[i]; }
        public void SetUIVertex(UIVertex vertex, int i) { m_Verts[i] = vertex; }

        public void AddVert(Vector3 position, Color32 color, Vector2 uv0)
        {
            AddVert(new UIVertex { position = position, color = color, uv0 = uv0, normal = Vector3.back, tangent = new Vector4(1f, 0f, 0f, -1f) });
        }
        public void AddVert(UIVertex v) { m_Verts.Add(v); }
        // Triangle indices are not kept: only the vertex list (Graphic.builtVertices) is read back here.
        public void AddTriangle(int idx0, int idx1, int idx2) { }

        public void AddUIVertexQuad(UIVertex[] verts)
        {
            int start = m_Verts.Count;
            for (int i = 0; i < 4; i++) AddVert(verts[i]);
            AddTriangle(start, start + 1, start + 2);
            AddTriangle(start + 2, start + 3, start);
        }
    }
}
