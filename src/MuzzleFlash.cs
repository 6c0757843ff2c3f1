/*
 * Shows one weapon model at a time under this object and, on each firing, briefly shows a randomly
 * chosen, randomly scaled muzzle flash on it. Other scripts pick the weapon with ActiveWeapon and
 * the scope and RPG extras with ActiveSecondary. ActiveWeapon compares these against the values it
 * last applied and rebuilds the hierarchy only when one has changed. Firing arrives as the
 * "MuzzleFlash" message through the MuzzleFlashMessage base, which runs wn. A flash is shown by
 * moving it to the layer captured in Start and hidden by moving it to layer 8, and
 * MuzzleFlashState makes a second firing do nothing while a flash is visible.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MuzzleFlash : MuzzleFlashMessage {
	public int TheActiveWeapon = 0;
	public int LastActiveWeapon = 0;
	public int MuzzleFlashState = 0; //0 off, 1 on
	public int MuzzleRandom = 0;
	public float MuzzleSize = 0.1f;
	public int TheDefaultLayer = 0;
	
	public bool MuzzleFirstPerson = false;
	public Transform MuzzleTransform;
	
	/// <summary>
	/// Subtracted from the sPlayer1Char value before it is compared with 2 in ActiveWeapon.
	/// </summary>
	private int TheOffset = 4310431;
	
	public bool IntroMode = false; 
	
	public GameObject ScopeNode;
	public GameObject RPGNode;
	public GameObject FPSWalkerNode;
	private GameObject LocalSettings;
	/// <summary>
	/// Held as plain objects because the components are fetched by type name, so their values are
	/// read only through GetScriptValue.
	/// </summary>
	private object LocalSettingsScript;
	private object FPSWalkerScript;
	
	/// <summary>
	/// The Last fields start at -1, so the first ActiveWeapon call always applies the scope and RPG
	/// states.
	/// </summary>
	public int iScope = 0;
	public int iScopeLast = -1;
	public int iRPG = 0;
	public int iRPGLast = -1;
	public int TempActiveSecWeapon = -1;
	private int TempActiveWeaponLast = -1;
	
	/// <summary>
	/// -1 and -2 differ, so the first ActiveWeapon call sees a change even if LocalSettings is
	/// never found.
	/// </summary>
	private int iCustomSkins = -1;
	private int iCustomSkinsLast = -2;
	
	private bool IsSet(object script)
	{
		// Casting to UnityEngine.Object uses Unity's overloaded null test, so a destroyed
		// component counts as unset, as do null and any non-Unity object.
		return (script as UnityEngine.Object) != null;
	}
	
	private object GetScriptValue(object script, string name)
	{
		// Looks for a public field first, then a public property with the same name; if neither
		// exists, GetProperty returns null and the call throws.
		System.Reflection.FieldInfo field = script.GetType().GetField(name);
		if (field != null)
			return field.GetValue(script);
		
		return script.GetType().GetProperty(name).GetValue(script, null);
	}
	
	public void GetLocalSettings()
	{
		//just to be sure
		if (LocalSettings == null)
			LocalSettings = GameObject.Find("_Local_Settings");
	
		// Each lookup runs only while its target is still missing, so repeated calls are cheap and
		// retry a search that failed.
		if (LocalSettings && LocalSettingsScript == null)
			LocalSettingsScript = LocalSettings.GetComponent("LocalSettings");

		if (FPSWalkerNode && !IsSet(FPSWalkerScript))
			FPSWalkerScript = FPSWalkerNode.GetComponent("sFPSWalker");
	}
	
	public void Init()
	{
		if (!IntroMode)
		{
			GetLocalSettings();
			
			MuzzleFlashState = 0;
			// Resetting to -1 makes the next ActiveWeapon call re-apply the weapon even if its
			// index is unchanged.
			TempActiveWeaponLast = -1;
			HideFlashes();
			HideFlashesFirstPerson();
		}
	}
	
	public void Start()
	{
		if (!IntroMode)
		{
			// The layer is captured before Init so that wn can restore it when it shows a flash.
			TheDefaultLayer = this.gameObject.layer;
			Init();
		}
	}
	
	public void HideFlashesFirstPerson()
	{
		if (MuzzleFirstPerson == true)
		{ 
			// In first person the flashes are direct children 0 to 3; MuzzleFlashState serves as
			// the child index here and is left at 0.
			if (transform.childCount >= MuzzleFlashState+1)
			{
				MuzzleFlashState = 0;
				MuzzleTransform = transform.GetChild(MuzzleFlashState).transform as Transform;
				MuzzleTransform.gameObject.layer = 8;
				
				
				MuzzleFlashState = 1;
				MuzzleTransform = transform.GetChild(MuzzleFlashState).transform as Transform;
				MuzzleTransform.gameObject.layer = 8;
				
				MuzzleFlashState = 2;
				MuzzleTransform = transform.GetChild(MuzzleFlashState).transform as Transform;
				MuzzleTransform.gameObject.layer = 8;
				
				MuzzleFlashState = 3;
				MuzzleTransform = transform.GetChild(MuzzleFlashState).transform as Transform;
				MuzzleTransform.gameObject.layer = 8;
				
				MuzzleFlashState = 0;
			}
		}
	}
	
	public void HideFlashes()
	{
		if (MuzzleFirstPerson != true)
		{
			// In third person the flashes sit under child 1 of the weapon at LastActiveWeapon,
			// which is the weapon that last fired.
			if (transform.GetChild(LastActiveWeapon).transform.GetChild(1).transform.childCount >= MuzzleRandom+1)
			{
				MuzzleFlashState = 0;
				MuzzleRandom = 0;
				MuzzleTransform = transform.GetChild(LastActiveWeapon).transform.GetChild(1).transform.GetChild(MuzzleRandom).transform as Transform;
				MuzzleTransform.gameObject.layer = 8;
				
				MuzzleRandom = 1;
				MuzzleTransform = transform.GetChild(LastActiveWeapon).transform.GetChild(1).transform.GetChild(MuzzleRandom).transform as Transform;
				MuzzleTransform.gameObject.layer = 8;
				
				MuzzleRandom= 2;
				MuzzleTransform = transform.GetChild(LastActiveWeapon).transform.GetChild(1).transform.GetChild(MuzzleRandom).transform as Transform;
				MuzzleTransform.gameObject.layer = 8;
				
				MuzzleRandom = 3;
				MuzzleTransform = transform.GetChild(LastActiveWeapon).transform.GetChild(1).transform.GetChild(MuzzleRandom).transform as Transform;
				MuzzleTransform.gameObject.layer = 8;
				
				MuzzleFlashState = 0;
			}
		}
	}

	public void ActiveSecondary(int tTempActiveSecWeapon)
	{
		// Values are only stored here and take effect on the next ActiveWeapon call: 0 gives
		// neither, 1 gives the scope only, and 2 or more gives both, so 2 sets iScope = 1 and iRPG
		// = 1.
		iScope = 0;
		iRPG = 0;
		
		TempActiveSecWeapon = tTempActiveSecWeapon;
		
		if (tTempActiveSecWeapon >= 1)
			iScope = 1;
			
		if (tTempActiveSecWeapon >= 2)
			iRPG = 1;
	}
		
	public void ActiveWeapon(int TempActiveWeapon)
	{
		if (this.gameObject.active)
		{
			TheActiveWeapon = TempActiveWeapon;
			
			// If LocalSettings was never found, iCustomSkins keeps its previous value.
			if (IsSet(LocalSettingsScript))
				iCustomSkins = System.Convert.ToInt32(GetScriptValue(LocalSettingsScript, "iCustomSkins")); 

			if (TempActiveWeaponLast != TempActiveWeapon || iScope != iScopeLast || iRPG != iRPGLast || iCustomSkins != iCustomSkinsLast)
			{
				iScopeLast = iScope;
				iRPGLast = iRPG;
				iCustomSkinsLast = iCustomSkins;
				TempActiveWeaponLast = TempActiveWeapon;
		
				// Only the child whose index equals the weapon number stays active, so an index at
				// or beyond childCount hides every child.
				for (int i = 0; i < transform.childCount; i++)
				{   
					if (i == TempActiveWeaponLast)
					{
						transform.GetChild(i).gameObject.SetActiveRecursively(true);
					}
					else
					{
						transform.GetChild(i).gameObject.SetActiveRecursively(false);
					}
				}
				
				if (ScopeNode)
					if (iScope >= 1)
						ScopeNode.SetActiveRecursively(true);
					else
						ScopeNode.SetActiveRecursively(false);
						
				if (RPGNode)
				{
					if (iRPG >= 1)
						if (IsSet(FPSWalkerScript) && IsSet(LocalSettingsScript) && System.Convert.ToDouble(GetScriptValue(FPSWalkerScript, "sPlayer1Char")) - TheOffset == 2 && System.Convert.ToBoolean(GetScriptValue(LocalSettingsScript, "bCustomSkinsAllowed")) && System.Convert.ToDouble(GetScriptValue(LocalSettingsScript, "iCustomSkins")) >= 1)
							RPGNode.SetActiveRecursively(false);
						else
							RPGNode.SetActiveRecursively(true);
					else
						RPGNode.SetActiveRecursively(false);
				}

				// This hides the flashes of LastActiveWeapon, which may not be the weapon just
				// selected.
				HideFlashes();
			}
		}
	}

	//muzzle flash particles (the message "MuzzleFlash", joined through MuzzleFlashMessage below)
	public IEnumerator wn ()
	{
		//start flash
		if (MuzzleFlashState == 0 && TheActiveWeapon != 0)
		{
			//switch flash on
			MuzzleFlashState = 1;
			// Weapon 0 never reaches this point; the weapon is recorded here so HideFlashes later
			// targets the weapon that fired.
			LastActiveWeapon = TheActiveWeapon;
			// The integer Range excludes its upper bound, so the variant is 0, 1 or 2, and the
			// scale factor lies between 0.7 and 1.2.
			MuzzleRandom = Random.Range(0, 3);
			MuzzleSize = Random.Range(0.7f, 1.2f);
		
			if (MuzzleFirstPerson == false)
				MuzzleTransform = transform.GetChild(LastActiveWeapon).transform.GetChild(1).transform.GetChild(MuzzleRandom).transform as Transform;
			else
				MuzzleTransform = transform.GetChild(MuzzleRandom).transform as Transform;
				
			MuzzleTransform.localScale = new Vector3(MuzzleSize, MuzzleSize, MuzzleSize);
			MuzzleTransform.gameObject.layer = TheDefaultLayer;
			// The flash stays visible for 0.03 to 0.07 seconds, and any message arriving in that
			// time is skipped because MuzzleFlashState is 1.
			yield return new WaitForSeconds(Random.Range(0.03f, 0.07f));
			
			MuzzleTransform.gameObject.layer = 8;
			MuzzleFlashState = 0;
		}
		
		//network fix
		yield return null;
	}
	
	public void Main () {}
}

/// <summary>
/// C# forbids a method named like its class, so MuzzleFlash() became wn(); this base gives the
/// message "MuzzleFlash" its receiver back.
/// </summary>
public abstract class MuzzleFlashMessage : MonoBehaviour { public IEnumerator MuzzleFlash() { return ((global::MuzzleFlash)this).wn(); } }
