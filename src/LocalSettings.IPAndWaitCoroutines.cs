/*
 * Runs timed routines for a LocalSettings instance, each as a generator whose MoveNext switches on
 * _state to resume after every yielded wait. The IP routine requests an address from a lobby
 * server and parses a space-separated reply that starts with "ok". It stores the address in
 * masterIP, refreshes master server info and may start a version check, then waits 10 s, 60 s or 5
 * min before ending. Other routines set iGetKeyState after a short delay and show a please-wait
 * indicator for a given number of seconds. The flags iGetIPState and ifnRemovePleaseWaitState make
 * a second start end at once while a run is active.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using System.Collections;
using System.Collections.Generic;
using UnityScript.Lang;
using Object = UnityEngine.Object;
using BooCheck = Boo.Lang.Runtime.RuntimeServices;

public partial class LocalSettings : MonoBehaviour
{
	internal sealed partial class GetIPCoroutine : Boo.Lang.GenericGenerator<System.Object>
	{
		internal sealed partial class Enumerator : Boo.Lang.GenericGeneratorEnumerator<System.Object>, System.Collections.IEnumerator
		{
			public override bool MoveNext()
			{
				switch (_state)
				{
					case 0:
						// A nonzero iGetIPState means a run is already in progress, so this one
						// finishes at once without touching shared state.
						if (self.iGetIPState != 0)
						{
							break;
						}
						request = null;
						replyText = null;
						replyParts = null;
						self.bGotIP = false;
						self.iGetIPState = 1;
						// bGotIP was just cleared, so this branch always sends the first request.
						if (!self.bGotIP)
						{
							SendRequest();
							// Yielding the WWW request suspends until it completes; the routine
							// then resumes at state 2.
							return Yield(2, request);
						}
						return RequestAgain();
					case 2:
						ReadReply();
						return RequestAgain();
					case 3:
						ReadReply();
						return WaitBeforeNextCheck();
					// All three wait states end here and reset iGetIPState to 0, so a later start
					// can run again.
					case 4:
					case 5:
					case 6:
						self.iGetIPState = 0;
						break;
					default:
						return false;
				}
				// Yield(1, null) marks the generator finished, and returning false stops
				// iteration.
				Yield(1, null);
				return false;
			}

			private void SendRequest()
			{
				// bAnonJustLoggedIn chooses the query endpoint over the plain page, and bSFX
				// chooses between the two hosts for each.
				request = ((!self.bAnonJustLoggedIn) ? new WWW((!self.bSFX) ? "http://lobby.example/ip.html" : "http://lobby2.example/ip.html") : new WWW((!self.bSFX) ? "http://lobby.example/cgi-win/qlegacy/qlegacy.exe?IQ" : "http://lobby.example/cgi-win/xvssf.exe?IQ"));
			}

			private void ReadReply()
			{
				// The first reply is skipped while bAnonJustLoggedIn is still set; RequestAgain
				// clears the flag, so a second reply can be parsed.
				if (request.error == null && !self.bAnonJustLoggedIn)
				{
					replyText = request.data;
					replyParts = UnityRuntimeServices.Invoke(replyText, "Split", new object[2]
					{
						new string[1]
						{
							" "
						},
						0
					}, typeof(MonoBehaviour));
					if (BooCheck.EqualityOperator(BooCheck.GetSlice(replyParts, string.Empty, new object[1] { 0 }), "ok"))
					{
						// The comparison runs before masterIP is overwritten, so it detects an
						// unchanged address.
						if (BooCheck.EqualityOperator(self.masterIP, BooCheck.GetSlice(replyParts, string.Empty, new object[1] { 1 })))
						{
							self.bIpSameAsCurrent = true;
						}
						if (BooCheck.ToBool(BooCheck.Invoke(BooCheck.GetSlice(replyParts, string.Empty, new object[1] { 1 }), "Contains", new object[1] { "." })))
						{
							self.masterIP = (string)BooCheck.Coerce(BooCheck.GetSlice(replyParts, string.Empty, new object[1] { 1 }), typeof(string));
							self.bGotIP = true;
						}
						// Runs for every "ok" reply, even when the address part has no dot.
						self.UpdateMasterServerInfo();
						if (BooCheck.ToBool(BooCheck.InvokeBinaryOperator("op_GreaterThanOrEqual", BooCheck.GetProperty(replyParts, "length"), 3)))
						{
							self.sIPServerVersion = (string)BooCheck.Coerce(BooCheck.GetSlice(replyParts, string.Empty, new object[1] { 2 }), typeof(string));
							self.StartCoroutine_Auto(self.fnCheckVersion());
						}
					}
				}
			}

			/// <summary>
			/// If no address was obtained yet, a second request is sent and its result arrives in
			/// state 3; otherwise control goes straight to the wait.
			/// </summary>
			private bool RequestAgain()
			{
				self.bAnonJustLoggedIn = false;
				if (!self.bGotIP)
				{
					SendRequest();
					return Yield(3, request);
				}
				return WaitBeforeNextCheck();
			}

			/// <summary>
			/// Waits 10 s with no address, 300 s when the address matched the previous masterIP,
			/// and 60 s otherwise; after the wait the routine ends rather than looping.
			/// </summary>
			private bool WaitBeforeNextCheck()
			{
				self.bAnonJustLoggedIn = false;
				if (!self.bGotIP)
				{
					return Yield(4, new WaitForSeconds(10));
				}
				if (self.bIpSameAsCurrent)
				{
					return Yield(5, new WaitForSeconds(60 * 5));
				}
				return Yield(6, new WaitForSeconds(60));
			}
		}
	}

	[System.Serializable]
	internal sealed class DelayediGetKeyStateCoroutine : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		[System.Serializable]
		internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
		{
			internal LocalSettings self;

			public Enumerator(LocalSettings self_)
			{
				self = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 0:
						// Waits 0.1 s before touching iGetKeyState.
						return Yield(2, new WaitForSeconds(0.1f));
					case 2:
						// Only zero or negative values are raised to 1; a positive state is left
						// as it is.
						if (self.iGetKeyState <= 0)
						{
							self.iGetKeyState = 1;
						}
						Yield(1, null);
						return false;
					default:
						return false;
				}
			}
		}

		internal LocalSettings self;

		public DelayediGetKeyStateCoroutine(LocalSettings self_)
		{
			self = self_;
		}

		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new Enumerator(self);
		}
	}

	[System.Serializable]
	internal sealed class PleaseWaitCoroutine : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		[System.Serializable]
		internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
		{
			internal int wait;

			internal LocalSettings self;

			public Enumerator(int itWait, LocalSettings self_)
			{
				wait = itWait;
				self = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 0:
						// A nonzero value means an indicator is already counting down, so this
						// call ends and its wait is ignored.
						if (self.ifnRemovePleaseWaitState != 0)
						{
							break;
						}
						self.ifnRemovePleaseWaitState = 1;
						// The shown value is offset by TheOffset, for example 8 while showing and
						// 7 after hiding when TheOffset is 7. Checked arithmetic throws on
						// overflow.
						self.iShowPleaseWait = checked(1 + self.TheOffset);
						return Yield(2, new WaitForSeconds(wait));
					case 2:
						self.iShowPleaseWait = checked(0 + self.TheOffset);
						self.ifnRemovePleaseWaitState = 0;
						break;
					default:
						return false;
				}
				Yield(1, null);
				return false;
			}
		}

		internal int wait;

		internal LocalSettings self;

		public PleaseWaitCoroutine(int itWait, LocalSettings self_)
		{
			wait = itWait;
			self = self_;
		}

		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
		{
			// Each enumeration gets a fresh Enumerator that copies wait and the owner, so separate
			// runs share no _state.
			return new Enumerator(wait, self);
		}
	}

	[System.Serializable]
	internal sealed partial class SaveSettingsCoroutine : Boo.Lang.GenericGenerator<WWW>
	{
		[System.Serializable]
		internal sealed partial class Enumerator : Boo.Lang.GenericGeneratorEnumerator<WWW>, System.Collections.IEnumerator
		{
			internal string[] td;

			internal string te;

			internal string tf;

			internal string rankMessage;

			internal string replyText;

			internal string[] replyParts;

			internal int tj;

			internal string[] tk;

			internal int tl;

			internal LocalSettings self;

			public Enumerator(LocalSettings self_)
			{
				self = self_;
			}
		}

		internal LocalSettings self;

		public SaveSettingsCoroutine(LocalSettings self_)
		{
			self = self_;
		}

		public override System.Collections.Generic.IEnumerator<WWW> GetEnumerator()
		{
			return new Enumerator(self);
		}
	}
}
