/*
 * Fills one news panel from a NewsData entry. The text is set at once, while the image loads in a
 * parallel coroutine. The downloaded texture is stored back on the entry, so later panels for the
 * same entry reuse it without another download.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[AddComponentMenu("Scripts/GUI/News/News Info Row GUI")]
public class NewsInfoRowGUI : MonoBehaviour
{
    private NewsData _RepresentedData;

    public RawImage NewsImage;
    public Text NewsText;



    public void InitializeInfoRow(NewsData RepresentedData)
    {
        _RepresentedData = RepresentedData;
        if (_RepresentedData != null)
        {
            StartCoroutine(UpdateRow());
        }
    }

    private IEnumerator UpdateRow()
    {

        StartCoroutine("GetTextureForImage");

        NewsText.text = _RepresentedData.NewsTitle + "\n" + string.Join("\n", _RepresentedData.NewsTexts);
        // Scales the text with screen height; at 1080 pixels, 32.4 rounds to 32.
        NewsText.fontSize = Mathf.RoundToInt(Screen.height * 0.03f);


        // Waits so the layout has sized the text; vertical scrolling is then enabled only when the
        // text is taller than its parent.
        yield return new WaitForEndOfFrame();
        RectTransform newsTextParent = NewsText.transform.parent as RectTransform;
        if (newsTextParent != null)
        {
            newsTextParent.GetComponent<ScrollRect>().vertical = NewsText.rectTransform.rect.height > newsTextParent.rect.height;
        }
    }

    private IEnumerator GetTextureForImage()
    {
        if (_RepresentedData.NewsImage != null)
        {
            NewsImage.texture = _RepresentedData.NewsImage;
            NewsImage.color = Color.white;
        }
        else
        {
            // The image stays hidden during the download, and stays hidden if the download fails.
            NewsImage.color = Color.clear;
            NewsImage.texture = null;

            WWW webCall = new WWW(_RepresentedData.ImageUrl);
            yield return webCall;

            if (!string.IsNullOrEmpty(webCall.error))
            {
                Debug.LogError("There was an error during the call!\n" + webCall.error);
                yield break;
            }

            RectTransform imageRect = NewsImage.GetComponent<RectTransform>();
            if (imageRect != null)
            {
                // The texture starts at the image rect's size, cut to whole pixels, or at 350 by
                // 197 when there is no RectTransform, before the downloaded image is loaded into
                // it.
                int width = (int)imageRect.rect.width;
                int height = (int)imageRect.rect.height;

                _RepresentedData.NewsImage = new Texture2D(width, height);
            }
            else
            {
                _RepresentedData.NewsImage = new Texture2D(350, 197);
            }
            webCall.LoadImageIntoTexture(_RepresentedData.NewsImage);

            NewsImage.texture = _RepresentedData.NewsImage;
            NewsImage.color = Color.white;
        }
    }
}
