// Stand-in for Unity's Ray: only the members the game's scripts and the engine stand-in use.
using System;

namespace UnityEngine
{
    public struct Ray
    {
        Vector3 originValue;
        Vector3 directionValue;

        public Ray(Vector3 origin, Vector3 direction)
        {
            originValue = origin;
            directionValue = Normalized(direction);
        }

        public Vector3 origin
        {
            get { return originValue; }
        }

        // Always of length 1 (or zero when given a zero vector), as in Unity.
        public Vector3 direction
        {
            get { return directionValue; }
        }

        static Vector3 Normalized(Vector3 v)
        {
            float length = (float)Math.Sqrt(v.x * v.x + v.y * v.y + v.z * v.z);
            return length > 1E-05f ? v / length : new Vector3(0f, 0f, 0f);
        }
    }
}
