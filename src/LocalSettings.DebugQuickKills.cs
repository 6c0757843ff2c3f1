/*
 * Exposes the quick-kill debug routine as a coroutine by handing this instance to a
 * DebugQuickKillsCoroutine and returning its enumerator.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Security.Cryptography;

using UnityScript.Lang;

public partial class LocalSettings
{
	public IEnumerator fnDebugQuickKills() { return new DebugQuickKillsCoroutine(this).GetEnumerator(); }
}
