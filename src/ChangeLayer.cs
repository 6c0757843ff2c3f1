/*
 * Switches this object's layer by its distance from the main camera and hides or restores up to
 * three linked objects and a scaled node when it moves past the visibility limit. Update does the
 * distance check only when LayerParent is set, at most once per random delay, with iDelay2State
 * acting as the gate that Delay2, ResetCheckpoint and UpdateTreesAndObjects reopen. Each layer
 * change is broadcast as a ChangeLayer message, which reaches of on this object and on any
 * children that carry this component.
 */
using System;
using UnityEngine;

[Serializable]
public class ChangeLayer : ChangeLayerMessage
{
	/// <summary>
	/// When false, Update never checks distance, and the component only follows layers pushed to it
	/// through ChangeLayer messages.
	/// </summary>
	public bool LayerParent = false;
	public GameObject DisableNode1;
	public GameObject DisableNode2;
	public GameObject DisableNode3;
	public Transform ShrinkNode1;
	/// <summary>
	/// Captured in Start so that the node's scale can be restored after it has been zeroed.
	/// </summary>
	public Vector3 ShrinkNode1LocalScale;
	/// <summary>
	/// Used by Start only when it is 0.1 or more; Update later replaces the limit if the settings
	/// object is found.
	/// </summary>
	public float OverrideDistance = 0F;
	private float MaxVisibilityDistance = 100F;
	private GameObject TheGameObject;
	private int TheDefaultLayer = 0;
	private int TheCurrentLayer1 = 0;
	private int TheCurrentLayer2 = 0;
	/// <summary>
	/// Starts at -1 so that the first call to of with any non-negative layer is applied.
	/// </summary>
	private int TheLastLayer = -1;
	private GameObject LocalSettings;
	private object LocalSettingsScript;
	private int iLowFPSCount = 0;
	private int iVeryLowFPSCount = 0;
	private int iLowFpsMax1 = 0;
	private bool bAlive = false;
	private float iTempCameraDistance;
	private int iSinceStart = 0;
	private bool bDedicated = false;
	private int iDelay2State = 0;
	// The message "ChangeLayer" (the converter's of), joined through ChangeLayerMessage below.
	public void of(int TempLayer)
	{
		if ( !TheGameObject )
		{
			TheGameObject = gameObject;
		}
		// Negative layers and repeats of the last applied layer are ignored.
		if ( TheGameObject && TempLayer >= 0 && TheLastLayer != TempLayer )
		{
			TheLastLayer = TempLayer;
			TheGameObject.layer = TempLayer;
		}
	}
	public void SetLocalScript()
	{
		// The settings object and its component are each looked up by name once, then cached.
		if ( LocalSettingsScript == null )
		{
			if ( LocalSettings  == null )
			{
				LocalSettings  = GameObject.Find("_Local_Settings");
			}
			if ( LocalSettings && LocalSettingsScript == null )
			{
				LocalSettingsScript = LocalSettings.GetComponent("LocalSettings");
			}
		}
	}
	public void Start()
	{
		SetLocalScript();
		if ( ShrinkNode1 != null )
		{
			ShrinkNode1LocalScale = ShrinkNode1.localScale;
		}
		if ( OverrideDistance >= 0.1F )
		{
			MaxVisibilityDistance = OverrideDistance;
		}
		TheGameObject = gameObject;
		TheGameObject.layer = LayerMask.NameToLayer("distructo_high_nowater");
		// The default layer is read back after being assigned, so it is whatever NameToLayer
		// returned.
		TheDefaultLayer = TheGameObject.layer;
	}
	public void Update()
	{
		iSinceStart = iSinceStart + 1;
		// Clamping at 10 delays the first check by ten frames and keeps the counter from growing.
		if ( iSinceStart > 10 )
		{
			iSinceStart = 10;
		}
		if ( iSinceStart >= 10 )
		{
			if ( ((((LayerParent == true && iDelay2State == 0))) ))
			{
				iDelay2State = 1;
				if ( !(LocalSettingsScript as UnityEngine.Object) )
				{
					SetLocalScript();
				}
				if ( LocalSettingsScript as UnityEngine.Object )
				{
					// Takes a property of that name if one exists, otherwise a field, then keeps a
					// 5-unit margin below the configured limit.
					MaxVisibilityDistance = Convert.ToSingle(((LocalSettingsScript as System.Object).GetType().GetProperty("MaxVisibilityDistance")) == null ? (LocalSettingsScript as System.Object).GetType().GetField("MaxVisibilityDistance").GetValue(LocalSettingsScript) : (LocalSettingsScript as System.Object).GetType().GetProperty("MaxVisibilityDistance").GetValue(LocalSettingsScript, null));
					MaxVisibilityDistance = MaxVisibilityDistance - 5;
					bAlive = Convert.ToBoolean(((LocalSettingsScript as System.Object).GetType().GetProperty("bAlive")) == null ? (LocalSettingsScript as System.Object).GetType().GetField("bAlive").GetValue(LocalSettingsScript) : (LocalSettingsScript as System.Object).GetType().GetProperty("bAlive").GetValue(LocalSettingsScript, null));
				}
				if ( Camera.main != null )
				{
					iTempCameraDistance = Vector3.Distance(Camera.main.transform.position, TheGameObject.transform.position);
					// A narrow field of view halves the measured distance, so 80 units at 30
					// degrees counts as 40.
					if ( Camera.main.fieldOfView <= 35 )
					{
						iTempCameraDistance = iTempCameraDistance / 2;
					}
					// With a limit of 95: at 30 units the default layer is kept, at 60 units (past
					// half, 47.5) a default of 0 or 19 becomes 23, and at 100 units the layer
					// becomes 8.
					if ( iTempCameraDistance <= MaxVisibilityDistance )
					{
						if ( TheDefaultLayer == 0 || TheDefaultLayer == 19 )
						{
							if ( iTempCameraDistance >= MaxVisibilityDistance / 2 )
							{
								TheCurrentLayer1 = 23;
							}
							else
							{
								TheCurrentLayer1 = TheDefaultLayer;
							}
						}
						else
						{
							TheCurrentLayer1 = TheDefaultLayer;
						}
					}
					else
					{
						TheCurrentLayer1 = 8;
					}
					// The object is only touched when the chosen layer differs from the last one
					// set here.
					if ( TheCurrentLayer2 != TheCurrentLayer1 )
					{
						TheCurrentLayer2 = TheCurrentLayer1;
						TheGameObject.layer = TheCurrentLayer2;
						if ( DisableNode1 != null )
						{
							if ( TheCurrentLayer1 == 8 )
							{
								DisableNode1.SetActiveRecursively(false);
							}
							else
							{
								DisableNode1.SetActiveRecursively(true);
								DisableNode1.BroadcastMessage("Init", SendMessageOptions.DontRequireReceiver);
							}
						}
						if ( DisableNode2 != null )
						{
							if ( TheCurrentLayer1 == 8 )
							{
								DisableNode2.SetActiveRecursively(false);
							}
							else
							{
								DisableNode2.SetActiveRecursively(true);
								DisableNode2.BroadcastMessage("Init", SendMessageOptions.DontRequireReceiver);
							}
						}
						if ( DisableNode3 != null )
						{
							if ( TheCurrentLayer1 == 8 )
							{
								DisableNode3.SetActiveRecursively(false);
							}
							else
							{
								DisableNode3.SetActiveRecursively(true);
								DisableNode3.BroadcastMessage("Init", SendMessageOptions.DontRequireReceiver);
							}
						}
						if ( ShrinkNode1 != null )
						{
							if ( TheCurrentLayer1 == 8 )
							{
								ShrinkNode1.localScale = new Vector3(0, 0, 0);
							}
							else
							{
								ShrinkNode1.localScale = ShrinkNode1LocalScale;
							}
						}
						// The message also reaches of on this object, which then updates
						// TheLastLayer to match.
						TheGameObject.BroadcastMessage("ChangeLayer", TheCurrentLayer2, SendMessageOptions.DontRequireReceiver);
					}
				}
				// The next check comes sooner when bAlive is false.
				if ( !(bAlive) )
				{
					StartCoroutine(Delay2(UnityEngine.Random.Range(0.1F, 0.2F)));
				}
				else
				{
					StartCoroutine(Delay2(UnityEngine.Random.Range(0.25F, 0.5F)));
				}
			}
		}
		return;
	}
	public System.Collections.IEnumerator Delay2(float iTempDelay2)
	{
		yield return new UnityEngine.WaitForSeconds(iTempDelay2);
		// Reopens the gate so the next Update runs another distance check.
		iDelay2State = 0;
	}
	public void ResetCheckpoint()
	{
		// Setting these to -1 makes the next check and the next incoming message apply their layer
		// even if it has not changed.
		TheLastLayer = -1;
		iDelay2State = 0;
		TheCurrentLayer2 = -1;
		return;
	}
	public void UpdateTreesAndObjects()
	{
		// Reopens the gate so the distance check runs on the next frame, without waiting for
		// Delay2.
		iDelay2State = 0;
		return;
	}
	public void Main()
	{
		return;
	}
}

/// <summary>
/// Routes the ChangeLayer message to of; the cast holds only when the component is a ChangeLayer.
/// </summary>
public abstract class ChangeLayerMessage : MonoBehaviour { public void ChangeLayer(int TempLayer) { ((global::ChangeLayer)this).of(TempLayer); } }
