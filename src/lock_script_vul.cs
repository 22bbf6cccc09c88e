/*
 * Each click toggles a vulcan gun between spinning and stopping, publishing the mode through the
 * static lock_locked and lock_auto flags and driving vulcan_cyl from coroutines. When on, Mode
 * waits 0.3 s, then Radi raises pozicija every 0.12 s while paliBool stays true. When off, neRadi
 * lowers rotateFloat and raises pozicija four more times. OnEnable looks up the components again
 * and resumes Mode if the gun was on.
 */
using UnityEngine;
using System.Collections;

public class lock_script_vul : MonoBehaviour {

	public static bool lock_auto;
	public static bool lock_locked = true;
	public  AudioClip start_gun;
	public  AudioClip minigun_end;
	public  AudioClip minigun_working;
	
	Animation anim;
	AudioSource aud;
	private bool paliBool;
	float radiFloat;
	

	void Start () {
			
		lock_locked = false;
		lock_auto = false;
		paliBool = false;
	}
	
	void OnMouseDown()
	{
		paliBool = !paliBool;
		// Stopping every coroutine first keeps a running Radi loop from continuing after a quick
		// second click.
		StopAllCoroutines();
		StartCoroutine("Mode");
	}
	
	void OnEnable()
	{
		GameObject lockObj = GameObject.Find("lock");
		anim = lockObj.GetComponent<Animation>();

		GameObject sound = GameObject.Find("lock");
		aud = sound.GetComponent<AudioSource>();
		if(paliBool)
			{
				StartCoroutine("Mode");
			}

	}	
	
	
	
	IEnumerator Mode()
	{
		if (paliBool)
		{
		 	lock_locked = false;
			lock_auto = true;
			yield return new WaitForSeconds(0.3f);
			StartCoroutine("Radi");
			StopCoroutine("neRadi");
		}
		else
		{
			Debug.Log("0");
			lock_locked = true;
			lock_auto = false;
			StartCoroutine("neRadi");
			StopCoroutine("Cekaj");
		}	

	}
	
	IEnumerator Cekaj()
	{	
		yield return new WaitForSeconds(0.5f);
		StopCoroutine("Radi");
		StartCoroutine("neRadi");
	}
	
	IEnumerator Radi()
	{
		while(paliBool)
		{
		yield return new WaitForSeconds(0.12f);
		vulcan_cyl.rotateFloat = 0.2f;
		vulcan_cyl.pozicija ++;
		}
		
		
	}
	
	IEnumerator neRadi()
	{
		
		vulcan_cyl.rotateFloat = 0.04f;
		for (int i = 0; i < 4; i++)
		{	
			
			vulcan_cyl.pozicija ++;
			Debug.Log("1");
			yield return new WaitForSeconds(0.105f);
			
			
			
			
		}
		
	}
	
}
