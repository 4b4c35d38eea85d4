/*
 * Fills one passport card from a BeltObject: name, sprite, save count, unlock score, and hat and
 * cigar extras. Layers are shown or hidden by depth, the shown one at local z -3 and the others at
 * 10, choosing Locked, or Default plus Unlocks when extras exist. SetBeltObject is meant to run
 * once right after instantiation, as MainMenu does, because it rewrites placeholders in the
 * existing text.
 */
using UnityEngine;
using JalleMex;

public class PassportScreen : MonoBehaviour {
	
	public SpriteRenderer CatPreview;
	public TextMesh NumSavedText;
	public TextMesh NameText;

	public TextMesh UnlockText;
	
	public SpriteRenderer Hat;
	public SpriteRenderer Cigar;
	
	public TextMesh HatText;
	public TextMesh CigarText;
	
	public GameObject Default;
	public GameObject Locked;
	public GameObject Unlocks;
	
	private BeltObject _beltObject;
	
	public GameObject GetFullVersion;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void SetBeltObject(BeltObject target)
	{
		_beltObject = target;
		
		// "{score}" placeholders in the prefab text are replaced in place; a second call would
		// find none left and keep the first numbers.
		UnlockText.text = UnlockText.text.Replace("{score}", _beltObject.ScoreToUnlock.ToString());
		
		if (_beltObject.Unlocks != null && _beltObject.Unlocks.Length > 0)
		{
			for (int i = 0; i < _beltObject.Unlocks.Length; i++)
			{
				if (_beltObject.Unlocks[i].type == ObjectUnlock.UnlockType.Hat)
				{
					// Each extra's threshold goes into the label matching its type; unlocks of any
					// other type are skipped.
					HatText.text = HatText.text.Replace("{score}", _beltObject.Unlocks[i].numSavesForUnlock.ToString());
				}
				else if (_beltObject.Unlocks[i].type == ObjectUnlock.UnlockType.Cigar)
				{
					CigarText.text = CigarText.text.Replace("{score}", _beltObject.Unlocks[i].numSavesForUnlock.ToString());
				}
			}
		}
		
		NumSavedText.text = _beltObject.NumSaves.ToString();
		
		if (!_beltObject.Unlocked)
		{
			Default.transform.localPosition = new Vector3(Default.transform.localPosition.x, Default.transform.localPosition.y, 10f);
			Locked.transform.localPosition = new Vector3(Locked.transform.localPosition.x, Locked.transform.localPosition.y, -3f);
			Unlocks.transform.localPosition = new Vector3(Unlocks.transform.localPosition.x, Unlocks.transform.localPosition.y, 10f);
			
			// Locked cards show the preview as a black silhouette; unlocked ones use white,
			// leaving the sprite's own colors.
			CatPreview.color = Color.black;
		}
		else
		{
			Default.transform.localPosition = new Vector3(Default.transform.localPosition.x, Default.transform.localPosition.y, -3f);
			Locked.transform.localPosition = new Vector3(Locked.transform.localPosition.x, Locked.transform.localPosition.y, 10f);
			
			if (_beltObject.Unlocks != null && _beltObject.Unlocks.Length > 0)
			{
				Unlocks.transform.localPosition = new Vector3(Unlocks.transform.localPosition.x, Unlocks.transform.localPosition.y, -3f);
				
				for (int i = 0; i < _beltObject.Unlocks.Length; i++)
				{
					// Only earned extras switch their label to "Unlocked"; unearned ones keep the
					// threshold text.
					if (_beltObject.Unlocks[i].Unlocked)
					{
						if (_beltObject.Unlocks[i].type == ObjectUnlock.UnlockType.Hat)
						{
							HatText.text = "Unlocked";
						}
						else if (_beltObject.Unlocks[i].type == ObjectUnlock.UnlockType.Cigar)
						{
							CigarText.text = "Unlocked";
						}
					}
				}
			}
			else
			{
				Unlocks.transform.localPosition = new Vector3(Unlocks.transform.localPosition.x, Unlocks.transform.localPosition.y, 10f);
			}
			
			CatPreview.color = Color.white;
		}
		
		CatPreview.sprite = _beltObject.GetNormalSprite();
		
		NameText.text = _beltObject.Name;
		
		// The full-version prompt is pushed to z 10 in the paid app, and in the free app for
		// objects available in free; it stays in place only for free-app objects outside the free
		// set.
		if ((Singleton<GameManager>.Instance.appType == GameManager.AppType.FREE && _beltObject.AvailableInFree) || Singleton<GameManager>.Instance.appType == GameManager.AppType.PAID)
		{
			Vector3 pos = GetFullVersion.transform.position;
			pos.z = 10f;
			GetFullVersion.transform.position = pos;
		}
	}
}
