// Stand-in for Unity's Bounds (an axis-aligned box): only the members the game's scripts and the engine stand-in use.
using System;

namespace UnityEngine
{
    public struct Bounds
    {
        Vector3 centerValue;
        Vector3 extentsValue;

        public Bounds(Vector3 center, Vector3 size)
        {
            centerValue = center;
            extentsValue = size * 0.5f;
        }

        public Vector3 size
        {
            get { return extentsValue * 2f; }
        }

        public Vector3 min
        {
            get { return centerValue - extentsValue; }
        }

        public Vector3 max
        {
            get { return centerValue + extentsValue; }
        }

        // Slab test. True when the ray (not the line behind its origin) meets the box; distance is
        // where it enters along the ray, negative when the origin is already inside.
        public bool IntersectRay(Ray ray, out float distance)
        {
            Vector3 o = ray.origin;
            Vector3 d = ray.direction;
            Vector3 lo = min;
            Vector3 hi = max;
            float tmin = float.NegativeInfinity;
            float tmax = float.PositiveInfinity;
            distance = 0f;
            if (!Slab(o.x, d.x, lo.x, hi.x, ref tmin, ref tmax)
                || !Slab(o.y, d.y, lo.y, hi.y, ref tmin, ref tmax)
                || !Slab(o.z, d.z, lo.z, hi.z, ref tmin, ref tmax))
            {
                return false;
            }
            if (tmin > tmax || tmax < 0f)
            {
                return false;
            }
            distance = tmin;
            return true;
        }

        static bool Slab(float origin, float direction, float lo, float hi, ref float tmin, ref float tmax)
        {
            if (Math.Abs(direction) < 1E-07f)
            {
                return origin >= lo && origin <= hi;
            }
            float t1 = (lo - origin) / direction;
            float t2 = (hi - origin) / direction;
            if (t1 > t2)
            {
                float swap = t1;
                t1 = t2;
                t2 = swap;
            }
            if (t1 > tmin)
            {
                tmin = t1;
            }
            if (t2 < tmax)
            {
                tmax = t2;
            }
            return true;
        }
    }
}
