// Copies of sFPSWalker members not built (see README.md). Moved here unchanged from
// src/sFPSWalker.Update.cs; src/unbuilt/ is not compiled.
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class sFPSWalker
{
	// Not built: the Boo generator UnderdogGenerator/UnderdogEnumerator (sFPSWalker.StatusCoroutines.cs) is the body (team imbalance, underdog armour, on-fire, tip); this copy uses iUnderdogCount, iSinceLastUnderdog and the RPC AddUnderdogPoint, declared nowhere
	public IEnumerator fnUnderdog()
	{
		if (networkView.isMine)
		{
			// A zero count resets the timer so it starts fresh the next time the count rises.
			if (iUnderdogCount > 0)
			{
				if (iSinceStart < 100)
				{
					iSinceLastUnderdog = 1.0f / iUnderdogCount;
				}
				if (iSinceLastUnderdog >= 1.0f / iUnderdogCount)
				{
					networkView.RPC("AddUnderdogPoint", RPCMode.Others);
				}
				iSinceLastUnderdog += 1.001f * Time.deltaTime;
			}
			else
			{
				iSinceLastUnderdog = 0;
			}
		}
		yield return null;
	}

	// Not built: the Boo generator OnFireGenerator/OnFireEnumerator (sFPSWalker.StatusCoroutines.cs) is the body (on-fire screen effect, OnFireOn/OnFireOff, BloomFlash); this copy uses iFireCountdown and bPlayerBurning, declared nowhere
	public IEnumerator fnOnFire()
	{
		// Burning lasts while less than 3 s have passed since the last fire contact. Ticks remove
		// 1 health every 0.7 to 1.05 s and never take health minus TheOffset2 to 1 or below. The
		// first tick of a burn is skipped because bPlayerBurning is set only after it.
		if (iSinceFire <= 3)
		{
			iFireCountdown -= 1.001f * Time.deltaTime;
			if (iFireCountdown <= 0)
			{
				iFireCountdown = 0.7f * UnityEngine.Random.Range(1f, 1.5f);
				if (sPlayer1Health - TheOffset2 > 1 && bPlayerBurning)
				{
					sPlayer1Health--;
				}
			}
			bPlayerBurning = true;
		}
		else
		{
			if (!bPlayerBurning)
			{
				// The timer advances only on a frame where the player was already not burning, and
				// it is capped at 20.
				iSinceFire += 1.0001f * Time.deltaTime;
				if (iSinceFire > 20)
				{
					iSinceFire = 20;
				}
			}
			if (LocalSettingsScript)
			{
				LocalSettingsScript.bPlayerBurning = false;
			}
			bPlayerBurning = false;
		}
		yield return null;
	}

	// Not built: the Boo generator SyncTestGenerator/SyncTestEnumerator (sFPSWalker.StatusCoroutines.cs) is the body (server-driven RCPAddSync handshake, lost-sync disconnect); this copy sends RCPAddSync1 to Others only, so no reply ever comes
	public IEnumerator fnSyncTest()
	{
		// Position handshake: every 200 frames the owner pings. The owner then sends its position,
		// and the server replies with RCPAddSync3, which resets the owner counter. Until a reply
		// arrives the counter stays at 200, so the ping repeats every frame.
		if (iTheSync >= 200 && bIAmOwner)
		{
			networkView.RPC("RCPAddSync1", RPCMode.Others);
			iTheSync = 0 + TheOffset;
		}
		iTheSync = iTheSync + 1;
		if (iTheSync > 200)
		{
			iTheSync = 200;
		}
		yield return null;
	}

	// Not built: empty; the Boo generator ForceAnimGenerator (sFPSWalker.MotionCoroutines.cs) is the body (resends PlayAnim)
	public IEnumerator fnForceAnim()
	{
		yield return null;
	}

	// Not built: empty; the Boo generator SincePlayerAnimGenerator (sFPSWalker.MotionCoroutines.cs) is the body (ticks iSincePlayerAnim once a second)
	public IEnumerator fnSincePlayerAnim()
	{
		yield return null;
	}
}
