// Stand-in for Unity's Camera: a pinhole projection from the camera's transform and field of
// view (screen or targetTexture size); Render draws nothing.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public RenderTexture targetTexture { get; set; }

        // The enabled camera tagged MainCamera, else the first enabled camera found.
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (Camera c in Physics.Live<Camera>())
                {
                    if (!c.enabled) continue;
                    if (c.gameObject.tag == "MainCamera") return c;
                    if (first == null) first = c;
                }
                return first;
            }
        }

        public void Render() { }

        float PixelWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
        float PixelHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }

        // Half the view's height at distance 1.
        float HalfHeight { get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad * 0.5f); } }

        Vector3 ToCamera(Vector3 world)
        {
            return Quaternion.Inverse(transform.rotation) * (world - transform.position);
        }

        Vector3 FromCamera(Vector3 local)
        {
            return transform.position + transform.rotation * local;
        }

        // x, y in 0..1 across the view, z the distance in front of the camera
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 p = ToCamera(position);
            float hh = HalfHeight;
            float hw = hh * PixelWidth / PixelHeight;
            return new Vector3(0.5f + p.x / p.z / (2f * hw), 0.5f + p.y / p.z / (2f * hh), p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * PixelWidth, v.y * PixelHeight, v.z);
        }

        // z is the distance in front of the camera
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float hh = HalfHeight;
            float hw = hh * PixelWidth / PixelHeight;
            float vx = position.x / PixelWidth - 0.5f;
            float vy = position.y / PixelHeight - 0.5f;
            return FromCamera(new Vector3(vx * 2f * hw * position.z, vy * 2f * hh * position.z, position.z));
        }

        // From the near plane through the screen point.
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 near = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            Vector3 far = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane + 1f));
            return new Ray(near, far - near);
        }
    }
}
