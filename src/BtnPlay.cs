/*
 * Runs the play button for each level, which is locked behind an in-app purchase until unlocked
 * and otherwise starts a round. Start reads a PlayerPrefs flag keyed by the loaded level index to
 * restore an earlier unlock. While locked, a tap opens a Google purchase, and PurchaseProduct,
 * UnlockTrue or UnlockFalse lead into Unlock. Unlock saves the flag, hides the lock, price and
 * charity objects and swaps the texture. When unlocked, a tap logs analytics, plays a sound,
 * disables the menu colliders and calls pig.StartGame, and every sound is gated on the "sounds"
 * pref, which defaults to on.
 */
using System;
using UnityEngine;
using Boo.Lang;
using System.Collections;

[Serializable]
public class BtnPlay : MonoBehaviour
{
	
	public AudioClip sound;
	
	public AudioClip[] soundsPlay;
	
	public Pig pig;
	
	public GameObject statsCollider;
	
	public GameObject lockObj;
	
	public GameObject priceObj;
	
	public Texture btnPlayTexture;
	
	public bool playIsLocked = true;
	
	public GameObject[] charityObjs;
	
	/// <summary>
	/// Scale captured in Start: a press shrinks the button to 90% of it and a release or exit
	/// restores it, so Start must run before any tap.
	/// </summary>
	private Vector3 initialSize;
	
	public AudioClip cashSound;

	public AudioClip[] fireworksSound;

	public AudioClip applausesSound;
	
	public GameObject[] fireworks;
	
	public virtual void Start ()
	{
		initialSize = transform.localScale;
		// The key is "AnimalUnlocked" plus the level index, so level 3 reads "AnimalUnlocked3"; a
		// missing key reads 0 and the button stays locked, and Unlock(false) restores the unlocked
		// state without the purchase celebration.
		if (PlayerPrefs.GetInt("AnimalUnlocked" + Application.loadedLevel) == 1)
			Unlock(false);
	}
	
	public virtual void OnMouseDown ()
	{
		// This sound plays only while locked; unlocked taps get a random soundsPlay clip in
		// OnMouseUpAsButton instead.
		if (playIsLocked && PlayerPrefs.GetInt("sounds", 1) == 1)
			AudioSource.PlayClipAtPoint (sound, Vector3.zero);
		iTween.ScaleTo(gameObject, new Hash { {"scale", initialSize * 0.9f}, {"time", 0.2f} });
	}
	
	public virtual void OnMouseExit ()
	{
		iTween.ScaleTo(gameObject, new Hash { {"scale", initialSize}, {"time", 0.2f} });
	}
	
	public virtual void PurchaseProduct (bool sucess)
	{
	   if (sucess)
			Unlock(true);	
	}

	public virtual void OnMouseUpAsButton () 
	{
		iTween.ScaleTo(gameObject, new Hash { {"scale", initialSize}, {"time", 0.2f} });
		if (playIsLocked) {
			GameObject.FindGameObjectWithTag("GameOverScreen").SendMessage("ShowConnecting");
			string productID = String.Empty;
			// The level index picks the product id; for any level outside 1 to 6 it stays empty
			// and is still passed to purchaseProduct.
			switch (Application.loadedLevel) 
			{
				case 1:
					productID = "com.privovex.mrpig";
					break;
				case 2:
					productID = "com.privovex.mschicken";
					break;
				case 3:
					productID = "com.privovex.mrbird";
					break;
				case 4:
					productID = "com.privovex.mrfish";
					break;
				case 5:
					productID = "com.privovex.mrtofu";
					break;
				case 6:
					productID = "com.privovex.mscow";
					break;
			}
			// Nothing here waits for the purchase result; the button unlocks only when
			// PurchaseProduct(true) or UnlockTrue is called.
			GoogleIAB.purchaseProduct(productID, SystemInfo.deviceUniqueIdentifier);
		} else {
			if (GoogleAnalytics.instance) {
				switch (Application.loadedLevel) {
		   			case 1:
						GoogleAnalytics.instance.LogScreen("Pig Play");
						break;
					case 2:
						GoogleAnalytics.instance.LogScreen("Chicken Play");
						break;
					case 3:
						GoogleAnalytics.instance.LogScreen("Bird Play");
						break;
					case 4:
						GoogleAnalytics.instance.LogScreen("Fish Play");
						break;
					case 5:
						GoogleAnalytics.instance.LogScreen("Tofu Play");
						break;
					case 6:
						GoogleAnalytics.instance.LogScreen("Cow Play");
						break;
				}
			}
			if (PlayerPrefs.GetInt("sounds", 1) == 1)
				AudioSource.PlayClipAtPoint(soundsPlay[UnityEngine.Random.Range(0, soundsPlay.Length)], Vector3.zero);
			PlayerPrefs.SetInt("LastAnimal",Application.loadedLevel);
			// Turning off these two menu colliders and this button's own collider keeps further
			// taps from reaching the menu once the game starts; menuObjs needs at least five
			// entries.
			pig.menuObjs[3].collider.enabled = false;
			pig.menuObjs[4].collider.enabled = false;
			this.collider.enabled = false;
			pig.StartGame();
			statsCollider.SetActive(false);
			// The play count is kept only for level 1.
			if (Application.loadedLevel == 1)
			{
				int nPlays = PlayerPrefs.GetInt("nPlays");
				nPlays++;
				PlayerPrefs.SetInt("nPlays", nPlays);
			}
		}
	}
	
	public virtual void Update () {
	
	}
	
	public virtual void UnlockFalse() 
	{
		Unlock(false);
	}
	
	public virtual void UnlockTrue() 
	{
		Unlock(true);
	}
	
	/// <summary>
	/// Only the first call while locked does the work; later calls just play the cash sound, so
	/// repeated restores or purchase callbacks do not log analytics or run fireworks again.
	/// </summary>
	public virtual void Unlock (bool justBought) {
		if (playIsLocked) {
			if (GoogleAnalytics.instance) {
				switch (Application.loadedLevel) {
					case 1:
						GoogleAnalytics.instance.LogScreen("Pig Unlocked");
						break;
					case 2:
						GoogleAnalytics.instance.LogScreen("Chicken Unlocked");
						break;
					case 3:
						GoogleAnalytics.instance.LogScreen("Bird Unlocked");
						break;
					case 4:
						GoogleAnalytics.instance.LogScreen("Fish Unlocked");
						break;
					case 5:
						GoogleAnalytics.instance.LogScreen("Tofu Unlocked");
						break;
					case 6:
						GoogleAnalytics.instance.LogScreen("Cow Unlocked");
						break;
				}
			}
			// NoBanner is set on every unlock, bought or restored, and the manager's HideBanner
			// receiver is optional.
			PlayerPrefs.SetInt("NoBanner",1);
			if (GameObject.FindGameObjectWithTag("Manager"))
				GameObject.FindGameObjectWithTag("Manager").SendMessage("HideBanner", SendMessageOptions.DontRequireReceiver);
			if (justBought) {
				if (PlayerPrefs.GetInt("sounds", 1) == 1)
					AudioSource.PlayClipAtPoint(cashSound, Vector3.zero);
				Invoke("DoApplauses", 0.5F);
				int i;
				// Five fireworks fire at 0.5s plus i times a random 0.1 to 0.5s, so the first
				// always fires at 0.5s; after the loop i is 5, so the sixth fires at 0.5 + 5 * 0.5
				// = 3.0s.
				for (i = 0; i < 5; i++)
					Invoke("DoFireworks", 0.5F + i * UnityEngine.Random.Range(0.1F, 0.5F));
				Invoke("DoFireworks", 0.5F + i * 0.5F);
			}
			// Saved before the visual change so that Start on a later load of this level unlocks
			// it again.
			PlayerPrefs.SetInt("AnimalUnlocked"+Application.loadedLevel, 1);
			playIsLocked = false;
			renderer.material.mainTexture = btnPlayTexture;
			lockObj.SetActive(false);
			priceObj.SetActive(false);
			for (int i = 0; i < charityObjs.Length; i++)
				charityObjs[i].SetActive(false);
		} else {
			if (PlayerPrefs.GetInt("sounds", 1) == 1)
				AudioSource.PlayClipAtPoint(cashSound, Vector3.zero);
		}
	}
	
	public virtual void DoApplauses () {
		if (PlayerPrefs.GetInt("sounds", 1) == 1)
			AudioSource.PlayClipAtPoint(applausesSound, Vector3.zero);
	}
	
	public virtual void DoFireworks () {
		if (PlayerPrefs.GetInt("sounds", 1) == 1)
			AudioSource.PlayClipAtPoint(fireworksSound[UnityEngine.Random.Range(0, fireworksSound.Length)], Vector3.zero);
		// Spawns a random firework prefab at a random point inside a fixed box, with no rotation.
		Instantiate(fireworks[UnityEngine.Random.Range(0, fireworks.Length)],new Vector3(UnityEngine.Random.Range(1.596073f, 7.733503f),UnityEngine.Random.Range(11.91564f, 18.07622f),UnityEngine.Random.Range(-6.49498f, -0.3575499f)),Quaternion.identity);
	}
	
	/// <summary>
	/// A coroutine that posts the current level's character name, the device's name, model, OS and
	/// unique id and the given event as a form; it yields until the request finishes and does not
	/// read the response.
	/// </summary>
	public virtual IEnumerator SendEvent(string @event) 
	{
		string character = String.Empty;
		switch (Application.loadedLevel)
		{
			case 1:
				character = "mrpig";
				break;
			case 2:
				character = "mschicken";
				break;
			case 3:
				character = "mrbird";
				break;
			case 4:
				character = "mrfish";
				break;
			case 5:
				character = "mrtofu";
				break;
			case 6:
				character = "mscow";
				break;
		}
		WWWForm form = new WWWForm();
		form.AddField("character", character);
		form.AddField("username", SystemInfo.deviceName.ToString());
		form.AddField("device",SystemInfo.deviceModel.ToString());
		form.AddField("os",SystemInfo.operatingSystem.ToString());
		form.AddField("userid",SystemInfo.deviceUniqueIdentifier.ToString());
		form.AddField("event", @event);
		WWW w = new WWW("https://privovex.example/cafepanel/insertEvent.php", form);
		yield return w;
	}
}
