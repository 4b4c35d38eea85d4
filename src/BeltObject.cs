using UnityEngine;

/// <summary>
/// One kind of fruit or cat. BeltObjectManager holds one entry per kind, shared by every block that
/// shows it; a cat's saves and unlock flag are kept in PlayerPrefs under its Name.
/// </summary>
[System.Serializable]
public class BeltObject
{
    public enum BeltObjectType
    {
        Fruit,
        BasicCat,
        SpecialCat,
        Screenshot
    }

    public BeltObjectType type;
    public string Name;
    public Sprite normalSprite;
    public int ScoreToUnlock;
    public bool AvailableInFree;
    public ObjectUnlock[] Unlocks;

    private CatData _data;
    private CatData Data
    {
        get
        {
            // Read once, on first use; each extra is unlocked by the saves read back.
            if (_data == null)
            {
                string json = PlayerPrefs.GetString(Name);
                _data = (json == "") ? new CatData() : JsonUtility.FromJson<CatData>(json);
                if (Unlocks != null)
                {
                    foreach (ObjectUnlock unlock in Unlocks)
                    {
                        unlock.Unlocked = _data.NumSaves >= unlock.numSavesForUnlock;
                    }
                }
            }
            return _data;
        }
    }

    public int NumSaves
    {
        get { return Data.NumSaves; }
    }

    /// <summary>
    /// Only special cats are locked until unlocked.
    /// </summary>
    public bool Unlocked
    {
        get { return type != BeltObjectType.SpecialCat || Data.Unlocked; }
    }

    public Sprite GetNormalSprite()
    {
        return normalSprite;
    }

    public void SetUnlocked()
    {
        Data.Unlocked = true;
    }

    public void SaveData()
    {
        PlayerPrefs.SetString(Name, JsonUtility.ToJson(Data));
    }

    public void ResetData()
    {
        Data.NumSaves = 0;
        Data.Unlocked = false;
        if (Unlocks != null)
        {
            foreach (ObjectUnlock unlock in Unlocks)
            {
                unlock.Unlocked = false;
            }
        }
        SaveData();
    }

    /// <summary>
    /// The object has come in reach of the pedal: it wiggles until it leaves.
    /// </summary>
    public void SetActive(BeltBlock block)
    {
        iTween.PunchRotation(block.BeltObjectRenderer.gameObject, iTween.Hash("z", 20f, "time", 1f));
    }

    public void SetInactive(BeltBlock block)
    {
        iTween.Stop(block.BeltObjectRenderer.gameObject);
        block.BeltObjectRenderer.gameObject.transform.rotation = Quaternion.identity;
    }

    /// <summary>
    /// The pedal struck the object: a cat is saved and kicked off the belt, a fruit ends the round.
    /// </summary>
    public void Hit(BeltBlock block)
    {
        AudioSource source = block.GetComponent<AudioSource>();
        if (type == BeltObjectType.Fruit)
        {
            SoundManager.Instance.PlaySplat(source);
            GameManager.Instance.gameState = GameManager.GameState.GAMEOVER;
            return;
        }

        Data.NumSaves++;
        if (Unlocks != null)
        {
            foreach (ObjectUnlock unlock in Unlocks)
            {
                if (!unlock.Unlocked && NumSaves >= unlock.numSavesForUnlock)
                {
                    unlock.Unlocked = true;
                    UnlockScreen.Instance.UpgradeUnlocked(unlock);
                }
            }
        }
        SoundManager.Instance.PlayKittenSound(source);

        // A copy hops off the belt; BeltObjectAnimator slides it away once the hop completes.
        Transform cat = block.BeltObjectRenderer.transform;
        GameObject copy = Object.Instantiate(cat.gameObject, cat.position, cat.rotation) as GameObject;
        copy.tag = "CleanOnStartup";
        copy.AddComponent<BeltObjectAnimator>();
        iTween.MoveTo(copy, iTween.Hash("y", cat.position.y + 1f, "time", 0.3f, "easetype", iTween.EaseType.easeOutQuad, "oncomplete", "OnCompleteAnimation", "oncompleteparams", block.belt));
        block.BeltObjectRenderer.sprite = null;

        GameManager.Instance.CatSaved(block);
        BeltObjectManager.Instance.CheckUnlocks();
    }

    /// <summary>
    /// A cat reached the saw; Zaag shows the blood and ends the round.
    /// </summary>
    public void Saw(BeltBlock block)
    {
        SoundManager.Instance.PlaySaw(block.GetComponent<AudioSource>());
    }
}
