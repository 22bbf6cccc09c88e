using UnityEngine;

public class FPSDisplay : MonoBehaviour {
	void Update( )
	{
		// Exponential moving average: each frame moves 10% toward the latest frame time, so 16 ms
		// followed by a 33 ms frame reads 17.7 ms.
		deltaTime += ( Time.deltaTime - deltaTime ) * 0.1f ;
	}
	
	void OnGUI( )
	{
		float msec = deltaTime * 1000.0f; // For the MS Per Frame Display
		float fps = 1.0f / deltaTime;  // For the FPS Display.
		
		int w = Screen.width, h = Screen.height; //Grabs both Width And Height of Device Screen. 
		GUIStyle style = new GUIStyle( ); // Just To Give FPS Dispay A Style.
			
		Rect rect = new Rect( 0, 0, w, h * 2 / 100 ); // To Place the Display on Screen & To Set Other Stuff For A Style Element(s).
		style.alignment = TextAnchor.UpperLeft;
		style.fontSize = h * 5 / 100;
		style.normal.textColor = new Color( 0.5f, 1f, 0.5f, 1f );   
		string text = string.Format( "{0:0.0} ms ({1:0.} fps)", msec, fps );
		
		GUI.Label( rect, text, style ); //Displays The Rect Value that's in "string text".
	}
	float deltaTime = 0.0f;
}
