// Stand-in for the game engine's ScrollRect and layout components (UnityEngine.UI): scroll positions,
// movement settings, layout sizes and spacing as plain state; nothing scrolls or is laid out by itself.
// Written from what the game's scripts call.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public partial class ScrollRect : UIBehaviour
	{
		public enum MovementType { Unrestricted = 0, Elastic = 1, Clamped = 2 }

		public RectTransform content;
		public bool horizontal = true;
		public bool vertical = true;
		public MovementType movementType = MovementType.Elastic;
		public float elasticity = 0.1f;
		public Vector2 velocity;
		/// <summary>0 is the left or bottom end, 1 the right or top end.</summary>
		public Vector2 normalizedPosition;

		public float horizontalNormalizedPosition
		{
			get { return normalizedPosition.x; }
			set { SetPosition(new Vector2(value, normalizedPosition.y)); }
		}

		public float verticalNormalizedPosition
		{
			get { return normalizedPosition.y; }
			set { SetPosition(new Vector2(normalizedPosition.x, value)); }
		}

		public void StopMovement() { velocity = Vector2.zero; }
	}

	[RequireComponent(typeof(RectTransform))]
	public partial class LayoutElement : UIBehaviour
	{
		public float minHeight = -1f;
	}

	[RequireComponent(typeof(RectTransform))]
	public partial class AspectRatioFitter : UIBehaviour
	{
		public float aspectRatio = 1f;
	}

	[RequireComponent(typeof(RectTransform))]
	public abstract partial class LayoutGroup : UIBehaviour { }

	public abstract partial class HorizontalOrVerticalLayoutGroup : LayoutGroup
	{
		public float spacing;
	}

	public partial class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }

	public partial class GridLayoutGroup : LayoutGroup
	{
		public Vector2 cellSize = new Vector2(100f, 100f);
	}
}
