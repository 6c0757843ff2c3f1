/*
 * Broadcasts fnScriptPatchNow through this object's hierarchy on its first update, in edit or play
 * mode, then disables itself.
 */
using System;
using UnityEngine;

[Serializable]
[ExecuteInEditMode]
public class Level_9degrees_prepare : MonoBehaviour
{
    private bool bEditMode = true;

    public virtual void Update()
    {
        gameObject.BroadcastMessage("fnScriptPatchNow", SendMessageOptions.DontRequireReceiver);
        enabled = false;
    }
    public virtual void Main()
    {
    }
}
