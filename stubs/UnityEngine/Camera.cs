// Stand-in for the Unity engine (Camera): a perspective camera looking along +Z of its transform's rotation.
namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;

        public float aspect { get { return (float)Screen.width / Screen.height; } }

        // First enabled camera on an active object tagged MainCamera.
        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && c.isActiveAndEnabled) return c;
                }
                return null;
            }
        }

        float TanHalfFov { get { return System.MathF.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

        // Screen pixel (x, y) and a distance z in front of the camera -> world point.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float tan = TanHalfFov;
            float z = position.z;
            Vector3 local = new Vector3(
                (2f * position.x / Screen.width - 1f) * tan * aspect * z,
                (2f * position.y / Screen.height - 1f) * tan * z,
                z);
            return transform.position + transform.rotation * local;
        }

        // World point -> screen pixel (x, y) and z = distance along the camera's forward.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float tan = TanHalfFov;
            float z = local.z;
            return new Vector3(
                (local.x / (z * tan * aspect) + 1f) * 0.5f * Screen.width,
                (local.y / (z * tan) + 1f) * 0.5f * Screen.height,
                z);
        }

        // Ray from the near clip plane through the screen pixel (z ignored).
        public Ray ScreenPointToRay(Vector3 pos)
        {
            Vector3 origin = ScreenToWorldPoint(new Vector3(pos.x, pos.y, nearClipPlane));
            return new Ray(origin, origin - transform.position);
        }
    }
}
