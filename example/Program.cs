using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: builds the scene, then reads commands from standard input, one a line, running frames
/// between them, and prints the game state, the game type and the score after each.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scene.Build();
        Engine.Frame();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            float[] n = words.Skip(1).Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray();
            switch (words[0])
            {
                case "wait": Wait(n[0]); break;
                case "tap": Tap(n[0], n[1]); break;
                case "drag": Drag(n[0], n[1], n[2], n[3]); break;
                case "look": Look(); break;
                default: Console.WriteLine("commands: wait SECONDS | tap X Y | drag X1 Y1 X2 Y2 | look"); continue;
            }
            GameManager game = GameManager.Instance;
            Console.WriteLine("state " + game.gameState + ", type " + game.gameType + ", score " + game.Score);
        }
    }

    public static void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / Engine.FrameTime); i++) Engine.Frame();
    }

    // A touch begun and lifted at a screen point.
    public static void Tap(float x, float y)
    {
        EasyTouch.StartTouch(new Vector2(x, y));
        Engine.Frame();
        EasyTouch.EndTouch();
        Engine.Frame();
    }

    // A touch moved across in steps, then lifted.
    public static void Drag(float x1, float y1, float x2, float y2)
    {
        const int steps = 10;
        EasyTouch.StartTouch(new Vector2(x1, y1));
        Engine.Frame();
        for (int i = 1; i <= steps; i++)
        {
            EasyTouch.MoveTouch(new Vector2(x1 + (x2 - x1) * i / steps, y1 + (y2 - y1) * i / steps));
            Engine.Frame();
        }
        EasyTouch.EndTouch();
        Engine.Frame();
    }

    // What the camera sees: each text and each sprite in view, by its object's name and screen point;
    // a layer at depth 10 or more is hidden, as PassportScreen uses it.
    static void Look()
    {
        foreach (SpriteRenderer s in UnityEngine.Object.FindObjectsOfType<SpriteRenderer>())
            if (s.sprite != null && s.bounds.size.x > 0 && InView(s.transform, out string at))
            {
                float turned = s.transform.rotation.eulerAngles.z;
                Console.WriteLine("  sprite " + s.gameObject.name + " (" + s.sprite.name + ") at " + at + (Math.Abs(turned) > 0.5f ? " turned " + Math.Round(turned) : ""));
            }
        foreach (TextMesh t in UnityEngine.Object.FindObjectsOfType<TextMesh>())
            if (t.text != "" && InView(t.transform, out string at))
                Console.WriteLine("  text " + t.gameObject.name + " \"" + t.text + "\" at " + at);
    }

    static bool InView(Transform transform, out string at)
    {
        Vector3 p = Camera.main.WorldToScreenPoint(transform.position);
        at = Math.Round(p.x) + " " + Math.Round(p.y);
        return p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height && p.z > 0 && transform.position.z < 10;
    }
}
