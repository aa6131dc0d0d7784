// Stand-in for Unity's rendering types (Renderer, Material, TextMesh, Camera...). Nothing is
// drawn: they keep the values the scripts set, for the host to show. Bounds are the object's
// position +- half its scale; a TextMesh's renderer bounds follow its text and character size.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class Mesh : Object
    {
    }

    public class Font : Object
    {
    }

    public class GUISkin : Object
    {
    }

    public class Material : Object
    {
        public Texture mainTexture;
        public Color color = Color.white;
        public Vector2 mainTextureScale = new Vector2(1, 1);

        public Material()
        {
        }

        public Material(Material source)
        {
            name = source.name;
            mainTexture = source.mainTexture;
            color = source.color;
            mainTextureScale = source.mainTextureScale;
        }

        public void SetColor(string propertyName, Color value)
        {
            // Only "_Color" is stored here, and any other property name is ignored, whereas
            // Unity's SetColor sets whichever color property the shader names.
            if (propertyName == "_Color")
            {
                color = value;
            }
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial = new Material { name = "Default-Material" };
        bool ownsMaterial;

        /// <summary>
        /// The first use copies the shared material, so later changes touch this renderer only.
        /// </summary>
        public Material material
        {
            get
            {
                if (!ownsMaterial)
                {
                    sharedMaterial = Instantiate(sharedMaterial);
                    ownsMaterial = true;
                }
                return sharedMaterial;
            }
            set
            {
                sharedMaterial = value;
                ownsMaterial = true;
            }
        }

        public Bounds bounds
        {
            get
            {
                var text = owner.components.OfType<TextMesh>().FirstOrDefault();
                var scale = transform.lossyScale;
                if (text == null)
                {
                    return new Bounds(transform.position, scale);
                }
                var lines = (text.text ?? string.Empty).Split('\n');
                var width = lines.Max(l => l.Length) * 0.5f * text.characterSize * Math.Abs(scale.x);
                var height = lines.Length * text.characterSize * Math.Abs(scale.y);
                return new Bounds(transform.position, new Vector3(width, height, 0));
            }
        }

        internal override void AfterClone()
        {
            ownsMaterial = false;
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class MeshFilter : Component
    {
        public Mesh mesh = new Mesh { name = "Mesh" };
    }

    public class TextMesh : Component
    {
        public string text = string.Empty;
        public Color color = Color.white;
        public float characterSize = 1;
    }

    public class GUITexture : Behaviour
    {
        public Rect pixelInset;
    }

    public class GUIText : Behaviour
    {
        public string text = string.Empty;
    }

    public class Collider : Component
    {
        public bool enabled = true;

        public Bounds bounds
        {
            get { return new Bounds(transform.position, transform.lossyScale); }
        }
    }

    public class BoxCollider : Collider
    {
    }

    /// <summary>
    /// An orthographic camera looking along +z.
    /// </summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public float aspect
        {
            // The aspect is taken from Screen here, whereas Unity's aspect follows the camera's
            // own viewport.
            get { return (float)Screen.width / Screen.height; }
        }

        /// <summary>
        /// The active camera tagged MainCamera, else the one on "Main Camera".
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (var go in Engine.objects)
                {
                    if (go.tag == "MainCamera" && !go.destroyed && go.activeInHierarchy)
                    {
                        return go.GetComponent<Camera>();
                    }
                }
                // Unity's Camera.main gives null when no active camera is tagged MainCamera, but
                // this stub falls back to the object named "Main Camera" instead.
                return GameObject.Find("Main Camera").GetComponent<Camera>();
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var p = transform.position;
            return new Vector3(
                p.x + (position.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect,
                p.y + (position.y / Screen.height - 0.5f) * 2 * orthographicSize,
                p.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var p = transform.position;
            return new Vector3(
                ((position.x - p.x) / (2 * orthographicSize * aspect) + 0.5f) * Screen.width,
                ((position.y - p.y) / (2 * orthographicSize) + 0.5f) * Screen.height,
                position.z - p.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), Vector3.forward);
        }
    }
}
