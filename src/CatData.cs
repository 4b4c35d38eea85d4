/// <summary>
/// A serializable pair: a save count and an unlocked flag.
/// </summary>
[System.Serializable]
internal class CatData
{
    public int NumSaves;
    public bool Unlocked;
}
