/*
 * Animates a light's cookie through thirty-two textures. Update launches the fnAnimCaustic
 * coroutine every frame, and the shared ifnAnimCausticState flag lets only one of them at a time
 * advance the frame and then wait FrameDelay. The other coroutines see the flag set and finish at
 * once. Awake clears the flag before the first Update.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CausticLight : MonoBehaviour
{
	public Light LightCaustic;
	/// <summary>
	/// Seconds between cookie changes; at 0.05 a full loop of 32 frames takes about 1.6 seconds.
	/// </summary>
	public float FrameDelay = 0.05f;
	
	public Texture2D Frame1;
	public Texture2D Frame2;
	public Texture2D Frame3;
	public Texture2D Frame4;
	public Texture2D Frame5;
	public Texture2D Frame6;
	public Texture2D Frame7;
	public Texture2D Frame8;
	public Texture2D Frame9;
	public Texture2D Frame10;
	public Texture2D Frame11;
	public Texture2D Frame12;
	public Texture2D Frame13;
	public Texture2D Frame14;
	public Texture2D Frame15;
	public Texture2D Frame16;
	public Texture2D Frame17;
	public Texture2D Frame18;
	public Texture2D Frame19;
	public Texture2D Frame20;
	public Texture2D Frame21;
	public Texture2D Frame22;
	public Texture2D Frame23;
	public Texture2D Frame24;
	public Texture2D Frame25;
	public Texture2D Frame26;
	public Texture2D Frame27;
	public Texture2D Frame28;
	public Texture2D Frame29;
	public Texture2D Frame30;
	public Texture2D Frame31;
	public Texture2D Frame32;
	
	/// <summary>
	/// 0 means no coroutine is waiting out FrameDelay; 1 means one is, so newly started ones do
	/// nothing.
	/// </summary>
	private int ifnAnimCausticState = 0;
	/// <summary>
	/// Current cookie index, kept in 1 to 32 once the light has been enabled; it starts at 0 so the
	/// first step shows Frame1.
	/// </summary>
	private int iCausticFrame = 0;

    public void Update ()
    {
    	StartCoroutine(fnAnimCaustic());
    }
    
    public void Awake()
    {
		ifnAnimCausticState = 0;
    }
    
 	public IEnumerator fnAnimCaustic() 
 	{
        // The flag is set before the yield, so the coroutines started on the following frames skip
        // this block until the wait is over.
        if(ifnAnimCausticState == 0)
        {
			ifnAnimCausticState = 1;
			
			// With the light disabled the frame does not advance, but the wait still runs, so the
			// animation resumes from the same frame.
			if(LightCaustic.enabled)
			{
				iCausticFrame = iCausticFrame + 1;
				// Wraps the counter: from 32 it becomes 33 and is reset to 1, showing Frame1
				// again.
				if(iCausticFrame > 32) iCausticFrame = 1;
				if(iCausticFrame < 1) iCausticFrame = 1;

				if(iCausticFrame == 1) LightCaustic.cookie = Frame1; 
				else if(iCausticFrame == 2) LightCaustic.cookie = Frame2; 
				else if(iCausticFrame == 3) LightCaustic.cookie = Frame3; 
				else if(iCausticFrame == 4) LightCaustic.cookie = Frame4; 
				else if(iCausticFrame == 5) LightCaustic.cookie = Frame5; 
				else if(iCausticFrame == 6) LightCaustic.cookie = Frame6; 
				else if(iCausticFrame == 7) LightCaustic.cookie = Frame7; 
				else if(iCausticFrame == 8) LightCaustic.cookie = Frame8; 
				else if(iCausticFrame == 9) LightCaustic.cookie = Frame9; 
				else if(iCausticFrame == 10) LightCaustic.cookie = Frame10; 
				else if(iCausticFrame == 11) LightCaustic.cookie = Frame11;
				else if(iCausticFrame == 12) LightCaustic.cookie = Frame12; 
				else if(iCausticFrame == 13) LightCaustic.cookie = Frame13; 
				else if(iCausticFrame == 14) LightCaustic.cookie = Frame14; 
				else if(iCausticFrame == 15) LightCaustic.cookie = Frame15; 
				else if(iCausticFrame == 16) LightCaustic.cookie = Frame16; 
				else if(iCausticFrame == 17) LightCaustic.cookie = Frame17; 
				else if(iCausticFrame == 18) LightCaustic.cookie = Frame18; 
				else if(iCausticFrame == 19) LightCaustic.cookie = Frame19; 
				else if(iCausticFrame == 20) LightCaustic.cookie = Frame20; 
				else if(iCausticFrame == 21) LightCaustic.cookie = Frame21; 
				else if(iCausticFrame == 22) LightCaustic.cookie = Frame22; 
				else if(iCausticFrame == 23) LightCaustic.cookie = Frame23; 
				else if(iCausticFrame == 24) LightCaustic.cookie = Frame24; 
				else if(iCausticFrame == 25) LightCaustic.cookie = Frame25; 
				else if(iCausticFrame == 26) LightCaustic.cookie = Frame26; 
				else if(iCausticFrame == 27) LightCaustic.cookie = Frame27; 
				else if(iCausticFrame == 28) LightCaustic.cookie = Frame28; 
				else if(iCausticFrame == 29) LightCaustic.cookie = Frame29; 
				else if(iCausticFrame == 30) LightCaustic.cookie = Frame30; 
				else if(iCausticFrame == 31) LightCaustic.cookie = Frame31; 
				else if(iCausticFrame == 32) LightCaustic.cookie = Frame32; 
			}

            yield return new WaitForSeconds(FrameDelay);
           	// Clearing the flag only after the wait lets a later Update's coroutine take the
           	// following frame.
           	ifnAnimCausticState = 0;
        }
        yield return null;
    }
	
	public void Main () 
	{
	}
}
