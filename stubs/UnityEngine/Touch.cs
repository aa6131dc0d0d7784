// Stand-in for Unity's Touch: only the members the game's scripts and the Input stand-in use.
namespace UnityEngine
{
    public struct Touch
    {
        public int fingerId { get; set; }
        public TouchPhase phase { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
    }
}
