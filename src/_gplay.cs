using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine.UI;
using System.Collections;




public class _gplay : MonoBehaviour {

	//U ovom se kodu koriste metode za google play platformu

	//Varijabla koja broji ukupan broj metaka
	public static int ukupnometkova;




	void OnEnable () {
		
		// Makes Play Games the active Social platform; Social calls below depend on it.
		GooglePlayGames.PlayGamesPlatform.Activate ();


		ukupnometkova = PlayerPrefs.GetInt ("ukupnometkova");

		StartCoroutine(Pocetna_podesavanja());

	}

	IEnumerator Pocetna_podesavanja() {
		//Čeka se 1 sekunda i onda se korisnik pokušava logirati na google play,
		// uz pomoć metode gps_drawGraphic se iscrtava UI
		yield return new WaitForSeconds(1f);
		// The callback runs on success and on failure, so the button and score update either way.
		Social.localUser.Authenticate (success => {
			gps_drawGraphic();
			UpdateScore (); 
		});

	}

	public void gps_login_logoff() {
		
		//Pritiskom na gumb SIGN IN na meniu za odabir igre true ili false se vrši stvaranje privitnog gumba na meniu
		if(Social.localUser.authenticated){
			((PlayGamesPlatform)Social.Active).SignOut();
		} else {
			Social.localUser.Authenticate(success => {
				gps_drawGraphic();
			});
		}

		// Redraws now with the current state, and again from the callback when sign-in finishes.
		gps_drawGraphic();
	}

	//Metoda gps_drawGraphic kreira odgovarajući texture iz Image kojeg učitavamo sa google stranice
	private void gps_drawGraphic() {

		//ukoliko je netko logiran onda nam metoda javlja neke parametre o logiranom korisniku
		if(Social.localUser.authenticated){
			try
			{
				// The button may be absent in this scene; any lookup failure is ignored.
				GameObject.Find("btn_GPlogin").transform.GetChild(0).GetComponent<Text>().text =  "SIGN OUT \n " + Social.localUser.userName;	
			}
			catch (Exception)
			{
			}
		}
		else {
			try
			{
				GameObject.Find("btn_GPlogin").transform.GetChild(0).GetComponent<Text>().text =  "SIGN IN"; 	
			}
			catch (Exception)
			{
			}

		}

		StartCoroutine(KeepCheckingAvatar());
	}
		
	/// <summary>
	/// Polls at most 20 times, 0.5 s apart, i.e. 10 s; stops at the first available image.
	/// </summary>
	IEnumerator KeepCheckingAvatar(){
		// Keep waiting for the avatar to become available. Check every half second for 10 seconds.
		float secondsOfTrying  = 10f;
		float secondsPerAttempt = 0.5f;

		while (secondsOfTrying  > 0f) {
			if (Social.localUser.image != null){
				GameObject tmG = GameObject.Find("btn_GPlogin");
				if(tmG != null)
					tmG.GetComponent<Image>().sprite = Sprite.Create(Social.localUser.image, new Rect(0,0,Social.localUser.image.width, Social.localUser.image.height), new Vector2(0.5f, 0.5f));						
				break;
			}
			secondsOfTrying -= secondsPerAttempt;
			yield return new WaitForSeconds(secondsPerAttempt);
			
		}
	}

	private void showleaderboard() {
		if (!Application.isEditor) {
		GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI ("YOUR_LEADERBOARD_ID"); 
		Debug.Log ("gps_showLeaderboard"); 
		}
	}

	/// <summary>
	/// The score is reported only on device but always saved locally.
	/// </summary>
	public static void  UpdateScore()  {   

		Debug.Log("UpdateScore");
		if (!Application.isEditor) {
				Social.ReportScore(ukupnometkova , "YOUR_LEADERBOARD_ID", (bool success) => {
				});
		}
		PlayerPrefs.SetInt("ukupnometkova" ,ukupnometkova) ; 
	}


}
