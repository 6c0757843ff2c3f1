/*
 * Only holds an animation clip reference; its methods are empty.
 */
using UnityEngine;

[System.Serializable]
public class AnimSpeed : MonoBehaviour
{
	public AnimationClip animname;

   	public void Start () 
   	{
   	}
    	
   	public void Main () 
   	{
   	}
}
