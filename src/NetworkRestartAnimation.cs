using UnityEngine;

[System.Serializable]
public class NetworkRestartAnimation : MonoBehaviour {
	public void OnNetworkLoadedLevel ()
	{
		//restart idling after network change level for non firstperson playermodel
		animation.Stop();
		// Stop and Rewind before Play so idling restarts from the first frame.
		animation.Rewind();
		animation.Play();
    }
	
	public void Main () {}
}
