// Copies of sFPSWalker members not built (see README.md). Moved here unchanged from
// src/sFPSWalker.StartAndAchievements.cs; src/unbuilt/ is not compiled.
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang.Runtime;

public partial class sFPSWalker
{
	// Not built: the Boo generator DebugKeysGenerator (sFPSWalker.SpawnWindow.cs) is the body (the menu team switch through iCueSuicide, the debug keys); this copy caps the rigidbody speed at 5, below the walk speed, starts another endless loop every frame and fails with a CharacterController
	public IEnumerator fnDebug() {
	
		while(true) {
			// if velocity is greater than 5.0 then reduce it to 5.0, if it is less than 5.0 then do nothing
			if(TheRigidBody.velocity.magnitude > 5.0f) TheRigidBody.velocity = (TheRigidBody.velocity.normalized * 5.0f);
		
			Vector3 direction = (TheTransform.position - TheRigidBody.position).normalized;
			TheRigidBody.angularVelocity = Vector3.Cross(TheRigidBody.transform.forward, direction.normalized) * 10;
	
			yield return new WaitForEndOfFrame();
		}
	}
}
