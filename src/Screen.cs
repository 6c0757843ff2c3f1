/*
 * Drives a capture-style screen display and optional minimap markers from a signed percentage and
 * a lock flag. Callers pass the percentage plus TheOffset2 to UpdateScreen, which removes the
 * offset, clamps the result to -100..100 and picks a numeric screen state. When that state
 * changes, it shows one set of child objects and one minimap marker, and while unlocked it scales
 * the blue or red bar and shows a quartered percent label. Checkpoint numbers are also stored with
 * TheOffset added, and fnUpdateCheckpointLabel shows one of six labels. The iLast fields cache
 * what is already shown so repeated calls skip redundant toggling, and Update clears everything
 * whenever the network peer state switches.
 */
using UnityEngine;
using System.Collections;

[System.Serializable()]
public class Screen : MonoBehaviour {
	public Animation AnimationNode;
	public int CheckpointNumber = 0;
	public bool bLocked = false;
	public bool StartDebug = false;
	/// <summary>
	/// Starts at -100 and rises by 2 per second while StartDebug is set, so the debug ramp runs
	/// from full negative through zero to full positive in 100 seconds.
	/// </summary>
	public float iDebugPercent = 100 * -1;
	public int iLastScreen = 0;
	public int iScreenTemp = 0;
	/// <summary>
	/// iLastPercent holds the raw value last passed to UpdateScreen, offset included;
	/// iLastPercentTemp holds the same value with the offset removed and clamped.
	/// </summary>
	public float iLastPercent = 0.01f;
	public float iLastPercentTemp = 0.01f;
	public float iTempPercentCalc = 0.01f;
	public Transform LabelCheck1;
	public Transform LabelCheck2;
	public Transform LabelCheck3;
	public Transform LabelCheck4;
	public Transform LabelCheck5;
	public Transform LabelCheck6;
	public Transform LabelRenegades;
	public Transform LabelBlackBerets;
	public Transform LineBlue;
	public Transform LineRed;
	public Transform LockedBlue;
	public Transform LockedRed;
	public Transform LockedGray;
	public Transform Percent0;
	public Transform Percent25;
	public Transform Percent50;
	public Transform Percent75;
	public Transform Percent100;
	public Transform PercentBarBlue;
	public Transform PercentBarRed;
	public Transform BlueSpinner1;
	public Transform BlueSpinner2;
	public Transform RedSpinner1;
	public Transform RedSpinner2;
	public Transform TVGray;
	public Transform TVBlue;
	public Transform TVRed;
	/// <summary>
	/// CheckpointNumber is kept with TheOffset added and read back by subtracting it; TheOffset2 is
	/// the float counterpart subtracted from the percentage in UpdateScreen.
	/// </summary>
	private int TheOffset = 4310431;
	private float TheOffset2 = 4310431;
	public int iTempCheckpointNumber = 0;
	public int iLastCheckpointNumber = 0;
	/// <summary>
	/// The lock value last applied by UpdateScreen; when it differs from bLocked, UpdateScreen runs
	/// even if the percentage is unchanged.
	/// </summary>
	private bool bLocked2 = false;
	private int iLastCalcPercentLabel = 0;
	private int TempCalcPercentLabel = 0;
	private int iServerState = 0;
	private int iLastServerState = 0;
	private int iDebugPlayAnimState = 0;
	public bool MinimapObjectsOn = false ;
	public GameObject mGray ;
	public GameObject mBlue ;
	public GameObject mRed ;
	public GameObject mBHalf ;
	public GameObject mRHalf ;
	public GameObject mLockedGray ;
	public GameObject mLockedBlue ;
	public GameObject mLockedRed ;
	private string sLastMiniObject = "" ;
	/// <summary>
	/// Set to 1 while fnFixMinimapRotation is running, so overlapping starts of that coroutine do
	/// nothing.
	/// </summary>
	private int ifnFixMinimapRotationState = 0;
	
	/// <summary>
	/// Hides every screen element except the six checkpoint labels. Setting iLastCalcPercentLabel
	/// to -1 makes the next fnCalcPercentLabel call re-show a percent label even if its bucket is
	/// unchanged.
	/// </summary>
	public void DisableAll() {
		iLastCalcPercentLabel = -1;
		LabelRenegades.gameObject.active = false;
		LabelBlackBerets.gameObject.active = false;
		LineBlue.gameObject.active = false;
		LineRed.gameObject.active = false;
		LockedBlue.gameObject.active = false;
		LockedRed.gameObject.active = false;
		LockedGray.gameObject.active = false;
		Percent0.gameObject.active = false;
		Percent25.gameObject.active = false;
		Percent50.gameObject.active = false;
		Percent75.gameObject.active = false;
		Percent100.gameObject.active = false;
		PercentBarBlue.gameObject.active = false;
		PercentBarRed.gameObject.active = false;
		BlueSpinner1.gameObject.active = false;
		BlueSpinner2.gameObject.active = false;
		RedSpinner1.gameObject.active = false;
		RedSpinner2.gameObject.active = false;
		TVGray.gameObject.active = false;
		TVBlue.gameObject.active = false;
		TVRed.gameObject.active = false;
	}
	public void fnClearVars(){
		DisableAll();
		fnMinimapObjects("gray");
		// A CheckpointNumber below TheOffset is treated as a plain value and offset once, so a raw
		// 3 becomes 3 + TheOffset and label 3 shows. Values that already carry the offset are left
		// as they are.
		if(CheckpointNumber < TheOffset)
			CheckpointNumber += TheOffset ;
		// -1 gets fnUpdateCheckpointLabel past its no-change check, so the labels are rebuilt.
		iLastCheckpointNumber = -1 ;
		fnUpdateCheckpointLabel();
		TVGray.gameObject.active = true;
		// Marks the gray idle screen (state 0), which was just shown, as the current one.
		iLastPercent = 0.0f;
		iLastScreen = 0;
	}
	
	public void Init() {
		fnClearVars();
	}
		
	public void Start () {
		// Falls back to the legacy Animation component on this object when none was assigned.
		if(AnimationNode == null && animation) AnimationNode = animation;
		Init();
	}
	
	/// <summary>
	/// Subtracts TheOffset and returns if the result matches the last label shown. Otherwise it
	/// hides all six labels and shows the one for 1 to 6; any other value leaves them all hidden.
	/// </summary>
	public void fnUpdateCheckpointLabel(){
		iTempCheckpointNumber = CheckpointNumber - TheOffset ;
		if(iTempCheckpointNumber == iLastCheckpointNumber)
			return;
		iLastCheckpointNumber = iTempCheckpointNumber ;
		LabelCheck1.gameObject.active = false;
		LabelCheck2.gameObject.active = false;
		LabelCheck3.gameObject.active = false;
		LabelCheck4.gameObject.active = false;
		LabelCheck5.gameObject.active = false;
		LabelCheck6.gameObject.active = false;
		if(iTempCheckpointNumber == 1)//1
			LabelCheck1.gameObject.active = true;
		else if(iTempCheckpointNumber == 2)//2
			LabelCheck2.gameObject.active = true;
		else if(iTempCheckpointNumber == 3)//3
			LabelCheck3.gameObject.active = true;
		else if(iTempCheckpointNumber == 4)//4
			LabelCheck4.gameObject.active = true;
		else if(iTempCheckpointNumber == 5)//5
			LabelCheck5.gameObject.active = true;
		else if(iTempCheckpointNumber == 6)//6
			LabelCheck6.gameObject.active = true;
	}
	
	/// <summary>
	/// iTempCheck must already include TheOffset, since fnUpdateCheckpointLabel subtracts it; for
	/// example, TheOffset + 2 shows LabelCheck2.
	/// </summary>
	public void UpdateCheckpointNumber(int iTempCheck){
		CheckpointNumber = iTempCheck;
		fnUpdateCheckpointLabel();
		StartCoroutine(fnFixMinimapRotation());
	}
	
	/// <summary>
	/// Only stores the flag; the display follows on the next UpdateScreen call, which sees bLocked
	/// differ from bLocked2.
	/// </summary>
	public void UpdateLock(bool bTempLock){
		bLocked = bTempLock;
	}
	
	/// <summary>
	/// Returns early when both the raw value and the lock flag match the last call.
	/// </summary>
	public void UpdateScreen(float iTempPercent){
		if(iLastPercent == iTempPercent && bLocked2 == bLocked) 
			return;
		iLastPercent = iTempPercent;
		iLastPercentTemp = iLastPercent - TheOffset2;
		if(iLastPercentTemp < 100 * -1)
			iLastPercentTemp = 100 * -1;
		if(iLastPercentTemp > 100)
			iLastPercentTemp = 100;
		// The state codes are: 0 is zero unlocked, 1 is partial negative, 11 is full -100, 2 is
		// partial positive, 22 is full 100, and 3, 4 and 5 are locked negative, locked positive
		// and locked zero. For example, TheOffset2 - 40 gives -40, which is state 1 when unlocked.
		if(iLastPercentTemp == 0)
			if(!bLocked)
				iScreenTemp = 0; 
			else
				iScreenTemp = 5;
		else if(iLastPercentTemp < 0)
			if(!bLocked)
				if(iLastPercentTemp > -100)
					iScreenTemp = 1;
				else
					iScreenTemp = 11;
			else
				iScreenTemp = 3;
		else if(iLastPercentTemp > 0)
			if(!bLocked)
				if(iLastPercentTemp < 100)
					iScreenTemp = 2;
				else
					iScreenTemp = 22;
			else
				iScreenTemp = 4;

		fnUpdateCheckpointLabel();
		if(bLocked2 != bLocked) {
			// Recording the applied lock here lets later calls with the same inputs take the early
			// return.
			bLocked2 = bLocked;
			if(bLocked) {
				if(iScreenTemp == 1 || iScreenTemp == 11){
					iScreenTemp = 3;
				}else if(iScreenTemp == 2 || iScreenTemp == 22){
					iScreenTemp = 4;
				}else if(iScreenTemp == 0) {
					iScreenTemp = 5;
				}
			}
		}

		// Elements are rebuilt only when the state code changes. Moving between 1 and 11, or
		// between 2 and 22, still rebuilds so the minimap switches between the half and the full
		// marker.
		if(iScreenTemp != iLastScreen) {
			iLastScreen = iScreenTemp;
			if(iScreenTemp == 0){
				DisableAll();
				TVGray.gameObject.active = true;
				StopAnim();
				fnMinimapObjects("gray");
				
			}else if(iScreenTemp == 1 || iScreenTemp == 11){ //Blue
				DisableAll();
				//Negative
				TVBlue.gameObject.active = true;
				LineBlue.gameObject.active = true;
				BlueSpinner1.gameObject.active = true;
				BlueSpinner2.gameObject.active = true;
				LabelRenegades.gameObject.active = false;
				LabelBlackBerets.gameObject.active = false;
				PercentBarBlue.gameObject.active = true;
				StopAnim();
				// A partial negative value shows the half marker; exactly -100 after clamping
				// shows the full marker.
				if(iLastPercentTemp > -100)
					fnMinimapObjects("bhalf");
				else
					fnMinimapObjects("blue");
			}else if(iScreenTemp == 2 || iScreenTemp == 22){ //Red
				DisableAll();
				//Positive
				TVRed.gameObject.active = true;
				LineRed.gameObject.active = true;
				RedSpinner1.gameObject.active = true;
				RedSpinner2.gameObject.active = true;
				LabelRenegades.gameObject.active = false;
				LabelBlackBerets.gameObject.active = false;
				PercentBarRed.gameObject.active = true;
				StopAnim();
				if(iLastPercentTemp < 100)
					fnMinimapObjects("rhalf");
				else
					fnMinimapObjects("red");
			}else if(iScreenTemp == 3){ //Locked Nagatives
				DisableAll();
				//Locked Blue
				LockedBlue.gameObject.active = true;
				LineBlue.gameObject.active = true;
				PlayAnim();
				fnMinimapObjects("lockedblue");
			}else if(iScreenTemp == 4){ //locked Positive
				DisableAll();
				//Locked Red
				LockedRed.gameObject.active = true;
				LineRed.gameObject.active = true;
				PlayAnim();
				fnMinimapObjects("lockedred");
			}else if(iScreenTemp == 5){ //locked ZERO
				DisableAll();
				//Locked Red and Blue
				LockedGray.gameObject.active = true;
				StopAnim();
				fnMinimapObjects("lockedgray");
			}
		}
		
		// Runs on every call while unlocked, not only when the state changes, so the bar follows
		// each new value.
		if(!bLocked){ //Only on unlocked screens -- Percent Meter
			if(iScreenTemp == 1 || iScreenTemp == 11){
                                
				// Negates and scales to 0..1; for example, -40 gives a bar x-scale of 0.4.
				iTempPercentCalc = iLastPercentTemp * (1 * -1) / 100;
				if(iTempPercentCalc > 1)
					iTempPercentCalc = 1;
		
				Vector3 blueScale = PercentBarBlue.localScale;
				blueScale.x = iTempPercentCalc;
				PercentBarBlue.localScale = blueScale;
				fnCalcPercentLabel();
			}else if(iScreenTemp == 2 || iScreenTemp == 22){
                                
				iTempPercentCalc = iLastPercentTemp / 100;
				//Avoid overflow reset
				if(iTempPercentCalc > 1)
					iTempPercentCalc = 1;
		
				Vector3 redScale = PercentBarRed.localScale;
				redScale.x = iTempPercentCalc;
				PercentBarRed.localScale = redScale;
				fnCalcPercentLabel();
			}
		}
		
	}
	
	/// <summary>
	/// Maps the 0..1 fraction to a quartered label; for example, 0.4 gives 25, 0.74 gives 50, and
	/// only exactly 1 gives 100. The objects are toggled only when the bucket changes.
	/// </summary>
	public void fnCalcPercentLabel(){
		if(iTempPercentCalc < 0.25f)
			TempCalcPercentLabel = 0;
		else if(iTempPercentCalc < 0.50f)
			TempCalcPercentLabel = 25;
		else if(iTempPercentCalc < 0.75f)
			TempCalcPercentLabel = 50;
		else if(iTempPercentCalc < 1)
			TempCalcPercentLabel = 75;
		else
			TempCalcPercentLabel = 100;
		
		if(iLastCalcPercentLabel != TempCalcPercentLabel){
			iLastCalcPercentLabel = TempCalcPercentLabel;
						
			Percent0.gameObject.active = false;
			Percent25.gameObject.active = false;
			Percent50.gameObject.active = false;
			Percent75.gameObject.active = false;
			Percent100.gameObject.active = false;
			
			if(TempCalcPercentLabel == 0)
				Percent0.gameObject.active = true;
			else if(TempCalcPercentLabel == 25)
				Percent25.gameObject.active = true;
			else if(TempCalcPercentLabel == 50)
				Percent50.gameObject.active = true;
			else if(TempCalcPercentLabel == 75)
				Percent75.gameObject.active = true;
			else if(TempCalcPercentLabel == 100)
				Percent100.gameObject.active = true;
		}
	}
	
	/// <summary>
	/// Any switch between disconnected and another peer type calls fnClearVars, so the screen
	/// returns to gray. On the first frame this happens only if the peer is already not
	/// disconnected.
	/// </summary>
	public void Update () {
		//Check Server/Client State.
		if(Network.peerType == NetworkPeerType.Disconnected)
			//Server
			iServerState = 0;
		else
			//Client
			iServerState = 1;
		
		if(iServerState != iLastServerState){
			iLastServerState = iServerState;
			fnClearVars();
		}
		
		if(StartDebug){
			iDebugPercent += 2 * Time.deltaTime;
			// Adds TheOffset2 back because UpdateScreen subtracts it. The value keeps climbing
			// past 100, but the clamp holds it at state 22.
			UpdateScreen(iDebugPercent + TheOffset2);
			// Started every frame, but the state flag in DebugPlayAnim makes every extra start
			// exit at once, so PlayAnim fires about every 3 seconds.
			StartCoroutine(DebugPlayAnim());
		
		}
		
	}
	
	public IEnumerator DebugPlayAnim(){
		if(iDebugPlayAnimState == 0){
			iDebugPlayAnimState = 1;
			yield return new WaitForSeconds(3);
			PlayAnim();
			iDebugPlayAnimState = 0;
		}
	}
	
	public void StartScreenDebug () {
		StartDebug = true;
	}
	
	public void PlayAnim(){
		// Loops the "Take 001" clip with a cross-fade; it does nothing when no Animation is set.
		if(AnimationNode){
			AnimationNode.wrapMode = WrapMode.Loop;
            AnimationNode.CrossFade("Take 001");
		}
	}
	
	/// <summary>
	/// Switching to WrapMode.Once lets the current clip finish instead of stopping it. It is
	/// skipped in debug mode so the debug loop keeps playing.
	/// </summary>
	public void StopAnim(){
		if(AnimationNode && !StartDebug)
			AnimationNode.wrapMode = WrapMode.Once;
	}
	
	/// <summary>
	/// Returns when markers are off, the action matches sLastMiniObject, or mGray is unassigned.
	/// Otherwise it hides all eight markers and shows the one named; an unknown string leaves them
	/// all hidden.
	/// </summary>
	public void fnMinimapObjects(string sMAction) {
		if(!MinimapObjectsOn || sLastMiniObject == sMAction || mGray == null)
			return ;
		
		if(sLastMiniObject != sMAction && mGray != null){
			mGray.active = false ;
			mBlue.active = false ;
			mRed.active = false ;
			mBHalf.active = false ;
			mRHalf.active = false ;
			mLockedGray.active = false ;
			mLockedBlue.active = false ;
			mLockedRed.active = false ;
			//Check
			if(sMAction == "gray") mGray.active = true ;
			if(sMAction == "blue") mBlue.active = true ;
			if(sMAction == "red") mRed.active = true ;
			if(sMAction == "bhalf") mBHalf.active = true ;
			if(sMAction == "rhalf") mRHalf.active = true ;
			if(sMAction == "lockedgray") mLockedGray.active = true ;
			if(sMAction == "lockedblue") mLockedBlue.active = true ;
			if(sMAction == "lockedred") mLockedRed.active = true ;
		}
	}
	
	/// <summary>
	/// Runs only when markers are on, no fix is in progress and mGray is set. The check reads only
	/// mGray's rotation, and Unity's Vector3 inequality is approximate, so tiny float drift does
	/// not count as a change.
	/// </summary>
	public IEnumerator fnFixMinimapRotation() {
		if(MinimapObjectsOn && ifnFixMinimapRotationState == 0 && mGray != null) {
			ifnFixMinimapRotationState = 1 ;
			//Fix it
			if(mGray.transform.eulerAngles != new Vector3(270,0,270)) {	
				//Reset local position
				mGray.transform.localPosition = new Vector3(0,0,0) ;
				mBlue.transform.localPosition = new Vector3(0,0,0) ;
				mRed.transform.localPosition = new Vector3(0,0,0) ;
				mBHalf.transform.localPosition = new Vector3(0,0,0) ;
				mRHalf.transform.localPosition = new Vector3(0,0,0) ;
				mLockedGray.transform.localPosition = new Vector3(0,0,0) ;
				mLockedBlue.transform.localPosition = new Vector3(0,0,0) ;
				mLockedRed.transform.localPosition = new Vector3(0,0,0) ;
				//Set position correctly for fix
				int iTemp_0_0_0 = 250 ;
				// Local positions were zeroed first, so x and z come from the parent and only the
				// world height is forced to 250.
				Vector3 vTemp_0_0_0 = mGray.transform.position ;
				vTemp_0_0_0.y = iTemp_0_0_0 ;
				mGray.transform.position = vTemp_0_0_0 ;
				int iTemp_0_0_1 = 250 ;
				Vector3 vTemp_0_0_1 = mBlue.transform.position ;
				vTemp_0_0_1.y = iTemp_0_0_1 ;
				mBlue.transform.position = vTemp_0_0_1 ;
				int iTemp_0_0_2 = 250 ;
				Vector3 vTemp_0_0_2 = mRed.transform.position ;
				vTemp_0_0_2.y = iTemp_0_0_2 ;
				mRed.transform.position = vTemp_0_0_2 ;
				int iTemp_0_0_3 = 250 ;
				Vector3 vTemp_0_0_3 = mBHalf.transform.position ;
				vTemp_0_0_3.y = iTemp_0_0_3 ;
				mBHalf.transform.position = vTemp_0_0_3 ;
				int iTemp_0_0_4 = 250 ;
				Vector3 vTemp_0_0_4 = mRHalf.transform.position ;
				vTemp_0_0_4.y = iTemp_0_0_4 ;
				mRHalf.transform.position = vTemp_0_0_4 ;
				int iTemp_0_0_5 = 250 ;
				Vector3 vTemp_0_0_5 = mLockedGray.transform.position ;
				vTemp_0_0_5.y = iTemp_0_0_5 ;
				mLockedGray.transform.position = vTemp_0_0_5 ;
				int iTemp_0_0_6 = 250 ;
				Vector3 vTemp_0_0_6 = mLockedBlue.transform.position ;
				vTemp_0_0_6.y = iTemp_0_0_6 ;
				mLockedBlue.transform.position = vTemp_0_0_6 ;
				int iTemp_0_0_7 = 250 ;
				Vector3 vTemp_0_0_7 = mLockedRed.transform.position ;
				vTemp_0_0_7.y = iTemp_0_0_7 ;
				mLockedRed.transform.position = vTemp_0_0_7 ;
				//Restore proper rotation
				mGray.transform.eulerAngles = new Vector3(270,0,270) ; 
				mBlue.transform.eulerAngles = new Vector3(270,0,270) ; 
				mRed.transform.eulerAngles = new Vector3(270,0,270) ; 
				mBHalf.transform.eulerAngles = new Vector3(270,0,270) ; 
				mRHalf.transform.eulerAngles = new Vector3(270,0,270) ; 
				mLockedGray.transform.eulerAngles = new Vector3(270,0,270) ; 
				mLockedBlue.transform.eulerAngles = new Vector3(270,0,270) ; 
				mLockedRed.transform.eulerAngles = new Vector3(270,0,270) ; 
			}
			// The guard stays set for 0.2 seconds, so calls within that window are ignored.
			yield return new WaitForSeconds(0.2f) ;
			ifnFixMinimapRotationState = 0 ;
		}
	}
	
	/// <summary>
	/// Clears both coroutine guards and the minimap cache. It sets bLocked2 to the opposite of
	/// bLocked so the next UpdateScreen call cannot take the early return. fnClearVars runs last
	/// and sets iLastPercent back to 0.
	/// </summary>
	public void ResetCheckpoint(){
		ifnFixMinimapRotationState = 0 ;
		iDebugPlayAnimState = 0;
		bLocked2 = !bLocked;
		iLastPercent = -10000 ;
		sLastMiniObject = "" ;
		fnClearVars();
	}
	
	public void Main () {
	}
		
}
