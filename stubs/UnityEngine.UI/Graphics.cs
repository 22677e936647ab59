// Stands in for Unity's UI Text, Image and RawImage (and UnityEngine.TextAnchor). Text lays out one
// quad per character (line breaks included) with a fixed advance and line height of fontSize; its
// quads run top-left, top-right, bottom-right, bottom-left. Image and RawImage are one quad over
// their rect (a Filled image is cut horizontally by fillAmount).
using System;

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
}

namespace UnityEngine.UI
{
    /// <summary>
    /// This Text has no font. Unity's Text draws nothing without a font, while this one always lays
    /// out its quads.
    /// </summary>
    public class Text : MaskableGraphic
    {
        [SerializeField] string m_Text = "";
        [SerializeField] int m_FontSize = 14;
        [SerializeField] TextAnchor m_Alignment = TextAnchor.UpperLeft;

        public virtual string text
        {
            get { return m_Text; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    if (string.IsNullOrEmpty(m_Text)) return;
                    m_Text = "";
                }
                else if (m_Text != value) m_Text = value;
                else return;
                SetVerticesDirty();
            }
        }
        public int fontSize
        {
            get { return m_FontSize; }
            set { if (m_FontSize == value) return; m_FontSize = value; SetVerticesDirty(); }
        }

        /// <summary>Width of the longest line: its characters times the advance (fontSize).</summary>
        public virtual float preferredWidth
        {
            get
            {
                int longest = 0;
                foreach (string line in m_Text.Split('\n')) longest = Math.Max(longest, line.Length);
                return longest * m_FontSize;
            }
        }

        protected override void OnPopulateMesh(VertexHelper vh)
        {
            Rect r = rectTransform.rect;
            float size = m_FontSize;
            string[] lines = m_Text.Split('\n');
            int column = (int)m_Alignment % 3, row = (int)m_Alignment / 3;
            float height = lines.Length * size;
            // There is no wrapping, overflow, line spacing or rich text here, so lines break only
            // at '\n'. Unity's Text wraps to the rect by default.
            float top = row == 0 ? r.yMax : row == 1 ? r.center.y + height / 2f : r.yMin + height;
            Color32 c = color;
            for (int l = 0; l < lines.Length; l++)
            {
                string line = lines[l];
                float width = line.Length * size;
                float x = column == 0 ? r.xMin : column == 1 ? r.center.x - width / 2f : r.xMax - width;
                float y1 = top - l * size, y0 = y1 - size;
                int count = line.Length + (l < lines.Length - 1 ? 1 : 0);
                for (int i = 0; i < count; i++)
                {
                    float x0 = x + i * size, x1 = i < line.Length ? x0 + size : x0;
                    vh.AddUIVertexQuad(new[]
                    {
                        new UIVertex { position = new Vector3(x0, y1), color = c, uv0 = new Vector2(0f, 1f) },
                        new UIVertex { position = new Vector3(x1, y1), color = c, uv0 = new Vector2(1f, 1f) },
                        new UIVertex { position = new Vector3(x1, y0), color = c, uv0 = new Vector2(1f, 0f) },
                        new UIVertex { position = new Vector3(x0, y0), color = c, uv0 = new Vector2(0f, 0f) },
                    });
                }
            }
        }
    }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple = 0, Sliced = 1, Tiled = 2, Filled = 3 }

        [SerializeField] Sprite m_Sprite;
        [SerializeField] Type m_Type = Type.Simple;
        [SerializeField] float m_FillAmount = 1f;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { if (m_Sprite == value) return; m_Sprite = value; SetAllDirty(); }
        }
        public Type type
        {
            get { return m_Type; }
            set { if (m_Type == value) return; m_Type = value; SetVerticesDirty(); }
        }
        public float fillAmount
        {
            get { return m_FillAmount; }
            set { value = Mathf.Clamp01(value); if (m_FillAmount == value) return; m_FillAmount = value; SetVerticesDirty(); }
        }

        /// <summary>
        /// Sliced and Tiled draw as Simple here, with no sprite borders or repeats, and Filled only
        /// cuts from the left. Unity's Image has fillMethod and fillOrigin, with Radial360 as the
        /// default method.
        /// </summary>
        protected override void OnPopulateMesh(VertexHelper vh)
        {
            Rect r = rectTransform.rect;
            float fill = m_Type == Type.Filled ? m_FillAmount : 1f;
            AddQuad(vh, r.xMin, r.yMin, r.xMin + r.width * fill, r.yMax, new Rect(0f, 0f, fill, 1f));
        }
    }

    public class RawImage : MaskableGraphic
    {
        [SerializeField] Texture m_Texture;
        [SerializeField] Rect m_UVRect = new Rect(0f, 0f, 1f, 1f);

        public Texture texture
        {
            get { return m_Texture; }
            set { if (m_Texture == value) return; m_Texture = value; SetAllDirty(); }
        }
        public Rect uvRect
        {
            get { return m_UVRect; }
            set { if (m_UVRect.Equals(value)) return; m_UVRect = value; SetVerticesDirty(); }
        }

        protected override void OnPopulateMesh(VertexHelper vh)
        {
            Rect r = rectTransform.rect;
            AddQuad(vh, r.xMin, r.yMin, r.xMax, r.yMax, m_UVRect);
        }
    }
}
