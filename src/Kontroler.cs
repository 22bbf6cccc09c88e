/*
 * Runs a simpler gun. Each frame it shows the chambered-shell sprite while the static brojmetkova
 * is above 0. Clicks are matched to parts through a raycast and the object's name. A trigger hit
 * spawns the "fire" prefab from Resources and runs okidacS, which cycles the back trigger and
 * slide, ejects a "caura" and spends a shell. A click on the slide toggles repetirOn: opening
 * spends a shell as a "metak" and closing ejects a "caura". A click on the safety only toggles
 * kocnicaOn and its animation.
 */
using UnityEngine;
using System.Collections;
public class Kontroler : MonoBehaviour
{
	/// <summary>
	/// Static, so the count is shared by every instance and kept across scene loads.
	/// </summary>
	public static int brojmetkova=1039;
	public int br;

	public GameObject metakCev;
	public GameObject repetirObj;
	public GameObject backTrig;
	public GameObject okidac;
	public GameObject kocnica;
	public static bool repetirOn;
	public static bool kocnicaOn;
	public static bool okidacOn;
	private Animator okidacA;
	private Animator repetirA;
	private Animator backtrigA;
	private Animator metakCevA;
	private Animator shake;
	// Use this for initialization
	void  Start()
	{
		repetirA = repetirObj.GetComponent<Animator>();
		okidacA = okidac.GetComponent<Animator>();
		backtrigA = backTrig.GetComponent<Animator>();
		shake = GetComponent<Animator>();
		
	}
	
	// Update is called once per frame
	void  Update()
	{
		if (brojmetkova > 0)
		{
			metakCev.GetComponent<SpriteRenderer>().enabled = true;
		}
		else
		{
			metakCev.GetComponent<SpriteRenderer>().enabled = false;
		}
		if(Input.GetMouseButtonDown(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hitInfo;
			if(Physics.Raycast(ray , out hitInfo))
			{
				if(hitInfo.collider.gameObject.name == repetirObj.name)
				{
					backtrigA.Play("backtriger");
					StartCoroutine("repetirS");
				}
				if (hitInfo.collider.gameObject.name == backTrig.name)
				{
					StartCoroutine("backtrigS");
				}
				if(hitInfo.collider.gameObject.name == okidac.name)
				{
					okidacOn = true;
					// Playing the stop state first lets the trigger animation restart on each
					// click.
					okidacA.Play("okidacstop");
					okidacA.Play("okidac");
					StartCoroutine("okidacS");
					if (brojmetkova > 0)
					{
						GameObject clone = Instantiate(Resources.Load("fire")) as GameObject;
						clone.transform.parent = transform;
					}
				}
				if(hitInfo.collider.gameObject.name == kocnica.name)
				{
					kocnicaOn = !kocnicaOn;
					if (kocnicaOn == true)
					{
						kocnica.GetComponent<Animator>().Play("kocnica");
					}
					else
					{
						kocnica.GetComponent<Animator>().Play("kocnicaOff");
					}
				}
			}
		}
	}
	/// <summary>
	/// Does nothing while the slide is open. With shells, the casing drops and the count falls 0.3
	/// seconds after the click (0.2 plus 0.1).
	/// </summary>
	private IEnumerator okidacS()
	{
		if(!repetirOn)
		{
			if (brojmetkova > 0)
			{
				StartCoroutine("backtrigS");
				yield return new WaitForSeconds (0.2f);
				repetirA.Play("start");
				yield return new WaitForSeconds (0.1f);
					GameObject clone = Instantiate(Resources.Load("caura")) as GameObject;
					clone.transform.parent = transform;
					brojmetkova--;
					okidacOn = false;
					shake.Play("shake");
				repetirA.Play("repetir");
			}
			else
			{
				backtrigA.Play("backtriger");
				repetirA.Play("start");
			}
		}
	}
	
	/// <summary>
	/// Toggles the slide and spends a shell on opening only when one is left. Closing always ejects
	/// a casing.
	/// </summary>
	private IEnumerator repetirS()
	{
		repetirOn = !repetirOn;
		if (repetirOn)
		{
		repetirA.Play("start");
		if (brojmetkova > 0)
		{
		GameObject clone = Instantiate(Resources.Load("metak")) as GameObject;
		clone.transform.parent = transform;
			brojmetkova--;
		}
		}
		else
		{
		GameObject clone = Instantiate(Resources.Load("caura")) as GameObject;
		clone.transform.parent = transform;
		repetirA.Play("repetir");
		}
		yield break;
	}
	
	/// <summary>
	/// Pulls the back trigger, lets it go after 0.05 seconds, and pulls it again 0.15 seconds later
	/// before setting the idle animation.
	/// </summary>
	private IEnumerator backtrigS()
	{
		backtrigA.Play("backtriger");
		yield return new WaitForSeconds (0.05f);
		backtrigA.Play("backtrigerStop");
		yield return new WaitForSeconds (0.15f);
		backtrigA.Play("backtriger");
		shake.Play("iddle");
	}
}
