// Stand-in for Unity's Random: only the members the game's scripts use, drawn from System.Random.
namespace UnityEngine
{
    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        // Integer range: min inclusive, max exclusive; min when they are equal.
        public static int Range(int min, int max)
        {
            lock (generator)
            {
                if (min < max)
                {
                    return (int)(min + generator.NextInt64((long)max - min));
                }
                if (min > max)
                {
                    return (int)(min - generator.NextInt64((long)min - max));
                }
                return min;
            }
        }

        // Float range: both ends inclusive.
        public static float Range(float min, float max)
        {
            double t;
            lock (generator)
            {
                t = generator.Next() / (double)(int.MaxValue - 1);
            }
            float value = (float)(min + (max - min) * t);
            float low = min < max ? min : max;
            float high = min < max ? max : min;
            return value < low ? low : (value > high ? high : value);
        }
    }
}
