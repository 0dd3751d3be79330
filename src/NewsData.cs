using UnityEngine;

public class NewsData
{
    /// <summary>
    /// Null until first downloaded from ImageUrl; the texture is then kept here, so later rows
    /// reuse it.
    /// </summary>
    public Texture2D NewsImage;
    public string NewsTitle;
    public string[] NewsTexts;

    /// <summary>
    /// The url/file/whatever the news image is accessed with, when not loaded already
    /// </summary>
    public string ImageUrl;
}
