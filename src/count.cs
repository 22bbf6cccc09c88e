using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Ammo display; Update rewrites the text every frame as count/max.
/// </summary>
public class count : MonoBehaviour {
	public static int brojMetkova;
	public static int brojMaxMetkova;
   Text txt;

	// Use this for initialization
	void Start () {
		txt = gameObject.GetComponent<Text> ();
	}

    public static void incBull(){
        brojMetkova++;
    }

    public static void decBull()
    {
        brojMetkova--;
    }

	// Update is called once per frame
	void Update () {
        txt.text = brojMetkova + "/" + brojMaxMetkova;
	}
}
