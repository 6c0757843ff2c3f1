/*
 * Drives how one networked player object is shown and controlled. fnAlive runs the flow: it checks
 * whether this instance is the owner (NetworkView.isMine), whether the player is alive and which
 * team it is on, and from these picks a body mode (fnPlayerModel), a camera, audio and collider
 * setup (P1State) and a minimap dot (fnMiniMap). The owner also handles idle timeouts, taunts,
 * self-destroy, spawn cues and the hurt overlays. P1State, fnPlayerModel and fnUpdateMinimap each
 * remember their last input and only redo work when it changes. Team, status, spawn and physics
 * integers are stored shifted by TheOffset (health by TheOffset2) and are compared only after that
 * offset is subtracted. Shared values are read and written late-bound on the objects found by
 * SetLocalScript and FindServerSettings.
 */
using Boo.Lang.Runtime;
using Boo.Lang;
using System.Collections;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityScript.Lang;

public partial class sFPSWalker : MonoBehaviour
{
    /// <summary>
    /// Switches the player object between four setups, as fnAlive uses them: 1 for the owner while
    /// alive in first person, 2 for the owner while dead or spectating through the orbit camera, 3
    /// for a remote copy that is alive and 4 for a remote copy that is dead. Each branch sets the
    /// collider or CharacterController, the audio listeners and the camera node children.
    /// </summary>
    public void P1State(int iPState)
    {
        // Passing the current state again returns at once, so the lookups, Destroy calls and
        // broadcasts below only run on a transition.
        if (iPStateLast == iPState)
        {
            return;
        }
        // The state is recorded before any work is done, so if a step below fails, the same state
        // is not tried again on the next call.
        iPStateLast = iPState;
        // SetLocalScript has to run first because the audio setup below reads
        // TheAudioVelocityUpdateMode from LocalSettingsScript.
        SetLocalScript();
        // In both owner states the first-person camera node is placed half a unit above the player
        // root.
        vFirstCameraNode = new Vector3(0, 0.5f, 0);
        if (FloaterScript == null)
        {
            // The orbit camera script sits on the first child. It is looked up once and then
            // cached.
            FloaterScript = transform.GetChild(0).gameObject.GetComponent("MouseOrbit");
        }
        if (iPState == 1)
        {
            // A physics walker is a solid, non-kinematic rigidbody with the rig radius restored,
            // so physics moves it again.
            if (bPhysicsWalker)
            {
                TheCollider.isTrigger = false;
                TheCollider.radius = iRigRadius;
                TheRigidBody.isKinematic = false;
                // Teams are stored above TheOffset, so gravity is switched on only for a real team
                // of 1 or more. A team of 0 is dealt with by the gravity check at the end of the
                // method.
                if (checked(sPlayer1Team - TheOffset) >= 1)
                {
                    TheRigidBody.useGravity = true;
                }
            }
            else
            {
                // A walker without physics uses a CharacterController instead. It is fetched
                // lazily and given the same rig radius.
                if (TheCharacterController == null)
                {
                    TheCharacterController = (CharacterController) GetComponent(typeof(CharacterController));
                }
                TheCharacterController.radius = iRigRadius;
            }
            // In state 1 the listener on the first camera node is switched off and the one on the
            // player root is switched on, the reverse of state 2. On first lookup each listener
            // gets the velocity update mode from local settings.
            if (!TheAudioListnerFirstCamera)
            {
                TheAudioListnerFirstCamera = (AudioListener) FirstCameraNode.gameObject.GetComponent("AudioListener");
                TheAudioListnerFirstCamera.velocityUpdateMode = (AudioVelocityUpdateMode) RuntimeServices.GetProperty(LocalSettingsScript, "TheAudioVelocityUpdateMode");
            }
            if (TheAudioListnerFirstCamera && TheAudioListnerFirstCamera.enabled)
            {
                TheAudioListnerFirstCamera.enabled = false;
            }
            if (!TheAudioListner)
            {
                TheAudioListner = (AudioListener) gameObject.GetComponent("AudioListener");
                TheAudioListner.velocityUpdateMode = (AudioVelocityUpdateMode) RuntimeServices.GetProperty(LocalSettingsScript, "TheAudioVelocityUpdateMode");
            }
            if (TheAudioListner)
            {
                if (!TheAudioListner.enabled)
                {
                    TheAudioListner.enabled = true;
                }
                if (bDedicated)
                {
                    AudioListener.volume = 0f;
                }
                if (bMute)
                {
                    AudioListener.volume = 0f;
                }
                else
                {
                    AudioListener.volume = 0.9f;
                }
            }
            // The player's own AudioSource is enabled in both owner states.
            if (!TheAudioSource)
            {
                TheAudioSource = (AudioSource) gameObject.GetComponent("AudioSource");
                TheAudioSource.velocityUpdateMode = (AudioVelocityUpdateMode) RuntimeServices.GetProperty(LocalSettingsScript, "TheAudioVelocityUpdateMode");
            }
            if (TheAudioSource && !TheAudioSource.enabled)
            {
                TheAudioSource.enabled = true;
            }
            // The orbit camera is turned off while the player plays in first person.
            if (RuntimeServices.ToBool(FloaterScript))
            {
                RuntimeServices.SetProperty(FloaterScript, "enabled", false);
            }
            // The camera node's pose is reset. Children 2 and 3 of the node are shown here and
            // hidden again in state 2.
            transform.GetChild(0).transform.localPosition = vFirstCameraNode;
            transform.GetChild(0).transform.localEulerAngles = new Vector3(0, 0, 0);
            transform.GetChild(0).transform.GetChild(2).gameObject.SetActiveRecursively(true);
            transform.GetChild(0).transform.GetChild(3).gameObject.SetActiveRecursively(true);
            // Here control is enabled before Init and the character update are broadcast. State 2
            // does the reverse and disables control only after its broadcasts.
            P1Control(true);
            BroadcastMessage("Init", SendMessageOptions.DontRequireReceiver);
            WeaponGameObject.BroadcastMessage("UpdateFirstPersonChar", sPlayer1Char, SendMessageOptions.DontRequireReceiver);
            fnBroadcastInfo(true);
            // Hurt overlays are cleared on entering either owner state. fnHurt shows them again
            // when the hurt level changes.
            Hurt1.active = false;
            Hurt2.active = false;
            Hurt3.active = false;
            HurtAnimation.enabled = false;
        }
        else
        {
            if (iPState == 2)
            {
                iLastP1Control2 = -1;
                if (bPhysicsWalker)
                {
                    // A dead or spectating owner becomes a zero-radius trigger without gravity, so
                    // it neither blocks others nor falls.
                    TheCollider.isTrigger = true;
                    TheCollider.radius = 0f;
                    TheRigidBody.useGravity = false;
                }
                else
                {
                    if (TheCharacterController == null)
                    {
                        TheCharacterController = (CharacterController) GetComponent(typeof(CharacterController));
                    }
                    TheCharacterController.radius = 0f;
                }
                // This mirrors state 1: the first camera node's listener is switched on and the
                // root listener is switched off.
                if (!TheAudioListnerFirstCamera)
                {
                    TheAudioListnerFirstCamera = (AudioListener) FirstCameraNode.gameObject.GetComponent("AudioListener");
                    TheAudioListnerFirstCamera.velocityUpdateMode = (AudioVelocityUpdateMode) RuntimeServices.GetProperty(LocalSettingsScript, "TheAudioVelocityUpdateMode");
                }
                if (TheAudioListnerFirstCamera && !TheAudioListnerFirstCamera.enabled)
                {
                    TheAudioListnerFirstCamera.enabled = true;
                }
                if (!TheAudioListner)
                {
                    TheAudioListner = (AudioListener) gameObject.GetComponent("AudioListener");
                    TheAudioListner.velocityUpdateMode = (AudioVelocityUpdateMode) RuntimeServices.GetProperty(LocalSettingsScript, "TheAudioVelocityUpdateMode");
                }
                if (TheAudioListner && TheAudioListner.enabled)
                {
                    TheAudioListner.enabled = false;
                }
                if (!TheAudioSource)
                {
                    TheAudioSource = (AudioSource) gameObject.GetComponent("AudioSource");
                    TheAudioSource.velocityUpdateMode = (AudioVelocityUpdateMode) RuntimeServices.GetProperty(LocalSettingsScript, "TheAudioVelocityUpdateMode");
                }
                if (TheAudioSource && !TheAudioSource.enabled)
                {
                    TheAudioSource.enabled = true;
                }
                // The orbit camera is turned on and aimed at this transform. If
                // sLastKilledByUnique holds a name other than the "nil" marker, that name is
                // passed on as sTarget and then reset to "nil", so it is used only once.
                if (RuntimeServices.ToBool(FloaterScript))
                {
                    RuntimeServices.SetProperty(FloaterScript, "enabled", true);
                    RuntimeServices.SetProperty(FloaterScript, "target", transform);
                    if (sLastKilledByUnique != "nil")
                    {
                        RuntimeServices.SetProperty(FloaterScript, "sTarget", sLastKilledByUnique);
                    }
                    sLastKilledByUnique = "nil";
                }
                transform.GetChild(0).transform.localPosition = vFirstCameraNode;
                transform.GetChild(0).transform.localEulerAngles = new Vector3(0, 0, 0);
                // Hiding children 2 and 3 of the camera node undoes what state 1 showed.
                transform.GetChild(0).transform.GetChild(2).gameObject.SetActiveRecursively(false);
                transform.GetChild(0).transform.GetChild(3).gameObject.SetActiveRecursively(false);
                BroadcastMessage("Init", SendMessageOptions.DontRequireReceiver);
                WeaponGameObject.BroadcastMessage("UpdateFirstPersonChar", sPlayer1Char, SendMessageOptions.DontRequireReceiver);
                fnBroadcastInfo(true);
                P1Control(false);
                Hurt1.active = false;
                Hurt2.active = false;
                Hurt3.active = false;
                HurtAnimation.enabled = false;
            }
            else
            {
                if (iPState == 3)
                {
                    // A live remote copy gets a solid collider and gravity only when its team is 1
                    // or more. Without the physics walker, its CharacterController component is
                    // destroyed outright.
                    if (bPhysicsWalker)
                    {
                        TheCollider.isTrigger = false;
                        TheRigidBody.isKinematic = false;
                        if (checked(sPlayer1Team - TheOffset) >= 1)
                        {
                            TheRigidBody.useGravity = true;
                        }
                    }
                    else
                    {
                        Destroy(GetComponent(typeof(CharacterController)));
                    }
                    // For remote copies the first two children of the camera node and
                    // CameraRenderNode are switched off, while the camera node itself stays
                    // active.
                    transform.GetChild(0).transform.GetChild(0).gameObject.SetActiveRecursively(false);
                    transform.GetChild(0).transform.GetChild(1).gameObject.SetActiveRecursively(false);
                    transform.GetChild(0).gameObject.active = true;
                    CameraRenderNode.SetActiveRecursively(false);
                }
                else
                {
                    if (iPState == 4)
                    {
                        // A dead remote copy becomes a trigger without gravity but keeps its
                        // radius. Its camera children are switched off the same way as in state 3.
                        if (bPhysicsWalker)
                        {
                            TheCollider.isTrigger = true;
                            TheRigidBody.useGravity = false;
                        }
                        else
                        {
                            Destroy(GetComponent(typeof(CharacterController)));
                        }
                        transform.GetChild(0).transform.GetChild(0).gameObject.SetActiveRecursively(false);
                        transform.GetChild(0).transform.GetChild(1).gameObject.SetActiveRecursively(false);
                        transform.GetChild(0).gameObject.active = true;
                        CameraRenderNode.SetActiveRecursively(false);
                    }
                }
            }
        }
        // This runs after every transition. A team of 0 or below, once the offset is removed,
        // always ends with gravity off. That covers the team check that states 1 and 3 skip.
        if (checked(sPlayer1Team - TheOffset) <= 0 && TheRigidBody && TheRigidBody.useGravity)
        {
            TheRigidBody.useGravity = false;
        }
    }

    /// <summary>
    /// Sets how the character rig is shown: mode 0 hides it and mode 1 shows it. The hide takes
    /// several calls to finish, through the counter iPlayerModelOverride.
    /// </summary>
    public void fnPlayerModel(int iPlayerModel)
    {
        // Nothing happens until iSinceStart reaches 31.
        if (iSinceStart < 31)
        {
            return;
        }
        // Finishes a pending hide. Mode 0 sets the counter to 1, the next call raises it to 2 and
        // the call after that to 3. At 3 the rig is parked at z iRagdollOffset (reset to -10000 on
        // every change) at unit scale, its animation is switched off and the counter is cleared.
        // The counter goes up no matter which mode is passed.
        if (iPlayerModelOverride > 0)
        {
            iPlayerModelOverride = checked(iPlayerModelOverride + 1);
            if (iPlayerModelOverride >= 3)
            {
                Vector3 vRagdollPosition = CharRigNode.transform.localPosition;
                vRagdollPosition.z = iRagdollOffset;
                CharRigNode.transform.localPosition = vRagdollPosition;
                CharRigNode.transform.localScale = new Vector3(1, 1, 1);
                iPlayerModelOverride = 0;
                RuntimeServices.SetProperty(CharRigNodeAnimation, "enabled", false);
            }
        }
        // The rig is reconfigured only when the mode or sPlayer1Char changes. Repeated calls from
        // fnAlive with the same inputs only move the counter above.
        if (iPlayerModel != iPlayerModelLast || sPlayer1CharLast != sPlayer1Char)
        {
            iPlayerModelLast = iPlayerModel;
            sPlayer1CharLast = sPlayer1Char;
            iRagdollOffset = -10000;
            if (iPlayerModel == 0)
            {
                // iTempChar is the character value minus TheOffset, and it never goes below 0.
                iTempChar = checked(sPlayer1Char - TheOffset);
                if (iTempChar < 0)
                {
                    iTempChar = 0;
                }
                if (CharRigNodeAnimation == null)
                {
                    CharRigNodeAnimation = CharRigNode.GetComponent("Animation");
                }
                RuntimeServices.SetProperty(CharRigNodeAnimation, "enabled", true);
                // Mode 0 first hides the rig by moving it to z 1 and scaling it to zero, while its
                // animation keeps running. The counter set to 1 completes the hide two calls
                // later.
                Vector3 vHiddenPosition = CharRigNode.transform.localPosition;
                vHiddenPosition.z = 1;
                CharRigNode.transform.localPosition = vHiddenPosition;
                CharRigNode.transform.localScale = new Vector3(0, 0, 0);
                iPlayerModelOverride = 1;
            }
            else
            {
                if (iPlayerModel == 1)
                {
                    iTempChar = checked(sPlayer1Char - TheOffset);
                    if (iTempChar < 0)
                    {
                        iTempChar = 0;
                    }
                    iPlayerModelCue = 1;
                    if (CharRigNodeAnimation == null)
                    {
                        CharRigNodeAnimation = CharRigNode.GetComponent("Animation");
                    }
                    RuntimeServices.SetProperty(CharRigNodeAnimation, "enabled", true);
                    // Mode 1 brings the rig back to z 0 with its animation on. Its scale is left
                    // unchanged.
                    Vector3 vShownPosition = CharRigNode.transform.localPosition;
                    vShownPosition.z = 0;
                    CharRigNode.transform.localPosition = vShownPosition;
                }
            }
            fnBroadcastInfo(true);
        }
    }

    /// <summary>
    /// Called on each update for this player object. The owning instance runs the idle, taunt,
    /// destroy and spawn logic and then chooses model and state. Other instances only copy the
    /// model and state. Every instance ends by refreshing its minimap dot and starting fnScores.
    /// </summary>
    public void fnAlive()
    {
        if (GetComponent<NetworkView>().isMine)
        {
            // Being alive resets the idle timer, so the timer only counts time spent dead or
            // spectating.
            if (bAlive)
            {
                iIdleCount = 0.0001f;
                bTookCareOfIdle = false;
            }
            else
            {
                // Adding Time.deltaTime on each call makes iIdleCount a count of seconds.
                iIdleCount += 1 * Time.deltaTime;
                // Once 60*3 = 180 seconds have built up, the timeout is handled just once per idle
                // stretch, guarded by bTookCareOfIdle.
                if (iIdleCount >= (float) checked(60 * 3) && !(LocalSettingsScript == null) && !bTookCareOfIdle)
                {
                    bTookCareOfIdle = true;
                    // This applies only outside the editor, with no idle disconnect already queued
                    // and no dedicated setting. A server moves itself to team 0 (stored as
                    // TheOffset) and clears its dots, while a client queues a message and sets
                    // bCueDisconnectIdle. The timer restarts in every case.
                    if (!Application.isEditor && !RuntimeServices.ToBool(RuntimeServices.GetProperty(LocalSettingsScript, "bCueDisconnectIdle")) && !RuntimeServices.ToBool(RuntimeServices.GetProperty(LocalSettingsScript, "bDedicated")))
                    {
                        iIdleCount = 0.0001f;
                        if (bIAmServer)
                        {
                            sPlayer1Team = TheOffset;
                            RuntimeServices.SetProperty(LocalSettingsScript, "sPlayer1Team", TheOffset);
                            fnAllDotsOff();
                        }
                        else
                        {
                            RuntimeServices.SetProperty(LocalSettingsScript, "SMSGBufferedMessage", "you have timed out from the game for being idle too long.");
                            RuntimeServices.SetProperty(LocalSettingsScript, "bCueDisconnectIdle", true);
                        }
                    }
                    else
                    {
                        iIdleCount = 0.0001f;
                    }
                }
            }
            // iCueSlowTaunt is used up only while the player is alive. While dead it stays set, so
            // the taunt fires after respawn.
            if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", (object) RuntimeServices.GetProperty(LocalSettingsScript, "iCueSlowTaunt"), (object) 1)) && bAlive)
            {
                RuntimeServices.SetProperty(LocalSettingsScript, "iCueSlowTaunt", 0);
                // The cue RPCKill sets after a kill: the taunt 2 s later (generator SlowTauntGenerator, 3 min lock).
                StartCoroutine(fnSlowTaunt());
            }
            // Only when iDestorySelf minus TheOffset equals 431 exactly is the flag reset to
            // TheOffset and this object destroyed over the network.
            if (RuntimeServices.EqualityOperator(RuntimeServices.InvokeBinaryOperator("op_Subtraction", (object) RuntimeServices.GetProperty(LocalSettingsScript, "iDestorySelf"), (object) TheOffset), (object) 431))
            {
                RuntimeServices.SetProperty(LocalSettingsScript, "iDestorySelf", TheOffset);
                Network.Destroy(gameObject);
            }
            if (!bAlive)
            {
                // While dead, an iAccept value of 1 or more (after removing the offset) calls
                // fnSpawn.
                if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", RuntimeServices.InvokeBinaryOperator("op_Subtraction", (object) RuntimeServices.GetProperty(LocalSettingsScript, "iAccept"), (object) TheOffset), (object) 1)))
                {
                    fnSpawn();
                }
                // The end-of-P1State gravity rule is repeated on every call while dead, because
                // P1State returns early when its state has not changed.
                if (checked(sPlayer1Team - TheOffset) <= 0 && TheRigidBody && TheRigidBody.useGravity)
                {
                    TheRigidBody.useGravity = false;
                }
            }
            // The owner has three cases, checked in order: dead on team 0 or below spectates with
            // the model hidden, alive plays in first person, and dead on a team shows the body.
            // The last else-if is reached only by a dead player with a team above 0.
            if (!bAlive && sPlayer1Team <= TheOffset)
            {
                fnPlayerModel(0);
                P1State(2);
                P1Control(false);
                // This flag stops fnPlayerModel(1) from showing the body again when a spectating
                // player joins a team but has not yet spawned. Becoming alive clears it.
                bDeadModelAlreadyHidden = true;
                // If iShowSpawn, once the offset is removed, is 0 or less, it is set to 1 and
                // iAccept to 0, both stored with TheOffset added.
                if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThanOrEqual", RuntimeServices.InvokeBinaryOperator("op_Subtraction", (object) RuntimeServices.GetProperty(LocalSettingsScript, "iShowSpawn"), (object) TheOffset), (object) 0)))
                {
                    RuntimeServices.SetProperty(LocalSettingsScript, "iShowSpawn", checked(1 + TheOffset));
                    RuntimeServices.SetProperty(LocalSettingsScript, "iAccept", checked(0 + TheOffset));
                }
            }
            else if (bAlive)
            {
                fnPlayerModel(0);
                P1State(1);
                // iPhysics is 0 while alive and 1 while dead on a team, stored with TheOffset
                // added.
                iPhysics = checked(0 + TheOffset);
                bDeadModelAlreadyHidden = false;
                // While alive, the current team is copied back into local settings on every call.
                RuntimeServices.SetProperty(LocalSettingsScript, "sPlayer1Team", sPlayer1Team);
            }
            else if (!bAlive)
            {
                if (!bDeadModelAlreadyHidden)
                {
                    fnPlayerModel(1);
                }
                P1State(2);
                P1Control(false);
                iPhysics = checked(1 + TheOffset);
            }
            fnRegen();
            fnHurt();
            fnHitRing();
            // A new fnLowerTauntCount coroutine is started on every owner call.
            StartCoroutine(fnLowerTauntCount());
            if (sPlayer1TeamLast2 != sPlayer1Team && RuntimeServices.ToBool(LocalSettingsScript))
            {
                sPlayer1TeamLast2 = sPlayer1Team;
            }
        }
        else
        {
            // Remote copies follow the same cases. Dead on team 0 uses state 4 with model mode 0,
            // alive uses state 3 with the body shown, and dead on a team uses state 4 with the
            // body shown.
            if (!bAlive && sPlayer1Team <= TheOffset)
            {
                fnPlayerModel(0);
                P1State(4);
            }
            else if (bAlive)
            {
                fnPlayerModel(1);
                P1State(3);
            }
            else if (!bAlive)
            {
                fnPlayerModel(1);
                P1State(4);
            }
        }
        fnMiniMap();
        StartCoroutine(fnScores());
    }

    /// <summary>
    /// Finds this player's index in the server's aSNameUnique list by matching sPlayer1Name2. It
    /// runs only while iSelf is -1, so with no match the next call searches again. The loop does
    /// not stop at a match, so if a name appears twice the last index wins: ["a", "me", "me"] gives
    /// 2.
    /// </summary>
    public void fnFindSelfInScores()
    {
        if (iSelf == -1)
        {
            // The counter starts at -1 and is raised before each compare, which gives the first
            // element index 0.
            iSCounter1 = -1;
            IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(RuntimeServices.GetProperty(ServerSettingsScript, "aSNameUnique"));
            while (enumerator.MoveNext())
            {
                string sNameUnique = (string)RuntimeServices.Coerce(enumerator.Current, typeof(string));
                iSCounter1 = checked(iSCounter1 + 1);
                if (sNameUnique == sPlayer1Name2)
                {
                    iSelf = iSCounter1;
                }
            }
        }
    }

    /// <summary>
    /// Chooses which minimap dot this player object shows. Both team values have TheOffset removed.
    /// iMiniMapTeamLocal is the local player's team, read from local settings.
    /// </summary>
    public void fnMiniMap()
    {
        iMiniMapTeam = checked(sPlayer1Team - TheOffset);
        iMiniMapTeamLocal = RuntimeServices.UnboxInt32(RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.GetProperty(LocalSettingsScript, "sPlayer1Team"), (object) TheOffset));
        if (GetComponent<NetworkView>().isMine)
        {
            // The owner shows its own marker. Team 0 turns all dots off, team 1 asks for state 3
            // (DotBluePlayer) and team 2 asks for state 4 (DotRedPlayer). Any other team leaves
            // the dot as it was.
            if (iMiniMapTeam == 0)
            {
                fnUpdateMinimap(0);
            }
            else if (iMiniMapTeam == 1)
            {
                fnUpdateMinimap(3);
            }
            else if (iMiniMapTeam == 2)
            {
                fnUpdateMinimap(4);
            }
        }
        else
        {
            // A living teammate of the local player shows its team number as the dot state: 1 for
            // blue, 2 for red.
            if (iMiniMapTeam == iMiniMapTeamLocal && iMiniMapTeam > 0 && bAlive)
            {
                fnUpdateMinimap(iMiniMapTeam);
            }
            else
            {
                if (iMiniMapTeam != iMiniMapTeamLocal && iMiniMapTeam > 0 && bAlive)
                {
                    // A living opponent is shown only while iSinceHit minus TheOffset is at most 2
                    // or at least 180. For example, 1 or 200 show the dot and 50 hides it. A dead
                    // remote player matches none of these branches, so its dot keeps its last
                    // state.
                    if (iSinceHit - TheOffset <= 2 || iSinceHit - TheOffset >= 180)
                    {
                        fnUpdateMinimap(iMiniMapTeam);
                        return;
                    }
                }
                // Any other living opponent has its dots turned off. The return above stops this
                // from overriding a dot that was just shown.
                if (iMiniMapTeam != iMiniMapTeamLocal && iMiniMapTeam > 0 && bAlive)
                {
                    fnUpdateMinimap(0);
                }
            }
        }
    }

    /// <summary>
    /// Applies a dot state only when it differs from iLastUpdateMinimapState. State 0 clears
    /// everything, and states 1 to 4 light DotBlue, DotRed, DotBluePlayer or DotRedPlayer after
    /// clearing the rest, so at most one dot is on. Any other value is remembered but changes
    /// nothing on screen.
    /// </summary>
    public void fnUpdateMinimap(int iTempUpdate)
    {
        if (iLastUpdateMinimapState != iTempUpdate)
        {
            iLastUpdateMinimapState = iTempUpdate;
            if (iTempUpdate == 0)
            {
                fnAllDotsOff();
            }
            if (iTempUpdate == 1)
            {
                fnAllDotsOff();
                DotBlue.active = true;
            }
            if (iTempUpdate == 2)
            {
                fnAllDotsOff();
                DotRed.active = true;
            }
            if (iTempUpdate == 3)
            {
                fnAllDotsOff();
                DotBluePlayer.active = true;
            }
            if (iTempUpdate == 4)
            {
                fnAllDotsOff();
                DotRedPlayer.active = true;
            }
        }
    }

    public void fnAllDotsOff()
    {
        DotBlue.active = false;
        DotRed.active = false;
        DotBluePlayer.active = false;
        DotRedPlayer.active = false;
    }

    /// <summary>
    /// Turns health, with TheOffset2 removed, into a hurt level: up to 30 gives 3, up to 60 gives
    /// 2, up to 90 gives 1 and above that 0. The level is the number of overlay layers shown, so 45
    /// gives level 2 with Hurt1 and Hurt2 on. The overlays are then scaled to the camera's field of
    /// view.
    /// </summary>
    public void fnHurt()
    {
        iTempHurtHealth = sPlayer1Health - TheOffset2;
        if (iTempHurtHealth <= 30)
        {
            iLastHurt = 3;
        }
        else if (iTempHurtHealth <= 60)
        {
            iLastHurt = 2;
        }
        else if (iTempHurtHealth <= 90)
        {
            iLastHurt = 1;
        }
        else
        {
            iLastHurt = 0;
        }
        // A dead player with damage gets level -1. That value differs from any shown level, so it
        // forces the overlays off once. After that iLastHurt is set to 0 while iLastHurt2 stays at
        // -1, so later calls while dead change nothing.
        if (iLastHurt > 0 && !bAlive)
        {
            iLastHurt = -1;
        }
        // Changes are applied only while WeaponGameObject is active. Until then iLastHurt2 keeps
        // the old level, so the change is applied as soon as the object becomes active.
        if (iLastHurt != iLastHurt2 && WeaponGameObject.active)
        {
            iLastHurt2 = iLastHurt;
            if (iLastHurt <= 0)
            {
                Hurt1.active = false;
                Hurt2.active = false;
                Hurt3.active = false;
                HurtAnimation.enabled = false;
                iLastHurt = 0;
            }
            else
            {
                if (iLastHurt == 1)
                {
                    Hurt1.active = true;
                    Hurt2.active = false;
                    Hurt3.active = false;
                    HurtAnimation.enabled = true;
                }
                else
                {
                    if (iLastHurt == 2)
                    {
                        Hurt1.active = true;
                        Hurt2.active = true;
                        Hurt3.active = false;
                        HurtAnimation.enabled = true;
                    }
                    else
                    {
                        if (iLastHurt == 3)
                        {
                            Hurt1.active = true;
                            Hurt2.active = true;
                            Hurt3.active = true;
                            HurtAnimation.enabled = true;
                        }
                    }
                }
            }
        }
        if (RuntimeServices.ToBool(Camera1) && WeaponGameObject.active && HurtScreenRootNode && iLastHurt > 0)
        {
            // x and y are fieldOfView/100.0001/5.45 and z is 0.6/5.45. With a field of view of 60
            // all three come to about 0.110, so the overlay scales evenly.
            HurtScreenRootNode.transform.localScale = new Vector3(RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Division", RuntimeServices.InvokeBinaryOperator("op_Division", RuntimeServices.GetProperty(Camera1, "fieldOfView"), (object) 100.0001f), (object) 5.45f)), RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Division", RuntimeServices.InvokeBinaryOperator("op_Division", RuntimeServices.GetProperty(Camera1, "fieldOfView"), (object) 100.0001f), (object) 5.45f)), (0.6f) / (5.45f));
        }
        if (RuntimeServices.ToBool(Camera1) && UnderWaterNode)
        {
            // x and y are fieldOfView/10.0001*1.716 and z is 6*1.716. With a field of view of 60
            // both come to about 10.30. Unlike the hurt overlay, this runs whatever the hurt
            // level.
            UnderWaterNode.localScale = new Vector3(RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Multiply", RuntimeServices.InvokeBinaryOperator("op_Division", RuntimeServices.GetProperty(Camera1, "fieldOfView"), (object) 10.0001f), (object) 1.716f)), RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Multiply", RuntimeServices.InvokeBinaryOperator("op_Division", RuntimeServices.GetProperty(Camera1, "fieldOfView"), (object) 10.0001f), (object) 1.716f)), 6 * 1.716f);
        }
    }

    /// <summary>
    /// Lazily finds the _Server_Universe object and caches its ServerSettings component. Until the
    /// object exists, both stay null and later calls try again.
    /// </summary>
    public void FindServerSettings()
    {
        if (ServerSettings == null)
        {
            ServerSettings = GameObject.Find("_Server_Universe");
        }
        if (ServerSettings != null && ServerSettingsScript == null)
        {
            ServerSettingsScript = (global::ServerSettings)ServerSettings.GetComponent("ServerSettings");
        }
    }

    /// <summary>
    /// Does work only until LocalSettingsScript has been found. It finds _Local_Settings, caches
    /// its LocalSettings component and copies sPlayer1Name and sPlayer1Status, first raising a
    /// stored status below TheOffset up to TheOffset. The MouseLook lookups on this object and its
    /// first child run again on every call while the script is still missing.
    /// </summary>
    public void SetLocalScript()
    {
        if (LocalSettingsScript == null)
        {
            if (LocalSettings == null)
            {
                LocalSettings = GameObject.Find("_Local_Settings");
            }
            if (LocalSettings)
            {
                if (LocalSettingsScript == null)
                {
                    LocalSettingsScript = (global::LocalSettings)LocalSettings.GetComponent("LocalSettings");
                }
                if (!(LocalSettingsScript == null))
                {
                    sPlayer1Name = (string) RuntimeServices.Coerce(RuntimeServices.GetProperty(LocalSettingsScript, "sPlayer1Name"), typeof(string));
                    if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", RuntimeServices.GetProperty(LocalSettingsScript, "sPlayer1Status"), (object) TheOffset)))
                    {
                        RuntimeServices.SetProperty(LocalSettingsScript, "sPlayer1Status", TheOffset);
                    }
                    sPlayer1Status = RuntimeServices.UnboxInt32(RuntimeServices.GetProperty(LocalSettingsScript, "sPlayer1Status"));
                    if (sPlayer1Status < TheOffset)
                    {
                        sPlayer1Status = checked(sPlayer1Status + TheOffset);
                    }
                }
            }
            MouseLook1 = transform.GetComponent("MouseLook");
            MouseLook2 = transform.GetChild(0).transform.GetComponent("MouseLook");
        }
    }
}
