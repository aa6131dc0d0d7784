// Stand-in for the VR SDK's menu geometry: blank meshes for the menus that take them.
using UnityEngine;

namespace Gvr.Internal
{
    public class UiGeometry
    {
        static UiGeometry instance;
        public Mesh MeshForEnabledMenu = new Mesh { name = "MeshForEnabledMenu" };
        public Mesh meshForsettingsMenu = new Mesh { name = "meshForsettingsMenu" };

        public static UiGeometry Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new UiGeometry();
                }
                return instance;
            }
        }
    }
}
