/*
 * Shows Heyzap interstitial and rewarded ads from one object kept across scenes, on demand, once
 * on first enable, or every timer seconds. Interstitial listeners pause time and audio while an ad
 * is up and refetch when it hides, and rewarded results are passed on through static events. Debug
 * builds skip the SDK and show a child canvas with a message instead.
 */
using UnityEngine;
using Heyzap;
using System;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MIBEVO_Show : MonoBehaviour {

	public float timer = 240f; // 4 min
	public bool show_on_first_run;

	/// <summary>
	/// Static, so the first-run ad shows once per run of the app, not once per enabled instance.
	/// </summary>
	static bool first_time_shown = false;

	public static event Action IncentivizedComplited;
	public static event Action IncentivizedIncomplited;

	public static MIBEVO_Show Instance;

	public static bool IncentivizedAvailable {
		get{
			return HZIncentivizedAd.IsAvailable ();
		}
	}

	public bool show_on_timer;

	private float timer_val;

	private bool isPause;

	private GameObject adCanvasGO;
	private Button fakeAdevertButton;
	private Text fakeAdevertText;

	void Awake() {
		// The first instance survives scene loads; later copies destroy themselves and return
		// before registering listeners again.
		if (Instance == null) {
			DontDestroyOnLoad(gameObject);
			Instance = this;
		}else if (Instance != this) {
			Destroy(gameObject);
			return;
		}

		InitializeInterstitial();
		InitializeIncentivized ();

		timer_val = timer;

		EventSystem cur = EventSystem.current;

		if (cur == null)
			Debug.LogError ("It seems that the scene doesn't have EventSystem.");

		adCanvasGO = this.transform.FindChild ("AdCanvas").gameObject;

		fakeAdevertText = adCanvasGO.transform.FindChild ("FakeMessageText").GetComponent<Text> ();

		fakeAdevertButton = adCanvasGO.transform.FindChild ("CloseButton").GetComponent<Button> ();
		fakeAdevertButton.onClick.AddListener (CloseFakeAd);

		CloseFakeAd ();
	}

	private void ShowFakeAd(string message) {
		adCanvasGO.SetActive (true);
		fakeAdevertText.text = message;
	}

	private void CloseFakeAd() {
		adCanvasGO.SetActive (false);
	}

	private static void InitializeIncentivized( ){
		HZIncentivizedAd.AdDisplayListener listener = delegate(string adState, string adTag) {
			if (adState.Equals("incentivized_result_complete")) {
				if (IncentivizedComplited != null)
					IncentivizedComplited ();
			}
			if (adState.Equals("incentivized_result_incomplete")) {
				if (IncentivizedIncomplited != null)
					IncentivizedIncomplited ();
			}
		};
		HZIncentivizedAd.SetDisplayListener(listener);
	}

	private void InitializeInterstitial( ){
		HZInterstitialAd.AdDisplayListener listener = delegate(string adState, string adTag) {
			if (adState.Equals("show")){
				PauseOn ();
			}
			if (adState.Equals("hide")){
				PauseOff ();
				// Prefetches the next interstitial once this one closes.
				HZInterstitialAd.Fetch();
			}
			if (adState.Equals("click")){
			}
			if (adState.Equals("failed")){
			}
			if (adState.Equals("available")){
			}
			if (adState.Equals("fetch_failed")){
			}
			if (adState.Equals("audio_starting")){
			}
			if (adState.Equals("audio_finished")){
			}
		};
		HZInterstitialAd.SetDisplayListener(listener);
	}

	void OnEnable() {
		if (show_on_first_run && !first_time_shown) {
			first_time_shown = true;
			ShowNow();
		}

		HZInterstitialAd.Fetch();
		HZIncentivizedAd.Fetch ();
	}
	

	
	private void PauseOn(){
		// Remembers that time was already stopped, so PauseOff restores 0 instead of 1; an ad
		// shown over a paused menu leaves the game paused after it hides.
		if (Time.timeScale == 0)
			isPause = true;
		Time.timeScale = 0;
		AudioListener.volume = 0;
	}
	private void PauseOff(){
		Time.timeScale = 1;

		if (isPause) {
			Time.timeScale = 0;
			isPause = false;
		}

		AudioListener.volume = 1;
	}	


	void Update() 
	{
		if (!show_on_timer)
			return;
		
		// Time.deltaTime is scaled, so the countdown stalls while an ad holds timeScale at 0.
		timer_val -= Time.deltaTime;
		
		if(timer_val <= 0)
		{
			ShowNow();
		}
	}

	public void ShowNow(){

		if (show_on_timer) {
			timer_val = timer;
		}

		if (Debug.isDebugBuild) {
			ShowFakeAd ("Interstitial");
			return;
		}
		
		if(HZInterstitialAd.IsAvailable()){
			HZInterstitialAd.Show();
		}
	}

	public void ShowIncentivized(){
		if (Debug.isDebugBuild) {
			ShowFakeAd ("Incentivized");
			return;
		}

		if (HZIncentivizedAd.IsAvailable ()) {
			HZIncentivizedAd.Show();
		}
		// Fetches after every request so another rewarded ad is loading, whether or not one was
		// shown.
		HZIncentivizedAd.Fetch ();
	}
}
