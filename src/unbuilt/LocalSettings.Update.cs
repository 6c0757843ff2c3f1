// Copies of LocalSettings members not built (see README.md). Moved here unchanged from
// src/LocalSettings.Update.cs; src/unbuilt/ is not compiled.
using UnityEngine;
using System;
using System.Security.Cryptography;
using UnityScript.Lang;
using Boo.Lang.Runtime;

public partial class LocalSettings
{
	// Not built: declared again, identically, in LocalSettings.cs, which is built
	public bool bShowJoinGameMenu ;
}
