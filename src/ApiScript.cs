/*
 * Fetches ad and version settings from a remote endpoint and stores them in PlayerPrefs. It then
 * loads banner, interstitial and rewarded ads from whichever provider each ad type ranks first,
 * falling back rank by rank when a load fails. Start posts the platform and package id and hands
 * the request to the WaitForRequest coroutine, which parses the JSON, fills the three
 * rank-to-provider maps and starts the loaders. Each loader shares a rank counter field with its
 * ad type: it advances the counter before loading and gives its failure handler the next-ranked
 * provider, while a successful load resets the counter to 1 and sets a ready flag. The Show
 * methods pick an ad by those flags, and the rewarded close and finish callbacks reload the
 * current scene. Once the settings are stored, the installed version is checked and an update
 * panel is opened if needed.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using LitJson;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using AudienceNetwork;

/// <summary>
/// The first child of this object serves as the update panel: Start hides it, OnCheckVersion opens
/// it and OnCancelClick hides it again.
/// </summary>
public class ApiScript : MonoBehaviour
{
	private TextAsset text;
	/// <summary>
	/// Holds the last parsed settings response and stays null until a request succeeds.
	/// </summary>
	public JsonData jsondata;
	/// <summary>
	/// Receives the stored change log whenever OnCheckVersion opens the update panel.
	/// </summary>
	public Text LogText;
	/// <summary>
	/// Ad objects for each provider, replaced by a new object on every load attempt for that
	/// provider, except the Google rewarded one, which is the library's shared instance.
	/// </summary>
	private BannerView bannerViewGoogle; 
	private AudienceNetwork.AdView bannerViewFacebook;
	private GoogleMobileAds.Api.InterstitialAd interstitialGoogle; 
	private AudienceNetwork.InterstitialAd interstitialFacebook;
	private RewardBasedVideoAd rewardVideoGoogle;
	private AudienceNetwork.RewardedVideoAd rewardVideoFacebook;
	/// <summary>
	/// Ready flags are set by a provider's load callback and read by the Show methods to choose
	/// what to show. Only the two interstitial flags are cleared again when an ad is shown.
	/// </summary>
	public bool interGoogle;
	public bool interFacebook;
	public bool rewardedGoogle;
	public bool rewardedFacebook;
	public bool rewardedPersonal;
	public bool bannerGoogle;
	public bool bannerFacebook;
	/// <summary>
	/// Rank of the provider currently being tried for each ad type, from 1 to 4 (4 once all three
	/// ranks have been tried).
	/// </summary>
	public int bannerCount = 1;
	/// <summary>
	/// These follow the same scheme as bannerCount. The interstitial counter is also reset to 1 by
	/// ShowInterstital before it reloads after a Google ad.
	/// </summary>
	public int interstitialCount = 1;
	public int rewardedCount = 1;
	/// <summary>
	/// Each map goes from rank to provider name ("Google", "Facebook" or "Personal") and is rebuilt
	/// from each response. A rank that no provider has is a gap, which the loaders read as a null
	/// provider.
	/// </summary>
	public Dictionary<int,string> bannerMap = new Dictionary<int,string>();
	public Dictionary<int,string> interstitialMap = new Dictionary<int,string>();
	public Dictionary<int,string> rewardedMap = new Dictionary<int,string>();
	/// <summary>
	/// The settings endpoint posted to in Start. Being public, a value set on the component in the
	/// scene replaces this default.
	/// </summary>
	public string updateUrl = "https://adserver.example/api/advDetail";
	// Use this for initialization
	void Start()
	{
		// Sent as build_id so the response carries the settings for this app.
		string packageName = Application.identifier;
		// Kept hidden until OnCheckVersion decides whether an update prompt is due.
		transform.GetChild(0).gameObject.SetActive(false);

		WWWForm form = new WWWForm();

		// Bumped once per Start, so the first run ever stores 2 because the default is 1.
		// ShowInterstital tests this count against FullscreenShow.
		PlayerPrefs.SetInt("adCount",PlayerPrefs.GetInt("adCount",1)+1);


		// Resetting here makes every run try providers from rank 1, with nothing counted as loaded
		// until a load callback says so.
		bannerCount = 1;
		interstitialCount=1;
		rewardedCount=1;
		interGoogle = false;
		interFacebook =false;
		rewardedGoogle=false;
		rewardedFacebook=false;
		rewardedPersonal=false;
		bannerGoogle = false;
		bannerFacebook=false;


		form.AddField("type", "Android");
		form.AddField("build_id", packageName);

		// When offline no request is sent, so WaitForRequest never runs: no ads load, no version
		// check happens, and PlayerPrefs keep the values from an earlier run.
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			WWW www = new WWW (updateUrl, form);
			StartCoroutine (WaitForRequest (www));
		} 
		// Runs whether or not the settings request is made or succeeds, so the "Personal" rewarded
		// path can later ask Advertisement.IsReady.
		Advertisement.Initialize ("YOUR_UNITY_GAME_ID");
	}


	IEnumerator WaitForRequest(WWW www)
	{
		// Suspends the coroutine until the request finishes, successfully or not.
		yield return www;
		// check for errors
		if (www.error == null)
		
		{
			jsondata = JsonMapper.ToObject (www.text);


			Debug.Log ("FULL SCREEN SHOW TIME :  " + jsondata ["data"] ["advertisement_detail"] ["fullscreen_showtime"].ToString());
			Debug.Log ("REWARDED SHOW TIME :  " + jsondata ["data"] ["advertisement_detail"] ["rewarded_showtime"].ToString());

			Debug.Log ("SHOW BANNER ADS :  " + jsondata ["data"] ["advertisement_detail"] ["display_type"]["Banner"].ToString());
			Debug.Log ("SHOW FULL SCREEN ADS :  " + jsondata ["data"] ["advertisement_detail"] ["display_type"]["Fullscreen"].ToString());
			Debug.Log ("SHOW REWARDED ADS :  " + jsondata ["data"] ["advertisement_detail"] ["display_type"]["Rewarded"].ToString());

			Debug.Log ("GOOGLE APP ID :  " + jsondata ["data"] ["advertisement_detail"] ["google_app_id"].ToString());
			Debug.Log ("GOOGLE BANNER ID :  " + jsondata ["data"] ["advertisement_detail"] ["banner_id"].ToString());
			Debug.Log ("GOOGLE FULLSCREEN ID : " + jsondata ["data"] ["advertisement_detail"] ["fullscreen_id"].ToString());
			Debug.Log ("GOOGLE REWARDED ID :  " + jsondata ["data"] ["advertisement_detail"] ["rewarded_id"].ToString());

			Debug.Log ("FACEBOOK APP ID :  " + jsondata ["data"] ["advertisement_detail"] ["facebook_app_id"].ToString());
			Debug.Log ("FACEBOOK BANNER ID :  " + jsondata ["data"] ["advertisement_detail"] ["f_banner_id"].ToString());
			Debug.Log ("FACEBOOK FULLSCREEN ID : " + jsondata ["data"] ["advertisement_detail"] ["f_fullscreen_id"].ToString());
			Debug.Log ("FACEBOOK REWARDED ID :  " + jsondata ["data"] ["advertisement_detail"] ["f_rewarded_id"].ToString());

			Debug.Log ("GOOGLE BANNER PRIORITIES :  " + jsondata ["data"] ["advertisement_detail"] ["google_ad_priority"]["Banner"].ToString());
			Debug.Log ("FACEBOOK BANNER PRIORITIES :  " + jsondata ["data"] ["advertisement_detail"] ["facebook_ad_priority"]["Banner"].ToString());
			Debug.Log ("PERSONAL BANNER PRIORITIES :  " + jsondata ["data"] ["advertisement_detail"] ["personal_ad_priority"]["Banner"].ToString());


			Debug.Log ("GOOGLE Fullscreen PRIORITIES :  " + jsondata ["data"] ["advertisement_detail"] ["google_ad_priority"]["Fullscreen"].ToString());
			Debug.Log ("FACEBOOK Fullscreen PRIORITIES :  " + jsondata ["data"] ["advertisement_detail"] ["facebook_ad_priority"]["Fullscreen"].ToString());
			Debug.Log ("PERSONAL Fullscreen PRIORITIES :  " + jsondata ["data"] ["advertisement_detail"] ["personal_ad_priority"]["Fullscreen"].ToString());


			Debug.Log ("GOOGLE Rewarded PRIORITIES :  " + jsondata ["data"] ["advertisement_detail"] ["google_ad_priority"]["Rewarded"].ToString());
			Debug.Log ("FACEBOOK Rewarded PRIORITIES :  " + jsondata ["data"] ["advertisement_detail"] ["facebook_ad_priority"]["Rewarded"].ToString());
            Debug.Log("PERSONAL Unity Rewarded PRIORITIES :  " + jsondata ["data"] ["advertisement_detail"] ["personal_ad_priority"]["Unity_Rewarded"].ToString());

			Debug.Log ("Lversion SHOW :  " + jsondata ["data"] ["latest_force_version"].ToString());


			// Ids are copied to PlayerPrefs because the loaders read them from there, not from
			// jsondata.
			PlayerPrefs.SetString("GoogleAppId", jsondata ["data"] ["advertisement_detail"] ["google_app_id"].ToString() );
			PlayerPrefs.SetString("GoogleInterstitialId", jsondata ["data"] ["advertisement_detail"] ["fullscreen_id"].ToString() );
			PlayerPrefs.SetString("GoogleBannerId", jsondata ["data"] ["advertisement_detail"] ["banner_id"].ToString() );
			PlayerPrefs.SetString("GoogleRewardedId", jsondata ["data"] ["advertisement_detail"] ["rewarded_id"].ToString() );

			PlayerPrefs.SetString("FacebookAppId", jsondata ["data"] ["advertisement_detail"] ["facebook_app_id"].ToString() );
			PlayerPrefs.SetString("FacebookInterstitialId", jsondata ["data"] ["advertisement_detail"] ["f_fullscreen_id"].ToString() );
			PlayerPrefs.SetString("FacebookBannerId", jsondata ["data"] ["advertisement_detail"] ["f_banner_id"].ToString() );
			PlayerPrefs.SetString("FacebookRewardedId", jsondata ["data"] ["advertisement_detail"] ["f_rewarded_id"].ToString() );

			// Only a stored value of exactly 1 enables an ad type later on. int.Parse throws on a
			// non-numeric value, and that ends the coroutine before the ads and the version check.
			PlayerPrefs.SetInt("ifShowBanner", int.Parse(jsondata ["data"] ["advertisement_detail"] ["display_type"]["Banner"].ToString()));
			PlayerPrefs.SetInt("ifShowInterstital", int.Parse(jsondata ["data"] ["advertisement_detail"] ["display_type"]["Fullscreen"].ToString()));
			PlayerPrefs.SetInt("ifShowRewarded", int.Parse(jsondata ["data"] ["advertisement_detail"] ["display_type"]["Rewarded"].ToString()));

			// These become divisors in the show-frequency checks, so a showtime of 0 would make
			// those modulus operations throw DivideByZeroException.
			PlayerPrefs.SetInt("FullscreenShow", int.Parse(jsondata ["data"] ["advertisement_detail"] ["fullscreen_showtime"].ToString()));
			PlayerPrefs.SetInt("RewardedShow", int.Parse(jsondata ["data"] ["advertisement_detail"] ["rewarded_showtime"].ToString()));
			// Clearing first keeps a repeated run from colliding with keys left by an earlier
			// response.
			bannerMap.Clear();
			interstitialMap.Clear();
			rewardedMap.Clear();
			// The priority value is the key. Example: Google 2, Facebook 1, Personal 3 gives
			// {2:Google, 1:Facebook, 3:Personal}, so Facebook is tried first. Two providers with
			// the same priority make Add throw ArgumentException, which ends the coroutine.
			bannerMap.Add(int.Parse(jsondata ["data"] ["advertisement_detail"] ["google_ad_priority"]["Banner"].ToString()),"Google");
			bannerMap.Add(int.Parse(jsondata ["data"] ["advertisement_detail"] ["facebook_ad_priority"]["Banner"].ToString()),"Facebook");
			bannerMap.Add(int.Parse(jsondata ["data"] ["advertisement_detail"] ["personal_ad_priority"]["Banner"].ToString()),"Personal");

			interstitialMap.Add(int.Parse(jsondata ["data"] ["advertisement_detail"] ["google_ad_priority"]["Fullscreen"].ToString()),"Google");
			interstitialMap.Add(int.Parse(jsondata ["data"] ["advertisement_detail"] ["facebook_ad_priority"]["Fullscreen"].ToString()),"Facebook");
			interstitialMap.Add(int.Parse(jsondata ["data"] ["advertisement_detail"] ["personal_ad_priority"]["Fullscreen"].ToString()),"Personal");

			rewardedMap.Add(int.Parse(jsondata ["data"] ["advertisement_detail"] ["google_ad_priority"]["Rewarded"].ToString()),"Google");
			rewardedMap.Add(int.Parse(jsondata ["data"] ["advertisement_detail"] ["facebook_ad_priority"]["Rewarded"].ToString()),"Facebook");
            // The personal rewarded rank comes from the "Unity_Rewarded" key, not "Rewarded" like
            // the other two.
            rewardedMap.Add(int.Parse(jsondata ["data"] ["advertisement_detail"] ["personal_ad_priority"]["Unity_Rewarded"].ToString()),"Personal");



            Debug.Log (string.Join(";", bannerMap.Select(x => x.Key + "=" + x.Value).ToArray()));
            Debug.Log (string.Join(";", interstitialMap.Select(x => x.Key + "=" + x.Value).ToArray()));
            Debug.Log (string.Join(";", rewardedMap.Select(x => x.Key + "=" + x.Value).ToArray()));
			// An empty forced version is stored as "1.0" so IsNewer still gets a parseable string.
			if (jsondata ["data"] ["latest_force_version"].ToString () == string.Empty) {
				PlayerPrefs.SetString ("Lversion", "1.0");
			}
			else{
				PlayerPrefs.SetString("Lversion", jsondata ["data"] ["latest_force_version"].ToString());	
			}
			PlayerPrefs.SetString("LOversion", jsondata ["data"] ["version_detail"] ["app_version"].ToString() );
			PlayerPrefs.SetString("ForceUp", jsondata ["data"] ["version_detail"] ["app_force_update"].ToString() );
			PlayerPrefs.SetString("UpdateLog", jsondata ["data"] ["version_detail"] ["change_log"].ToString() );




			string appId = PlayerPrefs.GetString ("GoogleAppId");
			// Initialized with the stored app id before any Google ad is created below.
			MobileAds.Initialize(appId);


			// Rank 1 is looked up. If it is missing, TryGetValue yields null, and the loader
			// advances the counter but loads nothing.
			if (PlayerPrefs.GetInt ("ifShowBanner", 0) == 1) {
				string bannerProvider;
				bannerMap.TryGetValue (bannerCount, out bannerProvider);
				LoadBannerWithPriority (bannerProvider);
			}
			if (PlayerPrefs.GetInt ("ifShowInterstital", 0) == 1) {
				string interstProvider;
				interstitialMap.TryGetValue (interstitialCount, out interstProvider);
				LoadInterstitialWithPriority (interstProvider);
			}




			// Rewarded ads are loaded regardless of ifShowRewarded. That flag is only checked in
			// ShowRewarded, so ShowRewardedUnConditional can still show them.
			string rewardProvider;
			rewardedMap.TryGetValue (rewardedCount, out rewardProvider);
			LoadRewardedWithPriority (rewardProvider);

			// Runs last because it reads the Lversion, LOversion and UpdateLog values stored
			// above.
			OnCheckVersion ();
		} 
		else 
		{
			// On a failed request nothing is stored and no loader is called, so every ready flag
			// stays false.
			Debug.Log("WWW Error: "+ www.error);
		}    
	}

	public void ShowInterstital(){
		Debug.Log ("Interstitial show called.");
		// Shows only on every FullscreenShow-th count. Example: with FullscreenShow 3 and adCount
		// 6, 6 % 3 is 0, so it goes on. With adCount 7 it returns at once.
		if (PlayerPrefs.GetInt ("adCount", 1) % PlayerPrefs.GetInt ("FullscreenShow", 20) == 0) {
			Debug.Log ("AdCount "+PlayerPrefs.GetInt ("adCount", 1)+" % "+PlayerPrefs.GetInt ("FullscreenShow", 20)+"Interstitial show called.");
			if (PlayerPrefs.GetInt ("ifShowInterstital", 0) == 1) {
				Debug.Log ("Interstitial Ready Or Not. "+ifShowInterst()+" "+interGoogle+" "+interFacebook);
				if (ifShowInterst ()) {
					// Google wins when both providers have an ad ready.
					if (interGoogle) {
						interstitialGoogle.Show ();
						Debug.Log ("Google Interstitial show called.");
						// A shown ad is used up, so it counts as loaded again only once its
						// replacement loads.
						interGoogle = false;
						// Restarts from the top rank so the replacement comes from the preferred
						// provider.
						interstitialCount = 1;
						LoadInterstitialWithPriority(interstitialMap[interstitialCount]);
					} else if (interFacebook) {
						interstitialFacebook.Show ();
						Debug.Log ("Facebook Interstitial show called.");
						// Reloads from the current counter, which the successful Facebook load
						// already reset to 1.
						interFacebook = false;
						LoadInterstitialWithPriority(interstitialMap[interstitialCount]);
					} else {
						Debug.Log ("NO Interstitial show called.");

					}
					// Counted only when an ad was ready. After a miss, adCount stays on its
					// multiple, so the next call tries again.
					PlayerPrefs.SetInt("adCount",PlayerPrefs.GetInt("adCount",1)+1);
				}
			}
		}
	}
	public void ShowRewarded(){

		// This gate reads a PlayerPrefs key "rewardedCount", which is separate from the
		// rewardedCount field. With both keys unset, 1 % 20 is 1 and nothing is shown.
		if (PlayerPrefs.GetInt ("rewardedCount", 1) % PlayerPrefs.GetInt ("RewardedShow", 20) == 0) {
			if (PlayerPrefs.GetInt ("ifShowRewarded", 0) == 1) {
				if (ifShowReward ()) {
					// Preference order is Google, then Facebook, then Unity. The rewarded flags
					// stay set after a show.
					if (rewardedGoogle) {
						rewardVideoGoogle.Show ();
					} else if (rewardedFacebook) {
						rewardVideoFacebook.Show ();
					} 
					else if (rewardedPersonal) {
                        RewardedUnity_Show();
					}
				}
			}
		}
	}


	public void ShowBanner(){

		if (PlayerPrefs.GetInt ("ifShowBanner", 0) == 1) {
			// Google is shown when both banners are loaded. The Facebook banner is placed at the
			// bottom when shown.
			if (bannerGoogle) {
				bannerViewGoogle.Show ();
			} else if (bannerFacebook) {
				bannerViewFacebook.Show (AudienceNetwork.AdPosition.BOTTOM);
			}
		}
	}
	public void ShowRewardedUnConditional(){
		// Skips both the frequency gate and the ifShowRewarded setting, but still needs a loaded
		// rewarded ad.
		if (ifShowReward ()) {
			if (rewardedGoogle) {
				rewardVideoGoogle.Show ();
			} else if (rewardedFacebook) {
				rewardVideoFacebook.Show ();
			} 
			else if (rewardedPersonal) {
                RewardedUnity_Show();
			}
		}
	}
	public bool ifShowBanner(){
		return (bannerGoogle || bannerFacebook);
	}
	public bool ifShowInterst(){
		return (interGoogle || interFacebook);
	}
	/// <summary>
	/// Unlike the other two checks, this one also counts the Unity ("Personal") provider.
	/// </summary>
	public bool ifShowReward(){
		return (rewardedGoogle || rewardedFacebook ||rewardedPersonal);
	}
	/// <summary>
	/// Trace with ranks {1:Google, 2:Facebook, 3:Personal}: the first call loads Google with
	/// counter 2 and fallback Facebook. A failure loads Facebook with counter 3 and fallback
	/// Personal. A second failure reaches Personal with counter 4 and fallback null, which loads
	/// nothing. A further call returns at the guard.
	/// </summary>
	public void LoadBannerWithPriority(string adProvider){

		// The counter is advanced before anything loads, and past 3 the fallback chain stops.
		if (bannerCount <= 3) {
			bannerCount = bannerCount + 1;
		} else {
			return;
		}
		string  bannerProvider;
		// The fallback is fixed in this local at call time and captured by the handlers below, so
		// later changes to bannerCount do not alter which provider this failure falls back to.
		bannerMap.TryGetValue(bannerCount, out bannerProvider);
		Debug.Log("Prior Banner Provider = "+adProvider);
		switch (adProvider) {
		case "Google":
			string bannerAdID = PlayerPrefs.GetString("GoogleBannerId"); 
			bannerViewGoogle = new BannerView(bannerAdID, GoogleMobileAds.Api.AdSize.Banner, GoogleMobileAds.Api.AdPosition.Bottom);
			// Called when an ad request has successfully loaded.
			bannerViewGoogle.OnAdLoaded += (object lsender, System.EventArgs args) => {
				Debug.Log("bannerViewGoogle loaded event received");
				bannerGoogle = true;
				// A success ends the chain and lets the next load start from rank 1.
				bannerCount = 1;
			};
			// Called when an ad request failed to load.
			bannerViewGoogle.OnAdFailedToLoad += (object lsender, AdFailedToLoadEventArgs args) => {
				// A failure moves one rank down by loading the provider kept as the fallback.
				LoadBannerWithPriority(bannerProvider);
				Debug.Log("bannerViewGoogle FailedToReceiveAd event received with message: " + args.Message);
			};
			// Called when an ad is clicked.
			bannerViewGoogle.OnAdOpening += (object lsender, System.EventArgs args) => {
				Debug.Log("bannerViewGoogle Opened event received");
			};
			// Called when the user returns from the app after an ad click.
			bannerViewGoogle.OnAdClosed += (object lsender, System.EventArgs args) => {
				Debug.Log("bannerViewGoogle Closed event received");
			};
			// Called when the ad click caused the user to leave the application.
			bannerViewGoogle.OnAdLeavingApplication += (object lsender, System.EventArgs args) => {
				Debug.Log("bannerViewGoogle AdLeavingApplication event received");
			};

			AdRequest bannerRequest = new AdRequest.Builder().Build();
			bannerViewGoogle.LoadAd(bannerRequest);

			break;
		case "Facebook":
			bannerViewFacebook = new AudienceNetwork.AdView(PlayerPrefs.GetString("FacebookBannerId"), AudienceNetwork.AdSize.BANNER_HEIGHT_50);
			bannerViewFacebook.Register(gameObject);

			// Called when an ad request has successfully loaded.
			bannerViewFacebook.AdViewDidLoad = delegate () {
				Debug.Log("bannerViewFacebook loaded.");
				bannerCount = 1;
				bannerFacebook=true;
			};
			// Called when an ad request failed to load.
			bannerViewFacebook.AdViewDidFailWithError = delegate (string error) {
				Debug.Log("bannerViewFacebook failed to load with error: " + error);
				LoadBannerWithPriority(bannerProvider);
			};
			// Called when an impression is logged.
			bannerViewFacebook.AdViewWillLogImpression = delegate () {
				Debug.Log("bannerViewFacebook logged impression.");
			};
			// Called when an ad is clicked.
			bannerViewFacebook.AdViewDidClick = delegate () {
				Debug.Log("bannerViewFacebook clicked.");
			};
			bannerViewFacebook.LoadAd();
			break;
		case "Personal":

			// "Personal" has no banner loader here: it passes straight on to the fallback, using
			// up a rank.
			LoadBannerWithPriority(bannerProvider);
			break;
		};



	}
	/// <summary>
	/// Loads the ad from adProvider, keeping the provider at the next rank as the fallback for a
	/// failed load. The counter is advanced before anything loads, and once it is past 3 the call
	/// returns without loading. Example: from 1, the first call moves it to 2 and keeps
	/// interstitialMap[2] as the fallback.
	/// </summary>
	public void LoadInterstitialWithPriority(string adProvider){

		if (interstitialCount <= 3) {
			interstitialCount = interstitialCount + 1;
		} else {
			return;
		}
		string  interstProvider;
		interstitialMap.TryGetValue(interstitialCount, out interstProvider);
		// A null or unknown provider matches no case, so nothing loads, yet the counter has
		// already moved on.
		switch (adProvider) {
		case "Google":
			string interstitialAdID = PlayerPrefs.GetString("GoogleInterstitialId");

			interstitialGoogle = new GoogleMobileAds.Api.InterstitialAd(interstitialAdID);
			// Called when an ad request has successfully loaded.
			interstitialGoogle.OnAdLoaded += (object lsender, System.EventArgs args) =>  {
				// Marks the ad ready for ShowInterstital and resets the rank so the next load
				// starts at 1.
				interGoogle = true;
				interstitialCount = 1;
				Debug.Log("interstitialGoogle Loaded event received");
			};
			// Called when an ad request failed to load.
			interstitialGoogle.OnAdFailedToLoad += (object lsender, AdFailedToLoadEventArgs args)=> {
				Debug.Log("interstitialGoogle FailedToReceiveAd event received with message: " + args.Message);
				LoadInterstitialWithPriority(interstProvider);
			};
			// Called when the ad is shown.
			interstitialGoogle.OnAdOpening += (object lsender, System.EventArgs args) => {
				Debug.Log("interstitialGoogle Opened event received");
			};
			// Called when the ad is closed.
			interstitialGoogle.OnAdClosed += (object lsender, System.EventArgs args) => {
				Debug.Log("interstitialGoogle Closed event received");
			};
			// Called when the ad click caused the user to leave the application.
			interstitialGoogle.OnAdLeavingApplication += (object lsender, System.EventArgs args) => {
				Debug.Log("interstitialGoogle LeavingApplication event received");
			};

			AdRequest interstitialRequest = new AdRequest.Builder().Build();
			interstitialGoogle.LoadAd(interstitialRequest);

			break;
		case "Facebook":
			interstitialFacebook = new AudienceNetwork.InterstitialAd(PlayerPrefs.GetString("FacebookInterstitialId"));
			interstitialFacebook.Register(gameObject);

			// Set delegates to get notified on changes or when the user interacts with the ad.
			interstitialFacebook.InterstitialAdDidLoad = delegate () {
				interFacebook = true;
				Debug.Log("interstitialFacebook ad loaded."+interFacebook);
				interstitialCount = 1;
			};
			interstitialFacebook.InterstitialAdDidFailWithError = delegate (string error) {
				Debug.Log("interstitialFacebook ad failed to load with error: " + error);
				LoadInterstitialWithPriority(interstProvider);
			};
			interstitialFacebook.InterstitialAdWillLogImpression = delegate () {
				Debug.Log("interstitialFacebook ad logged impression.");
			};
			interstitialFacebook.InterstitialAdDidClick = delegate () {
				Debug.Log("interstitialFacebook ad clicked.");
			};

			interstitialFacebook.LoadAd();
			break;
		case "Personal":
			// As with banners, "Personal" only hands over to the next-ranked provider.
			LoadInterstitialWithPriority(interstProvider);
			break;
		};
	}
	public void LoadRewardedWithPriority(string adProvider){

		if (rewardedCount <= 3) {
			rewardedCount = rewardedCount + 1;
		} else {
			return;
		}
		string rewardProvider;
		rewardedMap.TryGetValue(rewardedCount, out rewardProvider);

		switch (adProvider) {
		case "Google":
			string rewardedAdID = PlayerPrefs.GetString("GoogleRewardedId");
			// The shared instance is reused rather than constructed, and the ad unit id is given
			// to LoadAd below instead.
			rewardVideoGoogle = RewardBasedVideoAd.Instance;
			// Called when an ad request has successfully loaded.
			rewardVideoGoogle.OnAdLoaded += (object lsender, System.EventArgs args) => {
				MonoBehaviour.print("HandleRewardBasedVideo ad loaded.");
				rewardedGoogle = true;
				rewardedCount = 1;
			};
			// Called when an ad request failed to load.
			rewardVideoGoogle.OnAdFailedToLoad += (object lsender, AdFailedToLoadEventArgs args) => {
				MonoBehaviour.print("rewardVideoGoogle ad load failed." );
				LoadRewardedWithPriority (rewardProvider);
			};
			// Called when an ad is shown.
			rewardVideoGoogle.OnAdOpening += (object lsender, System.EventArgs args) => {
				Debug.Log("rewardVideoGoogle Opened event received");
			};
			// Called when the ad starts to play.
			rewardVideoGoogle.OnAdStarted += (object lsender, System.EventArgs args) => {
				Debug.Log("rewardVideoGoogle Started event received");
			};
			// Called when the user should be rewarded for watching a video.
			rewardVideoGoogle.OnAdRewarded += (object lsender, Reward args) => {
				// The reward marker is stored in PlayerPrefs, so it outlasts the scene reload
				// triggered when the ad closes.
				PlayerPrefs.SetString("fromRevive","true");
				Debug.Log("rewardVideoGoogle Rewarded event received");
			};
			// Called when the ad is closed.
			rewardVideoGoogle.OnAdClosed += (object lsender, System.EventArgs args) => {
				Debug.Log("rewardVideoGoogle Closed event received");
				// Closing reloads the scene whether or not the reward event fired.
				ReloadLevel();
			};
			// Called when the ad click caused the user to leave the application.
			rewardVideoGoogle.OnAdLeavingApplication += (object lsender, System.EventArgs args) => {
				Debug.Log("rewardVideoGoogle Left Application event received");
			};

			AdRequest rewardsRequest = new AdRequest.Builder().Build();
			rewardVideoGoogle.LoadAd(rewardsRequest, rewardedAdID);

			break;
		case "Facebook":
			rewardVideoFacebook = new AudienceNetwork.RewardedVideoAd(PlayerPrefs.GetString("FacebookRewardedId"));
			rewardVideoFacebook.Register(gameObject);

			//  Set delegates to get notified on changes or when the user interacts with the ad.
			rewardVideoFacebook.RewardedVideoAdDidLoad = delegate () {
				Debug.Log("rewardVideoFacebook ad loaded.");
				rewardedFacebook = true;
				rewardedCount = 1;
			};

			rewardVideoFacebook.RewardedVideoAdComplete = delegate () {
				Debug.Log("rewardVideoFacebook ad Completed.");
				// Completion stores the same reward marker as the Google and Unity paths.
				PlayerPrefs.SetString("fromRevive","true");
			};

			rewardVideoFacebook.RewardedVideoAdDidClose = delegate () {
				Debug.Log("rewardVideoFacebook ad Closed.");
				// As with Google, the scene reloads on close whether or not the video completed.
				ReloadLevel();
			};

			rewardVideoFacebook.RewardedVideoAdDidFailWithError = delegate (string error) {
				Debug.Log("rewardVideoFacebook ad failed to load with error: " + error);
				LoadRewardedWithPriority(rewardProvider);
			};

			rewardVideoFacebook.RewardedVideoAdWillLogImpression = delegate () {
				Debug.Log("rewardVideoFacebook ad logged impression.");
			};

			rewardVideoFacebook.RewardedVideoAdDidClick = delegate () {
				Debug.Log("rewardVideoFacebook ad clicked.");
			};

			rewardVideoFacebook.LoadAd();
			break;
		case "Personal":
			// The Unity path has no asynchronous load: readiness is checked once, and if the ad is
			// not ready the next-ranked provider is tried right away.
			if (Advertisement.IsReady ("rewardedVideo")) {
				rewardedPersonal =true;
				rewardedCount = 1;
			} else {
				LoadRewardedWithPriority(rewardProvider);
			}
			break;
		};
	}

	public void RewardedUnity_Show() {
		// Uses the same "rewardedVideo" placement that the loader checks with IsReady.
		Advertisement.Show(
            "rewardedVideo", new ShowOptions {
				resultCallback = result => {
					switch(result) { 
					// Only a finished view stores the reward marker and reloads the scene. Skipped
					// or failed views leave the scene as it is.
					case ShowResult.Finished :
						Debug.Log ("Ad Finished. Rewarding player...");
						PlayerPrefs.SetString("fromRevive","true");
						ReloadLevel();
						break;

					case ShowResult.Skipped :	
						Debug.Log ("Ad Skipped");
						break;
					case ShowResult.Failed :	
						Debug.Log ("Ad failed");
						break;
					};
				}
			});
	}
	public void ReloadLevel(){
		// Reloads the active scene by its build index.
		Application.LoadLevel (Application.loadedLevel);
	}
	public void OnCancelClick(){
		Debug.Log("Yo Yo HoneySingh");
		transform.GetChild (0).gameObject.SetActive(false);
	}
	public void OnUpdateClick(){
        // Opens the store page for the running app through the market: scheme.
        Application.OpenURL("market://details?id=" + Application.identifier);
    }
	private void OnCheckVersion()
	{
		string ver = Application.version;
		// A newer forced version takes precedence. Example: with installed "1.2" and Lversion
		// "1.3", the panel opens and its fourth child is hidden.
		if(IsNewer(PlayerPrefs.GetString("Lversion"), ver))
		{
			LogText.text = PlayerPrefs.GetString("UpdateLog");
			transform.GetChild (0).gameObject.SetActive (true);
			transform.GetChild(0).GetChild(3).gameObject.SetActive (false);
		}
		else if(IsNewer(PlayerPrefs.GetString("LOversion"), ver))
		{
			transform.GetChild (0).gameObject.SetActive (true);
			transform.GetChild(0).GetChild(3).gameObject.SetActive (true);
			LogText.text = PlayerPrefs.GetString("UpdateLog");
		}
	}
	/// <summary>
	/// Compares dotted versions part by part as whole numbers, a missing part counting as 0, so
	/// "1.10" is above "1.9" and "1.2.3" above "1.2".
	/// </summary>
	private static bool IsNewer(string version, string installed)
	{
		// int.Parse throws FormatException on any non-numeric part, such as "1.0-beta", in either
		// string.
		int[] a = version.Split('.').Select(int.Parse).ToArray();
		int[] b = installed.Split('.').Select(int.Parse).ToArray();
		for (int i = 0; i < System.Math.Max(a.Length, b.Length); i++) {
			int x = i < a.Length ? a[i] : 0, y = i < b.Length ? b[i] : 0;
			if (x != y) {
				return x > y;
			}
		}
		// Equal versions, including "1.0" against "1.0.0", are not newer.
		return false;
	}



}
