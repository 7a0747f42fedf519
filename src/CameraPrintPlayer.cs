/*
 * Renders this object's camera into its target texture and copies it into a Texture2D.
 * CaptureAndSave writes that image as a PNG under the persistent data path, and Load reads a file
 * of the same name back into a texture.
 */
using System.IO;
using UnityEngine;

public class CameraPrintPlayer : MonoBehaviour
{
    private static CameraPrintPlayer instance;
    private Camera cam;

    public static CameraPrintPlayer Instance
    {
        get
        {
            return instance != null ? instance : instance = FindObjectOfType<CameraPrintPlayer>();
        }
    }

    private void Awake()
    {
        cam = GetComponent<Camera>();
    }

    public void Print()
    {
        // The image is rendered and read back once, then the texture is destroyed immediately, so
        // nothing is kept.
        Destroy(Capture());
    }

    public Texture2D Capture()
    {
        RenderTexture activeRenderTexture = RenderTexture.active;

        // ReadPixels reads from the active render texture, so the camera's target is made active
        // and the previous target is restored afterwards.
        RenderTexture.active = cam.targetTexture;

        cam.Render();

        Texture2D image = new Texture2D(cam.targetTexture.width, cam.targetTexture.height);
        image.ReadPixels(new Rect(0, 0, cam.targetTexture.width, cam.targetTexture.height), 0, 0);
        image.Apply();
        RenderTexture.active = activeRenderTexture;

        return image;
    }

    public string CaptureAndSave(Camera camera, string fileName)
    {
        var image = Capture();

        // Encode texture into PNG
        var bytes = image.EncodeToPNG();

        string localUserFilePath = Path.Combine(Application.persistentDataPath, fileName + ".png");

        File.WriteAllBytes(localUserFilePath, bytes);
        // Destroy the texture
        Destroy(image);
        Debug.Log(localUserFilePath);
        return localUserFilePath;
    }

    public Texture2D Load(string fileName)
    {
        string localpath = Path.Combine(Application.persistentDataPath, fileName + ".png");
        byte[] pngBytes = File.ReadAllBytes(localpath);
        // The size given here is only a starting value, because LoadImage resizes the texture to
        // the PNG's own dimensions.
        Texture2D tex = new Texture2D(cam.targetTexture.width, cam.targetTexture.height);
        tex.LoadImage(pngBytes);
        tex.Apply();
        return tex;
    }
}
