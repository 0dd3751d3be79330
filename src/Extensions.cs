using UnityEngine;

public static class Extensions
{
    /// <summary>
    /// Gets the child recoursively
    /// </summary>
    /// <returns>The child.</returns>
    /// <param name="Element">Element.</param>
    /// <param name="Name">Name.</param>
    public static Transform GetChild(this Transform Element, string Name)
    {
        // Depth-first search that checks the element itself first, so a transform whose own name
        // matches is returned before any child.
        if (Element.name == Name)
        {
            return Element;
        }

        foreach (Transform child in Element)
        {
            Transform found = GetChild(child, Name);
            if (found != null)
            {
                return found;
            }

        }

        // Null when no transform in the subtree has the name.
        return null;
    }
}
