/*
 * Runs a banner slideshow from images downloaded off a server. Start compares today's day of the
 * month with the one stored under "Last". If they differ, getTxt clears the cache, fetches a text
 * file and then runs the DownloadImg and SaveImg chain, which saves numbered PNGs until a download
 * fails. Otherwise it goes straight to the carousel over the cached files. State passes between
 * runs through the PlayerPrefs keys "Last", "maxNu" and "Links", and between coroutines through
 * Num, maxNum and currentNum.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO; 
using System;

public class _banner : MonoBehaviour {

	public bool DebugOn; 

	public string PACKAGE_NAME; 
	public string URL_LOCATION;
	public string SIZE;
	public string MARKET_NAME;

	string textFromServerFile ; 
	private int Num = 1;
	private int maxNum;
	private int currentNum = 1;
	private int LastUpdate;
	private int curUpdate;

	public static string currentUrl;

	public Material UrlMat;
	public GameObject[] banners;
	
	
	Texture2D texture;

	public float SlideShowPause;


	void Start (){
		// disable banners by default
		disableBanner();


		// DateTime.Day runs from 1 to 31; the stored day is compared with it to decide whether to
		// fetch again.
		curUpdate = DateTime.Now.Day; 
		LastUpdate = PlayerPrefs.GetInt ("Last"); 

		currentUrl = PlayerPrefs.GetString ("Links"); 
		Debug.LogWarning (curUpdate + " || " + LastUpdate + "||" + currentUrl); 

		if (!DebugOn) {
			if (LastUpdate != curUpdate) {
				maxNum = 0; 
				// getTxt waits for DELETEALL first, so maxNum counts only this run's downloads.
				StartCoroutine ("getTxt");
			} else {
				Debug.LogWarning ("IS UPDATED"); 

				maxNum = PlayerPrefs.GetInt ("maxNu"); 

				StartCoroutine ("carousel");
				
			}
		} else {
			StartCoroutine ("DELETEALL"); 
			
			maxNum = 0; 
			curUpdate ++; 
		}

	}


	IEnumerator DownloadImg(){
		// With Num 3 the name ends in "_3.png"; Num is never reset here, so each call asks for the
		// image after the last one saved.
		string url = URL_LOCATION + "/" + PACKAGE_NAME + "."+ SIZE + "." + MARKET_NAME + "_" + Num + ".png";
		Texture2D texture = new Texture2D(1, 1);
		WWW www = new WWW(url);
		yield return www;
		if (www.error == null) {
			www.LoadImageIntoTexture (texture); 
			StartCoroutine(SaveImg(texture)); 
		} else {
			
			// A failed download ends the chain: the day is stored so later starts that day use the
			// cache, and the carousel runs if at least one image was saved.
			LastUpdate = DateTime.Now.Day; 
			PlayerPrefs.SetInt ("Last", LastUpdate); 
			Debug.LogWarning ((PlayerPrefs.GetInt ("Last") + " ||" + LastUpdate + "||" +  maxNum)); 

			Debug.Log ("WWW Error: "+ www.error);

			if (maxNum != 0) {
				StartCoroutine ("carousel");
			} else {
				disableBanner (); 
			}
		}
	}
	
	IEnumerator SaveImg(Texture2D texture){
		
		yield return new WaitForEndOfFrame();
		byte[] dataToSave = texture.EncodeToPNG();
		string destination = Path.Combine(Application.persistentDataPath, "Com" + Num + ".png");
		// A failed write is ignored; Num and maxNum still advance below.
		try {
			File.WriteAllBytes(destination, dataToSave);
		} catch  {
			
		}

		Debug.LogWarning ("SAVE" + destination ); 

		Num ++;
		maxNum ++; 

		PlayerPrefs.SetInt ("maxNu", maxNum); 
		PlayerPrefs.Save ();

		// Starts the next download, so the chain stops only at the first failing request.
		getThemAll (); 
	}

	void getThemAll (){
		StartCoroutine(DownloadImg());
	}

	IEnumerator carousel(){

		// Wraps the index: with maxNum 3 it shows Com1, Com2, Com3, then 4 goes back to 1.
		if (currentNum > maxNum) {
			currentNum = 1; 
		}

		string path = "file:" + Application.persistentDataPath + "/" + "Com"+ currentNum + ".png";


		WWW www = new WWW(path);
		yield return www;
		if (www.error == null) {
			enableeBanner (); 
			// www.texture is a new texture each time: the one shown before is freed.
			Destroy (UrlMat.mainTexture);
			UrlMat.mainTexture = www.texture; 
			currentNum++;
		} else {
			
			Debug.LogWarning("WWW Error: " + www.error);
			// On a load error the show restarts from image 1 after the same pause.
			currentNum = 1;
		}

		yield return new WaitForSeconds(SlideShowPause);

		disableBanner (); 

		Debug.LogWarning ("Next " ); 

		// Restarts itself with no end condition of its own, hiding the banners between images.
		StartCoroutine ("carousel");
	}

	IEnumerator getTxt(){
		yield return StartCoroutine ("DELETEALL"); 
		string urlTxt =   URL_LOCATION + "/" + PACKAGE_NAME + "."+ SIZE + "." + MARKET_NAME + ".txt"; 
		Debug.LogWarning (urlTxt); 

		WWW www = new WWW(urlTxt);
		yield return www; 

		Debug.LogWarning (www.text); 

		if (www.error == null) {
			currentUrl = www.text;
			PlayerPrefs.SetString ("Links", www.text); 


			// Text exactly "DELETE" clears the cache; any other text is kept as the link
			// _bannerURL opens and starts the downloads.
			switch (currentUrl) {

			case "DELETE":
				StartCoroutine ("DELETEALL"); 
				break; 

			default:
				StartCoroutine ("DownloadImg"); 
				break; 
			}
		} else {
			
			Debug.LogWarning ("NO TXT FILE FOUND :" + urlTxt); 
			maxNum = 0; 
			disableBanner (); 
		}
	}


	void disableBanner(){
		
		foreach (GameObject go in banners) {
			go.SetActive(false); 
		}
	}

	void enableeBanner(){
		
		foreach (GameObject go in banners) {
			go.SetActive(true); 
		}
	}


	int num;
	bool finished; 

	IEnumerator DELETEALL (){
		
		disableBanner (); 

		num = 1; 
		finished = false; 
		while (!finished) {
			// Probes Com1, Com2 and so on through file URLs, deleting each one until the first
			// missing number.
			string path = "file:" + Application.persistentDataPath + "/" + "Com" + num + ".png";
			WWW www = new WWW(path);
			yield return www;

			if (www.error == null) {
				string destination = Path.Combine(Application.persistentDataPath, "Com" + num + ".png");
				File.Delete(destination);
				num++;
				
			} else {
				
				finished = true; 
				Debug.LogWarning ("DELLETED ALL " + www.error); 

			}
		}

		currentUrl = " "; 
		PlayerPrefs.SetString ("Links", currentUrl);

		// Day 0 never equals DateTime.Day, so the next Start fetches again.
		LastUpdate = 0; 
		PlayerPrefs.SetInt ("Last", LastUpdate); 
		maxNum = 0; 

		PlayerPrefs.SetInt ("maxNu", maxNum); 

		PlayerPrefs.Save ();
		
		Debug.LogWarning("DELLETEDALL");

	}
}
