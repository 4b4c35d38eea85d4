/*
 * Sends analytics hits as HTTP GET requests built on a shared base query string; Start must run
 * first to fill the screen resolution and device client ID that baseURL embeds.
 */
using UnityEngine;
using JalleMex;

public class GoogleAnalytics : Singleton<GoogleAnalytics> {
	
	public string propertyID;
	public string bundleID;
	public string appName;
	public string appVersion;
	
	string screenRes;
	string clientID;
	
	// Use this for initialization
	void Start () {
		screenRes = Screen.width + "x" + Screen.height;
		clientID = SystemInfo.deviceUniqueIdentifier;
	}
	
	string baseURL()
	{
		return "http://www.google-analytics.com/collect?v=1&sr=" + screenRes + "&tid=" + this.propertyID + "&aid=" + this.bundleID + "&av=" + this.appVersion + "&an=" + WWW.EscapeURL(this.appName) + "&cid=" + WWW.EscapeURL(this.clientID);
	}
	
	public void TrackScreen(string msg)
	{
		// Hits go out only on a local-area network connection; otherwise nothing is sent or
		// queued.
		if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
		{
			string url = baseURL();
			url += "&cd=" + WWW.EscapeURL(msg);
			url += "&t=screenview";
			// The WWW object is neither kept nor awaited, so the request runs on its own and any
			// reply or error is dropped.
			new WWW(url);
		}
	}
	
	public void TrackEvent(string category, string action, string label, int value = 0)
	{
		if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
		{
			string url = baseURL();
			url += "&t=event";
			url += "&ec=" + WWW.EscapeURL(category);
			url += "&ea=" + WWW.EscapeURL(action);
			url += "&el=" + WWW.EscapeURL(label);
			url += "&ev=" + value.ToString();
			new WWW(url);
		}
	}
}
