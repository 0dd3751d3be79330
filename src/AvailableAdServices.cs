/*
 * Enumerates selectable ad services; MEDIATED, being first, is the default value.
 */
using UnityEngine;

using UnityEngine.Advertisements;

public enum AvailableAdServices
{
    MEDIATED,
    UNITY_ADS,
    GOOGLE_ADMOB
};
