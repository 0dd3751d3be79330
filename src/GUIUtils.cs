/*
 * Extension helpers for RectTransform: re-anchoring an element while keeping its position, and a
 * depth-first search of a UI hierarchy by object name.
 */
using UnityEngine;

public static class GUIUtils
{
    public static void ChangeAnchor(this RectTransform GuiElement, Vector2 AnchorMin, Vector2 AnchorMax)
    {
        Vector2 oldPosition = GuiElement.localPosition;
        Vector2 oldSize = new Vector2(GuiElement.rect.width, GuiElement.rect.height);

        GuiElement.anchorMin = AnchorMin;
        GuiElement.anchorMax = AnchorMax;

        GuiElement.localPosition = oldPosition;
        // sizeDelta equals the rect size only when anchorMin and anchorMax are the same point, so
        // the old size is kept exactly only for point anchors.
        GuiElement.sizeDelta = oldSize;
    }


    public static RectTransform GetChild(this RectTransform GuiElement, string Name)
    {
        if (GuiElement.name == Name)
        {
            return GuiElement;
        }

        // Preorder search: the element itself is checked first, then each child subtree in order,
        // and the first match wins.
        foreach (RectTransform child in GuiElement)
        {
            RectTransform tempRef = GetChild(child, Name);
            if (tempRef != null)
            {
                return tempRef;
            }
        }

        return null;
    }
    public static T GetChild<T>(this RectTransform GuiElement, string Name) where T : Component
    {
        if (GuiElement.name == Name)
        {
            // A node with the right name but no T returns null, so the caller's loop moves on to
            // the next sibling; at the root, this ends the search.
            return GuiElement.GetComponent<T>();
        }

        foreach (RectTransform child in GuiElement)
        {
            T tempRef = GetChild<T>(child, Name);
            if (tempRef != null)
            {
                return tempRef;
            }
        }

        return null;
    }
}
