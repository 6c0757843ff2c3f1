/*
 * Scans every scene GameObject under this component's transform, including the object itself, and
 * calls fnDestroy on each one except ammo boxes, triggers and minimap objects. Named parts can get
 * a "-N" suffix from the hub's shared counter, and scale, floor, ladder and walkway references are
 * picked by name prefix. RemoveUniqueName undoes the suffix.
 */
using UnityEngine;

public partial class _Distructo_Prepare : MonoBehaviour
{
	
	public void UniqueNameCheck() {
	
		// A name is suffixed once at most: the object itself and names already holding a dash are
		// skipped. With the counter at 4, "root" becomes "root-5".
		if (TheGameObject != gameObject && !TheGameObject.name.Contains("-")) {
			
			if(!DistructoHubScript)
				FindDistructoHub();
			
			if (DistructoHubScript) {
			DistructoHubScript.DistroNameCount	+= 1;
			TheGameObject.name = TheGameObject.name + "-"+ DistructoHubScript.DistroNameCount;
			}
		}
	}
	
	public void RemoveUniqueName() {
		
		if (TheGameObject.name.Contains("-")) {
		// Keeps the text before the first dash, so "root-5" gives "root".
		aName = TheGameObject.name.Split("-"[0]);
		TheGameObject.name = aName[0];	
		}
	}
	
	public void fnPrepareInfo() {
		iTempCount = 0;
		bFirstTimeReset = false;
		
		GameObjectArray = FindObjectsOfType(typeof(GameObject));
		
		foreach (GameObject o in GameObjectArray ) {
			
			// The null test skips entries destroyed earlier in the loop.
			if(o && o.transform.IsChildOf(transform)) {
			
			TheGameObject = o;
			iTempCount += 1;
			
			if (!o.name.Contains("ammo_box") && !o.name.StartsWith("trigger") && !o.name.Contains("minimap"))
			fnDestroy();
			
			if ( o.name.Contains("root") ||
			  o.name.Contains("ammo_box") ||
			  o.name.Contains("trigger") ||
			  o.name.Contains("distructo_high") || 
			  o.name.Contains("distructo_low")
				  ) {
			
			if (GenerateUnique == true)
				UniqueNameCheck();
			
			}
			
			if (o.name.StartsWith("scale")) {
				TheScale1 = o.transform.localScale.x;
				TheScale0 = o.transform.localScale;
			}
			
			if (o.name.StartsWith("root_all_fences"))  
				TheScaleFences = o.transform.localScale.x;
			
			// If several objects match, the last one found overwrites the earlier ones.
			if (o.name.StartsWith("scale")) 
				DetachTransform = o.transform;

			if (o.name.StartsWith("root_all")) 
				DetachTransform = o.transform;

			if (o.name.StartsWith("proxy_floor")) 
				MainFloorObject = o;

			if (o.name.StartsWith("bn_balcony_floor_01"))
			BalconyFloor1Object = o;
			
			if (o.name.StartsWith("bn_balcony_floor_02"))
			BalconyFloor2Object = o;
			
			if (o.name.StartsWith("bn_balcony_floor_small_01"))
			BalconyFloorSmallObject = o;
			
			if (o.name.StartsWith("bn_ladder_large"))
			LadderLarge = o;

			if (o.name.StartsWith("bn_walkway"))
			Walkway = o;
			
		// Runs for each child; the flag stays set once a detach transform with y below 1 has been
		// seen, and the scale fix applies to the detach transform found so far.

		if (DetachTransform) {
			
				if (DetachTransform.localScale.y < 1 || bFirstTimeReset) 
					bFirstTimeReset = true;
				else
					bFirstTimeReset = false;
						
				// Copies x into y and z, so a scale of (2, 0.5, 3) becomes (2, 2, 2).
				float t = DetachTransform.localScale.x;
				Vector3 s = DetachTransform.localScale;
					s.y = t;
					s.z = t;
				DetachTransform.localScale = s;
			}
		
			}
		}
	}
	
}
