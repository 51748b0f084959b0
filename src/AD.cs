/*
 * Drives the mobile ads plugin for a top banner, an interstitial and a reward-based video. Each ad
 * is built from the same request in createAdRequest and wired to handlers that only print the
 * event. Start hooks the reward video singleton's events but loads nothing; ButtonHandler drives
 * the interstitial through RequestInterstitial and ShowInterstitial. The interstitial unit id
 * comes from the "ADname" PlayerPrefs string, which every successful ShowInterstitial flips, so
 * requests alternate between the two ids. ShowInterstitial expects RequestInterstitial to have run
 * first, since it calls IsLoaded on the field directly.
 */
using UnityEngine;
using System;
using GoogleMobileAds.Api;
public class AD : MonoBehaviour
{
	private BannerView bannerView;
	private InterstitialAd interstitial;
	private static string outputMessage = string.Empty;
	private RewardBasedVideoAd rewardBasedVideo;
	/// <summary>
	/// Smoothed frame time, kept as a running average in Update.
	/// </summary>
	private float deltaTime = 0.0f;

	
	public static string OutputMessage
	{
		set { outputMessage = value; }
	}

	void Start()
	{
		
		
		// The reward video object is a shared singleton, so handlers are attached here once,
		// before any LoadAd call can raise events.
		rewardBasedVideo = RewardBasedVideoAd.Instance;
		
		rewardBasedVideo.OnAdLoaded += this.HandleRewardBasedVideoLoaded;
		
		rewardBasedVideo.OnAdFailedToLoad += this.HandleRewardBasedVideoFailedToLoad;
		
		rewardBasedVideo.OnAdOpening += this.HandleRewardBasedVideoOpened;
		
		rewardBasedVideo.OnAdStarted += this.HandleRewardBasedVideoStarted;
		
		rewardBasedVideo.OnAdRewarded += this.HandleRewardBasedVideoRewarded;
		
		rewardBasedVideo.OnAdClosed += this.HandleRewardBasedVideoClosed;
		
		rewardBasedVideo.OnAdLeavingApplication += this.HandleRewardBasedVideoLeftApplication;
		
		
		
	}
	
	
	void Update()
	{
		// Moves the average 10% toward the latest frame time; for example 0.02 with a 0.03 frame
		// becomes 0.021.
		deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
		
	}
	
	private void RequestBanner()
	{
		
		string adUnitId = "INSERT_ANDROID_BANNER_AD_UNIT_ID_HERE";
		
		
		
		
		
		// SmartBanner sizes to the screen width and is pinned to the top edge.
		this.bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Top);
		
		bannerView.OnAdLoaded += this.HandleAdLoaded;
		
		bannerView.OnAdFailedToLoad += this.HandleAdFailedToLoad;
		
		bannerView.OnAdOpening += this.HandleAdOpened;
		
		bannerView.OnAdClosed += this.HandleAdClosed;
		
		bannerView.OnAdLeavingApplication += this.HandleAdLeftApplication;
		
		bannerView.LoadAd(this.createAdRequest());
	}
	
	public void RequestInterstitial()
	{
		// GetString returns an empty string when the key is missing, which falls to the second id
		// below.
		string _adname=PlayerPrefs.GetString("ADname");
		string adUnitId;
			if(_adname=="PartnerOne")
		{
			adUnitId = "INSERT_INTERSTITIAL_AD_UNIT_ID_A_HERE";
		}
			else
		{
			adUnitId = "INSERT_INTERSTITIAL_AD_UNIT_ID_B_HERE";
		}
		
		
		
		
		// The old interstitial is destroyed before the field is replaced so its native ad is
		// released rather than orphaned.
		if (this.interstitial != null)
		{
			this.interstitial.Destroy();
		}
		this.interstitial = new InterstitialAd(adUnitId);
		
		interstitial.OnAdLoaded += this.HandleInterstitialLoaded;
		
		interstitial.OnAdFailedToLoad += this.HandleInterstitialFailedToLoad;
		
		interstitial.OnAdOpening += this.HandleInterstitialOpened;
		
		interstitial.OnAdClosed += this.HandleInterstitialClosed;
		
		interstitial.OnAdLeavingApplication += this.HandleInterstitialLeftApplication;
		
		interstitial.LoadAd(this.createAdRequest());
		
	}
	
	private AdRequest createAdRequest()
	{
		// Every ad type shares this request: the simulator and one fixed device id are marked as
		// test devices, and a keyword, gender, birthday, child-directed flag and background colour
		// extra are attached.
		return new AdRequest.Builder()
			.AddTestDevice(AdRequest.TestDeviceSimulator)
				.AddTestDevice("0123456789ABCDEF0123456789ABCDEF")
				.AddKeyword("game")
				.SetGender(Gender.Male)
				.SetBirthday(new DateTime(1985, 1, 1))
				.TagForChildDirectedTreatment(false)
				.AddExtra("color_bg", "9B30FF")
				.Build();
	}
	
	private void RequestRewardBasedVideo()
	{
		string adUnitId = "INSERT_ANDROID_REWARD_BASED_VIDEO_AD_UNIT_ID_HERE";
		
		// The reward video singleton takes the unit id on each load instead of at construction.
		rewardBasedVideo.LoadAd(this.createAdRequest(),
		                        adUnitId);
	}
	
	public void ShowInterstitial()
	{
		// The "ADname" flip happens only when an ad is actually shown, so a failed or pending load
		// keeps the same id for the next request.
		if (interstitial.IsLoaded())
		{
			interstitial.Show();
			 string _adname=PlayerPrefs.GetString("ADname");
			// "PartnerOne" becomes "Priralio"; any other value, empty included, becomes
			// "PartnerOne", so the next RequestInterstitial picks the other unit id.
			if(_adname=="PartnerOne")
			{
			PlayerPrefs.SetString("ADname","Priralio");
			}
			else
			{
			PlayerPrefs.SetString("ADname","PartnerOne");	
			}
		}
		
		else
		{
			print("Interstitial is not ready yet.");
		}
	}
	
	private void ShowRewardBasedVideo()
	{
		if (rewardBasedVideo.IsLoaded())
		{
			rewardBasedVideo.Show();
		}
		
		else
		{
			print("Reward based video ad is not ready yet.");
		}
	}
	
	public void HandleAdLoaded(object sender, EventArgs args)
	{
		print("HandleAdLoaded event received.");
	}
	
	public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print("HandleFailedToReceiveAd event received with message: " + args.Message);
		
	}
	
	public void HandleAdOpened(object sender, EventArgs args)
	{
		print("HandleAdOpened event received");
	}
	
	void HandleAdClosing(object sender, EventArgs args)
	{
		print("HandleAdClosing event received");
	}
	
	public void HandleAdClosed(object sender, EventArgs args)
	{
		print("HandleAdClosed event received");
	}
	
	public void HandleAdLeftApplication(object sender, EventArgs args)
	{
		print("HandleAdLeftApplication event received");
	}
	
	public void HandleInterstitialLoaded(object sender, EventArgs args)
	{
		print("HandleInterstitialLoaded event received.");
	}
	
	public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print("HandleInterstitialFailedToLoad event received with message: "
		             + args.Message);
	}
	
	public void HandleInterstitialOpened(object sender, EventArgs args)
	{
		print("HandleInterstitialOpened event received");
	}
	
	void HandleInterstitialClosing(object sender, EventArgs args)
	{
		print("HandleInterstitialClosing event received");
	}
	
	public void HandleInterstitialClosed(object sender, EventArgs args)
	{
		print("HandleInterstitialClosed event received");
	}
	
	public void HandleInterstitialLeftApplication(object sender, EventArgs args)
	{
		print("HandleInterstitialLeftApplication event received");
	}
	
	public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
	{
		print("HandleRewardBasedVideoLoaded event received.");
	}
	
	public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print("HandleRewardBasedVideoFailedToLoad event received with message: "
		             + args.Message);
	}
	
	public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
	{
		print("HandleRewardBasedVideoOpened event received");
	}
	
	public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
	{
		print("HandleRewardBasedVideoStarted event received");
	}
	
	public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
	{
		print("HandleRewardBasedVideoClosed event received");
	}
	
	/// <summary>
	/// The Reward argument carries the reward type and amount, logged here as for example "10
	/// coins".
	/// </summary>
	public void HandleRewardBasedVideoRewarded(object sender, Reward args)
	{
		string type = args.Type;
		double amount = args.Amount;
		print("HandleRewardBasedVideoRewarded event received for "
		             + amount.ToString() + " " + type);
	}
	
	public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
	{
		print("HandleRewardBasedVideoLeftApplication event received");
	}
}
