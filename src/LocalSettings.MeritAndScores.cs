/*
 * Draws the server-list footer and the scoreboard, and keeps the player's merit level, weapon
 * unlocks and secondary ammo in this part of the LocalSettings component. fnBuildListData starts
 * two refresh coroutines, draws the footer, then calls fnDisplayActualListData once for each
 * server type from 1 to 5. iShownServersCount and iGoodServersCount are shared counters that
 * decide whether the later type passes run. fnInitMerit builds parallel tables of level thresholds
 * and primary and secondary weapons; fnCalcMerit calls it, clamps the stored counters and works
 * out iTempMeritLevel, which fnPickBestWeapon then reads, while fnPickBestWeapon2 reads the
 * clamped sPlayer1Captures. Stored counters carry TheOffset, which is subtracted before they are
 * compared or shown.
 */
using System.Collections;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

public partial class LocalSettings : MonoBehaviour
{
    /// <summary>
    /// The twelve per-server lists are parallel, with one entry per server at the same index, so
    /// they are all emptied together; clearing only some would leave lists of different lengths and
    /// misaligned indexes.
    /// </summary>
    public void fnClearNewHostListArray()
    {
        aMSPlayerLimit.Clear();
        aMSConnectedPlayers.Clear();
        aMSGameName.Clear();
        aMSComment.Clear();
        aMSUseNat.Clear();
        aMSIP.Clear();
        aMSPort.Clear();
        aMSServerType1.Clear();
        aMSServerType2.Clear();
        aMSServerType3.Clear();
        aMSServerType4.Clear();
        aMSServerType5.Clear();
    }

    public void fnBuildListData()
    {
        // Every call starts a new instance of both coroutines, because StartCoroutine does not
        // reuse one that is already running.
        StartCoroutine(fnTimedListRefresh());
        StartCoroutine(fnTimedMasterServerPoll());
        // The default cap is 8 listed servers; any filter value of 1 or more raises it to 1000 so
        // that every server fits.
        iShowMaxServers = 8;
        if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", (object)iShowFilter, (object)1)))
        {
            iShowMaxServers = 1000;
        }
        GUI.skin = SanctionedSkinServerList2;
        // The footer is drawn before the type passes, so it reports iShownServersCount from the
        // previous build and then sets it back to 0, which lets the passes below count again from
        // zero.
        fnListFooter();
        // Both counters restart at zero on each build so that the cap checks below only see this
        // build's results.
        iGoodServersCount = 0;
        iUnprovenCount = 0;
        if (iDebugServerList == 1)
        {
            fnDebugListData();
        }
        else
        {
            // Server types are drawn in order, and each later pass runs only while the cap has not
            // been reached. For example, with a cap of 8, if type 1 shows 5 servers then type 2
            // runs, and if the count then reaches 8 the type 3 and type 4 passes are skipped.
            iShowServerType = 1;
            fnDisplayActualListData();
            if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", (object)iShownServersCount, (object)iShowMaxServers)))
            {
                iShowServerType = 2;
                fnDisplayActualListData();
            }
            // Types 3 and 4 also need the good-server count to be below the cap, so enough good
            // servers suppresses them even when fewer servers are shown.
            if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", (object)iGoodServersCount, (object)iShowMaxServers)) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", (object)iShownServersCount, (object)iShowMaxServers)))
            {
                iShowServerType = 3;
                fnDisplayActualListData();
            }
            if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", (object)iGoodServersCount, (object)iShowMaxServers)) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", (object)iShownServersCount, (object)iShowMaxServers)))
            {
                iShowServerType = 4;
                fnDisplayActualListData();
            }
            // Type 5 does not look at the counters; it is drawn only when the filter is on.
            if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", (object)iShowFilter, (object)1)))
            {
                iShowServerType = 5;
                fnDisplayActualListData();
            }
        }
        return;
    }

    public void fnListFooter()
    {
        GUILayout.BeginHorizontal();
        // When nothing has been shown and no servers are counted yet, a waiting message replaces
        // the summary line.
        if (iShownServersCount == 0 && iTotalServers == 0)
        {
            GUILayout.Label(">> Please wait ... refreshing the games list ...", new GUILayoutOption[0]);
        }
        else
        {
            // The summary is rebuilt from empty every frame. For example, with the filter off, 3
            // shown, 10 total and 2 full, it reads ">> Showing best: 3 games out of total: 10
            // servers.  (2 games are full)".
            sShowingLine = string.Empty;
            if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", (object)iShowFilter, (object)1)))
            {
                sShowingLine = sShowingLine + ">> Showing a total of: ";
                sShowingLine = sShowingLine + iTotalServers.ToString();
            }
            else
            {
                sShowingLine = sShowingLine + ">> Showing best: ";
                sShowingLine = sShowingLine + iShownServersCount.ToString();
                if (iShownServersCount == 1)
                {
                    sShowingLine = sShowingLine + " game out of total: ";
                }
                else
                {
                    sShowingLine = sShowingLine + " games out of total: ";
                }
                sShowingLine = sShowingLine + iTotalServers.ToString();
            }
            // Singular and plural words are picked from the total server count and, below, from
            // the full-game count.
            if (iTotalServers == 1)
            {
                sShowingLine = sShowingLine + "  server.  (";
            }
            else
            {
                sShowingLine = sShowingLine + "  servers.  (";
            }
            sShowingLine = sShowingLine + iTotalFullServers.ToString();
            if (iTotalFullServers == 1)
            {
                sShowingLine = sShowingLine + " game is full)";
            }
            else
            {
                sShowingLine = sShowingLine + " games are full)";
            }
            GUILayout.Label(sShowingLine, new GUILayoutOption[0]);
        }
        GUILayout.FlexibleSpace();
        GUILayout.Space(140f);
        GUILayout.EndHorizontal();
        // The hint to host a game is hidden when sServerVoteStatus is "problematic" or "mediocre".
        if (sServerVoteStatus != "problematic" && sServerVoteStatus != "mediocre")
        {
            GUILayout.BeginHorizontal();
            GUILayout.Label("If you don't see a game you like, click the \'Host Server\' button in the main menu and others will join your game.", new GUILayoutOption[0]);
            GUILayout.FlexibleSpace();
            GUILayout.Space(140f);
            GUILayout.EndHorizontal();
        }
        // This reset is what lets the list passes in fnBuildListData count shown servers from zero
        // on each build.
        iShownServersCount = 0;
        GUILayout.BeginHorizontal();
        // An empty label in its own row adds vertical spacing below the footer.
        GUILayout.Label(string.Empty, new GUILayoutOption[0]);
        GUILayout.EndHorizontal();
    }

    /// <summary>
    /// The tables are rebuilt when they were never built, when the primary texture list is empty,
    /// or when aLev has one entry or none. A rebuild clears every table first, so calling this
    /// again does not add duplicates.
    /// </summary>
    public void fnInitMerit()
    {
        if (!bInitMerit || RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThanOrEqual", (object)aWeapTexture1.length, (object)0)) || RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThanOrEqual", (object)aLev.length, (object)1)))
        {
            bInitMerit = true;
            // aLev index is the merit level and its value is the lowest merit for that level, held
            // without TheOffset. Levels 0 to 2 start at 0, and level 9 starts at 250. The two
            // large entries added after the cap give the top levels an upper bound.
            aLev.Clear();
            aLev.Add(0);
            aLev.Add(0);
            aLev.Add(0);
            aLev.Add(10);
            aLev.Add(30);
            aLev.Add(60);
            aLev.Add(100);
            aLev.Add(140);
            aLev.Add(190);
            aLev.Add(250);
            // The merit cap is 997 plus TheOffset, so no merit value reaches the 777777 threshold
            // and level 9 is the highest level in practice.
            sPlayer1MeritMax = 997 + TheOffset;
            aLev.Add(777777);
            aLev.Add(888888);
            aWeapTexture1.Clear();
            aWeapTexture2.Clear();
            aWeapLevelReq.Clear();
            aWeapLevelDecription.Clear();
            aWeapFullName.Clear();
            aSecTexture1.Clear();
            aSecTexture2.Clear();
            aSecLevelReq.Clear();
            aSecDescription.Clear();
            aSecFullName.Clear();
            aSecScope.Clear();
            aSecRPG.Clear();
            // The five primary lists are parallel, indexed by weapon number, and iTW tracks the
            // index being filled. Indexes 0 and 1 hold placeholder "UNKNOWN" entries with no
            // requirement.
            iTW = 0;
            aWeapTexture1.Add((object)SMGBlue);
            aWeapTexture2.Add((object)SMGRed);
            aWeapLevelReq.Add((object)(0 + TheOffset));
            aWeapLevelDecription.Add((object)"unknown gun");
            aWeapFullName.Add((object)"UNKNOWN");
            iTW = 1;
            aWeapTexture1.Add((object)SMGBlue);
            aWeapTexture2.Add((object)SMGRed);
            aWeapLevelReq.Add((object)(0 + TheOffset));
            aWeapLevelDecription.Add((object)"unknown gun");
            aWeapFullName.Add((object)"UNKNOWN");
            iTW = 2;
            aWeapTexture1.Add((object)smg_blue);
            aWeapTexture2.Add((object)smg_red);
            aWeapLevelReq.Add((object)(0 + TheOffset));
            aWeapLevelDecription.Add((object)"kill enemy players to unlock new primary weapons");
            aWeapFullName.Add((object)"SMG");
            iTW = 3;
            aWeapTexture1.Add((object)sump_blue);
            aWeapTexture2.Add((object)sump_red);
            // From index 3 onward the required level is iTW - 2. For example, SUMP at index 3
            // needs level 1 and ROLLER at index 11 needs level 9.
            aWeapLevelReq.Add((object)(iTW - 2 + TheOffset));
            aWeapLevelDecription.Add((object)"suppressed machine pistol");
            aWeapFullName.Add((object)"SUMP");
            iTW = 4;
            aWeapTexture1.Add((object)chrome_blue);
            aWeapTexture2.Add((object)chrome_red);
            aWeapLevelReq.Add((object)(iTW - 2 + TheOffset));
            aWeapLevelDecription.Add((object)"chrome plated sub-machine gun");
            aWeapFullName.Add((object)"CHROME");
            iTW = 5;
            aWeapTexture1.Add((object)universal_blue);
            aWeapTexture2.Add((object)universal_red);
            aWeapLevelReq.Add((object)(iTW - 2 + TheOffset));
            aWeapLevelDecription.Add((object)"large cartridge machine pistol");
            aWeapFullName.Add((object)"UNIVERSAL");
            iTW = 6;
            aWeapTexture1.Add((object)thirtysix_blue);
            aWeapTexture2.Add((object)thirtysix_red);
            aWeapLevelReq.Add((object)(iTW - 2 + TheOffset));
            aWeapLevelDecription.Add((object)"short barrel assault rifle");
            aWeapFullName.Add((object)"THIRTY SIX");
            iTW = 7;
            aWeapTexture1.Add((object)carbine_blue);
            aWeapTexture2.Add((object)carbine_red);
            aWeapLevelReq.Add((object)(iTW - 2 + TheOffset));
            aWeapLevelDecription.Add((object)"modified military carbine");
            aWeapFullName.Add((object)"CARBINE");
            iTW = 8;
            aWeapTexture1.Add((object)blowback_blue);
            aWeapTexture2.Add((object)blowback_red);
            aWeapLevelReq.Add((object)(iTW - 2 + TheOffset));
            aWeapLevelDecription.Add((object)"plated weapon with improved blowback");
            aWeapFullName.Add((object)"BLOWBACK");
            iTW = 9;
            aWeapTexture1.Add((object)fortyone_blue);
            aWeapTexture2.Add((object)fortyone_red);
            aWeapLevelReq.Add((object)(iTW - 2 + TheOffset));
            aWeapLevelDecription.Add((object)"limited version of a discontinued battle rifle");
            aWeapFullName.Add((object)"FORTY ONE");
            iTW = 10;
            aWeapTexture1.Add((object)prime_blue);
            aWeapTexture2.Add((object)prime_red);
            aWeapLevelReq.Add((object)(iTW - 2 + TheOffset));
            aWeapLevelDecription.Add((object)"calibrated replacement of the primary carbine");
            aWeapFullName.Add((object)"PRIME");
            iTW = 11;
            aWeapTexture1.Add((object)roller_blue);
            aWeapTexture2.Add((object)roller_red);
            aWeapLevelReq.Add((object)(iTW - 2 + TheOffset));
            aWeapLevelDecription.Add((object)"definitive variation of a plated battle rifle");
            aWeapFullName.Add((object)"ROLLER");
            iTW = iTW + 1;
            aWeapTexture1.Add((object)GhettoBlue);
            aWeapTexture2.Add((object)GhettoRed);
            // A requirement of -1 marks a weapon that cannot be unlocked; the check for
            // requirements above -1 in fnPickBestWeapon stops the climb here, so index 11 is the
            // highest reachable primary.
            aWeapLevelReq.Add((object)(-1 + TheOffset));
            aWeapLevelDecription.Add((object)"in development: heavily ghettofied version of a legendary rifle");
            aWeapFullName.Add((object)string.Empty);
            // iTW is 12 at this point, so iTMax is 13 plus TheOffset, one more than the last
            // primary index.
            iTMax = iTW + 1 + TheOffset;
            // The seven secondary lists are also parallel. aSecLevelReq is a capture count rather
            // than a merit level, and aSecScope and aSecRPG hold offset values per entry.
            iTSec = 0;
            aSecTexture1.Add((object)sec_00_blue);
            aSecTexture2.Add((object)sec_00_red);
            aSecLevelReq.Add((object)TheOffset);
            aSecDescription.Add((object)"capture checkpoints to unlock nades, scope and the RPG");
            aSecFullName.Add((object)"N/A");
            aSecScope.Add((object)TheOffset);
            aSecRPG.Add((object)TheOffset);
            iTSec = 1;
            aSecTexture1.Add((object)sec_01_nades_blue);
            aSecTexture2.Add((object)sec_01_nades_red);
            aSecLevelReq.Add((object)TheOffset);
            aSecDescription.Add((object)"capture checkpoints to increase your nade ammo");
            aSecFullName.Add((object)"NADES");
            aSecScope.Add((object)TheOffset);
            aSecRPG.Add((object)(TheOffset + 1));
            iTSec = 2;
            aSecTexture1.Add((object)sec_02_nades_and_scope_blue);
            aSecTexture2.Add((object)sec_02_nades_and_scope_red);
            aSecLevelReq.Add((object)(0 + TheOffset));
            aSecDescription.Add((object)"capture checkpoints to increase your nade ammo");
            aSecFullName.Add((object)"NADES");
            aSecScope.Add((object)(TheOffset + 1));
            aSecRPG.Add((object)(TheOffset + 1));
            iTSec = 3;
            aSecTexture1.Add((object)sec_03_scope_and_rpg_blue);
            aSecTexture2.Add((object)sec_03_scope_and_rpg_red);
            // Indexes 0 to 2 need no captures, index 3 needs 10 and index 4 needs 20; index 5 uses
            // -1 and stays locked.
            aSecLevelReq.Add((object)(10 + TheOffset));
            aSecDescription.Add((object)"capture checkpoints to increase your RPG ammo");
            aSecFullName.Add((object)"RPG");
            aSecScope.Add((object)(TheOffset + 1));
            aSecRPG.Add((object)(TheOffset + 2));
            iTSec = 4;
            aSecTexture1.Add((object)sec_03_scope_and_rpg_blue);
            aSecTexture2.Add((object)sec_03_scope_and_rpg_red);
            aSecLevelReq.Add((object)(20 + TheOffset));
            aSecDescription.Add((object)"capture checkpoints to increase your IRPG ammo");
            aSecFullName.Add((object)"INCENDIARY RPG");
            aSecScope.Add((object)(TheOffset + 1));
            aSecRPG.Add((object)(TheOffset + 3));
            iTSec = 5;
            aSecTexture1.Add((object)sec_00_blue);
            aSecTexture2.Add((object)sec_00_red);
            aSecLevelReq.Add((object)(-1 + TheOffset));
            aSecDescription.Add((object)"in development: devastating close-range supremacy");
            aSecFullName.Add((object)"GSS");
            aSecScope.Add((object)(TheOffset + 1));
            aSecRPG.Add((object)(TheOffset + 3));
            // iTSec is 5 here, so iTSecMax is 6 plus TheOffset, one more than the last secondary
            // index.
            iTSecMax = iTSec + 1 + TheOffset;
        }
        return;
    }

    /// <summary>
    /// Steps run in this order: build the tables, clamp merit, rockets and captures to their
    /// maximums, and raise any value below TheOffset to TheOffset, so no counter's real value is
    /// negative before the level is computed.
    /// </summary>
    public void fnCalcMerit()
    {
        fnInitMerit();
        if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", (object)sPlayer1Merit, (object)sPlayer1MeritMax)))
        {
            sPlayer1Merit = sPlayer1MeritMax;
        }
        if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", (object)sPlayer1RPGBullets, (object)sPlayer1RPGBulletsMax)))
        {
            sPlayer1RPGBullets = sPlayer1RPGBulletsMax;
        }
        if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", (object)sPlayer1Captures, (object)sPlayer1CapturesMax)))
        {
            sPlayer1Captures = sPlayer1CapturesMax;
        }
        if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", (object)sPlayer1Merit, (object)TheOffset)))
        {
            sPlayer1Merit = TheOffset;
        }
        if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", (object)sPlayer1RPGBullets, (object)TheOffset)))
        {
            sPlayer1RPGBullets = TheOffset;
        }
        if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", (object)sPlayer1Captures, (object)TheOffset)))
        {
            sPlayer1Captures = TheOffset;
        }
        // iTempMerit is the real merit without TheOffset, so it can be compared with the
        // thresholds in aLev.
        iTempMerit = sPlayer1Merit - TheOffset;
        iTempMeritLevel = 0;
        // The index starts at -1 so that the first increment gives 0, the position of the current
        // threshold.
        iLoopCount = -1;
        // The level search needs at least ten thresholds; with fewer, the level stays 0 and the
        // progress value keeps its previous value.
        if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", (object)aLev.length, (object)10)))
        {
            IEnumerator levelEnumerator = UnityRuntimeServices.GetEnumerator(aLev);
            while (levelEnumerator.MoveNext())
            {
                int levelValue = RuntimeServices.UnboxInt32(levelEnumerator.Current);
                iLoopCount++;
                // A threshold counts only if its index is within the weapon count, a next
                // threshold exists, and merit has reached it. Thresholds rise with the index, so
                // the last match is the highest level reached.
                if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThanOrEqual", (object)iLoopCount, (object)(iTMax - TheOffset - 1))) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", (object)aLev.length, (object)(iLoopCount + 2))) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", (object)iTempMerit, (object)aLev[iLoopCount])))
                {
                    iTempMeritLevel = iLoopCount;
                    // Merit is read again and capped at the next threshold on each match, so the
                    // fraction below cannot go above 1 even for a lower level that a later match
                    // overwrites.
                    iTempMerit = sPlayer1Merit - TheOffset;
                    if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", (object)iTempMerit, (object)aLev[iLoopCount + 1])))
                    {
                        iTempMerit = RuntimeServices.UnboxInt32(aLev[iLoopCount + 1]);
                    }
                    // Progress is (merit - current threshold + 0.000001) / (next threshold -
                    // current threshold + 0.000001). For example, merit 45 is level 4 (from 30 to
                    // 60) and gives 15/30 = 0.5. The small addend makes the zero-width levels 0
                    // and 1 give 1 instead of dividing by zero.
                    iTempMerPercent = (float)RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Division", (object)RuntimeServices.InvokeBinaryOperator("op_Addition", (object)RuntimeServices.InvokeBinaryOperator("op_Subtraction", (object)iTempMerit, (object)aLev[iLoopCount]), (object)0.000001f), (object)RuntimeServices.InvokeBinaryOperator("op_Addition", (object)RuntimeServices.InvokeBinaryOperator("op_Subtraction", (object)aLev[iLoopCount + 1], (object)aLev[iLoopCount]), (object)0.000001f)));
                    if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", (object)iTempMerPercent, (object)1f)))
                    {
                        iTempMerPercent = 1f;
                    }
                }
            }
        }
        // At the merit cap the bar is shown as full, because the level 9 span up to 777777 would
        // otherwise give a fraction close to 0.
        if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", (object)sPlayer1Merit, (object)sPlayer1MeritMax)))
        {
            iTempMerPercent = 1f;
        }
        // Each call uses at most half a capture from sPlayer1CaptureCount, so a count of 1.5 needs
        // three calls to use up. Every half grants 2 RPG rounds when bScores is set; these are
        // added after the clamps and so can exceed the maximum until the next call.
        if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", (object)sPlayer1CaptureCount, (object)0.5f)))
        {
            sPlayer1CaptureCount = (float)RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Subtraction", (object)sPlayer1CaptureCount, (object)0.5f));
            if (bScores)
            {
                sPlayer1RPGBullets = sPlayer1RPGBullets + 2;
                if (MainNode != null)
                {
                    MainNode.BroadcastMessage("SoundSecAmmoReload", SendMessageOptions.DontRequireReceiver);
                }
            }
            // Halves collect in sPlayer1CaptureCount2, and each time it reaches 1 it becomes one
            // capture, so two halves add one capture.
            sPlayer1CaptureCount2 = (float)RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Addition", (object)sPlayer1CaptureCount2, (object)0.5f));
            if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", (object)sPlayer1CaptureCount2, (object)1f)))
            {
                sPlayer1CaptureCount2 = (float)RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Subtraction", (object)sPlayer1CaptureCount2, (object)1f));
                if (bScores)
                {
                    sPlayer1Captures = sPlayer1Captures + 1;
                    sPlayer1CapturesScore = sPlayer1CapturesScore + 1;
                }
            }
        }
        return;
    }

    /// <summary>
    /// Grants the same 2 RPG rounds and reload sound as a capture half, without touching any
    /// capture counter, and only when bScores is set.
    /// </summary>
    public void fnGetLastCallBullet()
    {
        if (bScores)
        {
            sPlayer1RPGBullets = sPlayer1RPGBullets + 2;
            if (MainNode != null)
            {
                MainNode.BroadcastMessage("SoundSecAmmoReload", SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    public IEnumerator fnDebugMerit()
    {
        // The label area moves up with iScoresVertOffset. The coroutine draws when it is first
        // advanced and then ends without yielding.
        GUILayout.BeginArea(new Rect(40f, 460 - iScoresVertOffset, 500f, 50));
        GUILayout.BeginHorizontal();
        GUILayout.Label("Merit level: " + iTempMeritLevel, new GUILayoutOption[0]);
        GUILayout.EndHorizontal();
        GUILayout.EndArea();
        yield break;
    }

    public void fnDisplayScores()
    {
        // ServerSettingsScript is looked up first, and nothing is drawn while it is null.
        FindServerSettings();
        if (!RuntimeServices.EqualityOperator(ServerSettingsScript, null))
        {
            GUI.skin = SanctionedGunshipLarge;
            // Team wins and the per-player arrays are read by property name at run time, so a name
            // that does not exist on that script fails only when this line runs, not at build
            // time.
            GUI.Label(new Rect(82f, 59 + 4 - iScoresVertOffset, 292f, 39), "blue team: " + RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.GetProperty(ServerSettingsScript, "iTeam1Wins"), TheOffset).ToString());
            GUI.Label(new Rect(409f, 59 + 4 - iScoresVertOffset, 292f, 39), "red team: " + RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.GetProperty(ServerSettingsScript, "iTeam2Wins"), TheOffset).ToString());
            GUI.skin = SanctionedScoresSkin;
            iLineSpacing = 15;
            iScoresX1 = 84 + 2 + 1;
            iScoresX2 = 84 + 2 + 4;
            // Rows start at y = 146 minus iScoresVertOffset and are iLineSpacing (15) pixels
            // apart, so row n is drawn at the top plus 15 × n.
            int scoresTop = 146 - iScoresVertOffset;
            iSpace1 = 170;
            iSpace2 = 27;
            // The row index starts at -1 so that the first name uses row 0. The same index reads
            // aKillsT1, aDeathsT1 and aPingT1, so those arrays must be in the same order as
            // aSNameT1.
            iScoresCount1 = -1;
            iActualCount = 0;
            IEnumerator team1Names = UnityRuntimeServices.GetEnumerator(RuntimeServices.GetProperty(ServerSettingsScript, "aSNameT1"));
            while (team1Names.MoveNext())
            {
                string playerName = (string)RuntimeServices.Coerce(team1Names.Current, typeof(string));
                iScoresCount1 = iScoresCount1 + 1;
                iActualCount = iActualCount + 1;
                GUI.skin = SChatSkinLowercase;
                GUI.Label(new Rect(iScoresX1, scoresTop + iLineSpacing * iScoresCount1, 200, iLineSpacing + 5), playerName);
                UnityRuntimeServices.Update(team1Names, playerName);
                GUI.skin = SanctionedScoresSkin;
                // Numeric columns sit at the row's x plus 170 plus 27 times the column number. For
                // example, with x = 87 the kills column is at 284, deaths at 311 and ping at 338.
                // Each value has TheOffset removed before it is shown.
                GUI.Label(new Rect(iScoresX1 + iSpace1 + iSpace2 * 1, scoresTop + iLineSpacing * iScoresCount1, 30, iLineSpacing), RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.GetSlice(ServerSettingsScript, "aKillsT1", new object[] { iScoresCount1 }), TheOffset).ToString());
                GUI.Label(new Rect(iScoresX1 + iSpace1 + iSpace2 * 2, scoresTop + iLineSpacing * iScoresCount1, 30, iLineSpacing), RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.GetSlice(ServerSettingsScript, "aDeathsT1", new object[] { iScoresCount1 }), TheOffset).ToString());
                GUI.Label(new Rect(iScoresX1 + iSpace1 + iSpace2 * 3, scoresTop + iLineSpacing * iScoresCount1, 30, iLineSpacing), RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.GetSlice(ServerSettingsScript, "aPingT1", new object[] { iScoresCount1 }), TheOffset).ToString());
            }
            // The red team starts at x = 417, which replaces the value set earlier; the row index
            // and count restart so that its rows line up with the blue rows.
            iScoresX2 = 413 + 2 + 2;
            iScoresCount1 = -1;
            iActualCount = 0;
            IEnumerator team2Names = UnityRuntimeServices.GetEnumerator(RuntimeServices.GetProperty(ServerSettingsScript, "aSNameT2"));
            while (team2Names.MoveNext())
            {
                string playerName = (string)RuntimeServices.Coerce(team2Names.Current, typeof(string));
                iScoresCount1 = iScoresCount1 + 1;
                iActualCount = iActualCount + 1;
                GUI.skin = SChatSkinLowercase;
                GUI.Label(new Rect(iScoresX2, scoresTop + iLineSpacing * iScoresCount1, 200, iLineSpacing + 5), playerName);
                UnityRuntimeServices.Update(team2Names, playerName);
                GUI.skin = SanctionedScoresSkin;
                GUI.Label(new Rect(iScoresX2 + iSpace1 + iSpace2 * 1, scoresTop + iLineSpacing * iScoresCount1, 30, iLineSpacing), RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.GetSlice(ServerSettingsScript, "aKillsT2", new object[] { iScoresCount1 }), TheOffset).ToString());
                GUI.Label(new Rect(iScoresX2 + iSpace1 + iSpace2 * 2, scoresTop + iLineSpacing * iScoresCount1, 30, iLineSpacing), RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.GetSlice(ServerSettingsScript, "aDeathsT2", new object[] { iScoresCount1 }), TheOffset).ToString());
                GUI.Label(new Rect(iScoresX2 + iSpace1 + iSpace2 * 3, scoresTop + iLineSpacing * iScoresCount1, 30, iLineSpacing), RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.GetSlice(ServerSettingsScript, "aPingT2", new object[] { iScoresCount1 }), TheOffset).ToString());
            }
        }
    }

    /// <summary>
    /// Returns the enumerator of a new coroutine object bound to this component, so it runs only
    /// when passed to StartCoroutine.
    /// </summary>
    public IEnumerator fnLoadingAudio() { return new LoadingAudioCoroutine(this).GetEnumerator(); }

    public IEnumerator fnChatFloodControl() { return new ChatFloodControlCoroutine(this).GetEnumerator(); }

    /// <summary>
    /// Each of the 99 passes looks at the next weapon index, sPlayer1Weapon - TheOffset + 1. It
    /// moves up by one if that entry exists, the merit level meets its requirement, and the
    /// requirement is not -1. For example, at level 4 starting from weapon 2, the weapon climbs to
    /// 6 and stops at 7, which needs level 5. The weapon never goes down.
    /// </summary>
    public void fnPickBestWeapon()
    {
        for (int attempt = 1; attempt < 100; attempt++)
        {
            if (aWeapLevelReq.length >= sPlayer1Weapon - TheOffset + 2 && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", (object)iTempMeritLevel, RuntimeServices.InvokeBinaryOperator("op_Subtraction", aWeapLevelReq[sPlayer1Weapon - TheOffset + 1], (object)TheOffset))) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", RuntimeServices.InvokeBinaryOperator("op_Subtraction", aWeapLevelReq[sPlayer1Weapon - TheOffset + 1], (object)TheOffset), (object)(-1))))
            {
                sPlayer1Weapon = sPlayer1Weapon + 1;
            }
        }
    }

    /// <summary>
    /// Works like fnPickBestWeapon but compares the real capture count with the secondary
    /// requirements. For example, 12 captures starting from index 0 climb to index 3 and stop at
    /// index 4, which needs 20.
    /// </summary>
    public void fnPickBestWeapon2()
    {
        for (int attempt = 1; attempt < 100; attempt++)
        {
            if (aSecLevelReq.length >= sPlayer1SecWeapon - TheOffset + 2 && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", (object)(sPlayer1Captures - TheOffset), RuntimeServices.InvokeBinaryOperator("op_Subtraction", aSecLevelReq[sPlayer1SecWeapon - TheOffset + 1], (object)TheOffset))) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", RuntimeServices.InvokeBinaryOperator("op_Subtraction", aSecLevelReq[sPlayer1SecWeapon - TheOffset + 1], (object)TheOffset), (object)(-1))))
            {
                sPlayer1SecWeapon = sPlayer1SecWeapon + 1;
            }
        }
    }

    public void fnEnterKey1()
    {
        // The Return key opens chat only when no key binding changed just now and ServerSettings
        // exists. The flag is only set here, never cleared.
        if (Input.GetKey(KeyCode.Return) && !bKeysJustChanged && ServerSettings != null)
        {
            bEnterChat = true;
        }
    }

    public void fnEnterKey2()
    {
        // The same rule applies to the keypad Enter key.
        if (Input.GetKey(KeyCode.KeypadEnter) && !bKeysJustChanged && ServerSettings != null)
        {
            bEnterChat = true;
        }
    }

    public void fnEnterKey3()
    {
        // KeyChat is passed to Input.GetKey as a key name, and this check runs only when that name
        // is "return".
        if (KeyChat == "return" && Input.GetKey(KeyChat) && !bKeysJustChanged && ServerSettings != null)
        {
            bEnterChat = true;
        }
    }
}
