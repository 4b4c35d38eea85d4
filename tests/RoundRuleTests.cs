/*
 * Checks the rules of a round and of game over: the game-over buttons, belt speed-ups, unlocks of
 * special cats and their items, the free and paid apps, and the Arcade and Broken modes. Save
 * gives saves without kicks, and rounds are ended or restarted by setting gameState directly, so
 * the tests reach any score quickly.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static GameManager;

public class RoundRuleTests
{
    static Belt Belt(string name) { return Game.Named(name).GetComponent<Belt>(); }

    /// <summary>
    /// Always saves on the top block of the left belt, through the given kind's Hit or, with no
    /// kind, GameManager.CatSaved.
    /// </summary>
    static void Save(int times, BeltObject cat = null)
    {
        BeltBlock block = Game.Blocks("BeltLeft").First();
        for (int i = 0; i < times; i++)
        {
            if (cat != null) cat.Hit(block);
            else Game.Manager.CatSaved(block);
        }
    }

    [Theory]
    [InlineData(1, "I just saved 1 cat from")]
    [InlineData(2, "I just saved 2 cats from")]
    public void TheGameOverMenuPlaysAgainGoesToTheMenuAndShares(int score, string post)
    {
        Game.Start();
        Game.Play();
        Save(score);
        Game.Manager.gameState = GameState.GAMEOVER;
        Program.Wait(2.5f);
        Assert.Contains("Ad shown", Game.Log.ToString());
        Game.Tap("Share");
        // The share goes out as a logged feed post with cat or cats by the score, and the round
        // stays over.
        Assert.Contains(post, Game.Log.ToString());
        Assert.Equal(GameState.GAMEOVER, Game.Manager.gameState);
        Program.Wait(2.5f);
        Game.Tap("Again");
        Assert.Equal(GameState.PLAYING, Game.Manager.gameState);
        Game.Manager.gameState = GameState.GAMEOVER;
        Program.Wait(2.5f);
        Game.Tap("Menu");
        Assert.Equal(GameState.MAINMENU, Game.Manager.gameState);
    }

    [Fact]
    public void EveryFifteenthSaveSpeedsUpBothBeltsAndTheMaxSpeedNoticeShowsOnceARound()
    {
        Game.Start();
        Game.Manager.BeltMaxSpeed = 1.5f;
        Game.Play();
        Save(14);
        // After 14 saves the belts are still at 1.4; the 15th raises each by 0.2 to 1.6 and shows
        // the speed-up notice.
        Assert.Equal(1.4f, Belt("BeltLeft").BeltSpeed, 3);
        Save(1);
        Assert.Equal(1.6f, Belt("BeltLeft").BeltSpeed, 3);
        Assert.Equal(1.6f, Belt("BeltRight").BeltSpeed, 3);
        Assert.True(SpeedUp.Instance.Showing);

        Transform notice = MaxSpeed.Instance.transform;
        // Each pass checks that the max-speed notice scales in after 15 more saves and stays at
        // scale 0 after another 15; setting PLAYING starts a new round, where the notice can show
        // again.
        for (int round = 0; round < 2; round++)
        {
            Save(15);
            Program.Wait(0.6f);
            Assert.True(notice.localScale.x > 0.9f);
            Program.Wait(2);
            Save(15);
            Program.Wait(0.6f);
            Assert.Equal(0, notice.localScale.x, 3);
            Game.Manager.gameState = GameState.PLAYING;
            Save(15);
        }
    }

    [Fact]
    public void ASpecialCatUnlocksAtItsScoreAndTheGameOverUnlockScreenComesFirst()
    {
        Game.Start();
        Game.Play();
        // Pirate unlocks on the third Tabby save, not the second, and the unlock screen names it.
        Save(2, Game.Kind("Tabby"));
        Assert.False(Game.Kind("Pirate").Unlocked);
        Save(1, Game.Kind("Tabby"));
        Assert.True(Game.Kind("Pirate").Unlocked);
        Assert.Equal("Unlocked Pirate", UnlockScreen.Instance.UnlockedText.text);

        Game.Manager.gameState = GameState.GAMEOVER;
        Program.Wait(2.5f);
        Transform screen = GameOverUnlockScreen.Instance.transform;
        // At game over the unlock screen comes first at y -0.5 with the menu held at -20; a tap at
        // (-3, 4) leaves both, and a tap at (2, 0) swaps them.
        Assert.Equal(-0.5f, screen.position.y, 2);
        Assert.Equal("Pirate", GameOverUnlockScreen.Instance.unlockName.text);
        Game.Tap(new Vector3(-3, 4, 0));
        Assert.Equal(-0.5f, screen.position.y, 2);
        Assert.Equal(-20, GameOverMenu.Instance.transform.position.y, 2);
        Game.Tap(new Vector3(2, 0, 0));
        Program.Wait(2.5f);
        Assert.Equal(-20, screen.position.y, 2);
        Assert.Equal(0, GameOverMenu.Instance.transform.position.y, 2);
        Assert.Contains("Ad shown", Game.Log.ToString());
    }

    [Fact]
    public void TheFreeAppUnlocksOnlyCatsAvailableInItAndThePaidAppUnlocksTheRest()
    {
        // With Pirate already unlocked, five saves unlock nothing in the free app, not even Royal;
        // after switching to paid and restarting they do.
        Game.Start("Pirate", "{\"NumSaves\":0,\"Unlocked\":true}");
        Game.Play();
        Save(5, Game.Kind("Tabby"));
        Assert.False(Game.Kind("Royal").Unlocked);
        Assert.Null(BeltObjectManager.Instance.Unlock);

        Game.Manager.appType = AppType.PAID;
        Game.Manager.gameState = GameState.PLAYING;
        Save(5, Game.Kind("Tabby"));
        Assert.True(Game.Kind("Royal").Unlocked);
    }

    [Fact]
    public void TheHatAndCigarUnlockAtTheirSaves()
    {
        // Pirate starts at 1 save, so the hat unlocks at 2 and the cigar at 4, not 3.
        Game.Start("Pirate", "{\"NumSaves\":1,\"Unlocked\":true}");
        Game.Play();
        BeltObject pirate = Game.Kind("Pirate");
        Assert.False(pirate.Unlocks[0].Unlocked);
        Save(1, pirate);
        Assert.True(pirate.Unlocks[0].Unlocked);
        Assert.Equal("Unlocked Hat", UnlockScreen.Instance.UnlockedText.text);
        Save(1, pirate);
        Assert.False(pirate.Unlocks[1].Unlocked);
        Save(1, pirate);
        Assert.True(pirate.Unlocks[1].Unlocked);
        Assert.Equal("Unlocked Cigar", UnlockScreen.Instance.UnlockedText.text);
    }

    [Fact]
    public void TheFreeAppOpensTheStoreForArcadeAndStaysInTheMenu()
    {
        Game.Start();
        Program.Wait(1);
        Game.Tap("Arcade");
        Assert.Contains("OpenURL https://play.google.com/store/apps/details", Game.Log.ToString());
        Assert.Equal(GameState.MAINMENU, Game.Manager.gameState);
        Assert.Equal(GameType.ORIGINAL, Game.Manager.gameType);
    }

    [Fact]
    public void InThePaidAppArcadeSpeedsUpTheSavingBeltAndBrokenRandomizesBoth()
    {
        Game.Start();
        Game.Manager.appType = AppType.PAID;
        Program.Wait(1);
        Game.Tap("Arcade");
        Assert.Equal(GameType.ARCADE, Game.Manager.gameType);
        Save(1);
        // One Arcade save speeds only the left belt, where Save acts, from 1.4 to 1.415, while the
        // right stays at 1.4.
        Assert.Equal(1.415f, Belt("BeltLeft").BeltSpeed, 3);
        Assert.Equal(1.4f, Belt("BeltRight").BeltSpeed, 3);

        Game.Manager.gameState = GameState.MAINMENU;
        Program.Wait(2.5f);
        // After returning to the menu, Broken gives the belts different speeds within 1.4 to 3
        // after one save.
        Game.Tap("Broken");
        Assert.Equal(GameState.PLAYING, Game.Manager.gameState);
        Save(1);
        float left = Belt("BeltLeft").BeltSpeed, right = Belt("BeltRight").BeltSpeed;
        Assert.NotEqual(left, right);
        Assert.All(new[] { left, right }, s => Assert.InRange(s, 1.4f, 3f));
    }
}
