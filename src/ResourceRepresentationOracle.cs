using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The scene's list of flying resource objects, one per resource type.
/// </summary>
public class ResourceRepresentationOracle : MonoBehaviour
{
    public List<ResourceRepresentation> representations;
}
