// Stand-in for Unity's Camera and Ray: screen point (x, y) is world point (x, y); rays go along +z.
namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin { get; set; }
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;
        public float nearClipPlane { get; set; } = 0.3f;
        public RenderTexture targetTexture { get; set; }

        public static Camera main
        {
            get
            {
                foreach (Camera c in EngineLoop.All<Camera>())
                    if (c.isActiveAndEnabled && c.tag == "MainCamera") return c;
                return null;
            }
        }

        /// <summary>
        /// Both conversions return the point unchanged, whereas Unity's map it through the camera's
        /// projection.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
        public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
        public Ray ScreenPointToRay(Vector3 position) { return new Ray(new Vector3(position.x, position.y, transform.position.z), new Vector3(0, 0, 1)); }
        public void Render() { }
    }
}
