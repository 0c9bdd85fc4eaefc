// Stand-in for Unity (UnityEngine.Camera): a perspective or orthographic view looking along its transform's forward,
// projecting between the world and the screen; nothing is rendered.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public bool orthographic;
        public float orthographicSize = 5f;

        /// <summary>
        /// This is always the screen's width over its height and cannot be set, while Unity's
        /// aspect can be assigned.
        /// </summary>
        public float aspect { get { return (float)Screen.width / Screen.height; } }

        // The enabled camera tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (Object o in Engine.SceneObjects(typeof(Camera), false))
                    if (((Camera)o).CompareTag("MainCamera")) return (Camera)o;
                return null;
            }
        }

        float HalfHeightAt(float z) { return orthographic ? orthographicSize : z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float hh = HalfHeightAt(local.z);
            if (hh == 0f) return new Vector3(0.5f, 0.5f, local.z);
            return new Vector3(0.5f + 0.5f * local.x / (hh * aspect), 0.5f + 0.5f * local.y / hh, local.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float hh = HalfHeightAt(position.z);
            Vector3 local = new Vector3((position.x * 2f - 1f) * hh * aspect, (position.y * 2f - 1f) * hh, position.z);
            return transform.position + transform.rotation * local;
        }
        public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }
        public Vector3 ScreenToViewportPoint(Vector3 position) { return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z); }
        public Ray ViewportPointToRay(Vector3 position)
        {
            Vector3 near = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            Vector3 dir = orthographic ? transform.forward : near - transform.position;
            return new Ray(near, dir);
        }
        public Ray ScreenPointToRay(Vector3 position) { return ViewportPointToRay(ScreenToViewportPoint(position)); }
    }
}
