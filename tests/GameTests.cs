/*
 * Plays rounds from outside. Each test starts from cleared PlayerPrefs and a random seed of 3,
 * moves the scene on only by taps and waited time, and checks what results. InReach runs frames
 * until a block of the wanted kind is in the pedal's reach, and Kick taps that belt's half of the
 * screen, so the kicking tests rely on the two together.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static GameManager;

public class GameTests
{
    [Fact]
    public void StartShowsTheMenuWithHighScoresAndACardPerEntryButScreenshots()
    {
        Game.Start("highscore", 7);
        // At 0.4 s the state is still NONE and by 0.6 s it is MAINMENU, so the menu comes up in
        // that window.
        Program.Wait(0.4f);
        Assert.Equal(GameState.NONE, Game.Manager.gameState);
        Program.Wait(0.2f);
        Assert.Equal(GameState.MAINMENU, Game.Manager.gameState);
        Assert.Equal("7", MainMenu.Instance.ScoreOriginal.text);
        Assert.Equal("0", MainMenu.Instance.ScoreArcade.text);
        string[] cards = Object.FindObjectsOfType<PassportScreen>().Where(p => p.transform.parent == MainMenu.Instance.transform)
            .Select(p => p.NameText.text).ToArray();
        Assert.Equal(new[] { "Apple", "Pear", "Tabby", "Ginger", "Pirate", "Royal" }, cards);
    }

    [Fact]
    public void AnOriginalRoundFillsBothBeltsAndNeverPutsTwoCatsInARow()
    {
        Game.Start();
        Game.Play();
        Program.Wait(4.5f);
        Assert.Equal(GameState.PLAYING, Game.Manager.gameState);
        Assert.DoesNotContain("Error", Game.Log.ToString());
        var types = new[] { "BeltLeft", "BeltRight" }.Select(belt => Game.Blocks(belt).Where(b => b.beltObject != null).Select(b => b.beltObject.type).ToList()).ToList();
        Assert.All(types, t => Assert.True(t.Count >= 7));
        Assert.Contains(types.SelectMany(t => t), t => t == BeltObject.BeltObjectType.BasicCat);
        // Zip pairs each kind with the next on the same belt, so no pair spans both belts; a
        // fruit-fruit pair must also occur, so the belts are not merely alternating.
        var pairs = types.SelectMany(t => t.Zip(t.Skip(1))).ToList();
        Assert.DoesNotContain(pairs, p => p.First != BeltObject.BeltObjectType.Fruit && p.Second != BeltObject.BeltObjectType.Fruit);
        Assert.Contains(pairs, p => p.First == BeltObject.BeltObjectType.Fruit && p.Second == BeltObject.BeltObjectType.Fruit);
    }

    [Fact]
    public void KickingACatInReachScoresAndTheCatFliesOffTheScreen()
    {
        Game.Start();
        Game.Play();
        BeltBlock block = Game.InReach(cat: true);
        BeltObject cat = block.beltObject;
        Assert.NotEqual(0, block.BeltObjectRenderer.transform.rotation.eulerAngles.z, 1);
        Game.Kick(block);
        Assert.StartsWith("kitten", block.GetComponent<AudioSource>().clip.name);
        Assert.Equal(1, Game.Manager.Score);
        Assert.Equal(1, cat.NumSaves);
        // After the kick the block shows nothing, and the one object tagged CleanOnStartup is a
        // copy carrying the cat's normal sprite.
        Assert.Null(block.BeltObjectRenderer.sprite);
        GameObject flying = GameObject.FindGameObjectsWithTag("CleanOnStartup").Single();
        Assert.Equal(cat.normalSprite, flying.GetComponent<SpriteRenderer>().sprite);
        float x = flying.transform.position.x;
        Program.Wait(2);
        Assert.True(Mathf.Abs(flying.transform.position.x) > Mathf.Abs(x) + 1);
        Program.Wait(8);
        Assert.True(flying == null);
    }

    [Fact]
    public void ACatAtTheSawEndsTheRoundAndOnlyABeatenHighScoreIsKept()
    {
        Game.Start();
        Game.Play();
        Game.Kick(Game.InReach(cat: true));
        Game.WaitFor(GameState.GAMEOVER);
        Assert.Contains(Object.FindObjectsOfType<Zaag>(), z => z.Blade.sprite == z.BladeBlood);
        Assert.True(SoundManager.Instance.Saw.isPlaying);
        Assert.Equal(1, PlayerStats.GetHighscoreOriginal());

        // Setting the state back to PLAYING restarts at once with the blades reset; this round
        // ends with no saves, and its 0 does not overwrite the stored 1.
        Game.Manager.gameState = GameState.PLAYING;
        Assert.All(Object.FindObjectsOfType<Zaag>(), z => Assert.Equal(z.BladeNormal, z.Blade.sprite));
        Game.WaitFor(GameState.GAMEOVER);
        Assert.Equal(0, Game.Manager.Score);
        Assert.Equal(1, PlayerStats.GetHighscoreOriginal());
    }

    [Fact]
    public void KickingAFruitEndsTheRound()
    {
        Game.Start();
        Game.Play();
        BeltBlock block = Game.InReach(cat: false);
        Game.Kick(block);
        // The fruit kick ends the round at once, with no frames run in between.
        Assert.Equal(GameState.GAMEOVER, Game.Manager.gameState);
        Assert.Equal("splat", block.GetComponent<AudioSource>().clip.name);
    }

    [Fact]
    public void SavesAreStoredAtGameOverAndShowInTheGalleryOfANewScene()
    {
        Game.Start();
        Game.Play();
        BeltBlock block = Game.InReach(cat: true);
        string name = block.beltObject.Name;
        Game.Kick(block);
        Game.WaitFor(GameState.GAMEOVER);

        // Rebuild keeps PlayerPrefs, unlike Start, so the save must come back from storage.
        Game.Rebuild();
        Program.Wait(1);
        Assert.Equal(1, Game.Kind(name).NumSaves);
        PassportScreen card = Object.FindObjectsOfType<PassportScreen>().Single(p => p.NameText.text == name && p.transform.parent != null);
        Assert.Equal("1", card.NumSavedText.text);
    }
}
