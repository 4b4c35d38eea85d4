/*
 * Holds the global sound flag, persisted in PlayerPrefs as "soundenabled" with 1 for on and -1 for
 * off, and plays effects on caller-supplied AudioSources only while sound is on.
 */
using UnityEngine;
using System.Collections;
using JalleMex;

public class SoundManager : Singleton<SoundManager> {
	
	public AudioClip[] KittenAudios;
	public AudioClip SplatSound;
	
	public AudioSource Saw;
	
	public AudioSource Background;
	
	private bool _soundEnabled = true;
	public bool SoundEnabled
	{
		get {return _soundEnabled;}
	}
	
    void Start()
    {
        StartCoroutine(StartAudio());
    }
	
	void Update()
	{
		
	}
	
	private IEnumerator StartAudio()
	{
		// A missing key reads as 0, so the first run stores 1 and sound defaults to on; off is
		// stored as -1 so it isn't caught by this check.
		if(PlayerPrefs.GetInt("soundenabled") == 0) {
			PlayerPrefs.SetInt("soundenabled", 1);
		}
		
		// The flag loads only after a one-second wait; until then SoundEnabled reports its default
		// of true.
		yield return new WaitForSeconds(1f);
		
		_soundEnabled = PlayerPrefs.GetInt("soundenabled") == 1;
		
		if (_soundEnabled)
		{
			Background.Play();
		}
		else
		{
			Background.Stop();
		}
	}
	
	public void ToggleSound()
	{
		_soundEnabled = !_soundEnabled;
		
		if (_soundEnabled)
		{
			PlayerPrefs.SetInt("soundenabled", 1);
			Background.Play();
		}
		else
		{
			PlayerPrefs.SetInt("soundenabled", -1);
			Background.Stop();
		}
	}
	
	public void PlayKittenSound(AudioSource source)
	{
		if (_soundEnabled)
		{
			// Random.Range with ints excludes the max, so any index from 0 to Length - 1 can be
			// picked.
			source.clip = KittenAudios[Random.Range(0, KittenAudios.Length)];
			source.Play();
		}
	}
	
	public void PlaySplat(AudioSource source)
	{
		if (_soundEnabled)
		{
			source.clip = SplatSound;
			source.Play();
		}
	}
	
	public void PlaySaw(AudioSource source)
	{
		if (_soundEnabled)
		{
			source.clip = SplatSound;
			source.Play();
			Saw.Play();
		}
	}
}
