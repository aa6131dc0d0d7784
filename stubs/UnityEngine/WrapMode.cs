// Stand-in for Unity's WrapMode: the values the game's scripts and the Animation stand-in use, with Unity's numbers.
namespace UnityEngine
{
    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Loop = 2,
        ClampForever = 8
    }
}
