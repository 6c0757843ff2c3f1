/*
 * Runs the local player's weapons and HUD in a networked Unity game. Each frame, Update pulls
 * values from a "LocalSettings" component and refreshes the minimap and crosshair flags through
 * fnGuiUpdate. For the owning peer it also turns held keys into Fire, RPG, Nade, Hadouken or
 * Reload messages sent to the selected child weapon. Weapons are this transform's children, and
 * SelectWeapon, sent to every peer, activates the chosen one. Many stored integers carry TheOffset
 * added, so each read subtracts it before comparing. Projectiles, single shots and sounds travel
 * as RPCs to All so each peer spawns or plays them locally, and several coroutines use integer
 * flags so only one copy runs at a time.
 */
using System;
using System.Collections;
[Serializable]
public class _PlayerWeapons : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Spawn point for projectiles. fnFireRPG, fnFireHadouken and fnFireNade move it 3 units
	/// forward with a set angle, read its world pose, then put its local position and angles back
	/// to zero.
	/// </summary>
	public UnityEngine.Transform BulletOriginTransform;
	public UnityEngine.Transform RPGPrefab;
	public UnityEngine.Transform NadePrefab;
	public UnityEngine.Transform ParentNode;
	public UnityEngine.Transform PlayerNode;
	public UnityEngine.NetworkView ParentNetworkView;
	private UnityEngine.Transform WeapChar1;
	private UnityEngine.Transform TheWorldWeaponChar;
	public UnityEngine.GameObject CameraRenderNode;
	/// <summary>
	/// Stored with TheOffset added; the child index used with GetChild and the RPCs is
	/// SelectedWeapon - TheOffset. For example, 4310432 selects child 1. Init overwrites the
	/// starting 0 from the walker script.
	/// </summary>
	private int SelectedWeapon = 0;
	/// <summary>
	/// Added to many integers stored here and on other components, and subtracted again on every
	/// read, so raw values only make sense after subtraction.
	/// </summary>
	private int TheOffset = 4310431;
	/// <summary>
	/// Plain (offset-removed) copies, refreshed in Update only while the fire key is held; firing
	/// needs bullets above 0 and a weapon state of 0.
	/// </summary>
	public int TempBulletsLeft = 0;
	public int TempWeaponState = 0;
	/// <summary>
	/// Component on the active child, set only on the owning peer by SelectWeapon; while it is null
	/// the fire and reload branches in Update are skipped.
	/// </summary>
	public object CurrentWeaponScript;
	public string CurrentWeaponScriptName;
	public bool ShowMinimap = true;
	public bool ShowCrossHair = true;
	public UnityEngine.RenderTexture MinimapTexture;
	public UnityEngine.Texture2D MapBorder;
	public UnityEngine.Texture2D MapBorder2;
	public UnityEngine.Texture2D CrosshairCenter;
	public UnityEngine.Texture2D CrossHair1;
	public UnityEngine.Texture2D CrossHair2;
	public UnityEngine.Texture2D CrossHair3;
	public UnityEngine.Texture2D CrossHair4;
	/// <summary>
	/// Recomputed on every fnGuiUpdate from the HUD layout, so edits made here are overwritten on
	/// the next frame.
	/// </summary>
	private int MinimapOffsetX = 10;
	private int MinimapOffsetY = 10;
	private int CHoffsetX = 0;
	private int CHoffsetY = 0;
	private UnityEngine.GameObject LocalSettings;
	private object LocalSettingsScript;
	private int ShowGUI = -1;
	/// <summary>
	/// Start at -1 so the first comparison with the settings always differs, which makes the first
	/// fnGuiUpdate copy the radar and crosshair choices into ShowMinimap and ShowCrossHair.
	/// </summary>
	private int iRadar = -1;
	private int iCrosshair = -1;
	private int iHudSetup = -1;
	/// <summary>
	/// Frame counter capped at 10 and reset to 0 whenever the minimap camera is switched. Another
	/// switch must wait until it climbs back to 10, and OnGUI draws only once it is 5 or more, so
	/// quick toggles are held back by about ten frames.
	/// </summary>
	public int iShowMinimapCounter = 0;
	/// <summary>
	/// -1 means neither state has been applied yet, so the first pass always switches the camera
	/// node one way or the other.
	/// </summary>
	private int iLastShowMinimap = -1;
	/// <summary>
	/// Counts Update calls, clamped to 0..10. OnGUI draws nothing until it reaches 5, and Update's
	/// owner logic waits until it reaches 1.
	/// </summary>
	private int iGuiFrameSkip = 0;
	/// <summary>
	/// Starts above 1 so the minimap check in OnGUI passes before LocalSettings has been read.
	/// </summary>
	private float iSinceEscape = 10.001f;
	private int iSinceSpawn = 0;
	private int iSpawnCount = 0;
	public bool bOkToShowMinimap = true;
	private int iHud = 1;
	private int iShowScores = -1;
	private object sFPSWalkerScript;
	public UnityEngine.GameObject SMGBody1;
	public UnityEngine.GameObject SMGBody2;
	public UnityEngine.GameObject SMGBody3;
	private object SMGRenderer1;
	private object SMGRenderer2;
	private object SMGRenderer3;
	public UnityEngine.GameObject SMGMag;
	public UnityEngine.GameObject SMGCock;
	public UnityEngine.GameObject SMGStock;
	private object SMGMagRenderer;
	private object SMGCockRenderer;
	private object SMGStockRenderer;
	public UnityEngine.GameObject ChromeBody1;
	public UnityEngine.GameObject ChromeBody2;
	public UnityEngine.GameObject ChromeBody3;
	private object ChromeRenderer1;
	private object ChromeRenderer2;
	private object ChromeRenderer3;
	public UnityEngine.GameObject ChromeMag;
	public UnityEngine.GameObject ChromeCock;
	public UnityEngine.GameObject ChromeStock;
	private object ChromeMagRenderer;
	private object ChromeCockRenderer;
	private object ChromeStockRenderer;
	public UnityEngine.GameObject CarbineBody1;
	public UnityEngine.GameObject CarbineBody2;
	public UnityEngine.GameObject CarbineBody3;
	private object CarbineRenderer1;
	private object CarbineRenderer2;
	private object CarbineRenderer3;
	public UnityEngine.GameObject CarbineMag;
	public UnityEngine.GameObject CarbineCock;
	public UnityEngine.GameObject CarbineStock;
	private object CarbineMagRenderer;
	private object CarbineCockRenderer;
	private object CarbineStockRenderer;
	public UnityEngine.GameObject PrimeBody1;
	public UnityEngine.GameObject PrimeBody2;
	public UnityEngine.GameObject PrimeBody3;
	private object PrimeRenderer1;
	private object PrimeRenderer2;
	private object PrimeRenderer3;
	public UnityEngine.GameObject PrimeMag;
	public UnityEngine.GameObject PrimeCock;
	public UnityEngine.GameObject PrimeStock;
	private object PrimeMagRenderer;
	private object PrimeCockRenderer;
	private object PrimeStockRenderer;
	/// <summary>
	/// Holds a Vector3 as an object; fnPointName unboxes it for the raycast.
	/// </summary>
	private object direction;
	/// <summary>
	/// TempLastCollider is the name hit this pass and TempLastCollider2 the last one handled. The
	/// find-and-fetch work, and the clearing of sPointName, happen only when the two differ.
	/// </summary>
	private string TempLastCollider = String.Empty;
	private string TempLastCollider2 = String.Empty;
	private UnityEngine.RaycastHit hit;
	private int iPointNameState = 0;
	private UnityEngine.GameObject PointNameTarget;
	private UnityEngine.Transform PointNameTargetTransform;
	private object PointNameTargetScript;
	private UnityEngine.Transform TheTransform;
	/// <summary>
	/// Maximum raycast distance used by fnPointName.
	/// </summary>
	private float range = 350f;
	private int TempCounter = 0;
	private bool bAutoReload = false;
	private bool bDebugTimeChanged = false;
	/// <summary>
	/// Seconds since chat, read from LocalSettings each Update; the RPG, reload and debug weapon
	/// keys need at least 0.5.
	/// </summary>
	public float iSinceChat = 0.0001f;
	/// <summary>
	/// Each of these is 1 while its coroutine is waiting and 0 otherwise, so starting the coroutine
	/// every frame still runs its body only once per wait.
	/// </summary>
	private int ifnOutOfBulletsState = 0;
	private int ifnWeaponClickState = 0;
	private int iFCIfNeededState = 0;
	/// <summary>
	/// Set when the current weapon's reserve ammo drops to 0 or below, and cleared when a reload
	/// message is sent.
	/// </summary>
	private bool bFCNoBullets = false;
	private bool AlreadySelectedWeapon = false;
	private UnityEngine.Animation aTempAnimation;
	private int iTimedWeaponRefreshState = 0;
	/// <summary>
	/// -1 so the first RefreshActiveWeapon call always forwards, even for index 0.
	/// </summary>
	private int TempActiveWeaponLast = -1;
	private string sTempNadeName = String.Empty;
	private int iTempNadeCounter = 0;
	private UnityEngine.Transform clone_nade_prefab;
	private int ifnFireRPGState = 0;
	private int ifnFireHadoukenState = 0;
	/// <summary>
	/// The RPG spawns with no extra local rotation; the nade spawns turned 315 degrees about z.
	/// </summary>
	private UnityEngine.Vector3 RPGAngleVector = new UnityEngine.Vector3(0f, 0f, 0f);
	private UnityEngine.Vector3 NadeAngleVector = new UnityEngine.Vector3(0f, 0f, 315f);
	private int ifnFireNadeState = 0;
	/// <summary>
	/// Sent as-is with every TheFireOneShot RPC and copied onto the receiving peer's weapon script
	/// before it fires.
	/// </summary>
	public UnityEngine.Quaternion TheTempShotRotation;
	public float TheRandomRange;
	/// <summary>
	/// Name and script of the child weapon found last. RPCFireOneShot and RPCTheSound share them so
	/// repeated calls for one weapon skip the child scan.
	/// </summary>
	public string sLastWeaponName = String.Empty;
	public int TheSound = 0;
	private object sLastWeaponScript;
	/// <summary>
	/// Count handled RPCs and wrap back to 0 once they pass 10000.
	/// </summary>
	public int RPCFireOneShotCount = 0;
	public int RPCTheSoundCount = 0;
	/// <summary>
	/// Runs on every Update and once from Start. It copies HUD settings, applies radar and
	/// crosshair toggles only when they change, switches the minimap camera with a frame delay,
	/// places the minimap, and decides from spawn state whether it may be shown.
	/// </summary>
	public void fnGuiUpdate()
	{
		if (LocalSettingsScript == null)
			GetLocalSettings();
		if (LocalSettingsScript != null)
		{
			// Read by name at run time on every call. iHudSetup is kept in offset form and is
			// compared later after subtracting TheOffset.
			iSinceEscape = Boo.Lang.Runtime.RuntimeServices.UnboxSingle(Boo.Lang.Runtime.RuntimeServices.GetProperty(LocalSettingsScript, "iSinceEscape"));
			iHudSetup = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(Boo.Lang.Runtime.RuntimeServices.GetProperty(LocalSettingsScript, "iHudSetup"));
			// ShowMinimap is rewritten only when the radar setting changes, so a value set
			// elsewhere lasts until the player changes that setting.
			if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(iRadar, Boo.Lang.Runtime.RuntimeServices.GetProperty(LocalSettingsScript, "iRadar")))
			{
				iRadar = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(Boo.Lang.Runtime.RuntimeServices.GetProperty(LocalSettingsScript, "iRadar"));
				if (iRadar == 1)
					ShowMinimap = true;
				else
					ShowMinimap = false;
			}
			if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(iCrosshair, Boo.Lang.Runtime.RuntimeServices.GetProperty(LocalSettingsScript, "iCrosshair")))
			{
				iCrosshair = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(Boo.Lang.Runtime.RuntimeServices.GetProperty(LocalSettingsScript, "iCrosshair"));
				if (iCrosshair == 1)
					ShowCrossHair = true;
				else
					ShowCrossHair = false;
			}
		}
		if (CameraRenderNode != null)
		{
			// Switching is allowed only once the counter has reached 10, and each switch resets
			// it, so two switches are always at least ten frames apart.
			if (!(iShowMinimapCounter < 10))
			{
				if (ShowMinimap && !(iLastShowMinimap == 1))
				{
					iLastShowMinimap = 1;
					iShowMinimapCounter = 0;
					CameraRenderNode.SetActiveRecursively(true);
				}
				else
				{
					if (!ShowMinimap && iLastShowMinimap != 0)
					{
						iLastShowMinimap = 0;
						iShowMinimapCounter = 0;
						CameraRenderNode.SetActiveRecursively(false);
					}
				}
			}
		}
		// Layout 2 puts the minimap at the bottom of the screen; any other layout uses a fixed
		// corner at (5, 40).
		if (checked(iHudSetup - TheOffset) == 2)
		{
			// Works out to an X of 1 and a Y of UnityEngine.Screen.height - 171, so on a 768-pixel screen the
			// minimap frame starts at Y 597, near the bottom edge.
			MinimapOffsetX = checked(5 - 9 + 5);
			MinimapOffsetY = checked(UnityEngine.Screen.height - 177 + 11 - 5);
		}
		else
		{
			MinimapOffsetX = 5;
			MinimapOffsetY = 40;
		}
		// Counts one frame per call, so a cleared counter reaches the cap of 10 after ten frames.
		if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(iShowMinimapCounter, null))
			iShowMinimapCounter = checked(iShowMinimapCounter + 1);
		if (iShowMinimapCounter > 10)
			iShowMinimapCounter = 10;
		// Fetched from ParentNode only while missing. If it is never found, bOkToShowMinimap stays
		// true.
		if (sFPSWalkerScript == null)
			sFPSWalkerScript = ParentNode.gameObject.GetComponent("sFPSWalker");
		bOkToShowMinimap = true;
		if (Boo.Lang.Runtime.RuntimeServices.ToBool(sFPSWalkerScript))
		{
			iSinceSpawn = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(Boo.Lang.Runtime.RuntimeServices.GetProperty(sFPSWalkerScript, "iSinceSpawn"));
			iSpawnCount = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(Boo.Lang.Runtime.RuntimeServices.GetProperty(sFPSWalkerScript, "iSpawnCount"));
			// Two or more spawns always allow the minimap. With fewer, iSinceSpawn - TheOffset
			// must be at least 3; for example, iSinceSpawn = TheOffset + 2 hides it.
			if (!(iSpawnCount < 2))
				bOkToShowMinimap = true;
			else if (!(iSpawnCount > 1) && !(checked(iSinceSpawn - TheOffset) < 3))
				bOkToShowMinimap = true;
			else
				bOkToShowMinimap = false;
		}
	}
	/// <summary>
	/// Draws only for the owning peer, once LocalSettings has been found and five frames have
	/// passed. The minimap appears when the HUD is on or the score value exceeds TheOffset, and the
	/// crosshair follows ShowCrossHair alone.
	/// </summary>
	public void OnGUI()
	{
		if (networkView.isMine && LocalSettingsScript != null && !(iGuiFrameSkip < 5))
		{
			iHud = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(Boo.Lang.Runtime.RuntimeServices.GetProperty(LocalSettingsScript, "iHud"));
			iShowScores = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(Boo.Lang.Runtime.RuntimeServices.GetProperty(LocalSettingsScript, "iShowScores"));
			if (iHud >= 1 || iShowScores > TheOffset)
			{
				// Every condition must hold: the radar is on, at least 5 frames have passed since
				// the last switch, a render texture exists, at least 1 second has passed since
				// escape, and the spawn check allows it.
				if (ShowMinimap && !(iShowMinimapCounter < 5) && (object)MinimapTexture != null && !(iSinceEscape < 1) && bOkToShowMinimap)
				{
					// The map is 256x256 at (X+4, Y-40) and its frame is 275x177 at (X-3, Y). With
					// the default layout (5, 40) the map sits at (9, 0) and the frame at (2, 40).
					UnityEngine.GUI.DrawTexture(checked(new UnityEngine.Rect(MinimapOffsetX + 4, MinimapOffsetY - 40, 256, 256)), MinimapTexture, UnityEngine.ScaleMode.StretchToFill, true, 0);
					// The frame is chosen by team: sPlayer1Team - TheOffset of 1 or less uses
					// MapBorder, anything higher uses MapBorder2.
					if (Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_LessThanOrEqual", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", Boo.Lang.Runtime.RuntimeServices.GetProperty(sFPSWalkerScript, "sPlayer1Team"), TheOffset), 1)))
						UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(checked(MinimapOffsetX - 3), MinimapOffsetY, 275, 177), MapBorder, UnityEngine.ScaleMode.StretchToFill, true, 0);
					else
						UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(checked(MinimapOffsetX - 3), MinimapOffsetY, 275, 177), MapBorder2, UnityEngine.ScaleMode.StretchToFill, true, 0);
				}
			}
			if (ShowCrossHair)
			{
				// A 48x48 centre piece. Integer division keeps it on whole pixels; on 1024x768 it
				// starts at (488, 360).
				UnityEngine.Rect centerRect = checked(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - 48 / 2, UnityEngine.Screen.height / 2 - 48 / 2, 48, 48));
				UnityEngine.GUI.DrawTexture(centerRect, CrosshairCenter);
				CHoffsetX = 1;
				CHoffsetY = 1;
				// Stays 0 when no weapon script is set, which gives the tightest spread.
				int shotCount = 0;
				if (CurrentWeaponScript != null)
					shotCount = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", Boo.Lang.Runtime.RuntimeServices.GetProperty(CurrentWeaponScript, "ShotCount"), TheOffset));
				if (Boo.Lang.Runtime.RuntimeServices.ToBool(sFPSWalkerScript))
				{
					// The spread is (1 + shotCount) times 4 when zoomed and times 2 otherwise, or
					// without a walker script. For shotCount 3 that is 16 zoomed and 8 unzoomed.
					if (Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", Boo.Lang.Runtime.RuntimeServices.GetProperty(sFPSWalkerScript, "iZoomState"), TheOffset), 1)))
						CHoffsetX = checked((CHoffsetX + shotCount) * 4);
					else
						CHoffsetX = checked((CHoffsetX + shotCount) * 2);
				}
				else
				{
					CHoffsetX = checked((CHoffsetX + shotCount) * 2);
				}
				CHoffsetY = CHoffsetX;
				// Four 17x18 corner pieces are pushed outward from the centre by the same amount
				// on both axes. On 1024x768 with spread 8, the top-left piece starts at (512-25,
				// 384-26) = (487, 358).
				UnityEngine.Rect topLeft = checked(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - (17 + CHoffsetX), UnityEngine.Screen.height / 2 - (18 + CHoffsetY), 17, 18));
				UnityEngine.GUI.DrawTexture(topLeft, CrossHair1);
				UnityEngine.Rect topRight = checked(new UnityEngine.Rect(UnityEngine.Screen.width / 2 + (0 + CHoffsetX), UnityEngine.Screen.height / 2 - (18 + CHoffsetY), 17, 18));
				UnityEngine.GUI.DrawTexture(topRight, CrossHair2);
				UnityEngine.Rect bottomRight = checked(new UnityEngine.Rect(UnityEngine.Screen.width / 2 + (0 + CHoffsetX), UnityEngine.Screen.height / 2 + (0 + CHoffsetY), 17, 18));
				UnityEngine.GUI.DrawTexture(bottomRight, CrossHair3);
				UnityEngine.Rect bottomLeft = checked(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - (17 + CHoffsetX), UnityEngine.Screen.height / 2 + (0 + CHoffsetY), 17, 18));
				UnityEngine.GUI.DrawTexture(bottomLeft, CrossHair4);
			}
		}
	}
	/// <summary>
	/// Resets the coroutine guard flags, caches the transform, walker script and settings, and
	/// takes the starting weapon from the walker's sPlayer1Weapon. The walker must be on
	/// ParentNode, since its property is read without a check.
	/// </summary>
	public void Init()
	{
		ifnFireRPGState = 0;
		ifnFireNadeState = 0;
		ifnOutOfBulletsState = 0;
		ifnWeaponClickState = 0;
		iPointNameState = 0;
		TheTransform = transform;
		if (sFPSWalkerScript == null)
			sFPSWalkerScript = ParentNode.gameObject.GetComponent("sFPSWalker");
		TempActiveWeaponLast = -1;
		iFCIfNeededState = 0;
		GetLocalSettings();
		TheWorldWeaponChar = WeapChar1;
		SelectedWeapon = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(Boo.Lang.Runtime.RuntimeServices.GetProperty(sFPSWalkerScript, "sPlayer1Weapon"));
		// The owner announces the plain child index to every peer, itself included. Remote copies
		// only reactivate each top-level weapon child with its descendants left inactive.
		if (networkView.isMine)
			networkView.RPC("SelectWeapon", UnityEngine.RPCMode.All, new object[]{checked(SelectedWeapon - TheOffset)});
		else
			EnableSingleChildren();
	}
	/// <summary>
	/// Init must run first so the walker script and settings exist before fnGuiUpdate reads them;
	/// fnDestoryAll then removes weapon parts on remote copies over the following frames.
	/// </summary>
	public void Start()
	{
		Init();
		ResetHands();
		StartCoroutine(fnDestoryAll());
		fnGuiUpdate();
	}
	/// <summary>
	/// Owner only. For each of the four weapon models it fetches the SkinnedMeshRenderers once and
	/// caches them, turns off updateWhenOffscreen on all of them, and disables body renderers 2 and
	/// 3 so only body 1 shows. Each block needs the other body, mag, cock and stock objects
	/// assigned whenever Body1 is.
	/// </summary>
	public void ResetHands()
	{
		if (networkView.isMine)
		{
			ifnOutOfBulletsState = 0;
			ifnWeaponClickState = 0;
			if ((bool)SMGBody1)
			{
				// The lookup is retried only while the cached renderer tests false, so later calls
				// reuse the cached components.
				if (!Boo.Lang.Runtime.RuntimeServices.ToBool(SMGRenderer1))
				{
					SMGRenderer1 = SMGBody1.GetComponent(typeof(UnityEngine.SkinnedMeshRenderer));
					SMGRenderer2 = SMGBody2.GetComponent(typeof(UnityEngine.SkinnedMeshRenderer));
					SMGRenderer3 = SMGBody3.GetComponent(typeof(UnityEngine.SkinnedMeshRenderer));
				}
				if (Boo.Lang.Runtime.RuntimeServices.ToBool(SMGRenderer1))
				{
					Boo.Lang.Runtime.RuntimeServices.SetProperty(SMGRenderer1, "updateWhenOffscreen", false);
					Boo.Lang.Runtime.RuntimeServices.SetProperty(SMGRenderer2, "updateWhenOffscreen", false);
					Boo.Lang.Runtime.RuntimeServices.SetProperty(SMGRenderer3, "updateWhenOffscreen", false);
					Boo.Lang.Runtime.RuntimeServices.SetProperty(SMGRenderer2, "enabled", false);
					Boo.Lang.Runtime.RuntimeServices.SetProperty(SMGRenderer3, "enabled", false);
				}
				if (!Boo.Lang.Runtime.RuntimeServices.ToBool(SMGMagRenderer))
				{
					SMGMagRenderer = SMGMag.GetComponent(typeof(UnityEngine.SkinnedMeshRenderer));
					SMGCockRenderer = SMGCock.GetComponent(typeof(UnityEngine.SkinnedMeshRenderer));
					SMGStockRenderer = SMGStock.GetComponent(typeof(UnityEngine.SkinnedMeshRenderer));
				}
				if (Boo.Lang.Runtime.RuntimeServices.ToBool(SMGMagRenderer))
				{
					Boo.Lang.Runtime.RuntimeServices.SetProperty(SMGMagRenderer, "updateWhenOffscreen", false);
					Boo.Lang.Runtime.RuntimeServices.SetProperty(SMGCockRenderer, "updateWhenOffscreen", false);
					Boo.Lang.Runtime.RuntimeServices.SetProperty(SMGStockRenderer, "updateWhenOffscreen", false);
				}
			}
			// Same pattern as the SMG block, for the Chrome model.
			if ((bool)ChromeBody1)
			{
				if (!Boo.Lang.Runtime.RuntimeServices.ToBool(ChromeRenderer1))
				{
					ChromeRenderer1 = ChromeBody1.GetComponent(typeof(UnityEngine.SkinnedMeshRenderer));
					ChromeRenderer2 = ChromeBody2.GetComponent(typeof(UnityEngine.SkinnedMeshRenderer));
					ChromeRenderer3 = ChromeBody3.GetComponent(typeof(UnityEngine.SkinnedMeshRenderer));
				}
				if (Boo.Lang.Runtime.RuntimeServices.ToBool(ChromeRenderer1))
				{
					Boo.Lang.Runtime.RuntimeServices.SetProperty(ChromeRenderer1, "updateWhenOffscreen", false);
					Boo.Lang.Runtime.RuntimeServices.SetProperty(ChromeRenderer2, "updateWhenOffscreen", false);
					Boo.Lang.Runtime.RuntimeServices.SetProperty(ChromeRenderer3, "updateWhenOffscreen", false);
					Boo.Lang.Runtime.RuntimeServices.SetProperty(ChromeRenderer2, "enabled", false);
					Boo.Lang.Runtime.RuntimeServices.SetProperty(ChromeRenderer3, "enabled", false);
				}
				if (!Boo.Lang.Runtime.RuntimeServices.ToBool(ChromeMagRenderer))
				{
					ChromeMagRenderer = ChromeMag.GetComponent(typeof(UnityEngine.SkinnedMeshRenderer));
					ChromeCockRenderer = ChromeCock.GetComponent(typeof(UnityEngine.SkinnedMeshRenderer));
					ChromeStockRenderer = ChromeStock.GetComponent(typeof(UnityEngine.SkinnedMeshRenderer));
				}
				if (Boo.Lang.Runtime.RuntimeServices.ToBool(ChromeMagRenderer))
				{
					Boo.Lang.Runtime.RuntimeServices.SetProperty(ChromeMagRenderer, "updateWhenOffscreen", false);
					Boo.Lang.Runtime.RuntimeServices.SetProperty(ChromeCockRenderer, "updateWhenOffscreen", false);
					Boo.Lang.Runtime.RuntimeServices.SetProperty(ChromeStockRenderer, "updateWhenOffscreen", false);
				}
			}
			// Same pattern as the SMG block, for the Carbine model.
			if ((bool)CarbineBody1)
			{
				if (!Boo.Lang.Runtime.RuntimeServices.ToBool(CarbineRenderer1))
				{
					CarbineRenderer1 = CarbineBody1.GetComponent(typeof(UnityEngine.SkinnedMeshRenderer));
					CarbineRenderer2 = CarbineBody2.GetComponent(typeof(UnityEngine.SkinnedMeshRenderer));
					CarbineRenderer3 = CarbineBody3.GetComponent(typeof(UnityEngine.SkinnedMeshRenderer));
				}
				if (Boo.Lang.Runtime.RuntimeServices.ToBool(CarbineRenderer1))
				{
					Boo.Lang.Runtime.RuntimeServices.SetProperty(CarbineRenderer1, "updateWhenOffscreen", false);
					Boo.Lang.Runtime.RuntimeServices.SetProperty(CarbineRenderer2, "updateWhenOffscreen", false);
					Boo.Lang.Runtime.RuntimeServices.SetProperty(CarbineRenderer3, "updateWhenOffscreen", false);
					Boo.Lang.Runtime.RuntimeServices.SetProperty(CarbineRenderer2, "enabled", false);
					Boo.Lang.Runtime.RuntimeServices.SetProperty(CarbineRenderer3, "enabled", false);
				}
				if (!Boo.Lang.Runtime.RuntimeServices.ToBool(CarbineMagRenderer))
				{
					CarbineMagRenderer = CarbineMag.GetComponent(typeof(UnityEngine.SkinnedMeshRenderer));
					CarbineCockRenderer = CarbineCock.GetComponent(typeof(UnityEngine.SkinnedMeshRenderer));
					CarbineStockRenderer = CarbineStock.GetComponent(typeof(UnityEngine.SkinnedMeshRenderer));
				}
				if (Boo.Lang.Runtime.RuntimeServices.ToBool(CarbineMagRenderer))
				{
					Boo.Lang.Runtime.RuntimeServices.SetProperty(CarbineMagRenderer, "updateWhenOffscreen", false);
					Boo.Lang.Runtime.RuntimeServices.SetProperty(CarbineCockRenderer, "updateWhenOffscreen", false);
					Boo.Lang.Runtime.RuntimeServices.SetProperty(CarbineStockRenderer, "updateWhenOffscreen", false);
				}
			}
			// Same pattern as the SMG block, for the Prime model.
			if ((bool)PrimeBody1)
			{
				if (!Boo.Lang.Runtime.RuntimeServices.ToBool(PrimeRenderer1))
				{
					PrimeRenderer1 = PrimeBody1.GetComponent(typeof(UnityEngine.SkinnedMeshRenderer));
					PrimeRenderer2 = PrimeBody2.GetComponent(typeof(UnityEngine.SkinnedMeshRenderer));
					PrimeRenderer3 = PrimeBody3.GetComponent(typeof(UnityEngine.SkinnedMeshRenderer));
				}
				if (Boo.Lang.Runtime.RuntimeServices.ToBool(PrimeRenderer1))
				{
					Boo.Lang.Runtime.RuntimeServices.SetProperty(PrimeRenderer1, "updateWhenOffscreen", false);
					Boo.Lang.Runtime.RuntimeServices.SetProperty(PrimeRenderer2, "updateWhenOffscreen", false);
					Boo.Lang.Runtime.RuntimeServices.SetProperty(PrimeRenderer3, "updateWhenOffscreen", false);
					Boo.Lang.Runtime.RuntimeServices.SetProperty(PrimeRenderer2, "enabled", false);
					Boo.Lang.Runtime.RuntimeServices.SetProperty(PrimeRenderer3, "enabled", false);
				}
				if (!Boo.Lang.Runtime.RuntimeServices.ToBool(PrimeMagRenderer))
				{
					PrimeMagRenderer = PrimeMag.GetComponent(typeof(UnityEngine.SkinnedMeshRenderer));
					PrimeCockRenderer = PrimeCock.GetComponent(typeof(UnityEngine.SkinnedMeshRenderer));
					PrimeStockRenderer = PrimeStock.GetComponent(typeof(UnityEngine.SkinnedMeshRenderer));
				}
				if (Boo.Lang.Runtime.RuntimeServices.ToBool(PrimeMagRenderer))
				{
					Boo.Lang.Runtime.RuntimeServices.SetProperty(PrimeMagRenderer, "updateWhenOffscreen", false);
					Boo.Lang.Runtime.RuntimeServices.SetProperty(PrimeCockRenderer, "updateWhenOffscreen", false);
					Boo.Lang.Runtime.RuntimeServices.SetProperty(PrimeStockRenderer, "updateWhenOffscreen", false);
				}
			}
		}
	}
	/// <summary>
	/// Runs only on remote copies. It destroys objects under each weapon child, waiting 0.1 s after
	/// each Destroy so the work is spread over many frames; the weapon children themselves stay.
	/// </summary>
	public IEnumerator fnDestoryAll()
	{
		if (!networkView.isMine)
		{
			for (int weaponIndex = 0; weaponIndex < transform.childCount; weaponIndex = checked(weaponIndex + 1))
			{
				for (int partIndex = 0; partIndex < transform.GetChild(weaponIndex).gameObject.transform.childCount; partIndex = checked(partIndex + 1))
				{
					UnityEngine.Object.Destroy(transform.GetChild(weaponIndex).gameObject.transform.GetChild(partIndex).gameObject);
					yield return new UnityEngine.WaitForSeconds(0.1f);
				}
			}
		}
	}
	/// <summary>
	/// Owner only. It finds "_Local_Settings" by name once and caches its "LocalSettings"
	/// component. On remote copies LocalSettingsScript stays null, so OnGUI draws nothing and
	/// fnGuiUpdate skips the settings reads.
	/// </summary>
	public void GetLocalSettings()
	{
		if (networkView.isMine)
		{
			if (this.LocalSettings == null)
				this.LocalSettings = UnityEngine.GameObject.Find("_Local_Settings");
			if ((bool)this.LocalSettings && LocalSettingsScript == null)
				LocalSettingsScript = this.LocalSettings.GetComponent("LocalSettings");
		}
	}
	/// <summary>
	/// Casts a ray forward from this transform. If it hits a rigidbody whose collider name contains
	/// "player_", it copies that player's name, team, health and state into LocalSettings for
	/// display; otherwise it clears sPointName once. The guard flag limits this to one pass per 0.1
	/// s, even though Update starts it every frame.
	/// </summary>
	public IEnumerator fnPointName()
	{
		if (TheTransform == null)
			TheTransform = transform;
		if (iPointNameState != 0 || TheTransform == null)
			yield break;
		iPointNameState = 1;
		// Every layer except 20 takes part in the raycast.
		int layerMask = 1 << 20;
		layerMask = ~layerMask;
		direction = TheTransform.TransformDirection(UnityEngine.Vector3.forward);
		if (UnityEngine.Physics.Raycast(TheTransform.position, (UnityEngine.Vector3)direction, out hit, range, layerMask))
		{
			if ((bool)hit.rigidbody)
			{
				TempLastCollider = (string)Boo.Lang.Runtime.RuntimeServices.Coerce(Boo.Lang.Runtime.RuntimeServices.GetProperty(hit.collider, "name"), typeof(string));
				if (TempLastCollider.Contains("player_"))
				{
					// GameObject.Find and GetComponent run only when the aimed-at name changes,
					// not on every pass.
					if (TempLastCollider2 != TempLastCollider)
					{
						TempLastCollider2 = TempLastCollider;
						PointNameTarget = UnityEngine.GameObject.Find(TempLastCollider);
						PointNameTargetTransform = PointNameTarget.transform;
						PointNameTargetScript = null;
						if (PointNameTarget != null)
							PointNameTargetScript = PointNameTarget.GetComponent("sFPSWalker");
					}
					if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(PointNameTargetScript, null) && !Boo.Lang.Runtime.RuntimeServices.EqualityOperator(LocalSettingsScript, null))
					{
						Boo.Lang.Runtime.RuntimeServices.SetProperty(LocalSettingsScript, "sPointName", Boo.Lang.Runtime.RuntimeServices.GetProperty(PointNameTargetScript, "sPlayer1Name"));
						Boo.Lang.Runtime.RuntimeServices.SetProperty(LocalSettingsScript, "iPointNameColor", Boo.Lang.Runtime.RuntimeServices.GetProperty(PointNameTargetScript, "sPlayer1Team"));
						Boo.Lang.Runtime.RuntimeServices.SetProperty(LocalSettingsScript, "iPointUnderdog", Boo.Lang.Runtime.RuntimeServices.GetProperty(PointNameTargetScript, "sPlayer1Underdog"));
						Boo.Lang.Runtime.RuntimeServices.SetProperty(LocalSettingsScript, "iPointOnFire", Boo.Lang.Runtime.RuntimeServices.GetProperty(PointNameTargetScript, "sPlayer1OnFire"));
						// A player with spawn immunity is reported with a health of 777 +
						// TheOffset instead of the real value.
						if (Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.GetProperty(PointNameTargetScript, "bSpawnImmunity")))
							Boo.Lang.Runtime.RuntimeServices.SetProperty(LocalSettingsScript, "iPointNameHealth", checked(777 + TheOffset));
						else
							Boo.Lang.Runtime.RuntimeServices.SetProperty(LocalSettingsScript, "iPointNameHealth", Boo.Lang.Runtime.RuntimeServices.GetProperty(PointNameTargetScript, "sPlayer1Health"));
						Boo.Lang.Runtime.RuntimeServices.SetProperty(LocalSettingsScript, "bPointIsAlive", Boo.Lang.Runtime.RuntimeServices.GetProperty(PointNameTargetScript, "bAlive"));
						Boo.Lang.Runtime.RuntimeServices.SetProperty(LocalSettingsScript, "sPointAnimState", Boo.Lang.Runtime.RuntimeServices.GetProperty(PointNameTargetScript, "animstate"));
						if ((bool)PointNameTargetTransform)
						{
							Boo.Lang.Runtime.RuntimeServices.SetProperty(LocalSettingsScript, "iPointAngle", UnityEngine.Vector3.Angle(PointNameTargetTransform.forward, TheTransform.forward));
							Boo.Lang.Runtime.RuntimeServices.SetProperty(LocalSettingsScript, "iPointDistance", UnityEngine.Vector3.Distance(PointNameTargetTransform.position, TheTransform.position));
						}
						else
						{
							// Used only when the target has no transform: an angle of 360 and a
							// distance of 1000.
							Boo.Lang.Runtime.RuntimeServices.SetProperty(LocalSettingsScript, "iPointAngle", 360);
							Boo.Lang.Runtime.RuntimeServices.SetProperty(LocalSettingsScript, "iPointDistance", 1000);
						}
					}
				}
				else
				{
					// sPointName is cleared only on the change from a player to something else, so
					// it is not rewritten on every pass.
					TempLastCollider = String.Empty;
					if (TempLastCollider2 != TempLastCollider)
					{
						TempLastCollider2 = TempLastCollider;
						Boo.Lang.Runtime.RuntimeServices.SetProperty(LocalSettingsScript, "sPointName", TempLastCollider2);
					}
				}
			}
			else
			{
				TempLastCollider = String.Empty;
				if (TempLastCollider2 != TempLastCollider)
				{
					TempLastCollider2 = TempLastCollider;
					Boo.Lang.Runtime.RuntimeServices.SetProperty(LocalSettingsScript, "sPointName", TempLastCollider2);
				}
			}
		}
		else
		{
			TempLastCollider = String.Empty;
			if (TempLastCollider2 != TempLastCollider)
			{
				TempLastCollider2 = TempLastCollider;
				Boo.Lang.Runtime.RuntimeServices.SetProperty(LocalSettingsScript, "sPointName", TempLastCollider2);
			}
		}
		// The guard is released only after this wait, so the next Update can start a new pass.
		yield return new UnityEngine.WaitForSeconds(0.1f);
		iPointNameState = 0;
	}
	/// <summary>
	/// Settings and HUD state are refreshed before any input is handled, so key bindings and
	/// toggles from LocalSettings are current for this frame.
	/// </summary>
	public void Update()
	{
		GetLocalSettings();
		fnGuiUpdate();
		iGuiFrameSkip = checked(iGuiFrameSkip + 1);
		if (iGuiFrameSkip > 10)
			iGuiFrameSkip = 10;
		if (iGuiFrameSkip < 0)
			iGuiFrameSkip = 0;
		// Owner only, starting from the first counted frame. Each coroutine started here returns
		// at once while its own guard flag is set.
		if (networkView.isMine && !(iGuiFrameSkip < 1))
		{
			StartCoroutine(fnPointName());
			StartCoroutine(TimedWeaponRefresh());
			iSinceChat = Boo.Lang.Runtime.RuntimeServices.UnboxSingle(Boo.Lang.Runtime.RuntimeServices.GetProperty(LocalSettingsScript, "iSinceChat"));
			// Weapon keys work only when LocalSettings' ShowGUI tests false and iShowChat -
			// TheOffset is 1 or less.
			if (!Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.GetProperty(LocalSettingsScript, "ShowGUI")) && Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_LessThanOrEqual", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", Boo.Lang.Runtime.RuntimeServices.GetProperty(LocalSettingsScript, "iShowChat"), TheOffset), 1)))
			{
				if (Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.Invoke(typeof(UnityEngine.Input), "GetKey", new object[]{Boo.Lang.Runtime.RuntimeServices.GetProperty(LocalSettingsScript, "KeyFire1")})) && CurrentWeaponScript != null)
				{
					TempWeaponState = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", Boo.Lang.Runtime.RuntimeServices.GetProperty(CurrentWeaponScript, "WeaponState"), TheOffset));
					TempBulletsLeft = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", Boo.Lang.Runtime.RuntimeServices.GetProperty(CurrentWeaponScript, "bulletsLeft"), TheOffset));
					// Bullets above 0 with state 0 fires. No bullets with state 0 plays the empty
					// sound and the click, each limited by its own timer. Any other state ignores
					// the key.
					if (TempBulletsLeft > 0 && TempWeaponState == 0)
					{
						// The index must be between 0 and 50 before GetChild is called.
						if (checked(!(SelectedWeapon - TheOffset < 0) && !(SelectedWeapon - TheOffset > 50)))
							transform.GetChild(checked(SelectedWeapon - TheOffset)).SendMessage("Fire");
					}
					else
					{
						if (!(TempBulletsLeft > 0) && TempWeaponState == 0)
						{
							StartCoroutine(fnOutOfBullets());
							StartCoroutine(fnWeaponClick());
						}
					}
				}
				// The RPG key needs an RPG level of 1 or more after subtracting TheOffset, a
				// current weapon script, and at least 0.5 s since chat.
				if (Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", Boo.Lang.Runtime.RuntimeServices.GetProperty(LocalSettingsScript, "sPlayer1RPG"), TheOffset), 1)) && Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.Invoke(typeof(UnityEngine.Input), "GetKey", new object[]{Boo.Lang.Runtime.RuntimeServices.GetProperty(LocalSettingsScript, "KeyRPG")})) && Boo.Lang.Runtime.RuntimeServices.ToBool(CurrentWeaponScript) && !(iSinceChat < 0.5f))
				{
					TempWeaponState = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", Boo.Lang.Runtime.RuntimeServices.GetProperty(CurrentWeaponScript, "WeaponState"), TheOffset));
					// In the editor, with a debug level of at least 431 after the offset, fewer
					// than 2 RPG shots are topped up to 99, stored with the offset added.
					if (UnityEngine.Application.isEditor && Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", Boo.Lang.Runtime.RuntimeServices.GetProperty(LocalSettingsScript, "sPlayer1Debug"), TheOffset), 431)) && Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_LessThan", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", Boo.Lang.Runtime.RuntimeServices.GetProperty(LocalSettingsScript, "sPlayer1RPGBullets"), TheOffset), 2)))
						Boo.Lang.Runtime.RuntimeServices.SetProperty(LocalSettingsScript, "sPlayer1RPGBullets", checked(99 + TheOffset));
					if (checked(TempWeaponState == 0 && !(SelectedWeapon - TheOffset < 0) && !(SelectedWeapon - TheOffset > 50)))
					{
						// Level 1 throws a nade. Otherwise character 2 fires a hadouken, and
						// everything else, level 3 included, fires the RPG.
						if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", Boo.Lang.Runtime.RuntimeServices.GetProperty(LocalSettingsScript, "sPlayer1RPG"), TheOffset), 1))
							transform.GetChild(checked(SelectedWeapon - TheOffset)).SendMessage("Nade");
						else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", Boo.Lang.Runtime.RuntimeServices.GetProperty(LocalSettingsScript, "sPlayer1Char"), TheOffset), 2))
							transform.GetChild(checked(SelectedWeapon - TheOffset)).SendMessage("Hadouken");
						else
							transform.GetChild(checked(SelectedWeapon - TheOffset)).SendMessage("RPG");
					}
				}
				// StartCoroutine runs the check up to its first wait at once, so a bAutoReload it
				// sets is seen by the reload test on the next line in this same frame.
				StartCoroutine(fnCheckIfNeedAutoReload());
				// Parsed as (reload key and chat at least 0.5 s ago) or bAutoReload, so an auto
				// reload ignores the chat delay.
				if (Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.Invoke(typeof(UnityEngine.Input), "GetKey", new object[]{Boo.Lang.Runtime.RuntimeServices.GetProperty(LocalSettingsScript, "KeyReload")})) && iSinceChat >= 0.5f || bAutoReload)
				{
					bAutoReload = false;
					if (CurrentWeaponScript != null)
					{
						TempWeaponState = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", Boo.Lang.Runtime.RuntimeServices.GetProperty(CurrentWeaponScript, "WeaponState"), TheOffset));
						// A reload is sent only while the weapon state is below 2; the 1 passed to
						// Reload goes to whatever handles that message on the child.
						if (checked(TempWeaponState < 2 && !(SelectedWeapon - TheOffset < 0) && !(SelectedWeapon - TheOffset > 50)))
						{
							transform.GetChild(checked(SelectedWeapon - TheOffset)).SendMessage("Reload", 1);
							bFCNoBullets = false;
						}
					}
				}
				// Debug keys for a debug level of at least 431 after the offset. "2" jumps to
				// index 1, and "3" steps up one index, wrapping from 11 back to 3.
				if (LocalSettingsScript != null && Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", Boo.Lang.Runtime.RuntimeServices.GetProperty(LocalSettingsScript, "sPlayer1Debug"), TheOffset), 431)))
				{
					if (UnityEngine.Input.GetKeyDown("2"))
					{
						SelectedWeapon = checked(1 + TheOffset);
						// The walker keeps the offset value while the RPC carries the plain index,
						// so both sides agree on the selection.
						Boo.Lang.Runtime.RuntimeServices.SetProperty(sFPSWalkerScript, "sPlayer1Weapon", SelectedWeapon);
						networkView.RPC("SelectWeapon", UnityEngine.RPCMode.All, new object[]{checked(SelectedWeapon - TheOffset)});
					}
					else
					{
						if (UnityEngine.Input.GetKeyDown("3") && !(iSinceChat < 0.5f))
						{
							SelectedWeapon = checked(SelectedWeapon + 1);
							if (SelectedWeapon > checked(11 + TheOffset))
								SelectedWeapon = checked(3 + TheOffset);
							Boo.Lang.Runtime.RuntimeServices.SetProperty(sFPSWalkerScript, "sPlayer1Weapon", SelectedWeapon);
							networkView.RPC("SelectWeapon", UnityEngine.RPCMode.All, new object[]{checked(SelectedWeapon - TheOffset)});
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Plays the out-of-bullets sound at most once every 10 s while the trigger is held on an empty
	/// weapon.
	/// </summary>
	public IEnumerator fnOutOfBullets()
	{
		if (ifnOutOfBulletsState == 0)
		{
			ifnOutOfBulletsState = 1;
			PlayerNode.SendMessage("SoundOutOfBullets", UnityEngine.SendMessageOptions.DontRequireReceiver);
			yield return new UnityEngine.WaitForSeconds(10f);
			ifnOutOfBulletsState = 0;
		}
	}
	/// <summary>
	/// Limits the empty click to one every 0.5 s.
	/// </summary>
	public IEnumerator fnWeaponClick()
	{
		if (ifnWeaponClickState == 0)
		{
			ifnWeaponClickState = 1;
			PlayerNode.SendMessage("SoundWeaponClick", UnityEngine.SendMessageOptions.DontRequireReceiver);
			yield return new UnityEngine.WaitForSeconds(0.5f);
			ifnWeaponClickState = 0;
		}
	}
	/// <summary>
	/// Checks at most once every 3 s. Reserve ammo of 0 or less sets bFCNoBullets; otherwise an
	/// empty magazine sets bAutoReload, which Update uses up by sending Reload.
	/// </summary>
	public IEnumerator fnCheckIfNeedAutoReload()
	{
		if (iFCIfNeededState == 0 && !Boo.Lang.Runtime.RuntimeServices.EqualityOperator(CurrentWeaponScript, null))
		{
			iFCIfNeededState = 1;
			if (Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_LessThanOrEqual", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", Boo.Lang.Runtime.RuntimeServices.GetProperty(CurrentWeaponScript, "ammo"), TheOffset), 0)))
				bFCNoBullets = true;
			else if (Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_LessThanOrEqual", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", Boo.Lang.Runtime.RuntimeServices.GetProperty(CurrentWeaponScript, "bulletsLeft"), TheOffset), 0)))
				bAutoReload = true;
			yield return new UnityEngine.WaitForSeconds(3f);
			iFCIfNeededState = 0;
		}
	}
	/// <summary>
	/// Deactivates each child's whole hierarchy, then reactivates only the child object itself, so
	/// its descendants stay inactive.
	/// </summary>
	public void EnableSingleChildren()
	{
		for (int i = 0; i < transform.childCount; i = checked(i + 1))
		{
			transform.GetChild(i).gameObject.SetActiveRecursively(false);
			transform.GetChild(i).gameObject.active = true;
		}
	}
	/// <summary>
	/// Runs on every peer. The owner turns all weapon parts off, activates the child at index with
	/// its hierarchy, picks its script, sends DrawWeapon and deactivates the other children. Remote
	/// peers only forward the index to PlayerNode.
	/// </summary>
	[UnityEngine.RPC]
	public void SelectWeapon(int index)
	{
		if (networkView.isMine)
			gameObject.BroadcastMessage("fnAllWeaponPartsOff", UnityEngine.SendMessageOptions.DontRequireReceiver);
		for (int i = 0; i < transform.childCount; i = checked(i + 1))
		{
			if (i == index)
			{
				if (networkView.isMine)
				{
					// The name "null" marks the state with no script. With an index that matches
					// no child, this block never runs and CurrentWeaponScript keeps its previous
					// value.
					CurrentWeaponScript = null;
					CurrentWeaponScriptName = "null";
					// A child with an Animation component uses "_MachineGun" as its script; any
					// other child uses "_Weapon".
					aTempAnimation = (UnityEngine.Animation)transform.GetChild(i).gameObject.GetComponent(typeof(UnityEngine.Animation));
					if ((bool)aTempAnimation)
						CurrentWeaponScript = transform.GetChild(i).gameObject.GetComponent("_MachineGun");
					else
						CurrentWeaponScript = transform.GetChild(i).gameObject.GetComponent("_Weapon");
					if (Boo.Lang.Runtime.RuntimeServices.ToBool(CurrentWeaponScript))
						CurrentWeaponScriptName = (string)Boo.Lang.Runtime.RuntimeServices.Coerce(Boo.Lang.Runtime.RuntimeServices.GetProperty(CurrentWeaponScript, "name"), typeof(string));
					transform.GetChild(i).gameObject.SetActiveRecursively(true);
					transform.GetChild(i).SendMessage("DrawWeapon", UnityEngine.SendMessageOptions.DontRequireReceiver);
					// Both sound guards are cleared so the newly drawn weapon can click or warn at
					// once.
					ifnOutOfBulletsState = 0;
					ifnWeaponClickState = 0;
				}
				if (!networkView.isMine)
				{
					if (Boo.Lang.Runtime.RuntimeServices.ToBool(sFPSWalkerScript))
						PlayerNode.SendMessage("ActiveSecondary", Boo.Lang.Runtime.RuntimeServices.GetProperty(sFPSWalkerScript, "sPlayer1RagdollActiveSecondary"), UnityEngine.SendMessageOptions.DontRequireReceiver);
					PlayerNode.SendMessage("ActiveWeapon", i, UnityEngine.SendMessageOptions.DontRequireReceiver);
				}
			}
			else
			{
				if (networkView.isMine)
					transform.GetChild(i).gameObject.SetActiveRecursively(false);
			}
		}
	}
	/// <summary>
	/// Only remote copies pass the flash on to PlayerNode; the owner ignores it here.
	/// </summary>
	public void MuzzleFlash()
	{
		if (!networkView.isMine)
			PlayerNode.SendMessage("MuzzleFlash", UnityEngine.SendMessageOptions.DontRequireReceiver);
	}
	/// <summary>
	/// Owner only, from Update. Every 1.1 to 2.1 s, picked at random, it resends the plain weapon
	/// index to the other peers so late or out-of-step peers catch up.
	/// </summary>
	public IEnumerator TimedWeaponRefresh()
	{
		if (iTimedWeaponRefreshState == 0)
		{
			iTimedWeaponRefreshState = 1;
			yield return new UnityEngine.WaitForSeconds(UnityEngine.Random.Range(1.1f, 2.1f));
			iTimedWeaponRefreshState = 0;
			networkView.RPC("RefreshActiveWeapon", UnityEngine.RPCMode.Others, new object[]{checked(SelectedWeapon - TheOffset)});
		}
	}
	/// <summary>
	/// Repeats of the same index are dropped, so the periodic refresh reaches PlayerNode only on a
	/// change. BroadcastMessage here also reaches PlayerNode's descendants, unlike the SendMessage
	/// used in SelectWeapon.
	/// </summary>
	[UnityEngine.RPC]
	public void RefreshActiveWeapon(int TempActiveWeapon)
	{
		if (!(TempActiveWeaponLast == TempActiveWeapon))
		{
			TempActiveWeaponLast = TempActiveWeapon;
			if (Boo.Lang.Runtime.RuntimeServices.ToBool(sFPSWalkerScript))
				PlayerNode.SendMessage("ActiveSecondary", Boo.Lang.Runtime.RuntimeServices.GetProperty(sFPSWalkerScript, "sPlayer1RagdollActiveSecondary"), UnityEngine.SendMessageOptions.DontRequireReceiver);
			PlayerNode.BroadcastMessage("ActiveWeapon", TempActiveWeapon, UnityEngine.SendMessageOptions.DontRequireReceiver);
		}
	}
	/// <summary>
	/// Raises the shared nade counter in LocalSettings and builds
	/// "&lt;sPlayer1Name2&gt;_&lt;counter&gt;". For a Name2 of "P" and a counter going from 4 to 5,
	/// the name is "P_5"; fnFireRPG then makes it "rpg_bullet_P_5".
	/// </summary>
	public void GenerateNadeName()
	{
		Boo.Lang.Runtime.RuntimeServices.SetProperty(LocalSettingsScript, "sPlayer1NadeCounter", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", Boo.Lang.Runtime.RuntimeServices.GetProperty(LocalSettingsScript, "sPlayer1NadeCounter"), 1));
		iTempNadeCounter = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(Boo.Lang.Runtime.RuntimeServices.GetProperty(LocalSettingsScript, "sPlayer1NadeCounter"));
		sTempNadeName = (string)Boo.Lang.Runtime.RuntimeServices.Coerce(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", Boo.Lang.Runtime.RuntimeServices.GetProperty(LocalSettingsScript, "sPlayer1Name2"), "_"), iTempNadeCounter.ToString()), typeof(string));
	}
	/// <summary>
	/// Moves the origin to 3 units forward, takes its world pose, and has every peer spawn the RPG
	/// under one shared name. The origin is then reset to zero, not to the pose it had before.
	/// </summary>
	public void fnFireRPG()
	{
		if ((bool)BulletOriginTransform)
		{
			BulletOriginTransform.localEulerAngles = RPGAngleVector;
			BulletOriginTransform.localPosition = new UnityEngine.Vector3(0f, 0f, 3f);
			GenerateNadeName();
			// RPG level 3, after the offset, fires the flame variant and adds one to the walker's
			// iACIncendiaryFired.
			if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", Boo.Lang.Runtime.RuntimeServices.GetProperty(LocalSettingsScript, "sPlayer1RPG"), TheOffset), 3))
			{
				sTempNadeName = Boo.Lang.Runtime.RuntimeServices.op_Addition("rpg_bullet_flame_", sTempNadeName);
				if (Boo.Lang.Runtime.RuntimeServices.ToBool(sFPSWalkerScript))
					Boo.Lang.Runtime.RuntimeServices.SetProperty(sFPSWalkerScript, "iACIncendiaryFired", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", Boo.Lang.Runtime.RuntimeServices.GetProperty(sFPSWalkerScript, "iACIncendiaryFired"), 1));
			}
			else
			{
				sTempNadeName = Boo.Lang.Runtime.RuntimeServices.op_Addition("rpg_bullet_", sTempNadeName);
			}
			networkView.RPC("RPCInsantiateRPG", UnityEngine.RPCMode.All, new object[]{sTempNadeName, BulletOriginTransform.position, BulletOriginTransform.rotation});
			BulletOriginTransform.localPosition = new UnityEngine.Vector3(0f, 0f, 0f);
			BulletOriginTransform.localEulerAngles = new UnityEngine.Vector3(0f, 0f, 0f);
		}
	}
	/// <summary>
	/// Uses the same spawn offset, naming scheme and RPC as fnFireRPG, so the hadouken is also
	/// built from RPGPrefab; only the name prefix differs, and no counter is raised.
	/// </summary>
	public void fnFireHadouken()
	{
		if ((bool)BulletOriginTransform)
		{
			BulletOriginTransform.localEulerAngles = RPGAngleVector;
			BulletOriginTransform.localPosition = new UnityEngine.Vector3(0f, 0f, 3f);
			GenerateNadeName();
			if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", Boo.Lang.Runtime.RuntimeServices.GetProperty(LocalSettingsScript, "sPlayer1RPG"), TheOffset), 3))
				sTempNadeName = Boo.Lang.Runtime.RuntimeServices.op_Addition("rpg_bullet_hadouken_flame_", sTempNadeName);
			else
				sTempNadeName = Boo.Lang.Runtime.RuntimeServices.op_Addition("rpg_bullet_hadouken_", sTempNadeName);
			networkView.RPC("RPCInsantiateRPG", UnityEngine.RPCMode.All, new object[]{sTempNadeName, BulletOriginTransform.position, BulletOriginTransform.rotation});
			BulletOriginTransform.localPosition = new UnityEngine.Vector3(0f, 0f, 0f);
			BulletOriginTransform.localEulerAngles = new UnityEngine.Vector3(0f, 0f, 0f);
		}
	}
	/// <summary>
	/// Each peer spawns its own copy from the sender's position and rotation and gives it the
	/// sender's name, so every peer can refer to the projectile by that name.
	/// </summary>
	[UnityEngine.RPC]
	public void RPCInsantiateRPG(string tsTempNadeName, UnityEngine.Vector3 vTempPos, UnityEngine.Quaternion qTempRot)
	{
		clone_nade_prefab = (UnityEngine.Transform)UnityEngine.Object.Instantiate(RPGPrefab, vTempPos, qTempRot);
		((UnityEngine.GameObject)clone_nade_prefab.gameObject).name = tsTempNadeName;
	}
	/// <summary>
	/// Like fnFireRPG but with NadeAngleVector and the "nade_bullet_" prefix, and without the flame
	/// variant.
	/// </summary>
	public void fnFireNade()
	{
		if ((bool)BulletOriginTransform)
		{
			BulletOriginTransform.localEulerAngles = NadeAngleVector;
			BulletOriginTransform.localPosition = new UnityEngine.Vector3(0f, 0f, 3f);
			GenerateNadeName();
			sTempNadeName = Boo.Lang.Runtime.RuntimeServices.op_Addition("nade_bullet_", sTempNadeName);
			networkView.RPC("RPCInsantiateNade", UnityEngine.RPCMode.All, new object[]{sTempNadeName, BulletOriginTransform.position, BulletOriginTransform.rotation});
			BulletOriginTransform.localPosition = new UnityEngine.Vector3(0f, 0f, 0f);
			BulletOriginTransform.localEulerAngles = new UnityEngine.Vector3(0f, 0f, 0f);
		}
	}
	/// <summary>
	/// After spawning, the nade is tilted 20 degrees lower on x on every peer before it is named.
	/// </summary>
	[UnityEngine.RPC]
	public void RPCInsantiateNade(string tsTempNadeName, UnityEngine.Vector3 vTempPos, UnityEngine.Quaternion qTempRot)
	{
		clone_nade_prefab = (UnityEngine.Transform)UnityEngine.Object.Instantiate(NadePrefab, vTempPos, qTempRot);
		UnityEngine.Vector3 nadeAngles = clone_nade_prefab.transform.localEulerAngles;
		nadeAngles.x = nadeAngles.x - 20;
		clone_nade_prefab.transform.localEulerAngles = nadeAngles;
		((UnityEngine.GameObject)clone_nade_prefab.gameObject).name = tsTempNadeName;
	}
	/// <summary>
	/// Sends the weapon name with the current TheTempShotRotation and TheRandomRange, so each
	/// peer's matching weapon fires with the same values.
	/// </summary>
	public void TheFireOneShot(string tsWeaponName)
	{
		networkView.RPC("RPCFireOneShot", UnityEngine.RPCMode.All, new object[]{tsWeaponName, TheTempShotRotation, TheRandomRange});
	}
	/// <summary>
	/// Finds the child whose name matches the weapon (the last match wins if several share it) and
	/// caches its "_Weapon" script. Then it copies the shot values onto that script and sends
	/// TheFireOneShot. If no child matches, the name check below stops the shot.
	/// </summary>
	[UnityEngine.RPC]
	public void RPCFireOneShot(string tsWeapName, UnityEngine.Quaternion tTheTempShotRotation, float tTheRandomRange)
	{
		if (sLastWeaponName != tsWeapName || !Boo.Lang.Runtime.RuntimeServices.ToBool(sLastWeaponScript))
		{
			if (!(bool)TheTransform)
				TheTransform = transform;
			for (int i = 0; i < TheTransform.childCount; i = checked(i + 1))
				if (((UnityEngine.GameObject)TheTransform.GetChild(i).gameObject).name == tsWeapName)
				{
					sLastWeaponName = tsWeapName;
					sLastWeaponScript = TheTransform.GetChild(i).gameObject.GetComponent("_Weapon");
				}
		}
		if (Boo.Lang.Runtime.RuntimeServices.ToBool(sLastWeaponScript) && sLastWeaponName == tsWeapName)
		{
			Boo.Lang.Runtime.RuntimeServices.SetProperty(sLastWeaponScript, "TheTempShotRotation", tTheTempShotRotation);
			Boo.Lang.Runtime.RuntimeServices.SetProperty(sLastWeaponScript, "TheRandomRange", tTheRandomRange);
			((UnityEngine.Component)sLastWeaponScript).SendMessage("TheFireOneShot", tsWeapName, UnityEngine.SendMessageOptions.DontRequireReceiver);
			RPCFireOneShotCount = checked(RPCFireOneShotCount + 1);
			if (RPCFireOneShotCount > 10000)
				RPCFireOneShotCount = 0;
		}
	}
	/// <summary>
	/// Same pattern as TheFireOneShot, for the sound index in TheSound.
	/// </summary>
	public void fnTheSound(string tSoundWeaponName)
	{
		networkView.RPC("RPCTheSound", UnityEngine.RPCMode.All, new object[]{tSoundWeaponName, TheSound});
	}
	/// <summary>
	/// Uses the same cached lookup as RPCFireOneShot and then passes the sound index to the
	/// weapon's fnTheSound.
	/// </summary>
	[UnityEngine.RPC]
	public void RPCTheSound(string tSoundWeapName, int tTheSound)
	{
		if (sLastWeaponName != tSoundWeapName || !Boo.Lang.Runtime.RuntimeServices.ToBool(sLastWeaponScript))
		{
			if (!(bool)TheTransform)
				TheTransform = transform;
			for (int i = 0; i < TheTransform.childCount; i = checked(i + 1))
				if (((UnityEngine.GameObject)TheTransform.GetChild(i).gameObject).name == tSoundWeapName)
				{
					sLastWeaponName = tSoundWeapName;
					sLastWeaponScript = TheTransform.GetChild(i).gameObject.GetComponent("_Weapon");
				}
		}
		if (Boo.Lang.Runtime.RuntimeServices.ToBool(sLastWeaponScript) && sLastWeaponName == tSoundWeapName)
		{
			Boo.Lang.Runtime.RuntimeServices.SetProperty(sLastWeaponScript, "TheSound", tTheSound);
			((UnityEngine.Component)sLastWeaponScript).SendMessage("fnTheSound", tSoundWeapName, UnityEngine.SendMessageOptions.DontRequireReceiver);
			RPCTheSoundCount = checked(RPCTheSoundCount + 1);
			if (RPCTheSoundCount > 10000)
				RPCTheSoundCount = 0;
		}
	}
	public void Main()
	{
	}
}
