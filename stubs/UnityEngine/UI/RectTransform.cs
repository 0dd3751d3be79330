// Stand-in for the game engine's RectTransform, Canvas and CanvasGroup (the UI's side of the engine):
// anchors, pivot, size and the anchored position kept as plain state, nothing laid out or drawn.
// Written from what the game's scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// A Transform with a rectangle. The rectangle's size is sizeDelta plus the parent rectangle's size
	/// times the anchors' span; a rectangle without a RectTransform parent is sizeDelta. The anchored
	/// position is the local position less the anchor reference point, so moving the transform moves it.
	/// Changing anchors, pivot or size keeps the anchored positions of this and of the rectangles under
	/// it, as the engine does. In prefab files set these in the RectTransform's "fields" ("anchorMin",
	/// "anchorMax", "sizeDelta", "anchoredPosition", "m_Pivot"), in that order.
	/// </summary>
	public partial class RectTransform : Transform
	{
		public enum Axis { Horizontal = 0, Vertical = 1 }

		public enum Edge { Left = 0, Right = 1, Top = 2, Bottom = 3 }

		[SerializeField] Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
		[SerializeField] Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);
		[SerializeField] Vector2 m_SizeDelta = new Vector2(100f, 100f);
		[SerializeField] Vector2 m_Pivot = new Vector2(0.5f, 0.5f);

		internal override void CopyLocalTo(Transform other)
		{
			base.CopyLocalTo(other);
			if (other is RectTransform r)
			{
				r.m_AnchorMin = m_AnchorMin;
				r.m_AnchorMax = m_AnchorMax;
				r.m_SizeDelta = m_SizeDelta;
				r.m_Pivot = m_Pivot;
			}
		}

		public Vector2 anchorMin
		{
			get { return m_AnchorMin; }
			set { Reshape(() => m_AnchorMin = value); }
		}

		public Vector2 anchorMax
		{
			get { return m_AnchorMax; }
			set { Reshape(() => m_AnchorMax = value); }
		}

		public Vector2 sizeDelta
		{
			get { return m_SizeDelta; }
			set { Reshape(() => m_SizeDelta = value); }
		}

		public Vector2 anchoredPosition
		{
			get
			{
				Vector2 r = ReferencePoint();
				return new Vector2(localPosition.x - r.x, localPosition.y - r.y);
			}
			set
			{
				Vector2 r = ReferencePoint();
				localPosition = new Vector3(r.x + value.x, r.y + value.y, localPosition.z);
			}
		}

		/// <summary>The rectangle in local space: its corner lies at minus the pivot times the size.</summary>
		public Rect rect
		{
			get
			{
				Vector2 size = Size();
				return new Rect(-m_Pivot.x * size.x, -m_Pivot.y * size.y, size.x, size.y);
			}
		}

		public void SetSizeWithCurrentAnchors(Axis axis, float size)
		{
			Vector2 parentSize = ParentSize();
			Vector2 delta = m_SizeDelta;
			if (axis == Axis.Horizontal) delta.x = size - parentSize.x * (m_AnchorMax.x - m_AnchorMin.x);
			else delta.y = size - parentSize.y * (m_AnchorMax.y - m_AnchorMin.y);
			sizeDelta = delta;
		}

		Vector2 ParentSize()
		{
			return parent is RectTransform p ? p.Size() : Vector2.zero;
		}

		Vector2 Size()
		{
			Vector2 p = ParentSize();
			return new Vector2(p.x * (m_AnchorMax.x - m_AnchorMin.x) + m_SizeDelta.x, p.y * (m_AnchorMax.y - m_AnchorMin.y) + m_SizeDelta.y);
		}

		/// <summary>The point of the parent's rectangle (in its local space) that the anchored position counts from.</summary>
		Vector2 ReferencePoint()
		{
			if (!(parent is RectTransform p)) return Vector2.zero;
			Rect pr = p.rect;
			float ax = m_AnchorMin.x + (m_AnchorMax.x - m_AnchorMin.x) * m_Pivot.x;
			float ay = m_AnchorMin.y + (m_AnchorMax.y - m_AnchorMin.y) * m_Pivot.y;
			return new Vector2(pr.x + pr.width * ax, pr.y + pr.height * ay);
		}

		/// <summary>Applies a change of anchors or size, keeping the anchored positions of this rectangle and those under it.</summary>
		void Reshape(Action change)
		{
			var kept = new List<KeyValuePair<RectTransform, Vector2>>();
			Collect(this, kept);
			change();
			foreach (var k in kept) k.Key.anchoredPosition = k.Value;
		}

		static void Collect(RectTransform t, List<KeyValuePair<RectTransform, Vector2>> into)
		{
			into.Add(new KeyValuePair<RectTransform, Vector2>(t, t.anchoredPosition));
			foreach (Transform c in t.children)
				if (c is RectTransform r) Collect(r, into);
		}
	}

	/// <summary>The root of a UI: disabling it hides its UI (a hidden button cannot be pressed).</summary>
	[RequireComponent(typeof(RectTransform))]
	public partial class Canvas : Behaviour { }

	/// <summary>Fades and locks a part of the UI: interactable = false stops the Selectables under it.</summary>
	public partial class CanvasGroup : Behaviour
	{
		public float alpha = 1f;
		public bool interactable = true;
	}
}
