/*
 * Keeps the last three per-frame rates while shown and unpaused, and draws their integer mean in a
 * small box.
 */
using UnityEngine;

// Simple GUI FPS Counter

[System.Serializable]
[RequireComponent(typeof(GUIText))]

public class CounterFPS : MonoBehaviour {
	
	public bool	show			= true;
	public int	iFPS1			= 0;
	public int	iFPS2			= 0;
	public int	iFPS3			= 0;
	public string	sFPS		= "";

	public void OnGUI() {
	GUI.Box(new Rect(0, 0, 30, 20), (iFPS1 + iFPS2 + iFPS3) / 3 + "");
	}
	
	public void Update() {
		if(show){
		if(Time.timeScale!= 0){
			
			// At 0.016 s per frame this gives 62, since the cast truncates.
			int i = (int)(1 / Time.deltaTime);
			iFPS3 = iFPS2;
			iFPS2 = iFPS1;
			iFPS1 = i;
			sFPS = (iFPS1+iFPS2+iFPS3)/3 + "";
		}
		}
	}
}
