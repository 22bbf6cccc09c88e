using UnityEngine;

/// <summary>
/// The minigun's belt count, published to the count display every frame.
/// </summary>
public class bullets_vul : MonoBehaviour {
	public static int Bullets;
	public int maxBullets = 100;

	public void set_bulets (int broj) {
		Bullets = broj;
	}

	// Update is called once per frame
	void Update () {
		count.brojMetkova = Bullets;
		count.brojMaxMetkova = maxBullets;
	}
}
