// Stand-in for Unity's Space, with Unity's values.
namespace UnityEngine
{
    public enum Space
    {
        World = 0,
        Self = 1
    }
}
