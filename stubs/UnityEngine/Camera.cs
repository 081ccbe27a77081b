// Stand-in for Unity's engine: Camera (maps screen and world linearly, like an unrotated orthographic camera) and
// the renderer-side types that only keep their values (Renderer, SpriteRenderer, Sprite, Texture, Terrain).
using UnityHost;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public bool orthographic = true;
        public float depth;

        // screen = (world - camera position) * pixelsPerUnit + screen centre; z of the screen point = depth.
        float PixelsPerUnit { get { return Screen.height / (2f * orthographicSize); } }

        public static Camera main
        {
            get
            {
                foreach (var c in Core.cameras)
                    if (c.isActiveAndEnabled && !c.m_Destroyed && c.CompareTag("MainCamera")) return c;
                return null;
            }
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var c = transform.position;
            float k = PixelsPerUnit;
            return new Vector3((position.x - c.x) * k + Screen.width / 2f, (position.y - c.y) * k + Screen.height / 2f, position.z - c.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var c = transform.position;
            float k = PixelsPerUnit;
            return new Vector3(c.x + (position.x - Screen.width / 2f) / k, c.y + (position.y - Screen.height / 2f) / k, c.z + position.z);
        }
        public Ray ScreenPointToRay(Vector3 pos)
        {
            var o = ScreenToWorldPoint(new Vector3(pos.x, pos.y, 0));
            var r = new Ray(o, Vector3.forward);
            var m = Input.mousePosition;
            r.m_FromPointer = Mathf.Abs(pos.x - m.x) < 0.01f && Mathf.Abs(pos.y - m.y) < 0.01f;
            return r;
        }
    }

    public class Renderer : Component
    {
        [SerializeField] internal bool m_Enabled = true;
        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Sprite : Object { internal Sprite() { } }

    public class Texture : Object { internal Texture() { } }

    public class Terrain : Behaviour { }
}
