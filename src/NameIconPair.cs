/*
 * Pairs a name string with a Sprite, and Unity can serialize it.
 */
using System;
using UnityEngine;

[Serializable]
public class NameIconPair
{
    public String Name;
    public Sprite Icon;
}
