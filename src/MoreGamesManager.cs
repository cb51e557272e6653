/*
 * Fills six "also play" promo images from files in persistent storage, and opens a stored link for
 * each promo slot. All six files load only when the sixth one exists. Each click handler checks
 * connectivity and opens the URL saved for its slot, or a built-in default. It then logs a series
 * of analytics events tagged with that slot. Offline clicks show an Android alert and log nothing.
 */
using UnityEngine;
using System.IO;
using UnityEngine.UI;
using Prime31;

public class MoreGamesManager : MonoBehaviour
{
	/// <summary>
	/// Slots one to six, matched by number to alsoPlayImg_N files and promoClickN handlers.
	/// </summary>
	public RawImage alsoPlayImg01;
	public RawImage alsoPlayImg02;
	public RawImage alsoPlayImg03;
	public RawImage alsoPlayImg04;
	public RawImage alsoPlayImg05;
	public RawImage alsoPlayImg06;

	// Use this for initialization
	void Start()
	{
		// Only the sixth file's presence is checked, and it gates reading all six, one after
		// another.
		if (File.Exists(Application.persistentDataPath + "/" + "alsoPlayImg_6.alsoplay"))
		{
			//img01
			byte[] bytes01 = File.ReadAllBytes(Application.persistentDataPath + "/" + "alsoPlayImg_1.alsoplay");
			// The 250×250 size is a placeholder: LoadImage replaces the texture's size and format
			// with those of the decoded image.
			Texture2D texture01 = new Texture2D(250, 250, TextureFormat.RGBA32, false);
			// The return value is ignored, so bytes that fail to decode leave the texture
			// unchanged before it is assigned.
			texture01.LoadImage(bytes01);
			alsoPlayImg01.texture = texture01;

			//img02
			byte[] bytes02 = File.ReadAllBytes(Application.persistentDataPath + "/" + "alsoPlayImg_2.alsoplay");
			Texture2D texture02 = new Texture2D(250, 250, TextureFormat.RGBA32, false);
			texture02.LoadImage(bytes02);
			alsoPlayImg02.texture = texture02;

			//img03
			byte[] bytes03 = File.ReadAllBytes(Application.persistentDataPath + "/" + "alsoPlayImg_3.alsoplay");
			Texture2D texture03 = new Texture2D(250, 250, TextureFormat.RGBA32, false);
			texture03.LoadImage(bytes03);
			alsoPlayImg03.texture = texture03;

			//img04
			byte[] bytes04 = File.ReadAllBytes(Application.persistentDataPath + "/" + "alsoPlayImg_4.alsoplay");
			Texture2D texture04 = new Texture2D(250, 250, TextureFormat.RGBA32, false);
			texture04.LoadImage(bytes04);
			alsoPlayImg04.texture = texture04;

			//img05
			byte[] bytes05 = File.ReadAllBytes(Application.persistentDataPath + "/" + "alsoPlayImg_5.alsoplay");
			Texture2D texture05 = new Texture2D(250, 250, TextureFormat.RGBA32, false);
			texture05.LoadImage(bytes05);
			alsoPlayImg05.texture = texture05;

			//img06
			byte[] bytes06 = File.ReadAllBytes(Application.persistentDataPath + "/" + "alsoPlayImg_6.alsoplay");
			Texture2D texture06 = new Texture2D(250, 250, TextureFormat.RGBA32, false);
			texture06.LoadImage(bytes06);
			alsoPlayImg06.texture = texture06;
		}
	}

	/// <summary>
	/// Slot 1 handler. It opens "also_play_click_url_1" if it is stored, otherwise the built-in
	/// address. It then logs the campaign, slot, session, days since install, chapter and level
	/// under one event name.
	/// </summary>
	public void promoClick1()
	{
		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			// Opening the URL before logging means a click is counted only after the link is sent
			// to the OS.
			Application.OpenURL(PlayerPrefs.GetString("also_play_click_url_1", "https://play.google.com/store/apps/details?id=com.ralnovan.highschooldt&referrer=utm_source%3Dalso_play%26utm_campaign%3DHSDT_in_DA2"));


			// The campaign tag is read from "also_play_campaign_1", the key that pairs with this
			// slot's URL.
			RALVENIXFirebaseHelper.LogFireBaseEvent("also_play_homescreen", "image_url", PlayerPrefs.GetString("also_play_campaign_1"), false);
			RALVENIXFirebaseHelper.LogFireBaseEvent("also_play_homescreen", "slot", "1", false);
			RALVENIXFirebaseHelper.LogFireBaseEvent("also_play_homescreen", "session", RALVENIXGameConstants.SessionCounter.ToString(), false);
			// Needs DateMaster.instance to exist; returnDays counts the first day as 1.
			RALVENIXFirebaseHelper.LogFireBaseEvent("also_play_homescreen", "days_since_install", DateMaster.instance.returnDays().ToString(), false);
			RALVENIXFirebaseHelper.LogFireBaseEvent("also_play_homescreen", "chapter_name", RALVENIXGameConstants.gameMode.ToString().ToLower(), false);
			// Only this last call passes true; the preceding five pass false.
			RALVENIXFirebaseHelper.LogFireBaseEvent("also_play_homescreen", "current_level_played", RALVENIXGameConstants.CurrentLevelNumber, true);


		}
		else
		{
			// Offline clicks stop here, so no analytics are sent for them.
			EtceteraAndroid.showAlert("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");
		}
	}

	/// <summary>
	/// Slot 2 handler, the same steps as slot 1, but reading the "_2" URL and campaign keys and
	/// logging slot "2".
	/// </summary>
	public void promoClick2()
	{
		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			Application.OpenURL(PlayerPrefs.GetString("also_play_click_url_2", "https://play.google.com/store/apps/details?id=com.ralnovan.superschooldriver&referrer=utm_source%3Dalso_play%26utm_campaign%3DSSD_in_DA2"));


			RALVENIXFirebaseHelper.LogFireBaseEvent("also_play_homescreen", "image_url", PlayerPrefs.GetString("also_play_campaign_2"), false);
			RALVENIXFirebaseHelper.LogFireBaseEvent("also_play_homescreen", "slot", "2", false);

			RALVENIXFirebaseHelper.LogFireBaseEvent("also_play_homescreen", "session", RALVENIXGameConstants.SessionCounter.ToString(), false);
			RALVENIXFirebaseHelper.LogFireBaseEvent("also_play_homescreen", "days_since_install", DateMaster.instance.returnDays().ToString(), false);
			RALVENIXFirebaseHelper.LogFireBaseEvent("also_play_homescreen", "chapter_name", RALVENIXGameConstants.gameMode.ToString().ToLower(), false);
			RALVENIXFirebaseHelper.LogFireBaseEvent("also_play_homescreen", "current_level_played", RALVENIXGameConstants.CurrentLevelNumber, true);


		}
		else
		{
			EtceteraAndroid.showAlert("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");
		}
	}

	/// <summary>
	/// Slot 3 handler: reads the "_3" URL and campaign keys, logs slot "3", and otherwise matches
	/// slot 1.
	/// </summary>
	public void promoClick3()
	{
		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			Application.OpenURL(PlayerPrefs.GetString("also_play_click_url_3", "https://play.google.com/store/apps/details?id=com.ralnovan.drivingacademy&referrer=utm_source%3Dalso_play%26utm_campaign%3DDA_in_PCT20"));


			RALVENIXFirebaseHelper.LogFireBaseEvent("also_play_homescreen", "image_url", PlayerPrefs.GetString("also_play_campaign_3"), false);
			RALVENIXFirebaseHelper.LogFireBaseEvent("also_play_homescreen", "slot", "3", false);
			RALVENIXFirebaseHelper.LogFireBaseEvent("also_play_homescreen", "session", RALVENIXGameConstants.SessionCounter.ToString(), false);
			RALVENIXFirebaseHelper.LogFireBaseEvent("also_play_homescreen", "days_since_install", DateMaster.instance.returnDays().ToString(), false);
			RALVENIXFirebaseHelper.LogFireBaseEvent("also_play_homescreen", "chapter_name", RALVENIXGameConstants.gameMode.ToString().ToLower(), false);
			RALVENIXFirebaseHelper.LogFireBaseEvent("also_play_homescreen", "current_level_played", RALVENIXGameConstants.CurrentLevelNumber, true);


		}
		else
		{
			EtceteraAndroid.showAlert("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");
		}
	}

	/// <summary>
	/// Slot 4 handler: reads the "_4" URL and campaign keys, logs slot "4", and otherwise matches
	/// slot 1.
	/// </summary>
	public void promoClick4()
	{
		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			Application.OpenURL(PlayerPrefs.GetString("also_play_click_url_4", "https://play.google.com/store/apps/details?id=com.ralnovan.racinghillcarchallenge&referrer=utm_source%3Dalso_play%26utm_campaign%3DRHCC_in_DA2"));


			RALVENIXFirebaseHelper.LogFireBaseEvent("also_play_homescreen", "image_url", PlayerPrefs.GetString("also_play_campaign_4"), false);
			RALVENIXFirebaseHelper.LogFireBaseEvent("also_play_homescreen", "slot", "4", false);
			RALVENIXFirebaseHelper.LogFireBaseEvent("also_play_homescreen", "session", RALVENIXGameConstants.SessionCounter.ToString(), false);
			RALVENIXFirebaseHelper.LogFireBaseEvent("also_play_homescreen", "days_since_install", DateMaster.instance.returnDays().ToString(), false);
			RALVENIXFirebaseHelper.LogFireBaseEvent("also_play_homescreen", "chapter_name", RALVENIXGameConstants.gameMode.ToString().ToLower(), false);
			RALVENIXFirebaseHelper.LogFireBaseEvent("also_play_homescreen", "current_level_played", RALVENIXGameConstants.CurrentLevelNumber, true);


		}
		else
		{
			EtceteraAndroid.showAlert("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");
		}
	}

	/// <summary>
	/// Slot 5 handler: reads the "_5" URL and campaign keys, logs slot "5", and otherwise matches
	/// slot 1.
	/// </summary>
	public void promoClick5()
	{
		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			Application.OpenURL(PlayerPrefs.GetString("also_play_click_url_5", "https://play.google.com/store/apps/details?id=com.ralnovan.ultimatebusdriver&referrer=utm_source%3Dalso_play%26utm_campaign%3DUBD_in_DA2"));


			RALVENIXFirebaseHelper.LogFireBaseEvent("also_play_homescreen", "image_url", PlayerPrefs.GetString("also_play_campaign_5"), false);
			RALVENIXFirebaseHelper.LogFireBaseEvent("also_play_homescreen", "slot", "5", false);
			RALVENIXFirebaseHelper.LogFireBaseEvent("also_play_homescreen", "session", RALVENIXGameConstants.SessionCounter.ToString(), false);
			RALVENIXFirebaseHelper.LogFireBaseEvent("also_play_homescreen", "days_since_install", DateMaster.instance.returnDays().ToString(), false);
			RALVENIXFirebaseHelper.LogFireBaseEvent("also_play_homescreen", "chapter_name", RALVENIXGameConstants.gameMode.ToString().ToLower(), false);
			RALVENIXFirebaseHelper.LogFireBaseEvent("also_play_homescreen", "current_level_played", RALVENIXGameConstants.CurrentLevelNumber, true);


		}
		else
		{
			EtceteraAndroid.showAlert("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");
		}
	}

	/// <summary>
	/// Slot 6 handler: reads the "_6" URL and campaign keys, logs slot "6", and otherwise matches
	/// slot 1.
	/// </summary>
	public void promoClick6()
	{
		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			Application.OpenURL(PlayerPrefs.GetString("also_play_click_url_6", "https://play.google.com/store/apps/details?id=com.ralnovan.extremestuntcarracing&referrer=utm_source%3Dalso_play%26utm_campaign%3Descr_in_da2"));


			RALVENIXFirebaseHelper.LogFireBaseEvent("also_play_homescreen", "image_url", PlayerPrefs.GetString("also_play_campaign_6"), false);
			RALVENIXFirebaseHelper.LogFireBaseEvent("also_play_homescreen", "slot", "6", false);
			RALVENIXFirebaseHelper.LogFireBaseEvent("also_play_homescreen", "session", RALVENIXGameConstants.SessionCounter.ToString(), false);
			RALVENIXFirebaseHelper.LogFireBaseEvent("also_play_homescreen", "days_since_install", DateMaster.instance.returnDays().ToString(), false);
			RALVENIXFirebaseHelper.LogFireBaseEvent("also_play_homescreen", "chapter_name", RALVENIXGameConstants.gameMode.ToString().ToLower(), false);
			RALVENIXFirebaseHelper.LogFireBaseEvent("also_play_homescreen", "current_level_played", RALVENIXGameConstants.CurrentLevelNumber, true);


		}
		else
		{
			EtceteraAndroid.showAlert("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");
		}
	}


}
