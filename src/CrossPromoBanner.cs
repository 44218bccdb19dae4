using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class CrossPromoBanner : MonoBehaviour {

	public bool showOnStart;

	public float delay;

	public bool removeThisApp;

	public struct CrossGame {
		public string img;
		public string bundle;

		public string iosId;

		public CrossGame(string _img, string _bundle, string _iosId = "") {
			img = _img;
			bundle = _bundle;
			iosId = _iosId;
		}

		public string GetUrl() {
			return string.Format("market://details?id={0}", bundle);
		}
	}

	public string bannerServerURL;

	public List<CrossGame> tempBase = new List<CrossGame>();

	protected string bannerAppURL;
	
	public Image uiBannerImg;
	
	protected Canvas CanvasBanner { get { return GetComponentInParent<Canvas>(); } }

	void Start() {
		if (showOnStart) {
			Show();
		} else {
			// With a negative delay, a later Show() waits the default 0.15 s instead.
			delay = -1;
		}
	}

	/// <summary>
	/// Вызвать показ баннера (с задержкой если указанна в инспекторе)
	/// </summary>
	public void Show() {
		StartCoroutine("ShowBanner");
	}

	/// <summary>
	/// Загрузка файла баннеров и выбор рандомного, установка в инспекторе, показ на экране
	/// </summary>
    IEnumerator ShowBanner()
    {
		// The platform part of the file name is always "android".
		string platform = "android";

		//Задержка до показа
		yield return new WaitForSeconds(delay > 0 ? delay : .15f);

		//Файл с баннерами
		// bannerServerURL takes {0} as the company name and {1} as the platform.
		string url = string.Format(bannerServerURL, GetCompanyName(), platform);
		//Загрузка файла с баннерами
		WWW wwwText = new WWW(url);
		
		yield return wwwText;
		
		// An empty response leaves the banner hidden and the previous list unchanged.
		if (wwwText.text == string.Empty)
			yield break;
		
		Init(wwwText.text);
		// A list left empty by dropping this app shows nothing either.
		if (tempBase.Count == 0)
			yield break;
		
		// The upper bound is exclusive, so any index from 0 to Count-1 can be picked.
		int selectId = Random.Range(0, tempBase.Count);
		//Рандомность
		WWW www = new WWW(tempBase[selectId].img);

		yield return www;
		
		// The banner canvas is shown only after the image has loaded.
		uiBannerImg.sprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0.5f, 0.5f));
		CanvasBanner.enabled = true;
		
		// Until this is set, clicking the banner opens an empty URL.
		bannerAppURL = tempBase[selectId].GetUrl();
	}
	
	/// <summary>
	/// Событие рекламы
	/// </summary>
	public void BtnBanner()
	{
		Debug.Log("OPEN " + bannerAppURL);
		Application.OpenURL(bannerAppURL);
		
		CanvasBanner.enabled = false;
	}
	
	private void Init(string _txtFile)
    {
		tempBase = new List<CrossGame>();
		// Lines may end in \r, \n or \r\n; the empty pieces this leaves are skipped below.
		string[] splits = _txtFile.Split('\r', '\n');
		
		for (int i = 0; i < splits.Length; i++)
		{
			if (splits[i] != string.Empty)
			{
				// Fields may be split by ';' or ','. Each line needs at least image and bundle;
				// e.g. "a.png,com.x.y" gets an empty iosId.
				string[] temp = splits[i].Split(';', ',');
				tempBase.Add(new CrossGame(temp[0], temp[1], temp.Length > 2 ? temp[2] : string.Empty));
			}
		}

		RemoveThis();
	}

	private void RemoveThis() {
		if (removeThisApp) {
			// The id is lowercased, so only an all-lowercase bundle entry matches.
			string bundleID = Application.bundleIdentifier.ToLower();

			for (int i = 0; i < tempBase.Count; i++) {
				if (tempBase[i].bundle.Equals(bundleID)) {
					// Only the first match is removed; the break also stops the loop right after
					// the list shrinks.
					tempBase.Remove(tempBase[i]);
					break;
				}
			}
		}
	}

	public string GetCompanyName()
    {
		// This is the second dot-separated part, e.g. "com.studio.game" gives "studio"; the id
		// must contain a dot.
		return Application.bundleIdentifier.Split('.')[1];
	}
	
}
