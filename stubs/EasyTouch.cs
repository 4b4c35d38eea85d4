// Stand-in for the EasyTouch touch-input plug-in, written from the game's calls: static touch events
// carrying a Gesture, with the object under the touch picked through Camera.main. The host feeds the
// touches through StartTouch, MoveTouch and EndTouch.
using System;
using System.Linq;
using UnityEngine;

public class Gesture
{
    public Vector2 position;
    public GameObject pickObject;
}

public class EasyTouch : MonoBehaviour
{
    public static event Action<Gesture> On_TouchStart;
    public static event Action<Gesture> On_TouchDown;
    public static event Action<Gesture> On_TouchUp;

    static Vector2 _position;

    public static void StartTouch(Vector2 position)
    {
        _position = position;
        On_TouchStart?.Invoke(At(position));
    }

    public static void MoveTouch(Vector2 position)
    {
        _position = position;
        On_TouchDown?.Invoke(At(position));
    }

    public static void EndTouch() { On_TouchUp?.Invoke(At(_position)); }

    // The object under the touch: the BoxCollider2D there nearest the camera, or none.
    static Gesture At(Vector2 position)
    {
        Camera cam = Camera.main;
        Vector3 p = cam.ScreenToWorldPoint(position);
        BoxCollider2D hit = FindObjectsOfType<BoxCollider2D>().Where(c => c.bounds.Contains2D(p))
            .OrderBy(c => Math.Abs(c.transform.position.z - cam.transform.position.z)).FirstOrDefault();
        return new Gesture { position = position, pickObject = hit == null ? null : hit.gameObject };
    }

    // A new scene gets no touches through handlers left from the one before.
    void OnDestroy()
    {
        On_TouchStart = null;
        On_TouchDown = null;
        On_TouchUp = null;
    }
}
