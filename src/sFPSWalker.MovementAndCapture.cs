/*
 * Drives the locally owned player's movement on each physics step and keeps remote copies of that
 * player in sync. FixedUpdate reads GUI, chat and key bindings through the dynamic
 * LocalSettingsScript, builds smoothed X/Y direction values from key presses while grounded, and
 * turns them into world motion through either a Rigidbody force or a CharacterController move. It
 * also counts idle steps to switch Rigidbody gravity off and on, and sends the state when it
 * changes. The RPC methods apply incoming position, rotation and velocity on copies the local
 * client does not own. fnCheckpoints measures distance to up to four server checkpoints, sends
 * CheckHit to those in range and adds capture progress through fnCapture.
 */
using UnityEngine;
using System.Collections;

public partial class sFPSWalker : MonoBehaviour {

    /// <summary>
    /// Does nothing for copies this client does not own, apart from the gravity check at the end.
    /// </summary>
    public void FixedUpdate (){
        if(bIAmOwner){
            if(LocalSettingsScript == null) this.SetLocalScript();
            // dynamic defers member lookup to runtime, so a settings object without ShowGUI,
            // iShowChat or a key field throws a RuntimeBinderException here instead of failing to
            // compile.
            dynamic localSettings = LocalSettingsScript;
            // A new fnUpdateFPSSpeed coroutine is started on every fixed step, not once.
            StartCoroutine(fnUpdateFPSSpeed());
            // speed is rebuilt from 6.25 on every step, so the multipliers below never stack
            // across frames.
            speed = 6.25f; //Default Speed
            if (bUnderWater) speed *= 0.7f;
            // Taken after the underwater factor but before the editor boost, the ratio and the
            // penalty, and truncated: underwater 6.25 * 0.7 = 4.375 gives a clamp of 4.
            maxVelocityChange = (int)speed; //use until we max speed
            if (b45Direction) iSpeedRatio = 0.75f; else iSpeedRatio = 1f;
            // Floors the penalty so speed cannot fall below a fifth: a penalty of 0.1 becomes 0.2,
            // and 6.25 * 1 * 0.2 = 1.25.
            if (iFPSPentalty < 0.2f) iFPSPentalty = 0.2f;
            if (Application.isEditor && Input.GetKey(KeyCode.LeftShift)) speed *= 2.5f;
            speed *= iSpeedRatio;
            speed *= iFPSPentalty;
            // Reacts only when the cached ShowGUI or iShowChat differs from the settings, so
            // P1Control and Input.ResetInputAxes run once per change and not on every step.
            if (ShowGUI!=localSettings.ShowGUI || iShowChat!=localSettings.iShowChat){
                    ShowGUI = (int)localSettings.ShowGUI;
                    iShowChat = (int)localSettings.iShowChat;

                    if (ShowGUI == 1 || iShowChat-TheOffset >= 2){
                        this.P1Control(false);
                        Input.ResetInputAxes();
                        YDirection = 0;
                        XDirection = 0;
                    }else if(bAlive){
                        this.P1Control(true);
                    }
                }
                // A spawn value of at least 1 above TheOffset on a dead player keeps control off
                // even if the branch above turned it on.
                if(localSettings.iShowSpawn-TheOffset >= 1 && !bAlive){
                    this.P1Control(false);
                }
                
                if (!bAlive){
                    YDirection = 0;
                    XDirection = 0;
                }

                bOkToMove = true;
                // Movement keys are honoured only with the GUI hidden, the player alive and chat
                // at most 1 above TheOffset; the checks further down read this flag.
                if(ShowGUI == 0 && bAlive && iShowChat-TheOffset <= 1){
                    bOkToMove = true;
                }else{
                    bOkToMove = false;
                }
            
            // For the physics walker, grounded is set again only by OnCollisionStay, so once
            // iSinceGrounded reaches 0.5 the player counts as airborne until the next contact.
            if (iSinceGrounded >= 0.5f){
            	grounded = false;
            }
            
            if (grounded){
                if (grounded)
                {
                    if (bOkToMove && Input.GetKey(localSettings.KeyAction)) StartCoroutine(fnTaunt());
                    bNothingIsPressed = true; //assume nothing is pressed
                    // Each step of acceleration is SpeedRate * 2; reversing uses four times that,
                    // SpeedRate * 8.
                    SpeedROffset = 2; //reset offset to default offset
                    if (bOkToMove && (Input.GetKey(localSettings.KeyForward) || Input.GetKey(localSettings.ArrowUp)))
                    {//forward
                        if(YDirection < 0)
                        {//currentlyNegitive
                            // Reversing against the current motion brakes faster: if SpeedRate
                            // were 0.05, pressing forward at YDirection -0.5 adds 0.4 and gives
                            // -0.1, while from 0 it adds 0.1 per step and reaches the clamp of 1
                            // after ten steps.
                            YDirection = YDirection + (((SpeedRate * SpeedROffset))*4);
                        }else
                        {//other
                            YDirection += (SpeedRate * SpeedROffset);
                        }
                        bNothingIsPressed = false; //say something was pressed
                        iYLast = 0;
                    }else if (bOkToMove && (Input.GetKey(localSettings.KeyBack) || Input.GetKey(localSettings.ArrowDown)))
                    {//back
                        if(YDirection > 0)
                        {//currentlyPositive
                            YDirection = YDirection - (((SpeedRate * SpeedROffset))*4);
                        }else
                        {//other
                            YDirection = YDirection - ((SpeedRate * SpeedROffset));
                        }
                        bNothingIsPressed = false; //say something was pressed
                        iYLast = 0;
                    }else
                    {//stop
                        // On release, iYLast records the sign once so that the decay below keeps
                        // going the same way; a key press resets it to 0.
                        if(iYLast == 0)
                        {//none
                            if(YDirection < 0)
                            {//was going negitive direction
                                iYLast = -1;
                            }else if(YDirection > 0){//was going possitve direction
                                iYLast = 1;
                            }
                        }
                        // The decay subtracts only SpeedRate per step, half the acceleration step:
                        // if SpeedRate were 0.05, 0.3 falls to 0.25, 0.2 and so on, and it is set
                        // to exactly 0 as soon as it crosses zero, so it never swings to the other
                        // sign.
                        if(iYLast == -1)
                        {//last going negative direciton
                            if (YDirection < 0){//currentlyNegitive
                                YDirection = YDirection + SpeedRate;
                            }else{
                                YDirection = 0;
                            }
                        }
                        if(iYLast == 1){//last going possitive direciton
                            if (YDirection > 0){//currentlyPositive
                                YDirection = YDirection - SpeedRate;
                            }else{
                                YDirection = 0;
                            }
                        }
                    }

                    //do the same for the Left Right Movements
                    if (bOkToMove && (Input.GetKey(localSettings.KeyLeft) || Input.GetKey(localSettings.ArrowLeft)))
                    {
                        //left
                        if(XDirection > 0)
                        {//currentlyPositive
                            XDirection = XDirection - ((SpeedRate * SpeedROffset * 4));
                        }else
                        {//other
                            XDirection = XDirection - ((SpeedRate * SpeedROffset));
                        }
                        bNothingIsPressed = false; //say somethign was pressed
                        iXLast = 0;
                    }else if(bOkToMove && (Input.GetKey(localSettings.KeyRight) || Input.GetKey(localSettings.ArrowRight)))
                    {//right
                        if(XDirection < 0)
                        {//currentlyNegitive
                            XDirection = XDirection + ((SpeedRate * SpeedROffset)*4);
                        }else
                        {
                            XDirection = XDirection + ((SpeedRate * SpeedROffset));
                        }
                        bNothingIsPressed = false; //say somethign was pressed
                        iXLast = 0;
                    }else
                    {//stop
                        if(iXLast == 0)
                        {//none
                            if(XDirection < 0)
                            {//was going negitive direction
                                iXLast = -1;
                            }else if(XDirection > 0){//was going possitve direction
                                iXLast = 1;
                            }
                        }
                        if(iXLast == -1)
                        {//last going negative direciton
                            if (XDirection < 0){//currentlyNegitive
                                XDirection = XDirection + SpeedRate;
                            }else{
                                XDirection = 0;
                            }
                        }
                        if(iXLast == 1){//last going possitive direciton
                            if (XDirection > 0){//currentlyPositive
                                XDirection = XDirection - SpeedRate;
                            }else{
                                XDirection = 0;
                            }
                        }
                    }
                    
                    // Direction values stay within -1 to 1, so the speed set above is the top
                    // speed on each axis.
                    if(YDirection > 1){
                        YDirection = 1;
                    }
                    if(YDirection < -1){
                        YDirection = -1;
                    }
                    // bNothingIsPressed covers both axes, so a tiny leftover below one
                    // acceleration step is dropped only when no movement key at all is held; if
                    // SpeedRate were 0.05, a YDirection of 0.08 is under 0.1 and becomes 0.
                    if ((YDirection > 0 && YDirection < (SpeedRate * SpeedROffset)) || (YDirection < 0 && YDirection > (SpeedRate * SpeedROffset * -1))){
                        if (YDirection != 0){
                            if(bNothingIsPressed) YDirection = 0;
                        }
                    }

                    //X
                    if(XDirection > 1){
                        XDirection = 1;
                    }
                    if(XDirection < -1){
                        XDirection = -1;
                    }
                
                    if ((XDirection > 0 && XDirection < (SpeedRate * SpeedROffset)) || (XDirection < 0 && XDirection > (SpeedRate * SpeedROffset * -1))){
                        if (XDirection != 0){
                            if(bNothingIsPressed) XDirection = 0;
                        }
                    }
                    // Zeroes both axes again after input handling, so keys read during this step
                    // cannot move a player whose GUI or chat is open.
                    if (ShowGUI == 1 || iShowChat-TheOffset >= 2){
                        YDirection = 0;
                        XDirection = 0;
                    }
                    // fnPlayerAnim is called with the direction values already final for this
                    // step.
                    this.fnPlayerAnim();
                    
                    if(CameraRenderNodeCamera == null){
                        // The Camera component is looked up once and cached; zoom is skipped while
                        // the lookup returns null.
                        CameraRenderNodeCamera = CameraRenderNode.GetComponent(typeof(Camera)); 
                    }
                    //do camera move
                    if(bOkToMove && CameraRenderNodeCamera != null){
                        ((Camera)CameraRenderNodeCamera).orthographicSize = ((Camera)CameraRenderNodeCamera).orthographicSize + (Input.GetAxis("Mouse ScrollWheel") * 50);
                        // Scrolling changes orthographicSize by 50 per axis unit, held between 70
                        // and 500.
                        if(((Camera)CameraRenderNodeCamera).orthographicSize < 70) ((Camera)CameraRenderNodeCamera).orthographicSize = 70;
                        if(((Camera)CameraRenderNodeCamera).orthographicSize > 500) ((Camera)CameraRenderNodeCamera).orthographicSize = 500;
                    }
                    //End Camera Move
                    
                    
                    if(bPhysicsWalker){
                        // TransformDirection rotates the local input into world space, so forward
                        // follows the player's facing; the result is then scaled by speed.
                        targetVelocity =new Vector3(XDirection, 0, YDirection);
                        targetVelocity = transform.TransformDirection(targetVelocity);
                        targetVelocity *= speed;
                    }else{
                        moveDirection = new Vector3 (XDirection, 0, YDirection);
                        moveDirection = transform.TransformDirection(moveDirection);
                        moveDirection *= speed;
                    }
                }
            }
            
            
            // Runs whether or not the player is grounded; targetVelocity is only recomputed on the
            // ground, so in the air the last ground target keeps being pursued.
            if(bPhysicsWalker){
                //Apply a force that attempts to reach our target velocity
                Vector3 velocity = TheRigidBody.velocity;
		        // The horizontal change is clamped to plus or minus maxVelocityChange per step:
		        // with a target of 6 and current 0 on x and a clamp of 6, the whole gap is closed
		        // at once.
		        Vector3 velocityChange = (targetVelocity - velocity);
		        velocityChange.x = Mathf.Clamp(velocityChange.x, -maxVelocityChange, maxVelocityChange);
                velocityChange.z = Mathf.Clamp(velocityChange.z, -maxVelocityChange, maxVelocityChange);
		        // Zeroing y leaves vertical motion to gravity and collisions.
		        velocityChange.y = 0;
		        // ForceMode.VelocityChange adds the vector directly to the velocity and ignores
		        // the Rigidbody's mass.
		        TheRigidBody.AddForce(velocityChange, ForceMode.VelocityChange);
            }else{
                //then move the controller
                CollisionFlags flags = TheCharacterController.Move((moveDirection) * Time.deltaTime);
                // For the CharacterController path, grounded comes from the collision flags of
                // this move.
                grounded = (flags & CollisionFlags.CollidedBelow) != 0;
            }
            
            // 0.01 * 1000 * 30 = 300 idle steps and 5 * 10 = 50 idle steps.
            iZeroSpeedMax = 0.01f * 1000 * 30;
            iZeroSpeedMin = 5 * 10;
            
            if(bPhysicsWalker){
                // Idle means both axes within 0.02 of zero and at least 2 past TheOffset on
                // iSinceSpawn; any larger value resets the count.
                if(YDirection <= 0.02f &&
                       YDirection >= -0.02f &&
                       XDirection <= 0.02f &&
                       XDirection >= -0.02f &&
                       iSinceSpawn-TheOffset >= 2
                  ){//we are not doing anything, 0.02 because we go a miniscule amout of speed sometimes
                    iZeroSpeedCount++;
               }else{
                   iZeroSpeedCount = 0; //reset it to zero, we are doing something
               }
               
               // After 50 idle steps on the ground with no key held, the walker is marked still,
               // which turns its gravity off below.
               if(iZeroSpeedCount >= iZeroSpeedMin && grounded && bNothingIsPressed){//we are not doing anything and are on the ground
                   bLastisKinematic1 = true;
                   
               }else{
                   bLastisKinematic1 = false;
               }

               if(!bAlive) bLastisKinematic1 = false;

               if(iRewind-TheOffset == 1) bLastisKinematic1 = false; //disabled for rewind, causes lots of problems with controls
                
               // Sends the player info only when the still state flips, not on every step.
               if(bLastisKinematic2 != bLastisKinematic1){//the state has changed
                   //tell everyone else about it
                   bLastisKinematic2 = bLastisKinematic1;
                   TheRigidBody.useGravity = !(bLastisKinematic2);//set this to the opposite of bLastisKinematic2
                   this.fnSendActualThePlayerInfo();
               }
            
            }
            
            //all this is gravity of the normal CC and RigidBody if we are moving in controls
            if (bUseCustomKeys){
            	// With custom keys, the physics walker gets an extra downward force of gravity *
            	// mass while airborne or just spawned; with the default force mode that adds an
            	// acceleration equal to gravity.
            	if(bPhysicsWalker){
            		if(bAlive && (grounded == false || iSinceSpawn-TheOffset <= 2)){
                    	TheRigidBody.AddForce(new Vector3(0, (gravity * -1) * TheRigidBody.mass, 0));
                    	grounded = false;
                    }
            	}else{
                	// The CharacterController path takes ten times gravity per second here; this
                	// moveDirection.y is used by the Move call on the next step.
                	moveDirection.y -= gravity * 10 * Time.deltaTime;
                }
            }else{
                // Without custom keys, gravity goes into moveDirection.y, which only the
                // CharacterController path uses.
                moveDirection.y -= gravity * Time.deltaTime;
            }

            //turn physics off if were still and its a physics movement
            if(bPhysicsWalker && bLastisKinematic2){
                // Applied on every step while still, so gravity stays off even if something else
                // turned it on.
                TheRigidBody.useGravity = false;
            }else if(bAlive && sPlayer1Team-TheOffset >= 1){ //we are alive and on a team
                TheRigidBody.useGravity = true;
            }
           	//turn gavity back if we are still past the max on movement
            if(iZeroSpeedCount > iZeroSpeedMax && bAlive){
                iZeroSpeedCount = (int)iZeroSpeedMin;
                if(sPlayer1Team-TheOffset >= 1){
                    TheRigidBody.useGravity = true;
                }
            }
            
            // Starts a new ManualPositionUpdate coroutine on every fixed step while the flag is
            // set.
            if(bRPCPositionUpdate){
                StartCoroutine(ManualPositionUpdate());
            }
        }

        // Runs for every copy, owned or not, so a dead player never keeps gravity.
        if (!bAlive && TheRigidBody.useGravity) // If not alive turn off gravity.
            TheRigidBody.useGravity = false;
    }
    
    /// <summary>
    /// Returns the enumerator of a ManualPositionUpdateGenerator built on this instance, for use
    /// with StartCoroutine.
    /// </summary>
    public IEnumerator ManualPositionUpdate() { return new ManualPositionUpdateGenerator(this).GetEnumerator(); }

    [RPC]
    public void RPCMCameraRotation(float tMCamRot){
        // Owned copies ignore these calls, so the owner's own motion is never overwritten by
        // echoed network state.
        if (!bIAmOwner){//if its not me
            // MCameraTransform is filled from FirstCameraNode on first use.
            if(!MCameraTransform) MCameraTransform = FirstCameraNode.transform;
            Vector3 cameraAngles = MCameraTransform.localEulerAngles;
            // Only the x Euler angle is replaced; y and z keep their local values.
            cameraAngles.x = tMCamRot;
            MCameraTransform.localEulerAngles = cameraAngles;
        }
    }
    
    [RPC]
    public void RPCMPosition(Vector3 tMPosition, Quaternion tMRotation){
        if (!bIAmOwner){//if its not me
            if(!TheTransform) TheTransform = transform;
            TheTransform.position = tMPosition;
            TheTransform.rotation = tMRotation;
        }
    }
    [RPC]
    public void RPCMVelocity(Vector3 tMVelocity, Vector3 tMAngularVelocity){
        if (!bIAmOwner){//if its not me
            // The Rigidbody is fetched once and cached in TheRigidBody.
            if(!TheRigidBody) TheRigidBody = GetComponent(typeof(Rigidbody)) as Rigidbody;

            // Velocities are applied only while gravity is on, so a copy held still with gravity
            // off is not set moving.
            if(TheRigidBody.useGravity){
                TheRigidBody.velocity = tMVelocity;
                TheRigidBody.angularVelocity = tMAngularVelocity;
            }   
        }
    }
    [RPC]
    public void RPCMBoth(Vector3 tMPosition, Quaternion tMRotation, Vector3 tMVelocity, Vector3 tMAngularVelocity){
        // Sets position and rotation unconditionally, but velocity under the same gravity rule as
        // RPCMVelocity.
        if(!bIAmOwner){
            if(!TheRigidBody) TheRigidBody = GetComponent(typeof(Rigidbody)) as Rigidbody;
            if(!TheTransform) TheTransform = transform;
            TheTransform.position = tMPosition;
            TheTransform.rotation = tMRotation;
            if(TheRigidBody.useGravity){
                TheRigidBody.velocity = tMVelocity;
                TheRigidBody.angularVelocity = tMAngularVelocity;
            }
        } 
    }
    
    /// <summary>
    /// Contact with any collider counts as ground for the physics walker, and iSinceGrounded
    /// restarts near zero so the 0.5 limit in FixedUpdate is measured from the last contact.
    /// </summary>
    public void OnCollisionStay(){
        if (bPhysicsWalker){
            grounded = true;
            iSinceGrounded = 0.0001f;
        }
    }
    
    /// <summary>
    /// Sets gravity 0.1 seconds after a checkpoint pass, and only when checkpoints exist.
    /// </summary>
    public IEnumerator fnCheckDelay(){

        yield return new WaitForSeconds(0.1f);

        // Dead players lose gravity; live players regain it only when on a team, at least 1 above
        // TheOffset.
        if(bAlive == false){
            if(iMaxCheckpoints > 0){TheRigidBody.useGravity = false;}
        }else{
            if(sPlayer1Team-TheOffset >= 1){
                if(iMaxCheckpoints > 0){ TheRigidBody.useGravity = true;}
            }
        }
    }

    /// <summary>
    /// Adds 0.05 to the local capture count when the checkpoint's percent, less TheOffset, shows
    /// room for this team: team 1 needs a value strictly between -100 and 0, team 2 strictly
    /// between 0 and 100.
    /// </summary>
    public void fnCapture(Transform TheTempCaptureCheck, int iTempCapturePercent){
        dynamic localSettings = LocalSettingsScript;
        if(sPlayer1Team-TheOffset == 1){
            if(iTempCapturePercent-TheOffset < 0 && iTempCapturePercent-TheOffset > -100){
                localSettings.sPlayer1CaptureCount += 0.05f;
            }
        }else if(sPlayer1Team-TheOffset == 2){
            // For team 2, a percent of 40 above TheOffset adds 0.05, while exactly 100 or 0 adds
            // nothing; twenty qualifying calls add 1.0.
            if(iTempCapturePercent-TheOffset > 0 && iTempCapturePercent-TheOffset < 100){
                localSettings.sPlayer1CaptureCount += 0.05f;
            }
        }
        
    }

    public void fnCheckpoints(){//checks to see if the player is close to each checkpoint and other checkpoint/arena stuff

        // iCheckpointSendState must be 0 to start a pass; the coroutine started at the end of the
        // pass handles the wait before the next one.
        if(ServerSettings != null && ServerSettingsScript != null && iCheckpointSendState == 0){//if the server is made and iCheckpointSendState is 0 (ready to check)
            dynamic serverSettings = ServerSettingsScript;
            iMaxCheckpoints = (int)(serverSettings.iMaxCheckpoints-TheOffset);
            
            // A team of 0 or exactly TheOffset means no team, and no checkpoint work is done.
            if(iMaxCheckpoints > 0 && sPlayer1Team != 0 && sPlayer1Team != TheOffset){//there are checkpoints and player is on a team

            iCheckpointDistance = (int)(serverSettings.iCheckpointDistance-TheOffset);

            StartCoroutine(fnCheckDelay());

            // Starts as far and is set back to near if any checkpoint is within
            // iTooFarCheckDistance.
            iTooFarAwayFromCheckpoints = 1+TheOffset;
                //Check check1
                if(iMaxCheckpoints >= 1 && serverSettings.iCheck1Transform2 != null){
                    // The distance is stored truncated to an int, while the comparisons below use
                    // the unrounded float.
                    iTempDistance1 = (int)Vector3.Distance(transform.position, (serverSettings.iCheck1Transform2.position));
                    // The near test is strict (<), while the capture test below uses <=, so being
                    // exactly at iCheckpointDistance still captures.
                    if(Vector3.Distance(transform.position , serverSettings.iCheck1Transform2.position) < iTooFarCheckDistance){//if we are close to a capture point
                        iTooFarAwayFromCheckpoints = 0+TheOffset; //say we are close to this particular checkpoint
                    }
                    if(Vector3.Distance(transform.position , serverSettings.iCheck1Transform2.position) <= iCheckpointDistance){//check distance
                        // DontRequireReceiver means a checkpoint object without a CheckHit method
                        // causes no error; the team is passed as the message argument.
                        serverSettings.iCheck1Transform1.SendMessage("CheckHit", sPlayer1Team,SendMessageOptions.DontRequireReceiver);
                        fnCapture((Transform)serverSettings.iCheck1Transform1, (int)serverSettings.iCheck1Percent);

                        //lazer mines fix
                        if(sPlayer1OnFire > TheOffset) serverSettings.iCheck1Transform1.SendMessage("CheckHit", sPlayer1Team,SendMessageOptions.DontRequireReceiver);
                    }
                }
                //Check check2
                if(iMaxCheckpoints >= 2 && serverSettings.iCheck2Transform2 != null){
                    iTempDistance2 = (int)Vector3.Distance(transform.position, (serverSettings.iCheck2Transform2.position));
                    if(Vector3.Distance(transform.position , serverSettings.iCheck2Transform2.position) < iTooFarCheckDistance){//if we are close to a capture point
                        iTooFarAwayFromCheckpoints = 0+TheOffset; //say we are close to this particular checkpoint
                    }
                    if(Vector3.Distance(transform.position , serverSettings.iCheck2Transform2.position) <= iCheckpointDistance){//check distance
                        serverSettings.iCheck2Transform1.SendMessage("CheckHit", sPlayer1Team,SendMessageOptions.DontRequireReceiver);
                        fnCapture((Transform)serverSettings.iCheck2Transform1, (int)serverSettings.iCheck2Percent);

                        //lazer mines fix
                        if(sPlayer1OnFire > TheOffset) serverSettings.iCheck2Transform1.SendMessage("CheckHit", sPlayer1Team,SendMessageOptions.DontRequireReceiver);
                    }
                }
                //Check check3
                if(iMaxCheckpoints >= 3 && serverSettings.iCheck3Transform2 != null){
                    iTempDistance3 = (int)Vector3.Distance(transform.position, (serverSettings.iCheck3Transform2.position));
                    if(Vector3.Distance(transform.position , serverSettings.iCheck3Transform2.position) < iTooFarCheckDistance){//if we are close to a capture point
                        iTooFarAwayFromCheckpoints = 0+TheOffset; //say we are close to this particular checkpoint
                    }
                    if(Vector3.Distance(transform.position , serverSettings.iCheck3Transform2.position) <= iCheckpointDistance){//check distance
                        serverSettings.iCheck3Transform1.SendMessage("CheckHit", sPlayer1Team,SendMessageOptions.DontRequireReceiver);
                        fnCapture((Transform)serverSettings.iCheck3Transform1, (int)serverSettings.iCheck3Percent);

                        //lazer mines fix
                        if(sPlayer1OnFire > TheOffset) serverSettings.iCheck3Transform1.SendMessage("CheckHit", sPlayer1Team,SendMessageOptions.DontRequireReceiver);
                    }
                }
                //Check check4
                if(iMaxCheckpoints >= 4 && serverSettings.iCheck4Transform2 != null){
                    iTempDistance4 = (int)Vector3.Distance(transform.position, (serverSettings.iCheck4Transform2.position));
                    if(Vector3.Distance(transform.position , serverSettings.iCheck4Transform2.position) < iTooFarCheckDistance){//if we are close to a capture point
                        iTooFarAwayFromCheckpoints = 0+TheOffset; //say we are close to this particular checkpoint
                    }
                    if(Vector3.Distance(transform.position , serverSettings.iCheck4Transform2.position) <= iCheckpointDistance){//check distance
                        serverSettings.iCheck4Transform1.SendMessage("CheckHit", sPlayer1Team,SendMessageOptions.DontRequireReceiver);
                        fnCapture((Transform)serverSettings.iCheck4Transform1, (int)serverSettings.iCheck4Percent);

                        //lazer mines fix
                        if(sPlayer1OnFire > TheOffset) serverSettings.iCheck4Transform1.SendMessage("CheckHit", sPlayer1Team,SendMessageOptions.DontRequireReceiver);
                    }
                }
                //do not check for checkpoints if we have been in the match for less than 30 seconds, just in case we spawn in the middle of a checkpoint or near one and don't leave it
                if(iSinceStart < 30){
                    // Forces near for the first 30 of iSinceStart, whatever the distances.
                    iTooFarAwayFromCheckpoints = 0+TheOffset;
                }
                // The next check waits 0.5 s (generator CheckpointSendGenerator), so capture progress does not follow the frame rate.
                StartCoroutine(fnCheckpointSend());
            }
        }
    }

    /// <summary>
    /// Returns the enumerator of a CheckpointSendGenerator built on this instance, for use with
    /// StartCoroutine.
    /// </summary>
    public IEnumerator fnCheckpointSend() { return new CheckpointSendGenerator(this).GetEnumerator(); }
}
