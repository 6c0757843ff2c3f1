/*
 * Exposes quick-kill cleanup as a coroutine built from a QuickKillCoroutine around this instance;
 * Update starts it on every frame.
 */
using UnityEngine;
using System.Collections ; 
using System; 
using System.Security.Cryptography;
using UnityScript.Lang;

public partial class LocalSettings
{
	public IEnumerator fnQuickKillCleanup() { return new QuickKillCoroutine(this).GetEnumerator(); }
}
