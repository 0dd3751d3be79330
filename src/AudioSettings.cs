/*
 * A component holding only two inspector-set strings for music and sound, with no behaviour of its
 * own.
 */
using UnityEngine;

public class AudioSettings : MonoBehaviour {
    public string IsMusicEnabled;
    public string IsSoundsEnabled;
}
