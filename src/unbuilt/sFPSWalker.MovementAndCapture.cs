// Copies of sFPSWalker members not built (see README.md). Moved here unchanged from
// src/sFPSWalker.MovementAndCapture.cs; src/unbuilt/ is not compiled.
using UnityEngine;
using System.Collections;

public partial class sFPSWalker
{
    // Not built: the Boo generator ManualPositionUpdateGenerator (sFPSWalker.MotionCoroutines.cs) is the body (sends only changes, at the send rate, and the camera pitch through RPCMCameraRotation); this copy sends RPCMBoth on every physics step
    /// <summary>
    /// The wait after sending has no effect on the caller; a new coroutine is started every physics
    /// step while bRPCPositionUpdate is set.
    /// </summary>
    public IEnumerator ManualPositionUpdate(){
        GetComponent<NetworkView>().RPC("RPCMBoth", RPCMode.Others, transform.position, transform.rotation, TheRigidBody.velocity, TheRigidBody.angularVelocity);
        yield return new WaitForSeconds(0.5f);
    }
}
