// Stand-in for Unity's SendMessageOptions, with Unity's values.
namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }
}
