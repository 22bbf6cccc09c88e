using UnityEngine;

/// <summary>
/// Shared state of the handgun, read and written by the slide, the levers, the casings and the AK
/// selector.
/// </summary>
public static class Control {
	public static bool zadnjiMetak;
	public static bool firstRecoil;
	public static bool dugmeOn;
	public static bool repetirOn;
	public static bool stuck;
	public static bool cauraOff;
	public static bool rafalBo;
	public static int brojmetkova;
}
