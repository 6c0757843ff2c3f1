/*
 * Marks keys as just changed and restarts a delay timer whose limit is the given value.
 */
using UnityEngine;

public partial class LocalSettings : MonoBehaviour
{
    public void fnDelaySinceKeyChange(object TempDelayKeys)
    {
        bKeysJustChanged = true;
        iDelayKeyChange = 0.0001f;
        iDelayKeyChangeMax = System.Convert.ToSingle(TempDelayKeys);
    }
}
