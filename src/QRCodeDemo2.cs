/*
 * Immediate-mode test screen for QR decoding. Each OnGUI pass draws the selected image at 512 by
 * 512, plus a row of buttons to pick among testImages. Two decode buttons pass that image's pixels
 * and size to the decoder, one unchanged and one flipped vertically. The decoded text or an error
 * message is kept in _decodedString and drawn below.
 */
using UnityEngine;

public class QRCodeDemo2 : MonoBehaviour
{
    private string _decodedString = "";
    public Texture2D[] testImages;
    /// <summary>
    /// Index into testImages; it starts at 0, so testImages needs at least one image or the first
    /// label draw throws.
    /// </summary>
    private int current;

    private void OnGUI()
    {
        GUILayout.BeginArea(new Rect(10, 10, Screen.width - 20, Screen.height - 20));
        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.Label(testImages[current], new GUILayoutOption[2]
        {
      GUILayout.Width(512f),
      GUILayout.Height(512f)
        });
        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();
        GUILayout.BeginHorizontal();
        for (int index = 0; index < testImages.Length; ++index)
        {
            // Tints the selected image's button cyan; the color is reset to white after the loop
            // so later controls are not tinted.
            GUI.color = index == current ? Color.cyan : Color.white;
            if (GUILayout.Button(testImages[index].name))
            {
                current = index;
                // Clears the old result so it is not shown next to a different image.
                _decodedString = "";
            }
        }
        GUI.color = Color.white;
        GUILayout.EndHorizontal();
        GUILayout.Space(10f);
        if (GUILayout.Button("Decode"))
        {
            // GetPixels32 needs the texture to be readable in its import settings.
            Color32[] pixels32 = testImages[current].GetPixels32();
            int width = testImages[current].width;
            int height = testImages[current].height;
            Antares.QRCode.Result result = Antares.QRCode.QRCodeProcessor.Decode(pixels32, width, height);
            // A null result means no code was found, and the old text is replaced with an error
            // message.
            if (result != null)
            {
                _decodedString = result.Text;
            }
            else
            {
                _decodedString = "Error while reading QRCode Image!";
            }
        }
        if (GUILayout.Button("Decode Flip Vertical"))
        {
            Color32[] pixels32 = testImages[current].GetPixels32();
            int width = testImages[current].width;
            int height = testImages[current].height;
            Antares.QRCode.Result result = Antares.QRCode.QRCodeProcessor.DecodeFlipVertical(pixels32, width, height);
            if (result != null)
            {
                _decodedString = result.Text;
            }
            else
            {
                _decodedString = "Error while reading QRCode Image!";
            }
        }
        GUILayout.Space(10f);
        GUILayout.Label("Decoded text:");
        GUILayout.Label(_decodedString);
        GUILayout.EndArea();
    }
}
