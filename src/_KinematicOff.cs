/*
 * Exposes KinematicOff, which clears isKinematic on this object's Rigidbody so that physics starts
 * moving it.
 */
using UnityEngine;

[System.Serializable]
public class _KinematicOff : MonoBehaviour
{
    public _KinematicOff()
    {
    }

    public void KinematicOff()
    {
        this. GetComponent <Rigidbody>().isKinematic = false;
    }

    public void Main()
    {
    }
}
