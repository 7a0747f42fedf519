// Stand-in for UnityEngine's rendering types: cameras, renderers, materials, textures and sprites hold what is set on them; nothing is drawn.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public RenderTexture targetTexture;
        public float fieldOfView = 60f;

        public static Camera main =>
            Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));

        private float FocalLength => Screen.height / 2f / Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2f);

        public Ray ScreenPointToRay(Vector3 screenPoint)
        {
            var local = new Vector3(screenPoint.x - Screen.width / 2f, screenPoint.y - Screen.height / 2f, FocalLength);
            return new Ray(transform.position, (transform.rotation * local).normalized);
        }

        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            var local = Quaternion.Inverse(transform.rotation) * (world - transform.position);
            if (Mathf.Abs(local.z) < 1e-5f) local.z = 1e-5f;
            return new Vector3(Screen.width / 2f + local.x * FocalLength / local.z, Screen.height / 2f + local.y * FocalLength / local.z, local.z);
        }

        public void Render() { }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        public Material(string name) { this.name = name; }
        public Material(Material source) { name = source.name; color = source.color; mainTexture = source.mainTexture; }
        public void SetTexture(string property, Texture texture) { if (property == "_MainTex" || property == "_BaseMap") mainTexture = texture; }
        public void SetTextureOffset(string property, Vector2 offset) { }
        public void SetFloat(string property, float value) { }
        public void SetColor(string property, Color value) { if (property == "_Color" || property == "_BaseColor") color = value; }
    }

    public class Texture : Object
    {
        public int width = 256, height = 256;
    }

    public enum TextureFormat { RGB24, RGBA32, ARGB32 }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }
        public byte[] EncodeToPNG() => new byte[0];
        public bool LoadImage(byte[] data) => data != null;
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, name = texture?.name };
    }

    public class Renderer : Component
    {
        private Material[] materialsValue = new Material[0];
        public bool enabled = true;
        public Material material
        {
            get => materialsValue.Length > 0 ? materialsValue[0] : null;
            set { if (materialsValue.Length == 0) materialsValue = new Material[1]; materialsValue[0] = value; }
        }
        public Material sharedMaterial { get => material; set => material = value; }
        public Material[] materials { get => materialsValue; set => materialsValue = value ?? new Material[0]; }
        public Material[] sharedMaterials { get => materials; set => materials = value; }
        public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public static class RenderSettings
    {
        public static Material skybox;
    }
}
