/*
 * Exposes the suicide routine as a coroutine, built from a SuicideCoroutine around this instance
 * and started by Update on every frame.
 */
using UnityEngine;
using System.Collections;
using System.Security.Cryptography;

using UnityScript.Lang;

public partial class LocalSettings
{

	public IEnumerator fnSuicide() { return new SuicideCoroutine(this).GetEnumerator(); }
}
