// Stands in for UnityEngine.Camera: Camera.main (tag "MainCamera", or an object named "Main Camera"),
// and a real perspective or orthographic projection between world, viewport and screen points.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public delegate void CameraCallback(Camera cam);

        float m_Aspect = -1f;

        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        /// <summary>The viewport rectangle, in 0..1 of the screen.</summary>
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

        public float aspect { get { return m_Aspect > 0f ? m_Aspect : (float)pixelWidth / pixelHeight; } set { m_Aspect = value; } }
        public int pixelWidth { get { return (int)(Screen.width * rect.width); } }
        public int pixelHeight { get { return (int)(Screen.height * rect.height); } }
        Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, pixelWidth, pixelHeight); } }

        public static Camera main
        {
            get
            {
                Camera named = null;
                foreach (Component c in EngineHost.SceneComponents())
                {
                    if (!(c is Camera cam) || !cam.isActiveAndEnabled) continue;
                    if (cam.CompareTag("MainCamera")) return cam;
                    // The fallback to an object named "Main Camera" is this stub's own rule.
                    // Unity's Camera.main gives null when no enabled camera has the MainCamera
                    // tag.
                    if (named == null && cam.name == "Main Camera") named = cam;
                }
                return named;
            }
        }

        // Half extents of the view at camera-space depth z.
        Vector2 HalfExtents(float z)
        {
            float h = orthographic ? orthographicSize : z * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            return new Vector2(h * aspect, h);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            Vector2 e = HalfExtents(l.z);
            return new Vector3((l.x / e.x + 1f) * 0.5f, (l.y / e.y + 1f) * 0.5f, l.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector2 e = HalfExtents(position.z);
            Vector3 l = new Vector3((position.x * 2f - 1f) * e.x, (position.y * 2f - 1f) * e.y, position.z);
            return transform.position + transform.rotation * l;
        }

        /// <summary>
        /// This is private in this stub, while Unity's Camera makes ViewportToScreenPoint and
        /// ScreenToViewportPoint public.
        /// </summary>
        Vector3 ViewportToScreenPoint(Vector3 p)
        {
            Rect r = pixelRect;
            return new Vector3(r.x + p.x * r.width, r.y + p.y * r.height, p.z);
        }
        Vector3 ScreenToViewportPoint(Vector3 p)
        {
            Rect r = pixelRect;
            return new Vector3((p.x - r.x) / r.width, (p.y - r.y) / r.height, p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position) { return ViewportToScreenPoint(WorldToViewportPoint(position)); }
        public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }
    }
}
