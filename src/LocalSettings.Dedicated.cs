/*
 * Exposes the dedicated-mode routine as a coroutine; Update starts it on every frame, wrapping a
 * DedicatedCoroutine built around this instance.
 */
using UnityEngine;
using System.Collections;
using System.Security.Cryptography;

using UnityScript.Lang;

public partial class LocalSettings
{
	public IEnumerator fnDedicated() { return new DedicatedCoroutine(this).GetEnumerator(); }
}
