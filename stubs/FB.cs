// Stand-in for the Facebook SDK for Unity, a sign-in service that is not rebuilt: login always
// succeeds and a feed post is only logged, with no network.
using System;
using System.Collections.Generic;
using UnityEngine;

public class FBResult
{
}

public static class FB
{
    public static bool IsLoggedIn { get; private set; }

    public static void Init(Action onInitComplete) { onInitComplete(); }

    public static void Login(string scope, Action<FBResult> callback)
    {
        IsLoggedIn = true;
        callback(new FBResult());
    }

    public static void Feed(string toId, string link, string linkName, string linkCaption, string linkDescription, string picture,
        string mediaSource, string actionName, string actionLink, string reference, Dictionary<string, string[]> properties, Action<FBResult> callback)
    {
        Debug.Log("FB feed post: " + link + " | " + linkName + " | " + linkDescription);
        callback(new FBResult());
    }
}
