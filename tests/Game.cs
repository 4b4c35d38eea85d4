using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is static: the tests run one after another, each from a clean scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the scene that example/ builds and plays it through its touches and frames.</summary>
static class Game
{
    public static StringWriter Log;

    public static GameManager Manager { get { return GameManager.Instance; } }

    // A clean scene from cleared PlayerPrefs (but for one stored pref) and a fixed random seed.
    public static void Start(string key = null, object pref = null)
    {
        PlayerPrefs.DeleteAll();
        if (pref is int i) PlayerPrefs.SetInt(key, i);
        if (pref is string s) PlayerPrefs.SetString(key, s);
        Rebuild();
    }

    public static void Rebuild()
    {
        Log = new StringWriter();
        System.Console.SetOut(Log);
        Random.InitState(3);
        Scene.Build();
    }

    public static GameObject Named(string name)
    {
        return Object.FindObjectsOfType<Transform>().First(t => t.gameObject.name == name).gameObject;
    }

    public static BeltObject Kind(string name) { return BeltObjectManager.Instance.BeltObjects.First(b => b.Name == name); }

    public static void Tap(string name) { Tap(Named(name).transform.position); }

    public static void Tap(Vector3 world)
    {
        Vector3 p = Camera.main.WorldToScreenPoint(world);
        Program.Tap(p.x, p.y);
        Program.Wait(0.5f);
    }

    // From the start: the menu, then an Original round with the belts in place.
    public static void Play()
    {
        Program.Wait(1);
        Tap("Original");
        Program.Wait(1.5f);
    }

    public static BeltBlock[] Blocks(string belt)
    {
        return Object.FindObjectsOfType<BeltBlock>().Where(b => b.belt != null && b.belt.gameObject.name == belt)
            .OrderByDescending(b => b.transform.localPosition.y).ToArray();
    }

    // Runs frames until some belt has content of the kind in the pedal's reach, the latest block to enter it.
    public static BeltBlock InReach(bool cat)
    {
        for (int i = 0; i < 3000 && Manager.gameState == GameManager.GameState.PLAYING; i++, Engine.Frame())
            foreach (BeltBlock b in Blocks("BeltLeft").Concat(Blocks("BeltRight")))
            {
                float y = b.transform.localPosition.y;
                if (b.beltObject != null && (b.beltObject.type != BeltObject.BeltObjectType.Fruit) == cat && y < -2.05f && y > -2.9f) return b;
            }
        return null;
    }

    // A tap on the half of the screen whose pedal reaches the block.
    public static void Kick(BeltBlock block)
    {
        Program.Tap(block.belt.transform.position.x < 0 ? 160 : 480, 480);
    }

    public static void WaitFor(GameManager.GameState state)
    {
        for (int i = 0; i < 3000 && Manager.gameState != state; i++) Engine.Frame();
        Assert.Equal(state, Manager.gameState);
    }
}
