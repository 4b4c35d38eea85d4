/*
 * A serializable unlock entry with a type, a sprite, the number of saves required and a hidden
 * unlocked flag.
 */
using UnityEngine;

[System.Serializable]
public class ObjectUnlock
{
    public enum UnlockType
    {
        Hat,
        Cigar
    }

    public UnlockType type;
    public Sprite sprite;
    public int numSavesForUnlock;

    [HideInInspector]
    public bool Unlocked;
}
