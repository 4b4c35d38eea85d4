/*
 * Builds the game's whole scene in one call, clearing any earlier one first, by creating objects
 * at local positions and filling the scripts' public fields before any frame runs, so each
 * script's Start, which only comes at the next Engine.Frame, finds them set. Small helpers make a
 * bare object, a sprite, a text, a touch button, a box collider or an audio source, and Belt and
 * PassportItem assemble the two composite pieces from them. Depth decides touches: EasyTouch picks
 * the box nearest the camera at z -10, so screens at z -2 win over buttons at z -1.
 */
using System.Collections.Generic;
using JalleMex;
using UnityEngine;

/// <summary>
/// The host's part of loading the game's scene: makes one of each object that the scripts need, wired
/// the way their public fields expect. Art is blank placeholder sprites and sound blank clips;
/// templates stay off screen.
/// </summary>
public static class Scene
{
    public static void Build()
    {
        // Destroys every object from an earlier build and resets coroutines, trigger contacts and
        // the clock, so Build can run more than once; EasyTouch's OnDestroy also drops its old
        // static handlers.
        Engine.Clear();

        // At z -10 the camera is behind every object built here, so WorldToScreenPoint gives them
        // a positive depth, which Program's InView requires.
        GameObject camera = Object("Main Camera", null, 0, 0, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<AdService>();
        Object("EasyTouch", null, 0, 0).AddComponent<EasyTouch>();

        Object("GameManager", null, 0, 0).AddComponent<GameManager>();

        GameObject sound = Object("SoundManager", null, 0, 0);
        SoundManager soundManager = sound.AddComponent<SoundManager>();
        soundManager.KittenAudios = new[] { Clip("kitten1"), Clip("kitten2") };
        soundManager.SplatSound = Clip("splat");
        soundManager.Saw = Source(Object("Saw", sound, 0, 0), "saw");
        soundManager.Background = Source(Object("Background", sound, 0, 0), "music");

        BeltObjectManager beltObjects = Object("BeltObjectManager", null, 0, 0).AddComponent<BeltObjectManager>();
        // Pirate unlocks at score 3 and is in the free game, with a hat at 2 saves and a cigar at
        // 4; Royal unlocks at score 5 and is not in the free game.
        beltObjects.BeltObjects = new List<BeltObject>
        {
            Kind("Apple", BeltObject.BeltObjectType.Fruit),
            Kind("Pear", BeltObject.BeltObjectType.Fruit),
            Kind("Tabby", BeltObject.BeltObjectType.BasicCat),
            Kind("Ginger", BeltObject.BeltObjectType.BasicCat),
            Kind("Pirate", BeltObject.BeltObjectType.SpecialCat, 3, true,
                new ObjectUnlock { type = ObjectUnlock.UnlockType.Hat, sprite = Art("hat"), numSavesForUnlock = 2 },
                new ObjectUnlock { type = ObjectUnlock.UnlockType.Cigar, sprite = Art("cigar"), numSavesForUnlock = 4 }),
            Kind("Royal", BeltObject.BeltObjectType.SpecialCat, 5, false),
            Kind("Screenshot", BeltObject.BeltObjectType.Screenshot),
        };

        // One block template for both belts: the belt piece, its content's renderer, a collider, a sound.
        GameObject block = Sprite("BeltBlock", null, 0, 100, "belt");
        Box(block, 0.9f, 0.9f, 0, 0);
        block.AddComponent<AudioSource>();
        // The content renderer is a child 0.1 nearer the camera than the belt piece and starts
        // with no sprite; BeltObject.Hit copies this child and then clears its sprite.
        block.AddComponent<BeltBlock>().BeltObjectRenderer = Sprite("BeltObjectRenderer", block, 0, 0, null, -0.1f).GetComponent<SpriteRenderer>();

        Factory factory = Object("Factory", null, 0, 0).AddComponent<Factory>();
        // Belts start at their menu positions, four times PositionInGame, so x -6 and 6; each
        // pedal sits 0.9 toward the centre, and the out argument fills the Factory's pedal field
        // directly.
        factory.BeltLeft = Belt("BeltLeft", -1.5f, block, 0.9f, out factory.PedalLeft);
        factory.BeltRight = Belt("BeltRight", 1.5f, block, -0.9f, out factory.PedalRight);

        GameObject menu = Object("MainMenu", null, 0, 0);
        // A half-unit touch box offset to (-2.9, -4.6), just above the bottom edge of a camera of
        // orthographic size 5.
        Box(menu, 0.5f, 0.5f, -2.9f, -4.6f);
        MainMenu mainMenu = menu.AddComponent<MainMenu>();
        // Scores, and below them at y -1 the buttons, sit in three columns at x -1.8, 0 and 1.8.
        mainMenu.ScoreOriginal = Text("ScoreOriginal", menu, -1.8f, 0, "0");
        mainMenu.ScoreArcade = Text("ScoreArcade", menu, 0, 0, "0");
        mainMenu.ScoreBroken = Text("ScoreBroken", menu, 1.8f, 0, "0");
        mainMenu.ButtonOriginal = Button("Original", menu, -1.8f, -1);
        mainMenu.ButtonArcade = Button("Arcade", menu, 0, -1);
        mainMenu.ButtonBroken = Button("Broken", menu, 1.8f, -1);
        mainMenu.GetFullVersion = Sprite("GetFullVersion", menu, 0, -3, "fullversion", -1);
        mainMenu.PassportItem = PassportItem();

        // Starts at y -20, below the view, which ends 5 units under the camera.
        GameObject gameOver = Object("GameOverMenu", null, 0, -20);
        GameOverMenu gameOverMenu = gameOver.AddComponent<GameOverMenu>();
        gameOverMenu.ButtonAgain = Button("Again", gameOver, -1.8f, 0);
        gameOverMenu.ButtonMenu = Button("Menu", gameOver, 0, 0);
        gameOverMenu.ButtonShare = Button("Share", gameOver, 1.8f, 0);

        // At z -2 this 5 by 4 box is 8 units from the camera, against 9 for buttons at z -1, so
        // where they overlap EasyTouch picks the unlock screen.
        GameObject unlock = Object("GameOverUnlockScreen", null, 0, -20, -2);
        Box(unlock, 5, 4, 0, 0);
        GameOverUnlockScreen unlockScreen = unlock.AddComponent<GameOverUnlockScreen>();
        unlockScreen.unlockName = Text("UnlockName", unlock, 0, 1, "");
        unlockScreen.unlockPreview = Sprite("UnlockPreview", unlock, 0, 0, null).GetComponent<SpriteRenderer>();

        GameObject score = Object("ScoreScreen", null, 0, 12);
        score.AddComponent<ScoreScreen>().ScoreText = Text("Score", score, 0, -1.5f, "0");

        Sprite("MaxSpeed", null, 0, 2, "maxspeed", -2).AddComponent<MaxSpeed>();
        Sprite("SpeedUp", null, 0, 1, "speedup", -2).AddComponent<SpeedUp>();

        // Its preview and text hang at local y -8 and -8.8, so at world y 6 and 5.2 they sit just
        // over the top edge of 5.
        GameObject upgrade = Object("UnlockScreen", null, 0, 14, -2);
        UnlockScreen upgradeScreen = upgrade.AddComponent<UnlockScreen>();
        upgradeScreen.Preview = Sprite("UnlockScreenPreview", upgrade, 0, -8, null).GetComponent<SpriteRenderer>();
        upgradeScreen.UnlockedText = Text("UnlockedText", upgrade, 0, -8.8f, "");

        Object("Social", null, 0, 0).AddComponent<Social>();
        GoogleAnalytics analytics = Object("GoogleAnalytics", null, 0, 0).AddComponent<GoogleAnalytics>();
        analytics.propertyID = "UA-0000000-1";
        analytics.bundleID = "example.tapgame";
        analytics.appName = "Tap Game";
        analytics.appVersion = "1.0";

        // Button names this object's art "soundtoggle" from its name; the toggle script gets its
        // own on and off sprites.
        GameObject toggle = Button("SoundToggle", null, 2.8f, 4.4f).gameObject;
        ToggleAudioButton toggleAudio = toggle.AddComponent<ToggleAudioButton>();
        toggleAudio.SoundOnSprite = Art("soundon");
        toggleAudio.SoundOffSprite = Art("soundoff");
    }

    // A belt with its block container, the pedal's reach as its own collider, a pedal and a saw.
    static GameObject Belt(string name, float x, GameObject block, float pedalX, out GameObject pedal)
    {
        // The belt starts at x*4, the same point as PositionInMenu, with a 1 by 0.2 box at local y
        // -2.5, the pedal's height.
        GameObject obj = Object(name, null, x * 4, 0);
        Box(obj, 1, 0.2f, 0, -2.5f);
        Belt belt = obj.AddComponent<Belt>();
        belt.PositionInGame = new Vector3(x, 0, 0);
        belt.PositionInMenu = new Vector3(x * 4, 0, 0);
        belt.BeltLength = 10;
        // Blocks go under this child container; BeltBlock gets the one shared template, not a copy
        // per belt.
        belt.BlockContainer = Object(name + "Blocks", obj, 0, 0);
        belt.BeltBlock = block;
        pedal = Sprite(name + "Pedal", obj, pedalX, -2.5f, "pedal", -0.2f);
        pedal.AddComponent<Pedal>();
        // The saw, 4.3 below the belt's centre, has its own 1 by 0.4 box, so any box that overlaps
        // it sends OnTriggerEnter2D to Zaag.
        GameObject saw = Object(name + "Saw", obj, 0, -4.3f);
        Box(saw, 1, 0.4f, 0, 0);
        Zaag zaag = saw.AddComponent<Zaag>();
        zaag.BladeNormal = Art("blade");
        zaag.BladeBlood = Art("bladeblood");
        zaag.Blade = Sprite(name + "Blade", saw, 0, 0, "blade", -0.2f).GetComponent<SpriteRenderer>();
        return obj;
    }

    // A gallery card with every part PassportScreen fills.
    static GameObject PassportItem()
    {
        GameObject card = Object("PassportItem", null, 0, 100);
        PassportScreen passport = card.AddComponent<PassportScreen>();
        passport.CatPreview = Sprite("CatPreview", card, 0, 1, null).GetComponent<SpriteRenderer>();
        passport.NameText = Text("Name", card, 0, 2, "");
        passport.Default = Object("Default", card, 0, 0);
        passport.NumSavedText = Text("NumSaved", passport.Default, 0, 0, "");
        passport.Locked = Object("Locked", card, 0, 0);
        passport.UnlockText = Text("UnlockAt", passport.Locked, 0, 0, "Unlock at score {score}");
        passport.Unlocks = Object("Unlocks", card, 0, -1);
        passport.Hat = Sprite("Hat", passport.Unlocks, -1, 0, "hat").GetComponent<SpriteRenderer>();
        passport.Cigar = Sprite("Cigar", passport.Unlocks, 1, 0, "cigar").GetComponent<SpriteRenderer>();
        passport.HatText = Text("HatText", passport.Unlocks, -1, -0.7f, "{score} saves");
        passport.CigarText = Text("CigarText", passport.Unlocks, 1, -0.7f, "{score} saves");
        passport.GetFullVersion = Sprite("CardFullVersion", card, 0, -2.5f, "fullversion");
        return card;
    }

    /// <summary>
    /// With no unlocks passed, params makes Unlocks an empty array, not null; the sprite's name is
    /// the lower-case Name, as "pirate".
    /// </summary>
    static BeltObject Kind(string name, BeltObject.BeltObjectType type, int scoreToUnlock = 0, bool availableInFree = true, params ObjectUnlock[] unlocks)
    {
        return new BeltObject { Name = name, type = type, normalSprite = Art(name.ToLower()), ScoreToUnlock = scoreToUnlock, AvailableInFree = availableInFree, Unlocks = unlocks };
    }

    /// <summary>
    /// The position is set after parenting, so it is local to the parent; with no parent it is the
    /// world position.
    /// </summary>
    static GameObject Object(string name, GameObject parent, float x, float y, float z = 0)
    {
        var obj = new GameObject(name);
        if (parent != null) obj.transform.parent = parent.transform;
        obj.transform.localPosition = new Vector3(x, y, z);
        return obj;
    }

    static GameObject Sprite(string name, GameObject parent, float x, float y, string art, float z = 0)
    {
        GameObject obj = Object(name, parent, x, y, z);
        // With art null the renderer has no sprite, so its bounds are zero and Program's Look
        // skips it.
        obj.AddComponent<SpriteRenderer>().sprite = art == null ? null : Art(art);
        return obj;
    }

    static TextMesh Text(string name, GameObject parent, float x, float y, string text)
    {
        TextMesh mesh = Object(name, parent, x, y).AddComponent<TextMesh>();
        mesh.text = text;
        return mesh;
    }

    static EasyTouchButton Button(string name, GameObject parent, float x, float y)
    {
        // A button is a sprite at z -1 named by its lower-case name, with a 1 by 1 box that
        // EasyTouch can pick.
        GameObject obj = Sprite(name, parent, x, y, name.ToLower(), -1);
        Box(obj, 1, 1, 0, 0);
        return obj.AddComponent<EasyTouchButton>();
    }

    static void Box(GameObject obj, float width, float height, float x, float y)
    {
        BoxCollider2D box = obj.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.offset = new Vector2(x, y);
    }

    static AudioSource Source(GameObject obj, string clip)
    {
        // The clip is set but not played.
        AudioSource source = obj.AddComponent<AudioSource>();
        source.clip = Clip(clip);
        return source;
    }

    /// <summary>
    /// Each call makes a new Sprite, so the Pirate's hat unlock and the card's Hat renderer hold
    /// distinct objects with the same name.
    /// </summary>
    static Sprite Art(string name) { return new Sprite { name = name }; }

    static AudioClip Clip(string name) { return new AudioClip { name = name }; }
}
