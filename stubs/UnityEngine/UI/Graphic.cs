// Stand-in for the game engine's UI graphics (UnityEngine.UI): Graphic, Text, Image and RawImage as
// plain state (text, colour, sprite, fill amount, texture) that the scripts set and read back; nothing
// is drawn. Written from what the game's scripts call.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public abstract partial class Graphic : UIBehaviour
	{
		public Color color = Color.white;

		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}

	public abstract partial class MaskableGraphic : Graphic { }

	public partial class Text : MaskableGraphic
	{
		[SerializeField] string m_Text = "";
		public Font font;
		public int fontSize = 14;
		public bool resizeTextForBestFit;

		/// <summary>Never null: setting null stores an empty text.</summary>
		public string text
		{
			get { return m_Text; }
			set { m_Text = value ?? ""; }
		}

		/// <summary>Nothing is laid out, so the best fit is the font size that is set.</summary>
		public TextGenerator cachedTextGenerator { get { return new TextGenerator { fontSizeUsedForBestFit = fontSize }; } }

		public TextGenerator cachedTextGeneratorForLayout { get { return cachedTextGenerator; } }
	}

	public partial class Image : MaskableGraphic
	{
		public Sprite sprite;
		[SerializeField] float m_FillAmount = 1f;

		/// <summary>Kept within 0..1.</summary>
		public float fillAmount
		{
			get { return m_FillAmount; }
			set { m_FillAmount = Mathf.Clamp01(value); }
		}
	}

	public partial class RawImage : MaskableGraphic
	{
		public Texture texture;
	}
}

namespace UnityEngine
{
	/// <summary>What laying out a Text gave (here only the font size that a best fit used).</summary>
	public partial class TextGenerator
	{
		public int fontSizeUsedForBestFit;
	}
}
