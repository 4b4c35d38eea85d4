/*
 * Checks the main menu outside a round: how gallery cards read each kind's JSON record in
 * PlayerPrefs, swiping the gallery, the reset touch, the sound toggle with its stored choice, and
 * the analytics requests, read from the lines WWW logs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    static PassportScreen Card(string name)
    {
        return Object.FindObjectsOfType<PassportScreen>().Single(p => p.NameText.text == name && p.transform.parent != null);
    }

    [Fact]
    public void TheGalleryShowsLockedUnlockedAndUpsellCards()
    {
        Game.Start("Pirate", "{\"NumSaves\":2,\"Unlocked\":true}");
        Program.Wait(1);
        PassportScreen pirate = Card("Pirate"), royal = Card("Royal"), tabby = Card("Tabby");
        // A card part in use sits at local z -3 and one not in use at 10, and the asserts read
        // card state from that.
        Assert.Equal(-3, pirate.Default.transform.localPosition.z);
        Assert.Equal(-3, pirate.Unlocks.transform.localPosition.z);
        Assert.Equal("Unlocked", pirate.HatText.text);
        Assert.Equal("4 saves", pirate.CigarText.text);
        Assert.Equal("2", pirate.NumSavedText.text);
        // The full-version part is pushed to z 10 for Pirate but not for Royal, which the free app
        // does not unlock.
        Assert.Equal(10, pirate.GetFullVersion.transform.position.z);

        Assert.Equal(-3, royal.Locked.transform.localPosition.z);
        Assert.Equal(10, royal.Default.transform.localPosition.z);
        Assert.Equal(Color.black, royal.CatPreview.color);
        Assert.Equal("Unlock at score 5", royal.UnlockText.text);
        Assert.NotEqual(10, royal.GetFullVersion.transform.position.z);

        Assert.Equal(10, tabby.Unlocks.transform.localPosition.z);
        Assert.Equal(Color.white, tabby.CatPreview.color);
    }

    [Fact]
    public void ASwipeMovesTheGalleryAndItSpringsBackPastEitherEnd()
    {
        Game.Start();
        Program.Wait(1);
        Transform strip = MainMenu.Instance.transform;
        // One drag across most of the 640-wide screen moves the strip to between -12 and -9;
        // further drags pin it at -48 at one end and 0 at the other, however many are made.
        Program.Drag(600, 300, 40, 300);
        Program.Wait(1);
        Assert.InRange(strip.position.x, -12, -9);

        for (int i = 0; i < 8; i++) Program.Drag(600, 300, 40, 300);
        Program.Wait(1);
        Assert.Equal(-48, strip.position.x, 2);

        for (int i = 0; i < 12; i++) Program.Drag(40, 300, 600, 300);
        Program.Wait(1);
        Assert.Equal(0, strip.position.x, 2);
    }

    [Fact]
    public void ATouchOnTheMenuItselfResetsHighScoresAndSaves()
    {
        Game.Start("highscore", 9);
        PlayerStats.SetHighscoreBroken(4);
        Program.Wait(1);
        BeltObject tabby = Game.Kind("Tabby");
        tabby.Hit(Game.Blocks("BeltLeft").First());
        // A tap at this world point, on no named button, resets both high scores and Tabby's save
        // count.
        Game.Tap(new Vector3(-2.9f, -4.6f, 0));
        Assert.Equal(0, PlayerStats.GetHighscoreOriginal());
        Assert.Equal(0, PlayerStats.GetHighscoreBroken());
        Assert.Equal(0, tabby.NumSaves);
        Assert.Contains("\"NumSaves\":0", PlayerPrefs.GetString("Tabby"));
    }

    [Fact]
    public void TheSoundToggleStopsAndStartsTheMusicAndItsChoiceIsAppliedAtStart()
    {
        Game.Start();
        Program.Wait(1.1f);
        AudioSource music = SoundManager.Instance.Background;
        Assert.True(music.isPlaying);
        Game.Tap("SoundToggle");
        Assert.False(music.isPlaying);
        Assert.Equal("soundoff", Game.Named("SoundToggle").GetComponent<SpriteRenderer>().sprite.name);

        // Rebuild keeps PlayerPrefs, so the off choice is read at start; toggling on stores
        // soundenabled as 1.
        Game.Rebuild();
        Program.Wait(1.1f);
        Assert.False(SoundManager.Instance.Background.isPlaying);
        Assert.False(SoundManager.Instance.SoundEnabled);
        Game.Tap("SoundToggle");
        Assert.True(SoundManager.Instance.Background.isPlaying);
        Assert.Equal(1, PlayerPrefs.GetInt("soundenabled"));
    }

    [Fact]
    public void AnalyticsRequestsTheCollectAddressWithTheirParameters()
    {
        Game.Start();
        Program.Wait(0.1f);
        GoogleAnalytics.Instance.TrackScreen("Main Menu");
        GoogleAnalytics.Instance.TrackEvent("round", "over", "original", 3);
        // Trim drops the carriage return that a Windows line end leaves after splitting on
        // newline.
        string[] hits = Game.Log.ToString().Split('\n').Where(l => l.StartsWith("WWW ")).ToArray();
        const string collect = "WWW http://www.google-analytics.com/collect?v=1&sr=640x960&tid=UA-0000000-1&aid=example.tapgame&av=1.0&an=Tap+Game&cid=headless-device";
        // Each hit shares the collect base, whose sr comes from the 640 by 960 Screen and cid from
        // the fixed device id; spaces are escaped as plus.
        Assert.Equal(collect + "&cd=Main+Menu&t=screenview", hits[0].Trim());
        Assert.Equal(collect + "&t=event&ec=round&ea=over&el=original&ev=3", hits[1].Trim());
    }
}
