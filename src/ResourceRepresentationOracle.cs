// The scene's list of flying resource objects, one per resource type.
using UnityEngine;
using System.Collections.Generic;

public class ResourceRepresentationOracle : MonoBehaviour
{
    public List<ResourceRepresentation> representations;
}
