// Stand-in for Unity's Resources: Load returns what the host registered under that path
// (Engine.Resource), and null otherwise.
namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path)
        {
            Object asset;
            return Engine.resources.TryGetValue(path, out asset) ? asset : null;
        }
    }
}
