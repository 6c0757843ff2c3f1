/*
 * Runs the walker's timed status jobs as hand-built coroutine state machines: taunt-count decay,
 * score reporting, grenade warnings, on-fire screen effects, underdog balancing and a network sync
 * watchdog. Each job pairs a generator, whose GetEnumerator returns a fresh enumerator, with an
 * enumerator whose MoveNext does the work, yields a WaitForSeconds, and on resume clears a flag
 * field on the walker before ending. That flag is the state shared between runs: a run started
 * while another is still waiting sees the flag set and ends without waiting again. Many values are
 * read and written by property name through RuntimeServices on LocalSettingsScript and
 * ServerSettingsScript, and counters and team numbers are kept relative to walker.TheOffset.
 */
using System.Collections;
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;

public partial class sFPSWalker : MonoBehaviour
{
internal sealed partial class LowerTauntCountGenerator : GenericGenerator<UnityEngine.WaitForSeconds> {
/// <summary>
/// The walker whose fields this job reads and writes; the enumerator is handed the same reference,
/// so no job state is kept in the generator itself.
/// </summary>
internal sFPSWalker walker;
public LowerTauntCountGenerator(sFPSWalker self_) {
walker = self_;
}
/// <summary>
/// Each call builds a new enumerator, so every enumeration starts at state 0 and runs the default
/// branch first.
/// </summary>
public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator() {
return new LowerTauntCountEnumerator(walker);
}
internal sealed partial class LowerTauntCountEnumerator : GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator {
internal sFPSWalker walker;
public LowerTauntCountEnumerator(sFPSWalker self_) {
walker = self_;
}
/// <summary>
/// State 0 takes the default branch, Yield(2, ...) parks the enumerator during the wait, state 2
/// clears the flag, and state 1 marks it finished.
/// </summary>
public override bool MoveNext() {
bool returnValue = default(bool);
switch (_state) {
	case 1:
		return returnValue;
	case 2:
		// Resumed after the 15-second wait; clearing the flag lets the next run decrement again,
		// so the count falls by at most one per 15 seconds.
		walker.ifnLowerTauntCount = 0;
		break;
	default:
		// Ends at once if a previous run is still waiting or the count is not above TheOffset;
		// with TheOffset 100 and iTauntCount 103, this run lowers it to 102 and waits.
		if (walker.ifnLowerTauntCount != 0 || !(walker.iTauntCount > walker.TheOffset)) {
			break;
		}
		walker.ifnLowerTauntCount = 1;
		walker.iTauntCount = checked(walker.iTauntCount - 1);
		if (walker.iTauntCount < walker.TheOffset) walker.iTauntCount = walker.TheOffset;
		returnValue = Yield(2, new WaitForSeconds(15));
		return returnValue;
}
// Reached after the reset or when a guard ends the run: stores state 1 and returns false, ending
// the enumeration, and case 1 keeps returning false on later calls.
Yield(1, (WaitForSeconds)null);
return returnValue;
}
}
}
/// <summary>
/// Returns a new enumerator on each call, so every call is a separate run that still obeys the
/// ifnScoresState guard.
/// </summary>
public IEnumerator fnScores() { return new ScoresGenerator(this).GetEnumerator(); }
[System.Serializable]
internal sealed class ScoresGenerator : GenericGenerator<UnityEngine.WaitForSeconds> {
internal sFPSWalker walker;
public ScoresGenerator(sFPSWalker self_) {
walker = self_;
}
public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator() {
return new ScoresEnumerator(walker);
}
[System.Serializable]
internal sealed class ScoresEnumerator : GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator {
internal sFPSWalker walker;
public ScoresEnumerator(sFPSWalker self_) {
walker = self_;
}
public override bool MoveNext() {
bool returnValue = default(bool);
switch (_state) {
	case 1:
		return returnValue;
	case 2:
		// Cleared only after the 2-second wait, which spaces score reports at least 2 seconds
		// apart.
		walker.ifnScoresState = 0;
		break;
	default:
		if (walker.ifnScoresState != 0) {
			break;
		}
		// Refreshes the server settings references first; if ServerSettingsScript is still null
		// the run ends before setting the flag, so the next start tries again.
		walker.FindServerSettings();
		if (RuntimeServices.EqualityOperator(walker.ServerSettingsScript, null)) {
			break;
		}
		walker.ifnScoresState = 1;
		// Only the owning walker restores a stored score, and only once, because btOldScore is
		// switched off before the copy.
		if (walker.bIAmOwner && RuntimeServices.ToBool(walker.LocalSettingsScript) && RuntimeServices.ToBool(RuntimeServices.GetProperty(walker.LocalSettingsScript, "btOldScore"))) {
			RuntimeServices.SetProperty(walker.LocalSettingsScript, "btOldScore", (object)false);
			walker.sPlayer1Points = RuntimeServices.UnboxInt32(RuntimeServices.GetProperty(walker.LocalSettingsScript, "btsPlayer1Points"));
			walker.sPlayer1Kills = RuntimeServices.UnboxInt32(RuntimeServices.GetProperty(walker.LocalSettingsScript, "btsPlayer1Kills"));
			walker.sPlayer1Deaths = RuntimeServices.UnboxInt32(RuntimeServices.GetProperty(walker.LocalSettingsScript, "btsPlayer1Deaths"));
			// The restored values are written back to the live sPlayer1 properties so the local
			// settings and the walker agree.
			RuntimeServices.SetProperty(walker.LocalSettingsScript, "sPlayer1Kills", (object)walker.sPlayer1Kills);
			RuntimeServices.SetProperty(walker.LocalSettingsScript, "sPlayer1Points", (object)walker.sPlayer1Points);
			RuntimeServices.SetProperty(walker.LocalSettingsScript, "sPlayer1Deaths", (object)walker.sPlayer1Deaths);
		}
		// Builds a space-separated line of name, second name, team, points, kills, deaths and
		// ping; for example, names A and B with team 1, 10 points, 2 kills, 3 deaths and ping 50
		// give "A B 1 10 2 3 50".
		walker.sTempScoreLine = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(walker.sPlayer1Name, " "), walker.sPlayer1Name2), " "), walker.sPlayer1Team.ToString()), " "), walker.sPlayer1Points.ToString()), " "), walker.sPlayer1Kills.ToString()), " "), walker.sPlayer1Deaths.ToString()), " "), walker.sPlayer1Ping.ToString());
		// Each field is sent separately before the combined line, in this order, to the
		// ServerSettings object by message name.
		walker.ServerSettings.SendMessage("PSsPlayer1Team", (object)walker.sPlayer1Team);
		walker.ServerSettings.SendMessage("PSsPlayer1Points", (object)walker.sPlayer1Points);
		walker.ServerSettings.SendMessage("PSsPlayer1Kills", (object)walker.sPlayer1Kills);
		walker.ServerSettings.SendMessage("PSsPlayer1Deaths", (object)walker.sPlayer1Deaths);
		walker.ServerSettings.SendMessage("PSsPlayer1Ping", (object)walker.sPlayer1Ping);
		walker.ServerSettings.SendMessage("PlayerScore", (object)walker.sTempScoreLine);
		returnValue = Yield(2, new WaitForSeconds(2));
		return returnValue;
}
Yield(1, (WaitForSeconds)null);
return returnValue;
}
}
}
public IEnumerator fnNadeWarning() { return new NadeWarningGenerator(this).GetEnumerator(); }
[System.Serializable]
internal sealed class NadeWarningGenerator : GenericGenerator<UnityEngine.WaitForSeconds> {
internal sFPSWalker walker;
public NadeWarningGenerator(sFPSWalker self_) {
walker = self_;
}
public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator() {
return new NadeWarningEnumerator(walker);
}
[System.Serializable]
internal sealed class NadeWarningEnumerator : GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator {
internal sFPSWalker walker;
public NadeWarningEnumerator(sFPSWalker self_) {
walker = self_;
}
/// <summary>
/// Case 2 is not listed, so resuming after the 10-second warning falls into the default branch,
/// where the state test skips the warning check.
/// </summary>
public override bool MoveNext() {
bool returnValue = default(bool);
switch (_state) {
	case 1:
		return returnValue;
	// Resumed after the short 0.05-second wait that ends every run that got past the guard; the
	// flag is freed only here.
	case 3:
		walker.ifnNadeWarningState = 0;
		break;
	default:
		// Only the first step checks the guard and the grenade; after a warning, control goes
		// straight to the reset below.
		if (_state != 2) {
			if (walker.ifnNadeWarningState != 0) {
				break;
			}
			walker.ifnNadeWarningState = 1;
			if ((bool)walker.TheNadeTransform) {
				walker.iTempNadeDistance = Vector3.Distance(walker.TheNadeTransform.position, walker.TheTransform.position);
				// Warns only within 9 units, while alive, and for a grenade whose team differs
				// from the player's; at distance 9 exactly the warning still plays.
				if (!(walker.iTempNadeDistance > 9) && walker.bAlive && !(walker.TheNadeTeam == walker.sPlayer1Team)) {
					walker.CharRigNode.SendMessage("SoundNade", SendMessageOptions.DontRequireReceiver);
					returnValue = Yield(2, new WaitForSeconds(10f));
					return returnValue;
				}
			}
		}
		// Forgets the grenade and sets its team to the player's own, so the team test fails until
		// a new grenade and team are assigned; a warned run is locked out for about 10.05 seconds
		// in all.
		walker.TheNadeTransform = null;
		walker.TheNadeTeam = walker.sPlayer1Team;
		returnValue = Yield(3, new WaitForSeconds(0.05f));
		return returnValue;
}
Yield(1, (WaitForSeconds)null);
return returnValue;
}
}
}
[System.Serializable]
internal sealed class OnFireGenerator : GenericGenerator<UnityEngine.WaitForSeconds> {
internal sFPSWalker walker;
public OnFireGenerator(sFPSWalker self_) {
walker = self_;
}
public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator() {
return new OnFireEnumerator(walker);
}
[System.Serializable]
internal sealed class OnFireEnumerator : GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator {
internal sFPSWalker walker;
public OnFireEnumerator(sFPSWalker self_) {
walker = self_;
}
/// <summary>
/// Case 2 ends the run after the 1-second wait; the default branch redoes the effect selection only
/// when the on/off value or the effect level has changed.
/// </summary>
public override bool MoveNext() {
bool returnValue = default(bool);
switch (_state) {
	case 1:
		return returnValue;
	case 2:
		walker.fnOnFireState = 0;
		break;
	default:
		// Read on every start, even one the guard is about to end, as is the blur object's scale
		// below.
		walker.iHud = RuntimeServices.UnboxInt32(RuntimeServices.GetProperty(walker.LocalSettingsScript, "iHud"));
		if ((bool)walker.PrismBlur_TintRenderer_2k9 && walker.PrismBlur_TintRenderer_2k9.enabled && RuntimeServices.ToBool(walker.Camera1) && (bool)walker.PrismBlur_Object) {
			// Scales the blur object by field of view over 100.0001 in x and y; a field of view of
			// 60 gives about 0.6 on both, with z fixed at 0.6.
			walker.PrismBlur_Object.transform.localScale = new Vector3(RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Division", RuntimeServices.GetProperty(walker.Camera1, "fieldOfView"), 100.0001f)), RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Division", RuntimeServices.GetProperty(walker.Camera1, "fieldOfView"), 100.0001f)), 0.6f);
		}
		if (walker.fnOnFireState != 0) {
			break;
		}
		walker.fnOnFireState = 1;
		if (RuntimeServices.ToBool(walker.LocalSettingsScript)) walker.iExtraEffects = RuntimeServices.UnboxInt32(RuntimeServices.GetProperty(walker.LocalSettingsScript, "iExtraEffects"));
		// Reduces sPlayer1OnFire to a two-value switch: TheOffset + 1 when above TheOffset, else
		// TheOffset, so changes in the amount alone do not trigger a refresh.
		if (walker.sPlayer1OnFire > walker.TheOffset) walker.sPlayer1OnFireLast1 = checked(1 + walker.TheOffset); else walker.sPlayer1OnFireLast1 = checked(0 + walker.TheOffset);
		// Compares against the values saved by the last refresh; nothing is switched while both
		// the on/off value and iExtraEffects are unchanged.
		if (!(walker.sPlayer1OnFireLast2 == walker.sPlayer1OnFireLast1) || !(walker.iExtraEffects == walker.iExtraEffectsLast)) {
			walker.sPlayer1OnFireLast2 = walker.sPlayer1OnFireLast1;
			walker.iExtraEffectsLast = walker.iExtraEffects;
			// Off: every blur object and renderer is turned off, and OnFireOff is sent only if
			// bOnFireOn shows the effect was on.
			if (!(walker.sPlayer1OnFire > walker.TheOffset)) {
				if (walker.PrismBlur128.active) walker.PrismBlur128.SetActiveRecursively(false);
				if (walker.PrismBlur256.active) walker.PrismBlur256.SetActiveRecursively(false);
				if (walker.PrismBlurSimple.active) walker.PrismBlurSimple.SetActiveRecursively(false);
				if ((bool)walker.PrismBlur_TintRenderer_2k9) walker.PrismBlur_TintRenderer_2k9.enabled = false;
				if ((bool)walker.PrismBlur_RefractRenderer_2k9) walker.PrismBlur_RefractRenderer_2k9.enabled = false;
				if ((bool)walker.RewindObject) walker.RewindObject.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
				if (walker.bOnFireOn) {
					walker.bOnFireOn = false;
					walker.ServerSettings.SendMessage("OnFireOff");
				}
			} else {
				// The three level checks (at most 0, exactly 1, at least 2) do not overlap and
				// cover every int, so exactly one tier is picked: simple, 128 or 256.
				if (!(walker.iExtraEffects > 0)) {
					if (walker.PrismBlur128.active) walker.PrismBlur128.SetActiveRecursively(false);
					if (walker.PrismBlur256.active) walker.PrismBlur256.SetActiveRecursively(false);
					if (!walker.bNewOnFireEffect) {
						walker.PrismBlurSimple.SetActiveRecursively(true);
						walker.PrismBlurSimple.BroadcastMessage("ForceCameraRender", SendMessageOptions.DontRequireReceiver);
					} else if (walker.iHud > 0 || !RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.GetProperty(walker.LocalSettingsScript, "sPlayer1Debug"), walker.TheOffset), 431))) {
						if ((bool)walker.PrismBlur_TintRenderer_2k9) walker.PrismBlur_TintRenderer_2k9.enabled = true;
						walker.PrismBlur_RefractRenderer_2k9.enabled = false;
						if ((bool)walker.RewindObject) walker.RewindObject.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
					}
					walker.ServerSettings.SendMessage("OnFireOn");
					walker.bOnFireOn = true;
				}
				// Middle tier: the other two blur objects are turned off before PrismBlur128 is
				// turned on, so only one tier object stays active.
				if (walker.iExtraEffects == 1) {
					if (walker.PrismBlur256.active) walker.PrismBlur256.SetActiveRecursively(false);
					if (walker.PrismBlurSimple.active) walker.PrismBlurSimple.SetActiveRecursively(false);
					if (!walker.bNewOnFireEffect) {
						walker.PrismBlur128.SetActiveRecursively(true);
						walker.PrismBlur128.BroadcastMessage("ForceCameraRender", SendMessageOptions.DontRequireReceiver);
					} else if (walker.iHud > 0 || !RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.GetProperty(walker.LocalSettingsScript, "sPlayer1Debug"), walker.TheOffset), 431))) {
						if ((bool)walker.PrismBlur_TintRenderer_2k9) walker.PrismBlur_TintRenderer_2k9.enabled = true;
						walker.PrismBlur_RefractRenderer_2k9.enabled = false;
						if ((bool)walker.RewindObject) walker.RewindObject.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
					}
					walker.ServerSettings.SendMessage("OnFireOn");
					walker.bOnFireOn = true;
				}
				// Top tier for any level of 2 or more, built the same way around PrismBlur256.
				if (!(walker.iExtraEffects < 2)) {
					if (walker.PrismBlur128.active) walker.PrismBlur128.SetActiveRecursively(false);
					if (walker.PrismBlurSimple.active) walker.PrismBlurSimple.SetActiveRecursively(false);
					if (!walker.bNewOnFireEffect) {
						walker.PrismBlur256.SetActiveRecursively(true);
						walker.PrismBlur256.BroadcastMessage("ForceCameraRender", SendMessageOptions.DontRequireReceiver);
					} else if (walker.iHud > 0 || !RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.GetProperty(walker.LocalSettingsScript, "sPlayer1Debug"), walker.TheOffset), 431))) {
						if ((bool)walker.PrismBlur_TintRenderer_2k9) walker.PrismBlur_TintRenderer_2k9.enabled = true;
						walker.PrismBlur_RefractRenderer_2k9.enabled = false;
						if ((bool)walker.RewindObject) walker.RewindObject.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
					}
					walker.ServerSettings.SendMessage("OnFireOn");
					walker.bOnFireOn = true;
				}
				// Sent on each refresh that switches the effect on, after the tier is chosen.
				walker.gameObject.BroadcastMessage("BloomFlash", SendMessageOptions.DontRequireReceiver);
			}
		}
		returnValue = Yield(2, new WaitForSeconds(1));
		return returnValue;
}
Yield(1, (WaitForSeconds)null);
return returnValue;
}
}
}
[System.Serializable]
internal sealed class UnderdogGenerator : GenericGenerator<UnityEngine.WaitForSeconds> {
internal sFPSWalker walker;
public UnderdogGenerator(sFPSWalker self_) {
walker = self_;
}
public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator() {
return new UnderdogEnumerator(walker);
}
[System.Serializable]
internal sealed class UnderdogEnumerator : GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator {
internal sFPSWalker walker;
public UnderdogEnumerator(sFPSWalker self_) {
walker = self_;
}
/// <summary>
/// Here the work runs after the 4-second wait, not before: the first step only sets the flag and
/// yields.
/// </summary>
public override bool MoveNext() {
bool returnValue = default(bool);
switch (_state) {
	case 1:
		return returnValue;
	case 2:
		// Armor starts at 1 each run, so a reduced value lasts only while the teams stay uneven.
		walker.sPlayer1UnderdogArmor = 1f;
		if (walker.sPlayer1UnderdogCount < walker.TheOffset) walker.sPlayer1UnderdogCount = walker.TheOffset;
		// Team numbers are offset like the counters, so they compare directly with sPlayer1Team.
		walker.iTeam1 = checked(1 + walker.TheOffset);
		walker.iTeam2 = checked(2 + walker.TheOffset);
		if (RuntimeServices.ToBool(walker.ServerSettingsScript)) {
			walker.iTeam1TotalPlayers = RuntimeServices.UnboxInt32(RuntimeServices.GetProperty(walker.ServerSettingsScript, "iTeam1TotalPlayers"));
			walker.iTeam2TotalPlayers = RuntimeServices.UnboxInt32(RuntimeServices.GetProperty(walker.ServerSettingsScript, "iTeam2TotalPlayers"));
			// A player who is already underdog loses the count when the teams differ by exactly
			// one.
			if (checked(walker.sPlayer1Underdog - walker.TheOffset) == 1) {
				if (walker.iTeam1TotalPlayers > walker.iTeam2TotalPlayers) {
					if (checked(walker.iTeam1TotalPlayers - walker.iTeam2TotalPlayers) == 1) walker.sPlayer1UnderdogCount = walker.TheOffset;
				} else if (walker.iTeam2TotalPlayers > walker.iTeam1TotalPlayers && checked(walker.iTeam2TotalPlayers - walker.iTeam1TotalPlayers) == 1) walker.sPlayer1UnderdogCount = walker.TheOffset;
			}
			// Two or fewer players, equal teams or bDisableUnderdog all reset the count to
			// TheOffset.
			if (checked(walker.iTeam1TotalPlayers + walker.iTeam2TotalPlayers) <= 2 || walker.iTeam1TotalPlayers == walker.iTeam2TotalPlayers || walker.bDisableUnderdog) {
				walker.sPlayer1UnderdogCount = walker.TheOffset;
			} else if (checked(walker.iTeam1TotalPlayers + walker.iTeam2TotalPlayers) == 3 && walker.iTeam1TotalPlayers != walker.iTeam2TotalPlayers) {
				if (walker.iTeam1TotalPlayers < walker.iTeam2TotalPlayers && walker.sPlayer1Team == walker.iTeam1) {
					walker.sPlayer1UnderdogCount = checked(walker.sPlayer1UnderdogCount + 5);
					walker.sPlayer1UnderdogArmor = 0.5f;
				} else if (walker.iTeam1TotalPlayers < walker.iTeam2TotalPlayers && walker.sPlayer1Team != walker.iTeam1) {
					walker.sPlayer1UnderdogCount = walker.TheOffset;
				} else if (walker.iTeam2TotalPlayers < walker.iTeam1TotalPlayers && walker.sPlayer1Team == walker.iTeam2) {
					walker.sPlayer1UnderdogCount = checked(walker.sPlayer1UnderdogCount + 5);
					walker.sPlayer1UnderdogArmor = 0.5f;
				} else if (walker.iTeam2TotalPlayers < walker.iTeam1TotalPlayers && walker.sPlayer1Team != walker.iTeam2) {
					walker.sPlayer1UnderdogCount = walker.TheOffset;
				}
			} else if (checked(walker.iTeam1TotalPlayers + walker.iTeam2TotalPlayers) >= 4 && walker.iTeam1TotalPlayers != walker.iTeam2TotalPlayers) {
				if (walker.iTeam1TotalPlayers > walker.iTeam2TotalPlayers) {
					if (checked(walker.iTeam1TotalPlayers - walker.iTeam2TotalPlayers) >= 4) {
						if (walker.sPlayer1Team == walker.iTeam2) {
							walker.sPlayer1UnderdogCount = checked(walker.sPlayer1UnderdogCount + 5);
							walker.sPlayer1UnderdogArmor = 0.25f;
						} else walker.sPlayer1UnderdogCount = walker.TheOffset;
					} else if (checked(walker.iTeam1TotalPlayers - walker.iTeam2TotalPlayers) >= 3) {
						if (walker.sPlayer1Team == walker.iTeam2) {
							walker.sPlayer1UnderdogCount = checked(walker.sPlayer1UnderdogCount + 5);
							walker.sPlayer1UnderdogArmor = 0.5f;
						} else walker.sPlayer1UnderdogCount = walker.TheOffset;
					} else if (checked(walker.iTeam1TotalPlayers - walker.iTeam2TotalPlayers) >= 2) {
						if (walker.sPlayer1Team == walker.iTeam2) {
							walker.sPlayer1UnderdogCount = checked(walker.sPlayer1UnderdogCount + 5);
							walker.sPlayer1UnderdogArmor = 0.75f;
						} else walker.sPlayer1UnderdogCount = walker.TheOffset;
					}
				} else if (walker.iTeam2TotalPlayers > walker.iTeam1TotalPlayers) {
					if (checked(walker.iTeam2TotalPlayers - walker.iTeam1TotalPlayers) >= 4) {
						if (walker.sPlayer1Team == walker.iTeam1) {
							walker.sPlayer1UnderdogCount = checked(walker.sPlayer1UnderdogCount + 5);
							walker.sPlayer1UnderdogArmor = 0.25f;
						} else walker.sPlayer1UnderdogCount = walker.TheOffset;
					} else if (checked(walker.iTeam2TotalPlayers - walker.iTeam1TotalPlayers) >= 3) {
						if (walker.sPlayer1Team == walker.iTeam1) {
							walker.sPlayer1UnderdogCount = checked(walker.sPlayer1UnderdogCount + 5);
							walker.sPlayer1UnderdogArmor = 0.5f;
						} else walker.sPlayer1UnderdogCount = walker.TheOffset;
					} else if (checked(walker.iTeam2TotalPlayers - walker.iTeam1TotalPlayers) >= 2) {
						if (walker.sPlayer1Team == walker.iTeam1) {
							walker.sPlayer1UnderdogCount = checked(walker.sPlayer1UnderdogCount + 5);
							walker.sPlayer1UnderdogArmor = 0.75f;
						} else walker.sPlayer1UnderdogCount = walker.TheOffset;
					}
				} else walker.sPlayer1UnderdogCount = walker.TheOffset;
			}
			// Caps the count at TheOffset + 30; at 5 per run from TheOffset, four runs reach the
			// threshold of 20.
			if (checked(walker.sPlayer1UnderdogCount - walker.TheOffset) >= 30) walker.sPlayer1UnderdogCount = checked(30 + walker.TheOffset);
			if (checked(walker.sPlayer1UnderdogCount - walker.TheOffset) >= 20) {
				if (walker.bAlive) {
					walker.sPlayer1Underdog = checked(1 + walker.TheOffset);
					// Raises sPlayer1OnFire to TheOffset + 45 when it is below TheOffset + 30,
					// which also brings in the on-fire effects job.
					if (checked(walker.sPlayer1OnFire - walker.TheOffset) < 30) walker.sPlayer1OnFire = checked(45 + walker.TheOffset);
					// The tip is shown once per walker, only when at least 10 has passed since the
					// last tip, iTips is at least 1, and bAchieveTip is off.
					if (!walker.bTipUnderdog && !(walker.iSinceTip < 10) && !(walker.iTips < 1) && !RuntimeServices.ToBool(RuntimeServices.GetProperty(walker.LocalSettingsScript, "bAchieveTip"))) {
						walker.bTipUnderdog = true;
						walker.iTipsShow = checked(walker.iTipsShow + 1);
						walker.iSinceTip = 0.001f;
						walker.ServerSettings.SendMessage("QuickTipSound");
						RuntimeServices.SetProperty(walker.LocalSettingsScript, "sTip", (object)"QUICK TIP: The teams are uneven and you are the UNDERDOG. As a results, you will run, reload and heal faster in order to have a fighting chance.");
						if (Application.isEditor) UnityEngine.Debug.Log((object)"*****  OnFire triggered via: UNDERDOG");
					}
				}
			} else walker.sPlayer1Underdog = checked(0 + walker.TheOffset);
		}
		// Cleared even when ServerSettingsScript is missing, so a later run can try again.
		walker.ifnUnderDogState = 0;
		break;
	default:
		if (walker.ifnUnderDogState != 0) {
			break;
		}
		walker.ifnUnderDogState = 1;
		returnValue = Yield(2, new WaitForSeconds(4));
		return returnValue;
}
Yield(1, (WaitForSeconds)null);
return returnValue;
}
}
}
[System.Serializable]
internal sealed class SyncTestGenerator : GenericGenerator<UnityEngine.WaitForSeconds> {
internal sFPSWalker walker;
public SyncTestGenerator(sFPSWalker self_) {
walker = self_;
}
public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator() {
return new SyncTestEnumerator(walker);
}
[System.Serializable]
internal sealed class SyncTestEnumerator : GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator {
internal sFPSWalker walker;
public SyncTestEnumerator(sFPSWalker self_) {
walker = self_;
}
/// <summary>
/// The branch depends on role: server owner, other server-side walker, or client owner; any other
/// role, or a set flag, ends the run at once.
/// </summary>
public override bool MoveNext() {
bool returnValue = default(bool);
switch (_state) {
	case 1:
		return returnValue;
	// Cases 2 and 3 end the server-side runs after their waits, with no further checks.
	case 2:
	case 3:
		walker.iSyncTestState = 0;
		break;
	case 4:
		// Client owner, after iSynchWait: the counter grows by iSynchWait per run, so with
		// iSynchWait 5 it reaches 40 after eight runs unless something resets it.
		if (!walker.TheTransform) walker.TheTransform = walker.transform;
		if (walker.iTheSync < walker.TheOffset) walker.iTheSync = walker.TheOffset;
		walker.iTheSync = checked(walker.iTheSync + walker.iSynchWait);
		walker.bSwitchingSections = RuntimeServices.UnboxBoolean(RuntimeServices.GetProperty(walker.LocalSettingsScript, "bSwitchingSections"));
		// A section switch resets the counter, so the time spent switching never counts toward the
		// timeout.
		if (walker.bSwitchingSections) walker.iTheSync = walker.TheOffset;
		if (checked(walker.iTheSync - walker.TheOffset) >= 40) {
			if (Application.isEditor) UnityEngine.Debug.Log((object)"walker sync test: ... 40 second time out");
			// The disconnect is cued only once: the bCueDisconnect check stops it from repeating,
			// and resetting iTheSync restarts the count.
			if (!RuntimeServices.EqualityOperator(walker.LocalSettingsScript, null) && !RuntimeServices.ToBool(RuntimeServices.GetProperty(walker.LocalSettingsScript, "bCueDisconnect"))) {
				walker.iTheSync = walker.TheOffset;
				RuntimeServices.SetProperty(walker.LocalSettingsScript, "SMSGBufferedMessage", (object)"you have lost sync with the server. try joining the game once more or restarting the browser.");
				RuntimeServices.SetProperty(walker.LocalSettingsScript, "bCueDisconnect", (object)true);
			}
		}
		walker.iSyncTestState = 0;
		break;
	default:
		if (walker.bSyncTestFirstTime) walker.bSyncTestFirstTime = false;
		// The server's own walker only resets its counter and waits iSynchWait.
		if (walker.bIAmServer && walker.bIAmOwner && walker.iSyncTestState == 0) {
			walker.iSyncTestState = 1;
			walker.iTheSync = walker.TheOffset;
			returnValue = Yield(2, new WaitForSeconds(walker.iSynchWait));
			return returnValue;
		}
		// On the server, other walkers send RCPAddSync1 to all peers and then wait 4 seconds.
		if (walker.bIAmServer && walker.iSyncTestState == 0) {
			if (!walker.TheTransform) walker.TheTransform = walker.transform;
			walker.iSyncTestState = 1;
			walker.networkView.RPC("RCPAddSync1", RPCMode.All);
			returnValue = Yield(3, new WaitForSeconds(4));
			return returnValue;
		}
		if (!walker.bIAmServer && walker.bIAmOwner && walker.iSyncTestState == 0) {
			if (!walker.TheTransform) walker.TheTransform = walker.transform;
			walker.iSyncTestState = 1;
			// A dead client owner restarts its count, so the timeout builds up only while alive.
			if (!walker.bAlive) walker.iTheSync = walker.TheOffset;
			returnValue = Yield(4, new WaitForSeconds(walker.iSynchWait));
			return returnValue;
		}
		break;
}
Yield(1, (WaitForSeconds)null);
return returnValue;
}
}
}
[System.Serializable]
internal sealed partial class UpdateRigidBodyDragGenerator : GenericGenerator<UnityEngine.WaitForSeconds> {
/// <summary>
/// Holds the walker reference the same way as the other generators.
/// </summary>
internal sFPSWalker walker;
public UpdateRigidBodyDragGenerator(sFPSWalker self_) {
walker = self_;
}
}
}
