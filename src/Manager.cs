/*
 * Starts the app services once and sends usage events to a web panel. Start logs a screen view and
 * sets up ads, in-app billing and Play Games sign-in. It then keeps this object across scene loads
 * and posts an "Opened Game" event. Other scripts later call HideBanner, ShowBanner and SendEvent
 * on this same object.
 */
using System;
using UnityEngine;

[Serializable]
public class Manager : MonoBehaviour
{
    public int currentScenario;

    public System.Collections.IEnumerator Start()
    {		
		// Logging is skipped when no analytics instance exists.
		if( GoogleAnalytics.instance )
			GoogleAnalytics.instance.LogScreen("Game Start");
		
		Application.targetFrameRate = 60;
		
		// A NoBanner value of anything but 0 keeps the banner from ever being created or shown.
		if(PlayerPrefs.GetInt("NoBanner", 0) == 0)
		{
			AdMobAndroid.createBanner("ADMOB_BANNER_UNIT_ID", AdMobAndroidAd.smartBanner, AdMobAdPlacement.BottomCenter);
			AdMobAndroid.refreshAd();
			AdMobAndroid.hideBanner(false);
		}
		
		string key = "GOOGLE_PLAY_PUBLIC_KEY";
		GoogleIAB.init(key);
		
		PlayGameServices.init("PLAY_GAMES_CLIENT_ID", false, true, true);
		PlayGameServices.authenticate();
				
		// The object must outlive scene changes so the banner methods and SendEvent can still be
		// reached from later levels.
		DontDestroyOnLoad(gameObject);
		
		WWWForm form = new WWWForm();
		form.AddField("character", "none");
		form.AddField("username", SystemInfo.deviceName.ToString());
		form.AddField("device", SystemInfo.deviceModel.ToString());
		form.AddField("os", SystemInfo.operatingSystem.ToString());
		form.AddField("userid", SystemInfo.deviceUniqueIdentifier.ToString());
		form.AddField("event", "Opened Game");
		WWW w = new WWW("https://games.example/panel/insertEvent.php", form);
		// Start runs as a coroutine, so this waits for the post without freezing the frame.
		yield return w;
    }

    public void HideBanner()
    {
        AdMobAndroid.hideBanner(true);
    }

    public void ShowBanner()
    {
		if(PlayerPrefs.GetInt("NoBanner", 0) == 0)
		{
			AdMobAndroid.refreshAd();
        	AdMobAndroid.hideBanner(false);
		}
    }

    /// <summary>
    /// Because this is an iterator, calling it alone sends nothing; it has to be run with
    /// StartCoroutine.
    /// </summary>
    public System.Collections.IEnumerator SendEvent(string @event)
    {
		var character = string.Empty;
		// Only levels 1 to 6 name a character; any other level sends an empty character field.
		switch(Application.loadedLevel)
		{
			case 1: character = "mrpig"; break;
			case 2: character = "mschicken"; break;
			case 3: character = "mrbird"; break;
			case 4: character = "mrfish"; break;
			case 5: character = "mrtofu"; break;
			case 6: character = "mscow"; break;
		}
		
		WWWForm form = new WWWForm();
		form.AddField("character", character);
		form.AddField("username", SystemInfo.deviceName.ToString());
		form.AddField("device", SystemInfo.deviceModel.ToString());
		form.AddField("os", SystemInfo.operatingSystem.ToString());
		form.AddField("userid", SystemInfo.deviceUniqueIdentifier.ToString());
		form.AddField("event", @event);
		WWW w = new WWW("https://games.example/panel/insertEvent.php", form);
		yield return w;
    }
}
