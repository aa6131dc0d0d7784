// Stand-in for Unity's PlayMode, with Unity's values.
namespace UnityEngine
{
    public enum PlayMode
    {
        StopSameLayer = 0,
        StopAll = 4
    }
}
