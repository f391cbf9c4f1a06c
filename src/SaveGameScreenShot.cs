/*
 * Renders a camera once into its target texture, crops a 386 by 526 area around the screen centre,
 * and writes it as SaveShot.png into the given folder. A write failure is logged as a warning and
 * not rethrown.
 */
using UnityEngine;
using System.IO;

public static class SaveGameScreenShot
{
    static Texture2D texture;

	public static void TakeShot(Camera cam, string path)
	{
        cam.gameObject.SetActive(true);
        cam.Render();
        cam.gameObject.SetActive(false);

        RenderTexture.active = cam.targetTexture;
        // The previous shot's texture is released before a new one is made.
        Object.Destroy(texture);
        texture = new Texture2D(386, 526, TextureFormat.RGB24, false);

        // 193 and 263 are half of 386 and 526, so the crop is centred on the screen.
        texture.ReadPixels(new Rect(Screen.width / 2 - 193, Screen.height / 2 - 263, 386, 526), 0, 0);
        texture.Apply();
        RenderTexture.active = null;

        byte[] bytes = texture.EncodeToPNG();
        try
        {
            File.WriteAllBytes(path + "/SaveShot.png",bytes);
        }
        catch(System.Exception ex)
        {
            Debug.LogWarning("Write " + path + "/SaveShot.png failed : " + ex.ToString());
        }
    }
}
