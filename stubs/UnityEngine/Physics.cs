// Stand-in for Unity's Physics.Raycast: while the host points at an object, every raycast returns
// it if it is active and its Collider is enabled, and nothing otherwise.
namespace UnityEngine
{
    public struct RaycastHit
    {
        public Transform transform;
        public Collider collider;
        public Vector3 point;
        public float distance;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            return Raycast(origin, direction, out hitInfo);
        }

        /// <summary>
        /// Origin, direction and maxDistance are ignored and distance stays 0, while Unity traces
        /// the ray and gives the surface point it hit.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            var target = Engine.pointed;
            if (target == null || !target.activeInHierarchy)
            {
                return false;
            }
            var collider = target.GetComponent<Collider>();
            if (!collider.enabled)
            {
                return false;
            }
            hitInfo.transform = target.transform;
            hitInfo.collider = collider;
            hitInfo.point = target.transform.position;
            return true;
        }
    }
}
