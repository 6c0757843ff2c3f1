/*
 * Switches a ragdoll body part between a kinematic state and simulated physics, and sends the
 * owner's transform to other peers over a Unity NetworkView. Start caches the components and, on
 * copies this peer does not own, removes the joint and rigidbody and turns the collider into a
 * trigger, so those copies move only through RPCTransform. fnPhysics receives a state code, and a
 * value of TheOffset plus one turns physics on. On the owner this makes the rigidbody dynamic and
 * runs ApplyForce, which uses a force stored earlier by the SetForce setters. While physics is on,
 * the fnNetwork coroutine sends the transform at a throttled rate, and it shares iPhysics and
 * iPhysicsCounter with fnPhysics.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class RagdollPart : MonoBehaviour
{
	public NetworkView TheNetworkView;
	bool bOldNetworkView = false;

	Collider TheCollider;
	Rigidbody TheRigidBody;
	CharacterJoint TheCharacterJoint;
	/// <summary>
	/// Physics is on only when this equals TheOffset + 1. For example, 4310432 turns it on, while 0
	/// or 4310431 leave it off.
	/// </summary>
	public int iPhysics = 0;
	/// <summary>
	/// fnPhysics acts only when the incoming code differs from this value.
	/// </summary>
	int iPhysicsLast = 0;
	int TheOffset = 4310431;
	float TheOffset2 = 4310431.0f;
	public bool IntroMode = false;
	/// <summary>
	/// Messages per second, recomputed before each wait in fnNetwork. It is a float, so the wait
	/// time is computed as a float.
	/// </summary>
	float TheSendrate;
	int iSinceStart = 0;

	GameObject LocalSettings;
	object LocalSettingsScript;

	/// <summary>
	/// Used as 60 until the LocalSettings object and its iFPS property can be read.
	/// </summary>
	int iFPSTemp = 60;

	// Network optimization
	Vector3 iLastPos = new Vector3();
	Quaternion iLastRot = new Quaternion();
	Vector3 iLastPos2 = new Vector3();
	Quaternion iLastRot2 = new Quaternion();

	/// <summary>
	/// Counts send cycles since the last RPC. A resend is forced after TheSendrate * 30 cycles, and
	/// each cycle waits 1/TheSendrate seconds, so this is roughly every 30 seconds even when
	/// nothing moves.
	/// </summary>
	int iSincefnNetwork = 0;
	/// <summary>
	/// Set to 1 while fnNetwork is waiting between sends, so that the frame loop starts no second
	/// send during the wait.
	/// </summary>
	int ifnNetworkState = 0;
	
	bool bDebugSendrateInterval = true;

	/// <summary>
	/// fnPhysics resets this to 0 on each change. fnNetwork then increments it once per frame and
	/// caps it at 10, so sending starts only from the second frame after physics turns on.
	/// </summary>
	int iPhysicsCounter = 0;

	bool bPhysicsWalker = false;

	/// <summary>
	/// 1 applies a force at a position and 2 applies an explosion force. ApplyForce resets this to
	/// 0 after one use.
	/// </summary>
	public int iSForceType = 0;
	public Vector3 vSForceForce;
	public Vector3 vSForcePos;
	public float iSForcePower = 0.001f;
	public float iSForceRadius = 0.001f;
	public float iSForceUpwards = 0.001f;

	/// <summary>
	/// Resets the physics code so that the next non-zero fnPhysics call counts as a change. On the
	/// owner it also freezes the rigidbody as kinematic.
	/// </summary>
	public void Init()
	{
		if(IntroMode == false)
		{
			iPhysics = 0;
			iPhysicsLast = 0;
			
			if(TheNetworkView.isMine == true && gameObject.active == true && TheRigidBody)
			{
				TheRigidBody.isKinematic = true;
				TheRigidBody.useGravity = true;
			}
		}
	}

	/// <summary>
	/// Looks up the settings object by name and its component only while they are still missing.
	/// Both stay null if the object does not exist, and fnNetwork retries each send cycle.
	/// </summary>
	public void GetLocalSettings()
	{
		if(LocalSettings == null)
			LocalSettings = GameObject.Find("_Local_Settings");

		if(LocalSettings && LocalSettingsScript == null)
			LocalSettingsScript = LocalSettings.GetComponent("LocalSettings");
	}

	/// <summary>
	/// Zeroes the spring and damper on both swing limits and both twist limits. SoftJointLimit is a
	/// struct, so each one is copied, changed and assigned back, and changing the copy alone would
	/// do nothing.
	/// </summary>
	public void ChangeRagdoll()
	{
		if(!TheCharacterJoint && typeof(CharacterJoint) != null)
			TheCharacterJoint = (CharacterJoint) GetComponent("CharacterJoint");

		if(TheCharacterJoint)
		{
			int i;

			SoftJointLimit TheCharacterJointTemp1 = TheCharacterJoint.swing1Limit;
			TheCharacterJointTemp1.spring = i = 0;
			TheCharacterJoint.swing1Limit = TheCharacterJointTemp1;
			
			int j;
			
			SoftJointLimit TheCharacterJointTemp2 = TheCharacterJoint.swing1Limit;
			TheCharacterJointTemp2.damper = j = 0;
			TheCharacterJoint.swing1Limit = TheCharacterJointTemp2;

			int x;
			
			SoftJointLimit TheCharacterJointTemp3 = TheCharacterJoint.swing2Limit;
			TheCharacterJointTemp3.spring = x = 0;
			TheCharacterJoint.swing2Limit = TheCharacterJointTemp3;
			
			int y;
			
			SoftJointLimit TheCharacterJointTemp4 = TheCharacterJoint.swing2Limit;
			TheCharacterJointTemp4.damper = y = 0;
			TheCharacterJoint.swing2Limit = TheCharacterJointTemp4;

			int z;
			
			SoftJointLimit TheCharacterJointTemp5 = TheCharacterJoint.highTwistLimit;
			TheCharacterJointTemp5.spring = z = 0;
			TheCharacterJoint.highTwistLimit = TheCharacterJointTemp5;
			
			int aa;
			
			SoftJointLimit TheCharacterJointTemp6 = TheCharacterJoint.highTwistLimit;
			TheCharacterJointTemp6.damper = aa = 0;
			TheCharacterJoint.highTwistLimit = TheCharacterJointTemp6;
			
			int ab;
			
			SoftJointLimit TheCharacterJointTemp7 = TheCharacterJoint.lowTwistLimit;
			TheCharacterJointTemp7.spring = ab = 0;
			TheCharacterJoint.lowTwistLimit = TheCharacterJointTemp7;
			
			int ac;
			
			SoftJointLimit TheCharacterJointTemp8 = TheCharacterJoint.lowTwistLimit;
			TheCharacterJointTemp8.damper = ac = 0;
			TheCharacterJoint.lowTwistLimit = TheCharacterJointTemp8;
		}
	}

	public void Start()
	{
		// Fields already assigned in the inspector take precedence over the built-in component
		// shortcuts.
		if(!TheNetworkView && networkView)
		{
			TheNetworkView = networkView;
			bOldNetworkView = true;
		}

		if(!TheCollider && collider)
			TheCollider = (Collider) collider;

		if(!TheRigidBody && rigidbody)
			TheRigidBody = rigidbody;

		gameObject.layer = 20;

		GetLocalSettings();

		TheSendrate = Network.sendRate;

		// Only the owner simulates this part. Other peers keep just a trigger collider and take
		// positions from RPCTransform.
		if(TheNetworkView.isMine == false)
		{
			if(typeof(CharacterJoint) != null)
				Destroy(GetComponent("CharacterJoint"));

			if(TheRigidBody)
				Destroy(GetComponent("Rigidbody"));

			if(TheCollider)
				TheCollider.isTrigger = true;
		}
		
		if(IntroMode == false)
			Init();
	}

	public void fnSetNetwork (bool bTurnOn)
	{
	}

	public IEnumerator fnNetwork()
	{
		while(true)
		{
			if(iPhysics - TheOffset == 1 && ifnNetworkState == 0)
			{
				iPhysicsCounter += 1;
				
				if(iPhysicsCounter > 10)
					iPhysicsCounter = 10;

				// Sending needs the owner's view and at least the second frame of the physics-on
				// state.
				if(TheNetworkView && iPhysicsCounter >= 2 && TheNetworkView.isMine == true)
				{
					ifnNetworkState = 1;

					iSincefnNetwork += 1;

					// Only send when the transform has changed, or after a longer while, to save bandwidth
					if(iLastPos != transform.localPosition || iLastRot != transform.localRotation || iLastPos2 != transform.position || iLastRot2 != transform.rotation || iSincefnNetwork >= TheSendrate * 30)
					{
						iLastPos = transform.localPosition;
						iLastRot = transform.localRotation;
						iLastPos2 = transform.position;
						iLastRot2 = transform.rotation;
						iSincefnNetwork = 0;

						TheNetworkView.RPC("RPCTransform", RPCMode.All, transform.localPosition, transform.localRotation);
					}
				
					if(bDebugSendrateInterval != true)
						bDebugSendrateInterval = true;
				
					if(!Boo.Lang.Runtime.RuntimeServices.ToBool(LocalSettingsScript)) GetLocalSettings();
				
					if(Boo.Lang.Runtime.RuntimeServices.ToBool(LocalSettingsScript))
						iFPSTemp = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(Boo.Lang.Runtime.RuntimeServices.GetProperty(LocalSettingsScript, "iFPS"));
				
					TheSendrate = Network.sendRate;
				
					// Caps the send rate at the local frame rate and sets a floor of 3. For
					// example, sendRate 15 with iFPS 60 gives 15, so the wait is 1000/15/1000 ≈
					// 0.067 s. An iFPS of 2 is raised to 3, so the wait becomes about 0.33 s.
					if(iFPSTemp < TheSendrate)
						TheSendrate = iFPSTemp;
				
					if(TheSendrate < 3)
						TheSendrate = 3;
				
					yield return new WaitForSeconds(1000 / TheSendrate / 1000);

					ifnNetworkState = 0;
				}
			}
			
			yield return null;
		}
	}

	// Is called globally
	[RPC]
	public void RPCTransform(Vector3 vTempPos, Quaternion qTempRot)
	{
		// RPCMode.All also runs this on the sender, and the ownership check makes the owner ignore
		// its own update. The values are local coordinates, so they are relative to the parent
		// bone.
		if(TheNetworkView.isMine == false)
		{
			transform.localPosition = vTempPos;
			transform.localRotation = qTempRot;		
		}
	}

	// Is called globally
	public void fnPhysics(int iPhysicsTemp)
	{
		iPhysics = iPhysicsTemp;

		if(iPhysics != iPhysicsLast)
		{
			iPhysicsLast = iPhysics;

			// Restarting the counter delays the first send after every state change.
			iPhysicsCounter = 0;

			if(!TheCollider && collider)
				TheCollider = (Collider) collider;

			if(!TheRigidBody && rigidbody)
				TheRigidBody = rigidbody;

			if(TheRigidBody && gameObject.active == true)
			{
				if(iPhysics - TheOffset == 1)
				{
					if(TheNetworkView.isMine == true && TheRigidBody)
					{
						TheRigidBody.isKinematic = false;
						TheRigidBody.useGravity = true;
						
						// Only walker parts switch their collider between solid and trigger
						// together with the physics state.
						if(bPhysicsWalker == true)
							TheCollider.isTrigger = false;

						ApplyForce();
					}
					else
					{
						if(TheRigidBody)
						{
							TheRigidBody.isKinematic = true;
							TheRigidBody.useGravity = false;
							
							if(bPhysicsWalker == true)
								TheCollider.isTrigger = true;
						}
					}
				}
				else
				{
					if(TheRigidBody)
					{
						TheRigidBody.isKinematic = true;
						TheRigidBody.useGravity = false;
						
						if(bPhysicsWalker == true)
							TheCollider.isTrigger = true;
					}
				}
			}
		}
	}

	public void fnPhysicsWalker (bool tbPhysicsWalker)
	{
		bPhysicsWalker = tbPhysicsWalker;
	}

	public void SetForceType (int tiSForceType)
	{
		// Setters ignore zero, so these values cannot be cleared through them.
		if(tiSForceType != 0)
			iSForceType = tiSForceType;
	}

	public void SetForceForce (Vector3 tvSForceForce)
	{
 		vSForceForce = tvSForceForce;
	}

	public void SetForcePos (Vector3 tvSForcePos)
	{
 		vSForcePos = tvSForcePos;
	}

	public void SetForcePower (float tiSForcePower)
	{
		if(tiSForcePower != 0)
			iSForcePower = tiSForcePower;
	}

	public void SetForceRadius (float tiSForceRadius)
	{
		if(tiSForceRadius != 0)
			iSForceRadius = tiSForceRadius;
	}

	public void SetForceUpwards (float tiSForceUpwards)
	{
		if(tiSForceUpwards != 0)
			iSForceUpwards = tiSForceUpwards;
	}

	public void ApplyForce ()
	{
		// Runs only on the owner with physics on. The force type is cleared even when there is no
		// rigidbody, so a stored force is used at most once.
		if(TheNetworkView.isMine == true && iPhysics - TheOffset == 1)
		{
			if(iSForceType == 1)
			{
				if(TheRigidBody)
					TheRigidBody.AddForceAtPosition(vSForceForce, vSForcePos);
			}
			else if(iSForceType == 2)
			{
				if(TheRigidBody)
					TheRigidBody.AddExplosionForce(iSForcePower, vSForcePos, iSForceRadius, iSForceUpwards);
			}

			iSForceType = 0;
		}
	}

	public void Main() {}
}
