/*
 * Shows an optional promotion panel before the next scene starts. Awake hides the panel's Image
 * and its first two children, then asks the server whether a promotion exists. A reply of "false"
 * or any connection error hands control straight to sceneLoader.StartScene. Otherwise the reply's
 * first line becomes the shop link and its third line the image link. The image is downloaded into
 * a sprite, the panel is shown and a view is reported. Clicking the promotion opens the link,
 * reports a click and continues to the scene, while skipping only continues.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Security.Cryptography;
using System.Text;

public class DownloadGameScirpt : MonoBehaviour {
	[SerializeField]
	private SceneLoader sceneLoader;

	public GameObject myImageGO;

	int score;
	string shopLink;
	string imgLink;

	private string secretKey = "YOUR_SECRET_KEY";
	private string promoViewsURL = "http://promo.example/uc/addview.php?"; 
	private string promoClicksURL = "http://promo.example/uc/addclick.php?"; 
	private string showPromoURL = "http://promo.example/uc/showpromo.php";

	void Awake(){
        this.gameObject.GetComponent<Image>().enabled = false;
        this.transform.GetChild(0).gameObject.SetActive(false);
        this.transform.GetChild(1).gameObject.SetActive(false);
        StartCoroutine(GetShowPromo());
	}

	IEnumerator SetPromoViews(int score)
	{
		// The hash covers the count concatenated with secretKey, for example Md5Sum of "2"
		// followed by the key; both the count and the hash travel in the query string.
		string hash = Md5Sum(score + secretKey);
		string post_url = promoViewsURL + "&promoviews=" + score + "&hash=" + hash;



		// Post the URL to the site and create a download object to get the result.
		WWW promo_post = new WWW(post_url);
		yield return promo_post; // Wait until the download is done

		Debug.Log("set promoview");
		// Errors are only logged; the coroutine ends either way and nothing retries the request.
		if (promo_post.error != null)
		{
			print("There was an error posting the high score: " + promo_post.error);
		}
	}

	IEnumerator SetPromoClicks(int score)
	{
		string hash = Md5Sum(score + secretKey);
		string post_url = promoClicksURL + "&promoclicks=" + score + "&hash=" + hash;

		// Post the URL to the site and create a download object to get the result.
		WWW promo_post = new WWW(post_url);
		yield return promo_post; // Wait until the download is done

		Debug.Log("set promoclicks");
		if (promo_post.error != null)
		{
			print("There was an error posting the high score: " + promo_post.error);
		}
	}
	IEnumerator GetShowPromo()
	{
		// Create a download object
		WWW promo_get = new WWW(showPromoURL);
		yield return promo_get;

		if (promo_get.error != null)
		{
			Debug.Log("There was connection error");
			sceneLoader.StartScene();
		}
		else
		{
			string gameResponse = promo_get.text;

			if(gameResponse == "false")
			{
				Debug.Log("No promotion to display");
				sceneLoader.StartScene();
			}
			else
			{
				shopLink = gameResponse.Split(new char[]{'\n'})[0];
				imgLink = gameResponse.Split(new char[]{'\n'})[2];
				Debug.Log (shopLink);
				Debug.Log (imgLink);

                StartCoroutine (LoadImage(imgLink));
			}
		}
	}


	IEnumerator LoadImage(string loadedURL){
        Texture2D temp = new Texture2D(0, 0);
        WWW www = new WWW(loadedURL);
		yield return www;

		// yield break keeps the panel hidden and skips reporting a view.
		if (www.error != null)
		{
			Debug.Log("There was connection error");
			sceneLoader.StartScene();
			yield break;
		}

		temp = www.texture;

		// The sprite covers the whole texture, with its pivot at the centre.
		Sprite sprite = Sprite.Create(temp, new Rect(0.0f,0.0f, temp.width, temp.height), new Vector2(0.5f, 0.5f));
		myImageGO.GetComponent<Image>().sprite = sprite;

		// The panel becomes visible only after the sprite is assigned, and the view is reported
		// with the fixed count 2.
		activePanelObj ();
        StartCoroutine(SetPromoViews(2));

    }
	/// <summary>
	/// Reverses the hiding done in Awake.
	/// </summary>
	void activePanelObj(){
		this.gameObject.GetComponent<Image> ().enabled = true;
		this.transform.GetChild (0).gameObject.SetActive (true);
		this.transform.GetChild (1).gameObject.SetActive (true);
	}

	/// <summary>
	/// Returns the MD5 of the UTF-8 bytes as lowercase hex with two digits per byte, so a byte 0x0a
	/// becomes "0a"; 16 bytes always give 32 characters, so the final PadLeft changes nothing.
	/// </summary>
	private string Md5Sum(string strToEncrypt)
	{
		System.Text.UTF8Encoding ue = new System.Text.UTF8Encoding();
		byte[] bytes = ue.GetBytes(strToEncrypt);

		// hash bytes
		System.Security.Cryptography.MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
		byte[] hashBytes = md5.ComputeHash(bytes);

		// Convert the hash bytes to a string (base 16)
		string hashString = "";

		for (int i = 0; i < hashBytes.Length; i++)
		{
			hashString += System.Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
		}

		return hashString.PadLeft(32, '0');
	}

	/// <summary>
	/// shopLink is set only after a promotion reply was parsed; the click report is started as a
	/// coroutine on this object just before StartScene runs.
	/// </summary>
	public void OnClickPromotion(){
        Application.OpenURL (shopLink);
        StartCoroutine(SetPromoClicks(2));
        sceneLoader.StartScene();

    }

	public void OnClickSkip(){
		sceneLoader.StartScene ();
	}

}
