/*
 * Sends a named scene object's state to all peers and applies what is received. DistroInfo packs
 * this component's public fields into an RPCDistro call. Each receiver finds the object by name
 * and caches it between calls. Processing needs the server's iRewind and iRepair to both equal
 * TheOffset; then non-servers copy pose and velocities, and every peer forwards force type and
 * detach or death messages to the object or its ancestors.
 */
using UnityEngine;

[System.Serializable]
public class DistructoHub : MonoBehaviour
{
	GameObject LocalSettings;
	LocalSettings LocalSettingsScript;
	GameObject ServerSettings;
	ServerSettings ServerSettingsScript;
	
	public bool bIAmServer = false;
	/// <summary>
	/// Compared with iRewind, iRepair and the received rewind state; a mismatch blocks pose updates
	/// and message forwarding.
	/// </summary>
	int TheOffset = 4310431;
	float TheOffset2 = 4310431f;
	/// <summary>
	/// Message counters, each capped at 777777777 so they cannot overflow.
	/// </summary>
	public int FoundAndProcessed = 0;
	public int DestructSelfSent = 0;
	public int ForceAllSent = 0;
	
    private Transform TheDistroTransform;
	private int TheDistroTeam = 4310431;
	
	public string vTDistroName;
	public string vTDistroParentName;
	public Vector3 vTDistroPos;
	public Quaternion vTDistroRot;
	public Vector3 vTDistroVel;
	public Vector3 vTDistroAngVel;
	public Vector3 vTDistroScale;
	
	public bool done = false;
	public bool bParent = false;
	public bool dead = false;
	public int iRewindState	= 4310431;
	
	
	/// <summary>
	/// On receipt, 1 counts as a force-all message and 2 as a destruct-self message; 2 also sends
	/// DetachSelf without checking done.
	/// </summary>
	public int iDistroInfoType = 0;
	
	//Special Effect Force
	public int iSForceType	= 0;
	public Vector3 vSForceForce;
	public Vector3 vSForcePos;
	public float iSForcePower	= 0.001f;
	public float iSForceRadius	= 0.001f;
	public float iSForceUpwards	= 0.001f;
	
	string tSDistroName2;
	public GameObject DistroObject;
	public string sLastNameObjectName = "";
	public Rigidbody DistroRigidBody;
	public Transform DistroTransform;
	public Transform DistroTransform2;
	public int iRewind = 4310431;
	public int iRepair = 4310431;
	
	bool bNeedToFindDistro = false;
	
	public int DistroNameCount = 0;
	
	public bool bSendUpwards = false;
	
	public int iDistroCounter1	= 0;
	
	public void GetLocalSettings()
    {
        if(LocalSettings==null)LocalSettings = GameObject.Find("_Local_Settings");
        if(LocalSettings && LocalSettingsScript==null)LocalSettingsScript = LocalSettings.GetComponent("LocalSettings") as LocalSettings;
    }
	
    public void FindServerSettings()
    {
        if(ServerSettings==null)	ServerSettings = GameObject.Find("_Server_Universe");
        if(ServerSettings!=null && ServerSettingsScript==null)	ServerSettingsScript = ServerSettings.GetComponent("ServerSettings") as ServerSettings;


    }
	
	public void Start()
	{
		GetLocalSettings();
		FindServerSettings();
		// Requires the _Server_Universe object with a ServerSettings component to exist at Start.
		bIAmServer = ServerSettingsScript.bIAmServer;
	}
	
	/// <summary>
	/// Sends the values currently held in the vTDistro and iSForce fields, so callers set them
	/// first; RPCMode.All also runs RPCDistro on the sender.
	/// </summary>
	public void DistroInfo(string tSDistroName2)
	{
		if(ServerSettingsScript) bIAmServer = ServerSettingsScript.bIAmServer;
		
		networkView.RPC("RPCDistro", RPCMode.All, vTDistroName, vTDistroParentName,
						vTDistroPos, vTDistroRot, vTDistroVel, vTDistroAngVel, iDistroInfoType, done, bParent, dead, iRewindState,
						iSForceType, vSForceForce, vSForcePos, iSForcePower, iSForceRadius, iSForceUpwards);
	}
	
	
	
	[RPC]
	public void RPCDistro(string tSDistroName, string tvTDistroParentName,
		Vector3 tMPosition, Quaternion tMRotation, Vector3 tMVelocity, Vector3 tMAngularVelocity, int tiDistroInfoType, bool tdone,
		bool tbParent, bool tdead, int tiRewindState,
		int tiSForceType, Vector3 tvSForceForce, Vector3 tvSForcePos, float tiSForcePower, float tiSForceRadius, float tiSForceUpwards)
	{
		if(!ServerSettingsScript)FindServerSettings();
		if(!LocalSettingsScript)GetLocalSettings();
		
		iSForceType = tiSForceType;
		vSForceForce = tvSForceForce;
		vSForcePos = tvSForcePos;
		iSForcePower = tiSForcePower;
		iSForceRadius = tiSForceRadius;
		iSForceUpwards = tiSForceUpwards;
		
		// Refreshed from the server settings on each message.
		iRewind = (int)ServerSettingsScript.iRewind;
		iRepair = (int)ServerSettingsScript.iRepair;
		
		if(tiDistroInfoType == 1)ForceAllSent++;
		else if(tiDistroInfoType == 2)DestructSelfSent++;
		if(ForceAllSent > 777777777)ForceAllSent = 777777777;
		if(DestructSelfSent > 777777777)DestructSelfSent = 777777777;
		
		bNeedToFindDistro = false;
		// The cached object is reused only if it still exists and both the cached name and its
		// current name match the request; otherwise GameObject.Find runs again.
		if(!DistroTransform || !DistroObject || sLastNameObjectName != tSDistroName) bNeedToFindDistro = true;
		else if(DistroTransform && DistroTransform.name != tSDistroName) bNeedToFindDistro = true;
		
		if(bNeedToFindDistro)
		{
			DistroObject = GameObject.Find(tSDistroName);
			if(DistroObject)
			{
				// A result whose name differs from the requested string is discarded and the cache
				// cleared, so the next message searches again.
				if(DistroObject.name == tSDistroName)
				{
					sLastNameObjectName = tSDistroName;
					DistroTransform = DistroObject.transform;
					DistroRigidBody = (Rigidbody)DistroObject.GetComponent(typeof(Rigidbody));
				}
				else
				{
					DistroObject = null;
					DistroTransform = null;
					sLastNameObjectName = null;
				}
			}
			else
			{
				DistroObject = null;
				DistroTransform = null;
				sLastNameObjectName = null;
			}
		}
		// A message that fails this check is still counted above but changes nothing else.
		if(DistroObject && DistroTransform && iRewind == TheOffset && iRepair == TheOffset && DistroTransform.name == tSDistroName)
		{
			DistroTransform2 = DistroTransform;
			tSDistroName2 = tSDistroName;
			
			FoundAndProcessed++;
			if(FoundAndProcessed > 777777777)FoundAndProcessed = 777777777;
			


			// Only non-servers apply received motion, and only when the sent rewind state also
			// equals TheOffset.
			if(!bIAmServer && DistroTransform && tiRewindState == TheOffset && iRewind == TheOffset && iRepair == TheOffset)
			{
				// Pose is local, so it is applied only under a parent of the expected name; a
				// missing parent skips it.
				if(DistroTransform.parent && DistroTransform.parent.transform.name == tvTDistroParentName && DistroTransform.name == tSDistroName)
				{
					DistroTransform.localPosition = tMPosition;
					DistroTransform.localRotation = tMRotation;
				}

				// Velocities are set only on non-kinematic bodies and only when the special force
				// type is nonzero.
				if(DistroRigidBody && !DistroRigidBody.isKinematic && iSForceType != 0)
				{
					DistroRigidBody.velocity = tMVelocity;
					DistroRigidBody.angularVelocity = tMAngularVelocity;
				}
			}


			// Objects with these name prefixes use SendMessageUpwards, reaching handlers on
			// themselves and their ancestors.
			if(DistroTransform2.name.StartsWith("bone_dish") || DistroTransform2.name.StartsWith("bn_fan_c")   || DistroTransform2.name.StartsWith("bn_fan_small_c") || DistroTransform2.name.StartsWith("trigger"))
			{
				bSendUpwards = true;
			}
			else
			{
				bSendUpwards = false;
			}

			// The force type is forwarded on every processed message; objects without SetForceType
			// are skipped because of DontRequireReceiver.
			if(DistroTransform2.name == tSDistroName2) if(bSendUpwards) DistroTransform2.SendMessageUpwards("SetForceType",iSForceType,SendMessageOptions.DontRequireReceiver); else DistroTransform2.SendMessage("SetForceType",iSForceType,SendMessageOptions.DontRequireReceiver);
			
			if(tiDistroInfoType == 2)
			{
				if(DistroTransform2.name == tSDistroName2) if(bSendUpwards) DistroTransform2.SendMessageUpwards("DetachSelf",SendMessageOptions.DontRequireReceiver); else DistroTransform2.SendMessage("DetachSelf",SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				// For other types, done sends DetachSelf, a non-parent gets DeadDone, and done
				// with dead adds SetDead, in that order.
				if(tdone && DistroTransform2.name == tSDistroName2) if(bSendUpwards) DistroTransform2.SendMessageUpwards("DetachSelf",SendMessageOptions.DontRequireReceiver); else DistroTransform2.SendMessage("DetachSelf",SendMessageOptions.DontRequireReceiver);
				if(!tbParent && DistroTransform2.name == tSDistroName2) if(bSendUpwards) DistroTransform2.SendMessageUpwards("DeadDone",SendMessageOptions.DontRequireReceiver); else DistroTransform2.SendMessage("DeadDone",SendMessageOptions.DontRequireReceiver);
				if(tdone)
				{
					if(tdead && DistroTransform2.name == tSDistroName2) if(bSendUpwards) DistroTransform2.SendMessageUpwards("SetDead",SendMessageOptions.DontRequireReceiver); else DistroTransform2.SendMessage("SetDead",SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}
}
