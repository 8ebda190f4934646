/*
 * Shows a remote or cached picture on a RawImage and falls back to a default sprite's texture when
 * a download fails. LoadImage picks a URL, then either reads the cached copy from disk or
 * downloads it. Both coroutines set the texture and send OnImageDownloaded to the listener.
 * Helpers copy a sprite into its own texture and build a 64-bit string hash.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using AldaRex;

[RequireComponent(typeof(RawImage))]
public class UI_Image : MonoBehaviour
{
    public RawImage imgIcon;
    Sprite defaultSprite = null;
	GameObject listener;

    void Awake()
    {
        if (imgIcon == null)
            imgIcon = GetComponent<RawImage>();
    }

    /// <summary>
    /// A null sprite is ignored, leaving both the current texture and the default unchanged.
    /// </summary>
    public void AssignDefault(Sprite sprite)
    {
        if (sprite != null)
        {
            if (imgIcon == null)
                imgIcon = GetComponent<RawImage>();

            defaultSprite = sprite;
            imgIcon.texture = defaultSprite.texture;
        }
    }

    public static Texture2D textureFromSprite(Sprite sprite)
    {
        // A sprite cut from a larger texture has its pixels copied into a new texture of its own
        // size, for example a 64-pixel-wide sprite on a 512-wide sheet. Otherwise the shared
        // texture itself is returned.
        if (sprite.rect.width != sprite.texture.width)
        {
            Texture2D newText = new Texture2D((int)sprite.rect.width, (int)sprite.rect.height);
            Color[] newColors = sprite.texture.GetPixels((int)sprite.textureRect.x,
                                                         (int)sprite.textureRect.y,
                                                         (int)sprite.textureRect.width,
                                                         (int)sprite.textureRect.height);
            newText.SetPixels(newColors);
            newText.Apply();
            return newText;
        }
        else
            return sprite.texture;
    }

	public void	LoadImage(string fb_id, bool bFacebookProfile = true, GameObject listener = null)
	{
        if (!string.IsNullOrEmpty(fb_id))
        {
            this.listener = listener;
            // Check if picture has been downloaded before
            string imgPath = "http://graph.facebook.com/{0}/picture?type={1}";
			string imageSize = "large"; // "small", "normal", "large", "square"
			imgPath = string.Format(imgPath, fb_id, imageSize);
            // When the flag is false, fb_id is used directly as the URL and the template is not
            // used.
            if (!bFacebookProfile)
            {
                imgPath = fb_id;
            }

            // check local disk
            if (PR_CacheManager.HasCachedImage(imgPath))
            {
                // A cached image is applied only while the object is active; otherwise the call
                // does nothing further.
                if (gameObject.activeSelf)
                    StartCoroutine(ApplyLocalTexture(imgPath));
            }
            else
            {
				// remove problematic non-ascii character
				imgPath = imgPath.Replace("#x0026;", "");
                StartCoroutine(DownloadPicture(imgPath));
            }
        }
	}

    IEnumerator DownloadPicture(string url)
    {
        // download image
        WWW www = new WWW(url);
        yield return www;

        // set image; a failed download still gives a texture (a question mark), so the error decides
        if (string.IsNullOrEmpty(www.error))
        {
            Texture2D img = www.texture;
            imgIcon.texture = img;

            PR_CacheManager.AddImageToCache (url, img);

            // Only a successful download notifies the listener. On error, the default sprite's
            // texture is shown if one was assigned; otherwise the old texture stays.
            if (listener != null)
                listener.SendMessage ("OnImageDownloaded", SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            if (defaultSprite != null)
            {
                imgIcon.texture = defaultSprite.texture;
            }
        }
        www.Dispose();
    }

    IEnumerator ApplyLocalTexture(string path)
    {
        path = PR_CacheManager.GetLocalURL(path);
        WWW www = new WWW ("file://" + path);

        yield return www;

        if (string.IsNullOrEmpty(www.error))
            imgIcon.texture = www.texture;
        www.Dispose();

        // Unlike the download path, the listener is told even when the cached file failed to load.
        if (listener != null)
            listener.SendMessage("OnImageDownloaded", SendMessageOptions.DontRequireReceiver);
    }

    // Support image effect
    void FadeInImage()
    {
        LeanTween.value(gameObject, onValueUpdate, 0f, 1f, 0.5f);        
    }

    void onValueUpdate(float val)
    {
        Debug.Log("Blending texture : " + val);
        imgIcon.material.SetFloat("Blend", val);
    }

    public static long GetHashCodeInt64(string input)
	{
		string hashString1 = input.Substring(0, input.Length / 2);
		string hashString2 = input.Substring(input.Length / 2);

		// The first half's hash fills the upper 32 bits. The second half is cast through uint so
		// sign extension cannot set those bits. For "abcd" the halves are "ab" and "cd"; an odd
		// length puts the extra character in the second half.
		return ((long) hashString1.GetHashCode() << 32 | (long) (uint) hashString2.GetHashCode());
	}
}
