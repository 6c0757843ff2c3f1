/*
 * Switches itself off the first time Update runs, in edit mode too.
 */
using UnityEngine;

[System.Serializable]
[ExecuteInEditMode]
public class CausticLightPrepare : MonoBehaviour
{
    public void Update () 
    {
    	enabled = false;
    }
    
	public void Main () 
	{
	}
}
