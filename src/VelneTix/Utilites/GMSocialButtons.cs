/*
 * Binds three buttons to open share and privacy pages built from the app's bundle identifier,
 * which is read in Start. Facebook and VK both share a Google Play store link for the bundle, and
 * the privacy page is picked by matching the start of the bundle identifier.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

namespace VelneTix.Utilites {
	public class GMSocialButtons : MonoBehaviour {
		private const string IOS_URL_CONSTANT_PART		= "https://itunes.apple.com/ru/app/id";
		private const string ANDROID_URL_CONSTANT_PART	= "https://play.google.com/store/apps/details?id=";
		[Tooltip("Ссылка на приложение для iOS")]
		public string ios_identifier;
		[Tooltip("Заголовок приложения")]
		public string title;
		[Tooltip("Описание приложения")]
		public string description;
		[Header("Button refs")]
		public Button facebookButton;
		public Button vkButton;
		public Button privacyButton;

		private string bundle;
		private string privacyButtonURL;

		void Start () {
			// Must be set before the URL builders run, since all of them read bundle.
			bundle = Application.bundleIdentifier;
			SetUpButton (privacyButton, GetPrivacyURL ());
			SetUpButton (facebookButton, GetFacebookURL ());
			SetUpButton (vkButton, GetVkURL ());
		}

		private void SetUpButton (Button button, string url){
			// Each URL is built once in Start and captured here, so later changes to title or
			// description are not picked up.
			button.onClick.AddListener (() => {
				Application.OpenURL (url);
			});
		}
			
		private string GetVkURL () {
			String baseString = "http://vkontakte.ru/share.php?";
			
			baseString += "url=https://play.google.com/store/apps/details?id=" + bundle;
			// Title and description are added only when set, and are URL-encoded.
			if (!string.IsNullOrEmpty (title))
				baseString += "&title=" + Uri.EscapeDataString (title);
			if (!string.IsNullOrEmpty (description))
				baseString += "&description=" + Uri.EscapeDataString (description);
			return baseString;
		}

		private string GetFacebookURL () {
			String baseString = "http://m.facebook.com/sharer.php?u=";
			
			// Same store link as the VK share, built from the shared constant.
			baseString += ANDROID_URL_CONSTANT_PART + bundle;
			return baseString;
		}

		private string GetPrivacyURL() {
			// Uses the first 15 characters, the length of each case label; a shorter bundle id is
			// used whole and matches none.
			string companyName = bundle.Substring (0, Math.Min (15, bundle.Length));

			switch (companyName) {
			case "com.gamemaveric":
				return "http://studio-one.example/privacy/";
			case "com.wildanimals":
				return "http://studio-two.example/privacy/";
			case "com.blockygames":
				return "http://studio-three.example/privacy/";
			case "com.games3dhere":
				return "http://studio-four.example/privacy/";
			case "com.jackpotgame":
				return "http://studio-five.example/privacy/";
			// An unmatched bundle logs an error and returns an empty URL, which the privacy button
			// then opens.
			default:
				Debug.LogError ("VelneTix.Utilites.GMSocialButtons: Unknown account");
				return string.Empty;
			}
		}

	}
}
