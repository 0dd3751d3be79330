/*
 * Declares currency kinds and the callback that receives an ad's show result.
 */
using UnityEngine.Advertisements;
using UnityEngine;

public enum CurrencyTypes
{
    CREDIT,
    CRYSTAL,
    NONE
}

public delegate void AdResultEventHandler(ShowResult adResult);
