/*
 * Handles the chat and sound side of the server settings component. Incoming chat is censored
 * against a filter word list, received through RPCs, queued, and wrapped for display over several
 * calls. One-shot sounds play on shared AudioSources with a random pitch. A "last call" timer
 * broadcasts warning, start and end RPCs, and the last-call music is faded in and out. A coroutine
 * compares elapsed game time against a wait to count timing violations. Chat lines go into the
 * local aChat queue; fnNewChat takes the head and pushes finished lines into LocalSettingsScript's
 * aChat, and fnResetAfterSend dequeues it.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;
using Boo.Lang.Runtime;

public partial class ServerSettings : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Censors sTempChatLine in place against the filter list aFLines, checking three ways: each
    /// space-separated word, the line with all spaces removed (so "a b" still matches a filter of
    /// "ab"), and the whole lowercased line. Filter entries shorter than two characters are
    /// ignored. On any match, the line becomes its first token plus " &gt; [message censored]". For
    /// example, with filter "ab", "Bob: xaby" becomes "Bob: &gt; [message censored]". If aFLines is
    /// null, only aCLines is updated and the line is left as it was.
    /// </summary>
    public void fnFilterChat()
    {
        // Split on single spaces with StringSplitOptions.None, so double spaces produce empty
        // tokens; these can never match, because only words of two or more characters are flagged.
        this.aCLines = this.sTempChatLine.Split((new string[] { " " }), System.StringSplitOptions.None);
        bool bFoundInEntireLine = false;
        if ((object)this.aFLines != null)
        {
            this.bFoundProfanityInSingle = false;
            this.bFoundProfanityInEntire = false;
            this.sCSingleLine = string.Empty;
            // Builds the space-free lowercase copy of the line used for the joined-word check.
            IEnumerator lineWords = UnityRuntimeServices.GetEnumerator(this.aCLines);
            string lineWord;
            while (lineWords.MoveNext())
            {
                lineWord = (string)RuntimeServices.Coerce(lineWords.Current, typeof(string));
                this.sCSingleLine = this.sCSingleLine + lineWord.ToLower();
                UnityRuntimeServices.Update(lineWords, (object)lineWord);
            }
            this.sCSingleLineEntire = this.sTempChatLine.ToLower();
            this.iTCLCount = 0;
            this.sTempChatLine2 = string.Empty;
            this.bFoundProfanity = false;
            this.bFoundProfanity2 = false;
            IEnumerator chatWords = UnityRuntimeServices.GetEnumerator(this.aCLines);
            IEnumerator filterWords;
            string chatWord;
            string filterWord;
            while (chatWords.MoveNext())
            {
                chatWord = (string)RuntimeServices.Coerce(chatWords.Current, typeof(string));
                // Counts processed words; iTCLCount ends equal to the number of tokens in the
                // line.
                this.iTCLCount = checked(this.iTCLCount + 1);
                // Reset per word so that one word's match does not mark the next word.
                this.bFoundProfanity2 = false;
                filterWords = UnityRuntimeServices.GetEnumerator((object)this.aFLines);
                while (filterWords.MoveNext())
                {
                    filterWord = (string)RuntimeServices.Coerce(filterWords.Current, typeof(string));
                    // Skips filter entries of length 0 or 1, which would otherwise match almost
                    // every line.
                    if (!(filterWord.Length < 2))
                    {
                        if (chatWord.ToLower().Contains(filterWord.ToLower()))
                        {
                            if (!(chatWord.Length < 2))
                            {
                                this.bFoundProfanity2 = true;
                            }
                        }
                        // This check and the next do not depend on the current chat word, so they
                        // repeat for every word; the result is the same as checking them once.
                        if (this.sCSingleLine.ToLower().Contains(filterWord.ToLower()))
                        {
                            this.bFoundProfanityInSingle = true;
                        }
                        if (this.sCSingleLineEntire.ToLower().Contains(filterWord.ToLower()))
                        {
                            bFoundInEntireLine = true;
                        }
                    }
                }
                // A flagged word is replaced by asterisks matching its length up to six
                // characters; longer words get seven asterisks, each followed by a space.
                if (this.bFoundProfanity2)
                {
                    if (!(chatWord.Length < 2))
                    {
                        this.bFoundProfanity = true;
                        if (!(chatWord.Length > 1))
                        {
                            this.sTempChatLine2 = this.sTempChatLine2 + "* ";
                        }
                        else
                        {
                            if (chatWord.Length == 2)
                            {
                                this.sTempChatLine2 = this.sTempChatLine2 + "** ";
                            }
                            else
                            {
                                if (chatWord.Length == 3)
                                {
                                    this.sTempChatLine2 = this.sTempChatLine2 + "*** ";
                                }
                                else
                                {
                                    if (chatWord.Length == 4)
                                    {
                                        this.sTempChatLine2 = this.sTempChatLine2 + "**** ";
                                    }
                                    else
                                    {
                                        if (chatWord.Length == 5)
                                        {
                                            this.sTempChatLine2 = this.sTempChatLine2 + "***** ";
                                        }
                                        else
                                        {
                                            if (chatWord.Length == 6)
                                            {
                                                this.sTempChatLine2 = this.sTempChatLine2 + "****** ";
                                            }
                                            else
                                            {
                                                this.sTempChatLine2 = this.sTempChatLine2 + "******* ";
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // An unflagged word is copied unchanged, so when nothing matches, the rebuilt
                    // line is the original tokens rejoined with a trailing space.
                    this.sTempChatLine2 = this.sTempChatLine2 + chatWord + " ";
                    UnityRuntimeServices.Update(chatWords, (object)chatWord);
                }
            }
            // The whole line is replaced if any of the three checks matched, whether a single
            // word, the joined words or the entire line.
            if (this.bFoundProfanity || this.bFoundProfanityInSingle || bFoundInEntireLine)
            {
                // GetSlice with index 0 reads aCLines[0], so the first token survives in front of
                // the censor notice.
                if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", RuntimeServices.GetProperty(this.aCLines, "length"), 1)))
                {
                    this.sTempChatLine = (string)RuntimeServices.Coerce(RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.GetSlice(this, "aCLines", new object[] { 0 }), " > "), "[message censored]"), typeof(string));
                }
            }
            else
            {
                this.sTempChatLine = sTempChatLine2;
            }
        }
    }

    /// <summary>
    /// RPC entry point for chat. It is dropped unless LocalSettingsScript is found and the line
    /// differs from the last one received, so an immediate repeat of the same text is ignored.
    /// tISFX must equal this client's iSFX, or be -1 to reach everyone.
    /// </summary>
    [UnityEngine.RPC()]
    public void RPCChat(string sChatLine2, int tiChatTeam, int tISFX)
    {
        this.FindLocalSettings();
        if (!(RuntimeServices.EqualityOperator(LocalSettingsScript, null)) && !(this.sLastChatLineTT1 == sChatLine2))
        {
            if (tISFX == this.iSFX || tISFX == -1)
            {
                this.sLastChatLineTT1 = sChatLine2;
                // The text added below is the sTempChatLine field, not sChatLine2, so what is
                // shown is whatever fnCleanChatLine leaves in that field.
                this.fnCleanChatLine(sChatLine2);
                // A team value below TheOffset is treated as public chat. Any other value is shown
                // only to players whose sPlayer1Team equals it, with a "(team)  " prefix. Team
                // lines for other teams are silently dropped.
                if (!(checked(tiChatTeam - this.TheOffset) > -1) && sTempChatLine != null)
                {
                    // With iNewChat equal to 2, the line is queued in this component's aChat for
                    // fnNewChat to wrap. Otherwise it goes straight into LocalSettingsScript's
                    // aChat.
                    if (this.iNewChat == 2)
                    {
                        aChat.Add((object)sTempChatLine);
                    }
                    else
                    {
                        UnityRuntimeServices.Invoke(RuntimeServices.GetProperty(this.LocalSettingsScript, "aChat"), "Add", new object[] {
                    sTempChatLine}, typeof(MonoBehaviour));
                    }
                }
                else
                {
                    if (RuntimeServices.EqualityOperator(tiChatTeam, RuntimeServices.GetProperty(this.LocalSettingsScript, "sPlayer1Team")) && sTempChatLine != null)
                    {
                        if (this.iNewChat == 2)
                        {
                            aChat.Add((object)("(team)  " + sTempChatLine));
                        }
                        else
                        {
                            UnityRuntimeServices.Invoke(RuntimeServices.GetProperty(this.LocalSettingsScript, "aChat"), "Add", new object[] {
                        "(team)  " + sTempChatLine}, typeof(MonoBehaviour));
                        }
                    }
                }
                // Resets the selected chat team to the public value once a line has been handled.
                this.iChatTeam = checked(-1 + this.TheOffset);
                if (this.bIAmServer)
                {
                    // Only the server scans chat for triggers, and it passes the raw lowercased
                    // line, not the cleaned or censored one.
                    StartCoroutine_Auto(this.fnCheckForChatTriggers(sChatLine2.ToLower()));
                }
            }
        }
    }

    /// <summary>
    /// Plays one of two clips at normal pitch: 1 selects the first, and any other number selects
    /// the second. If bFirstTimeFreshBlood2 is true, the call plays nothing. The flag is always
    /// cleared afterwards, so only that one call is skipped.
    /// </summary>
    [UnityEngine.RPC()]
    public void RCPSoundFreshBlood(int iFreshNumber)
    {
        if (!bFirstTimeFreshBlood2)
        {
            if (iFreshNumber == 1)
            {
                this.AudioSource1.clip = SCFreshBlood1;
            }
            else
            {
                this.AudioSource1.clip = SCFreshBlood2;
            }
            // Pitch is reset to 1, because the other methods leave random pitches on shared
            // sources; AudioSource1Pitch mirrors the value set.
            this.AudioSource1.pitch = ((float)(1));
            this.AudioSource1Pitch = AudioSource1.pitch;
            this.AudioSource1.Play();
        }
        bFirstTimeFreshBlood2 = false;
        
    }

    /// <summary>
    /// The sound methods below share one pattern: set the clip, set a random pitch between 0.7 and
    /// 1.3, record it in the matching *Pitch field, and Play. They share sources, so a new sound
    /// cuts off the one still playing on the same source. AudioSource5 carries the tip,
    /// death-woosh, ping and achievement sounds.
    /// </summary>
    public void QuickTipSound()
    {
        this.AudioSource5.clip = SCTip;
        this.AudioSource5.pitch = (Random.Range(((float)(0.7f)), ((float)(1.3f))));
        this.AudioSource5Pitch = AudioSource5.pitch;
        this.AudioSource5.Play();
        
    }

    public void KilledByWooshSound()
    {
        this.AudioSource5.clip = SCKilledByWoosh;
        this.AudioSource5.pitch = (Random.Range(((float)(0.7f)), ((float)(1.3f))));
        this.AudioSource5Pitch = AudioSource5.pitch;
        this.AudioSource5.Play();
        
    }

    public void HighPingSound()
    {
        this.AudioSource5.clip = SCAlarmHighPing;
        this.AudioSource5.pitch = (Random.Range(((float)(0.7f)), ((float)(1.3f))));
        this.AudioSource5Pitch = AudioSource5.pitch;
        this.AudioSource5.Play();
        
    }

    public void AchievementSound()
    {
        this.AudioSource5.clip = SCAlarmAchieve;
        this.AudioSource5.pitch = (Random.Range(((float)(0.7f)), ((float)(1.3f))));
        this.AudioSource5Pitch = AudioSource5.pitch;
        this.AudioSource5.Play();
        
    }

    /// <summary>
    /// AudioSource8 is shared by the fire start, fire end and woosh sounds.
    /// </summary>
    public void OnFireOn()
    {
        this.AudioSource8.clip = SCFireStart;
        this.AudioSource8.pitch = (Random.Range(((float)(0.7f)), ((float)(1.3f))));
        this.AudioSource8Pitch = AudioSource8.pitch;
        this.AudioSource8.Play();
        
    }

    public void OnFireOff()
    {
        this.AudioSource8.clip = SCFireEnd;
        this.AudioSource8.pitch = (Random.Range(((float)(0.7f)), ((float)(1.3f))));
        this.AudioSource8Pitch = AudioSource8.pitch;
        this.AudioSource8.Play();
        
    }

    public void Woosh()
    {
        this.AudioSource8.clip = WooshSound;
        this.AudioSource8.pitch = (Random.Range(((float)(0.7f)), ((float)(1.3f))));
        this.AudioSource8Pitch = AudioSource8.pitch;
        this.AudioSource8.Play();
        
    }

    /// <summary>
    /// Sets the last-call thresholds to about 420 seconds for the warning and 720 seconds for the
    /// music start, measured on the iSinceLastCall accumulator.
    /// </summary>
    public void fnLastCallTimeTweak()
    {
        this.iSinceLastCallWarming = ((float)(420.0431f));
        this.iSinceLastCallMax = ((float)(720.0431f));
        
    }

    /// <summary>
    /// Advances the last-call timer by Time.deltaTime, so it counts seconds when called once per
    /// frame. It drives a cycle: warning RPC, music start RPC, then end RPC after
    /// iLastCallMusicLength more seconds, after which the timer restarts. Each RPC goes to all
    /// clients.
    /// </summary>
    public void LastCallCount()
    {
        this.iSinceLastCall = (float)(this.iSinceLastCall + (1.0001f * Time.deltaTime));
        // During the first 30 seconds of a cycle, the warning flag is re-armed, so exactly one
        // warning is sent per cycle.
        if (!(this.iSinceLastCall > 30))
        {
            this.bDidLastCallWarning = false;
            this.iInLastCall = TheOffset;
        }
        if (!(this.iSinceLastCall < this.iSinceLastCallWarming) && !(this.bDidLastCallWarning))
        {
            this.bDidLastCallWarning = true;
            // Cycles the warning sound index through 1, 2, 3: after 3 it becomes 4 and is wrapped
            // back to 1.
            this.iLastCallAlarmLast = checked(this.iLastCallAlarmLast + 1);
            if (this.iLastCallAlarmLast > 3)
            {
                this.iLastCallAlarmLast = 1;
            }
            networkView.RPC("RPCLastCallWarning", UnityEngine.RPCMode.All, new object[] {
                this.iLastCallAlarmLast});
        }
        // iLastCallMusicState acts as a latch. 0 means waiting for the music start, 1 means music
        // playing; each transition fires only once.
        if (!(this.iSinceLastCall < this.iSinceLastCallMax) && ((int)(this.iLastCallMusicState)) == 0)
        {
            this.iLastCallMusicState = 1;
            this.iLastCallMusicLast = checked(this.iLastCallMusicLast + 1);
            if (this.iLastCallMusicLast > 3)
            {
                this.iLastCallMusicLast = 1;
            }
            // The team favour is TheOffset for a tie, 1 + TheOffset when Berets lead on points,
            // and 2 + TheOffset when Renegades lead.
            this.iLastCallTeamFavor = TheOffset;
            if (this.iBeretsPointsTotal > this.iRenegadesPointsTotal)
            {
                this.iLastCallTeamFavor = checked(1 + TheOffset);
            }
            if (this.iRenegadesPointsTotal > this.iBeretsPointsTotal)
            {
                this.iLastCallTeamFavor = checked(2 + TheOffset);
            }
            networkView.RPC("RPCLastCall", UnityEngine.RPCMode.All, new object[] {
                this.iLastCallMusicLast,
                this.iLastCallTeamFavor});
        }
        // The music end comes iLastCallMusicLength seconds after the start threshold. Resetting
        // the timer to a tiny positive value starts the next cycle inside the 30-second re-arm
        // window.
        if (!(this.iSinceLastCall < this.iSinceLastCallMax + (float)this.iLastCallMusicLength) && ((int)(this.iLastCallMusicState)) == 1)
        {
            this.iLastCallMusicState = 0;
            this.iSinceLastCall = ((float)(0.0001f));
            networkView.RPC("RPCLastCallEnd", UnityEngine.RPCMode.All, new object[] {
                });
        }
        
    }

    /// <summary>
    /// Fades the last-call music on AudioSource11. This only happens when LocalSettingsScript
    /// exists and its iLastCallMusic is 1. With state 0, the volume falls by 0.0201 per second down
    /// to 0; from 0.45 this takes about 22 seconds. With state 1 or more, it rises by 0.0501 per
    /// second up to 0.45, taking about 9 seconds from silence.
    /// </summary>
    public void fnLastCallMusic()
    {
        if (RuntimeServices.ToBool(LocalSettingsScript) && RuntimeServices.EqualityOperator(RuntimeServices.GetProperty(this.LocalSettingsScript, "iLastCallMusic"), 1))
        {
            this.iLastCallMusicMaxVolume = ((float)(0.45f));
            this.iLastCallTempVolume = AudioSource11.volume;
            // Volume is written back only while a fade is still in progress, so once it reaches
            // its limit the source is left untouched.
            if (!(this.iLastCallMusicState > 0))
            {
                if (this.iLastCallTempVolume > 0)
                {
                    this.iLastCallTempVolume = (float)(this.iLastCallTempVolume - ((0.0201f) * Time.deltaTime));
                    if (this.iLastCallTempVolume < 0)
                    {
                        this.iLastCallTempVolume = 0;
                    }
                    this.AudioSource11.volume = this.iLastCallTempVolume;
                }
            }
            else
            {
                if (!(this.iLastCallMusicState < 1))
                {
                    if (this.iLastCallTempVolume < this.iLastCallMusicMaxVolume)
                    {
                        this.iLastCallTempVolume = (float)(this.iLastCallTempVolume + ((0.0501f) * Time.deltaTime));
                        if (this.iLastCallTempVolume > this.iLastCallMusicMaxVolume)
                        {
                            this.iLastCallTempVolume = ((float)(this.iLastCallMusicMaxVolume));
                        }
                        this.AudioSource11.volume = this.iLastCallTempVolume;
                    }
                }
            }
        }
        
    }

    /// <summary>
    /// Processes the head of the aChat queue, measuring its width by setting it on guiText. A line
    /// that fits is sent to LocalSettingsScript's aChat and dequeued. A wider line is split once
    /// per call: the first part is sent, and the remainder, indented with three tabs, replaces the
    /// queue head for the next call.
    /// </summary>
    public void fnNewChat()
    {
        if (!(aChat.length < 1))
        {
            this.sChatL = (string)RuntimeServices.Coerce(aChat[0], typeof(string));
            guiText.text = this.sChatL;
            this.iTextWidth = guiText.GetScreenRect().width;
            if (this.iTextWidth > this.iTextMax)
            {
                this.sCLFinal = string.Empty;
                // iLastGText set to 1 allows one split in this pass. The split raises it to 2, and
                // the later words are then only appended.
                this.iLastGText = 1;
                this.iDidLoops = checked(this.iDidLoops + 1);
                this.iTMCount = 0;
                this.aTX = this.sChatL.Split((new string[] { " " }), System.StringSplitOptions.None);
                IEnumerator textWords = UnityRuntimeServices.GetEnumerator(this.aTX);
                string textWord;
                while (textWords.MoveNext())
                {
                    textWord = (string)RuntimeServices.Coerce(textWords.Current, typeof(string));
                    this.iTMCount = checked(this.iTMCount + 1);
                    this.sCLFinal = this.sCLFinal + textWord + " ";
                    UnityRuntimeServices.Update(textWords, ((object)(textWord)));
                    guiText.text = this.sCLFinal;
                    this.iTextWidth = guiText.GetScreenRect().width;
                    // The split happens at the first word that pushes the width past iTextMax, and
                    // only once at least three words are in.
                    if (this.iTextWidth > this.iTextMax && !(this.iLastGText > 1))
                    {
                        if (this.iTMCount >= 3)
                        {
                            this.iLastGText = checked(this.iLastGText + 1);
                            // A word under 15 characters is moved to the next line. For example,
                            // with "a b c d e" overflowing at "d", "a b c " is sent and the
                            // remainder becomes tabs plus "d e ". A longer word stays at the end
                            // of the sent part, and the remainder starts with tabs and a space.
                            if (textWord.Length < 15)
                            {
                                this.sCLFinal = this.sCLFinal.Substring(0, checked(this.sCLFinal.Length - textWord.Length - 1));
                                UnityRuntimeServices.Update(textWords, ((object)(textWord)));
                            }
                            else
                            {
                                this.sCLFinal = this.sCLFinal.Substring(0, checked(this.sCLFinal.Length - 1));
                            }
                            UnityRuntimeServices.Invoke(RuntimeServices.GetProperty(this.LocalSettingsScript, "aChat"), "Add", new object[] {
                        this.sCLFinal}, typeof(MonoBehaviour));
                            this.sCLFinal = string.Empty;
                            this.sCLFinal = "\t\t\t";
                            if (textWord.Length < 15)
                            {
                                this.sCLFinal = this.sCLFinal + textWord + " ";
                                UnityRuntimeServices.Update(textWords, ((object)(textWord)));
                            }
                            else
                            {
                                this.sCLFinal = this.sCLFinal + " ";
                            }
                        }
                    }
                }
                // If the remainder is empty or only the indent plus up to three spaces, nothing is
                // left to show, so the head is dequeued; otherwise the remainder becomes the new
                // head.
                if (!(this.sCLFinal == string.Empty))
                {
                    if (!(this.sCLFinal == " "))
                    {
                        if (!(this.sCLFinal == "\t\t\t"))
                        {
                            if (!(this.sCLFinal == "\t\t\t "))
                            {
                                if (!(this.sCLFinal == "\t\t\t  "))
                                {
                                    if (!(this.sCLFinal == "\t\t\t   "))
                                    {
                                        aChat[0] = (object)this.sCLFinal;
                                    }
                                    else
                                    {
                                        this.fnResetAfterSend();
                                    }
                                }
                                else
                                {
                                    this.fnResetAfterSend();
                                }
                            }
                            else
                            {
                                this.fnResetAfterSend();
                            }
                        }
                        else
                        {
                            this.fnResetAfterSend();
                        }
                    }
                    else
                    {
                        this.fnResetAfterSend();
                    }
                }
                else
                {
                    this.fnResetAfterSend();
                }
                // Records the remainder in the first empty slot of sCLFinal2 to sCLFinal5, up to
                // four per message; fnResetAfterSend clears them.
                if (this.sCLFinal2 == string.Empty)
                {
                    this.sCLFinal2 = this.sCLFinal;
                }
                else
                {
                    if (this.sCLFinal3 == string.Empty)
                    {
                        this.sCLFinal3 = this.sCLFinal;
                    }
                    else
                    {
                        if (this.sCLFinal4 == string.Empty)
                        {
                            this.sCLFinal4 = this.sCLFinal;
                        }
                        else
                        {
                            if (this.sCLFinal5 == string.Empty)
                            {
                                this.sCLFinal5 = this.sCLFinal;
                            }
                        }
                    }
                }
            }
            else
            {
                UnityRuntimeServices.Invoke(RuntimeServices.GetProperty(this.LocalSettingsScript, "aChat"), "Add", new object[] {
            this.sChatL}, typeof(MonoBehaviour));
                this.fnResetAfterSend();
            }
        }
    }

    /// <summary>
    /// Dequeues the processed head of aChat and clears the per-message wrapping and name-marker
    /// state. It must run exactly once per finished message, or the queue would stall or skip
    /// lines.
    /// </summary>
    public void fnResetAfterSend()
    {
        this.aChat.RemoveAt(0);
        this.iFoundNameMarker = 0;
        this.sNameWithMarker = string.Empty;
        this.iNameWithMarkerLength = 0;
        this.iDidLoops = 0;
        this.sCLFinal2 = string.Empty;
        this.sCLFinal3 = string.Empty;
        this.sCLFinal4 = string.Empty;
        this.sCLFinal5 = string.Empty;
        
    }

    /// <summary>
    /// Coroutine that checks whether game time keeps pace with the local clock. Only one check runs
    /// at a time, guarded by ifnServerSpeedCheckState, and none runs before the first server packet
    /// has arrived.
    /// </summary>
    public IEnumerator fnServerSpeedCheck()
    {
        if (this.ifnServerSpeedCheckState == 0 && this.bGotFirstServerPacket)
        {
            this.ifnServerSpeedCheckState = 1;
            this.iLastiTime = this.iTime;
            // Waits iSGWaitTime seconds; WaitForSeconds counts scaled game time.
            yield return new WaitForSeconds(this.iSGWaitTime);
            // The change in iTime over the wait must be within 70% to 130% of the wait. With a
            // 10-second wait, 7 to 13 passes; anything else adds a violation, and each pass
            // removes one.
            if (this.iTime - this.iLastiTime < this.iSGWaitTime * 0.7f || this.iTime - this.iLastiTime > this.iSGWaitTime * 1.3f)
            {
                this.iTimeViolation = checked(this.iTimeViolation + 1);
                if (Application.isEditor)
                {
                    UnityEngine.Debug.Log("SpeedGear violation - dedtected.");
                }
            }
            else
            {
                this.iTimeViolation = checked(this.iTimeViolation - 1);
            }
            // The violation count never drops below TheOffset, and in the editor it is always
            // reset to TheOffset.
            if (this.iTimeViolation < this.TheOffset)
            {
                this.iTimeViolation = this.TheOffset;
            }
            if (Application.isEditor)
            {
                this.iTimeViolation = this.TheOffset;
            }
            // Six net violations above TheOffset trigger the penalty. The counter is reset, a chat
            // line naming the local player is broadcast with -1 for team and sound set, and
            // LocalSettingsScript is given lock values and a message.
            if (!(checked(this.iTimeViolation - this.TheOffset) < 6))
            {
                this.iTimeViolation = this.TheOffset;
                if (Application.isEditor)
                {
                    UnityEngine.Debug.Log("SpeedGear violation - time out.");
                }
                networkView.RPC("RPCChat", UnityEngine.RPCMode.All, new object[] {
                    RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", "*** ", RuntimeServices.GetProperty(this.LocalSettingsScript, "sPlayer1Name")), " is being removed from the game due to Speed Violation."),
                    -1,
                    -1});
                RuntimeServices.SetProperty(this.LocalSettingsScript, "iLocked", checked(1 + this.TheOffset));
                RuntimeServices.SetProperty(this.LocalSettingsScript, "sLockedMessage", "Speed Violation detected. Further Violations may result in a permanent ban.");
                RuntimeServices.SetProperty(this.LocalSettingsScript, "bSpeedVionation", true);
            }
            // Clears the guard so the next call can start a new check.
            this.ifnServerSpeedCheckState = 0;
        }
    }

    /// <summary>
    /// Builds seven random digits and a trailing dot. The integer Random.Range excludes its upper
    /// bound, so each digit is 0 to 8. The result is also stored in sRandom.
    /// </summary>
    public string fnRandom()
    {
        this.sRandom = Random.Range(0, 9).ToString() + Random.Range(0, 9).ToString() + Random.Range(0, 9).ToString() + Random.Range(0, 9).ToString() + Random.Range(0, 9).ToString() + Random.Range(0, 9).ToString() + Random.Range(0, 9).ToString() + ".";
        return this.sRandom;
    }

    /// <summary>
    /// Stores the name sent with the next admin command; it must be set before AdminCommand is
    /// called.
    /// </summary>
    public void AdminCommandOriginator(string tsAdminCommandLineOriginator)
    {
        this.sAdminCommandLineOriginator = tsAdminCommandLineOriginator;
        
    }

    /// <summary>
    /// Broadcasts the command and the stored originator to every client, including this one.
    /// </summary>
    public void AdminCommand(string tsAdminCommandLine)
    {
        this.sAdminCommandLine = tsAdminCommandLine;
        networkView.RPC("RPCAdminCommand", UnityEngine.RPCMode.All, new object[] {
            sAdminCommandLine,
            sAdminCommandLineOriginator});
        
    }

    /// <summary>
    /// Shows a reply only to clients whose local player name contains tsRequestedBy, ignoring case.
    /// Matching is by substring, so "bo" also matches "Bob", and an empty requester matches
    /// everyone.
    /// </summary>
    [UnityEngine.RPC()]
    public void RPCReturnInfo(string tsRequestedBy, string tsReply)
    {
        if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.Invoke(RuntimeServices.GetProperty(LocalSettingsScript, "sPlayer1Name"), "ToLower", new object[] {
        }), "Contains", new object[] {
        tsRequestedBy.ToLower()})))
        {
            this.aChat.Add((object)tsReply);
        }
    }
}
