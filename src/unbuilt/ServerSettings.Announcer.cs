// Copies of ServerSettings members not built (see README.md). Moved here unchanged from
// src/ServerSettings.Announcer.cs; src/unbuilt/ is not compiled.
// Not built: AdminCommandCoroutine/Enumerator is the Boo shell of the admin-command generator (fields, no MoveNext); the
// built copy is RPCAdminCommand in ServerSettings.AdminCommands.cs.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

public partial class ServerSettings
{
	[SerializableAttribute]
	internal sealed partial class AdminCommandCoroutine : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds> {
		
		internal string adb;

		internal string adc;

		internal ServerSettings owner;

		/// <summary>
		/// Holds the admin command line and its originator for the command enumerator.
		/// </summary>
		public AdminCommandCoroutine(string ttsAdminCommandLine, string ttsAdminCommandLineOriginator, ServerSettings self_) {
			this.adb = ttsAdminCommandLine;
			this.adc = ttsAdminCommandLineOriginator;
			this.owner = self_;
		}

		public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator () {
			return new ServerSettings.AdminCommandCoroutine.Enumerator(
				this.adb, 
				this.adc, 
				this.owner);
		}

		[SerializableAttribute]
		internal sealed partial class Enumerator : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator {
			
			internal string adf;

			internal System.Collections.IEnumerator adg;

			internal string adh;

			internal string adi;

			internal ServerSettings owner;

			public Enumerator(string ttsAdminCommandLine, string ttsAdminCommandLineOriginator, ServerSettings self_) {
				this.adh = ttsAdminCommandLine;
				this.adi = ttsAdminCommandLineOriginator;
				this.owner = self_;
			}
		}
	}
}
