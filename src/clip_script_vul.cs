/*
 * Clicking this object toggles a clip in or out, playing the matching animation and sound and
 * setting the shared bullet count through bullets_vul, then messaging "trigger" with "redenikOn".
 * Each LateUpdate applies the slow-motion flag to the global time scale and the clip audio pitch.
 * After any click, an ad is requested from "Canvas" once enough shots are fired and neither
 * purchase flag is set.
 */
using UnityEngine;
using System.Collections;

public class clip_script_vul : MonoBehaviour {

	public AudioClip clip_in;
	public AudioClip clip_out;
	Animation anim;
	AudioSource aud;
	/// <summary>
	/// Static, so every instance shares the clip state; Start resets it.
	/// </summary>
	public static bool clip = false;
	
	void Start () {
		bullets_vul.Bullets = 0;
		clip = false;
		GameObject bullet = GameObject.Find("clip_full");
		anim = bullet.GetComponent<Animation>();
		
		GameObject sound = GameObject.Find("clip_full");
		aud = sound.GetComponent<AudioSource>();
		
	}
	
	void LateUpdate()
	{
		if(_gameControl.slowmo)
			{
				Time.timeScale = 0.25f;
				aud.pitch = 0.5f;
				
			}
		else
			{
				Time.timeScale = 1f;
				aud.pitch = 1f;
				
				
			}
	}
	
	void OnMouseDown()
	{
		if(!clip)
		{
			clip = true;
			anim.Play("clip_up");
			StartCoroutine("WaitSnd");
			GameObject bullet = GameObject.Find("gui_bullets");
			bullets_vul script = bullet.GetComponent<bullets_vul>();
			// The clip refills to 100 only when empty; otherwise the existing count is kept.
			if(bullets_vul.Bullets == 0)
					{
			script.set_bulets(100);
			GameObject.Find("trigger").SendMessage("redenikOn");
					}
			
		}
		else if(clip)
		{
			clip = false;
			anim.Play("clip_down");
			aud.PlayOneShot(clip_out);
			GameObject bullet = GameObject.Find("gui_bullets");
			bullets_vul script = bullet.GetComponent<bullets_vul>();
			script.set_bulets(0);
			StartCoroutine("redenik");
		}

		// reklama
		
		if(trigger_script_vul.bulletfired >= count.brojMaxMetkova * 3)
		{	
			if(!detectSwipe.kupljenaApp) // igra NIJE kupljena
			{
				if(!_buysetup.isbought)
				{
					GameObject.Find("Canvas").SendMessage("PozoviReklamu");
					Debug.Log("reklama Pozvana");
					// Resetting the counter means, with brojMaxMetkova at 30, one request per 90
					// shots fired.
					trigger_script_vul.bulletfired = 0;
				}
			}
			else
			{
				Debug.Log("KUPLJENA"); // igra JESTE kupljena
			}
		}

		// end reklama
	}
	
	IEnumerator WaitSnd()
	{
		yield return new WaitForSeconds(0.17f);
		aud.PlayOneShot(clip_in);
		
	}
	
	IEnumerator redenik()
	{
		yield return new WaitForSeconds(0.1f);
		GameObject.Find("trigger").SendMessage("redenikOn");
		
	}
}
