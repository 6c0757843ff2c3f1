// Copies of LocalSettings members not built (see README.md). Moved here unchanged from
// src/LocalSettings.Defaults.cs; src/unbuilt/ is not compiled.
using UnityEngine;
using System;
using System.Collections;
using Boo.Lang;

public partial class LocalSettings
{
	// Not built: its body, the Boo generator ReconnectKongCoroutine, exists nowhere; the portal (bKong) path that starts it now starts it by name, as Unity's StartCoroutine(string)
	/// <summary>
	/// Each call builds a new object, so every StartCoroutine run begins from the first step.
	/// </summary>
	public IEnumerator fnReconnectKong()
	{
		return new LocalSettings.ReconnectKongCoroutine(this).GetEnumerator();
	}
}
