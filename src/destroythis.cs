using UnityEngine;
using System.Collections;

/// <summary>
/// A loadable shotgun shell. Once its Animator plays "metakIn", it slides in for half a second
/// (animRun), then counts as loaded and is destroyed.
/// </summary>
public class destroythis : MonoBehaviour {
	public static bool animRun;
	Animator animacija;
	bool ulazi;

	void Start () {
		animacija = GetComponent<Animator> ();
	}

	// Update is called once per frame
	void Update () {
		if (!ulazi && animacija.GetCurrentAnimatorStateInfo (0).IsName ("metakIn")) {
			ulazi = true;
			StartCoroutine ("ulaz");
		}
	}

	//metak koji nestane usred ulaska ne zaključava zatvarač
	void OnDisable () {
		if (ulazi) {
			animRun = false;
		}
	}

	IEnumerator ulaz () {
		animRun = true;
		yield return new WaitForSeconds (0.5f);
		Control_Shotgun.brojmetkova++;
		animRun = false;
		Destroy (gameObject);
	}
}
