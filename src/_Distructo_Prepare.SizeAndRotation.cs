/*
 * Sets up a destructible prop hierarchy in the editor or at startup by scanning every active scene
 * GameObject and acting only on those inside this object's transform hierarchy, including the root
 * itself. fnRandomSize and fnRandomRotation change the scale and z rotation of children according
 * to their name prefixes. They also record start and end rotations on each child's DistructoObject
 * component and then put the bones back. fnAlterchildrenScript hands renderers, rock data and the
 * found trunk proxy to an AlterChildren component on this object. Scan results and the palm scale
 * factors are kept in fields, and FixPalmTopSize reads the palm factors written by fnRandomSize,
 * so it should run after fnRandomSize.
 */
using System;
using UnityEngine;

public partial class _Distructo_Prepare : MonoBehaviour
{
	public void fnAlterchildrenScript()
	{
		// Clear the trunk first so that a trunk found by an earlier call is not passed on when
		// this scan finds none.
		TheTreeTrunk = null;
		// FindObjectsOfType returns only active loaded objects, so inactive children are never
		// visited by this scan or by the scans below.
		GameObjectArray = UnityEngine.Object.FindObjectsOfType(typeof(GameObject));
		System.Collections.IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(GameObjectArray);
		while (enumerator.MoveNext())
		{
			object item = enumerator.Current;
			// ToBool skips null or destroyed entries, and IsChildOf is true for this transform
			// itself as well as its descendants.
			if (Boo.Lang.Runtime.RuntimeServices.ToBool(item) && Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.Invoke(Boo.Lang.Runtime.RuntimeServices.GetProperty(item, "transform"), "IsChildOf", new object[]{(Component) transform})))
			{
				TheGameObject = (GameObject) Boo.Lang.Runtime.RuntimeServices.Coerce(item, typeof(GameObject));
				UnityScript.Lang.UnityRuntimeServices.Update(enumerator, item);
				if (Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.Invoke(Boo.Lang.Runtime.RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[]{"proxy_palm_1"})) || Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.Invoke(Boo.Lang.Runtime.RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[]{"proxy_palm_3"})) || Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.Invoke(Boo.Lang.Runtime.RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[]{"proxy_leafer"})) || Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.Invoke(Boo.Lang.Runtime.RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[]{"proxy_fan"})))
				{
					// When several children carry a proxy prefix, the one enumerated last becomes
					// the trunk.
					TheTreeTrunk = (Transform) Boo.Lang.Runtime.RuntimeServices.Coerce(Boo.Lang.Runtime.RuntimeServices.GetProperty(item, "transform"), typeof(Transform));
					UnityScript.Lang.UnityRuntimeServices.Update(enumerator, item);
				}
			}
		}
		// Reuse an AlterChildren component that is already there, so repeated calls don't stack a
		// second copy; one is added only when the lookup finds none.
		AlterChildrenScript = gameObject.GetComponent("AlterChildren");
		if (!Boo.Lang.Runtime.RuntimeServices.ToBool(AlterChildrenScript))
		{
			AlterChildrenScript = gameObject.AddComponent("AlterChildren");
		}
		if (Boo.Lang.Runtime.RuntimeServices.ToBool(AlterChildrenScript))
		{
			Boo.Lang.Runtime.RuntimeServices.SetProperty(AlterChildrenScript, "DistructoHigh", (object)TheSkinMeshRenderer1);
			Boo.Lang.Runtime.RuntimeServices.SetProperty(AlterChildrenScript, "DistructoLow", (object)TheSkinMeshRenderer2);
			Boo.Lang.Runtime.RuntimeServices.SetProperty(AlterChildrenScript, "DistructoHighObject", (object)TheSkinMeshRenderer1Object);
			Boo.Lang.Runtime.RuntimeServices.SetProperty(AlterChildrenScript, "DistructoLowObject", (object)TheSkinMeshRenderer2Object);
			Boo.Lang.Runtime.RuntimeServices.SetProperty(AlterChildrenScript, "TheDistanceTransform", (object)DetachTransform);
			// The name test is on this root object, not on a child, and Contains is
			// case-sensitive, so "Tree" gives Tree false and a distance of 9.
			if (gameObject.name.Contains("tree") || gameObject.name.Contains("lighthouse"))
			{
				Boo.Lang.Runtime.RuntimeServices.SetProperty(AlterChildrenScript, "Tree", (object)true);
				Boo.Lang.Runtime.RuntimeServices.SetProperty(AlterChildrenScript, "ForceVisibilityDistance", (object)8);
			}
			else
			{
				Boo.Lang.Runtime.RuntimeServices.SetProperty(AlterChildrenScript, "Tree", (object)false);
				Boo.Lang.Runtime.RuntimeServices.SetProperty(AlterChildrenScript, "ForceVisibilityDistance", (object)9);
			}
			// The low-res rock is wired up only when the root name contains "rock" and both
			// low-res fields are assigned.
			if ((gameObject.name.Contains("rock") && (bool) LowResRock) && (bool) LowResRockMeshRenderer)
			{
				Boo.Lang.Runtime.RuntimeServices.SetProperty(AlterChildrenScript, "LowResRock", (object)LowResRock);
				Boo.Lang.Runtime.RuntimeServices.SetProperty(AlterChildrenScript, "LowResRockMeshRenderer", (object)LowResRockMeshRenderer);
				// Copy the high-res rock's local pose onto the low-res one so the two overlap
				// exactly when swapped.
				if ((bool) TheLastRockObject)
				{
					LowResRock.transform.localPosition = TheLastRockObject.transform.localPosition;
					LowResRock.transform.localRotation = TheLastRockObject.transform.localRotation;
					LowResRock.transform.localScale = TheLastRockObject.transform.localScale;
					TheMeshRenderer = (MeshRenderer) TheLastRockObject.GetComponent(typeof(MeshRenderer));
					// The high-res fields are set only when the last rock has a MeshRenderer, and
					// its shadow casting is copied so both versions cast shadows alike.
					if ((bool) TheMeshRenderer)
					{
						LowResRockMeshRenderer.castShadows = TheMeshRenderer.castShadows;
						Boo.Lang.Runtime.RuntimeServices.SetProperty(AlterChildrenScript, "HighResRock", (object)TheLastRockObject);
						Boo.Lang.Runtime.RuntimeServices.SetProperty(AlterChildrenScript, "HighResRockMeshRenderer", (object)TheMeshRenderer);
					}
				}
			}
			// Set only when the scan found a proxy, so an existing trunk value on AlterChildren is
			// left alone when none matched.
			if ((bool) TheTreeTrunk)
			{
				Boo.Lang.Runtime.RuntimeServices.SetProperty(AlterChildrenScript, "TheTreeTrunk", (object)TheTreeTrunk);
			}
		}
	}
	
	/// <summary>
	/// Tests the name of a dynamically typed scene object through the runtime helpers and gives a
	/// plain bool, standing in for the repeated inline StartsWith checks.
	/// </summary>
	private static bool fnNameStartsWith(object item, string prefix)
	{
		return Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.Invoke(Boo.Lang.Runtime.RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[]{prefix}));
	}
	
	/// <summary>
	/// Sets a uniform local scale of size on all three axes of item's transform and writes the
	/// change back through the item's transform member before updating the enumerator.
	/// </summary>
	private static void fnApplyScale(object item, System.Collections.IEnumerator enumerator, float size)
	{
		Vector3 scale = new Vector3(size, size, size);
		object childTransform = Boo.Lang.Runtime.RuntimeServices.GetProperty(item, "transform");
		Boo.Lang.Runtime.RuntimeServices.SetProperty(childTransform, "localScale", (object)scale);
		UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[]{new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(item, "transform", childTransform)});
		UnityScript.Lang.UnityRuntimeServices.Update(enumerator, item);
	}
	
	/// <summary>
	/// Gives each matching child in the hierarchy a random uniform scale chosen by its name prefix,
	/// then fixes the palm tops for the palm scales it has just picked. The prefix checks are
	/// separate ifs, but the prefixes do not overlap, so each child gets at most one scale.
	/// </summary>
	public void fnRandomSize()
	{
		GameObjectArray = UnityEngine.Object.FindObjectsOfType(typeof(GameObject));
		System.Collections.IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(GameObjectArray);
		while (enumerator.MoveNext())
		{
			object item = enumerator.Current;
			if (Boo.Lang.Runtime.RuntimeServices.ToBool(item) && Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.Invoke(Boo.Lang.Runtime.RuntimeServices.GetProperty(item, "transform"), "IsChildOf", new object[]{(Component) transform})))
			{
				TheGameObject = (GameObject) Boo.Lang.Runtime.RuntimeServices.Coerce(item, typeof(GameObject));
				UnityScript.Lang.UnityRuntimeServices.Update(enumerator, item);
				// "bn_fan_small_a" does not start with "bn_fan_a", so small fans fall only to the
				// next branch.
				if (Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.Invoke(Boo.Lang.Runtime.RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[]{"bn_fan_a"})))
				{
					// Float Random.Range includes both ends, so the scale lies in 0.8 to 1.1.
					iTempScale = UnityEngine.Random.Range(0.8f, 1.1f);
					Vector3 scale = new Vector3(iTempScale, iTempScale, iTempScale);
					object childTransform = Boo.Lang.Runtime.RuntimeServices.GetProperty(item, "transform");
					Boo.Lang.Runtime.RuntimeServices.SetProperty(childTransform, "localScale", (object)scale);
					UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[]{new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(item, "transform", childTransform)});
					UnityScript.Lang.UnityRuntimeServices.Update(enumerator, item);
				}
				if (fnNameStartsWith(item, "bn_fan_small_a"))
				{
					iTempScale = UnityEngine.Random.Range(0.9f, 1.1f);
					fnApplyScale(item, enumerator, iTempScale);
				}
				if (fnNameStartsWith(item, "bn_leafer_a"))
				{
					iTempScale = UnityEngine.Random.Range(0.75f, 1.1f);
					fnApplyScale(item, enumerator, iTempScale);
				}
				if (fnNameStartsWith(item, "bn_pl_a"))
				{
					iTempScale = UnityEngine.Random.Range(0.8f, 1.1f);
					fnApplyScale(item, enumerator, iTempScale);
				}
				if (fnNameStartsWith(item, "proxy_palm_1"))
				{
					// Kept in a field rather than a local because FixPalmTopSize divides by it
					// later; for example 1.5 gives a scale of 9.99 × 1.5 = 14.985.
					iTScalePalm1 = UnityEngine.Random.Range(0.9f, 1.9f);
					iTempOriginal1 = 9.99f;
					fnApplyScale(item, enumerator, iTempOriginal1 * iTScalePalm1);
					// Called once for each proxy that matches.
					fnRebuildProxy();
				}
				if (fnNameStartsWith(item, "proxy_palm_3"))
				{
					iTScalePalm3 = UnityEngine.Random.Range(0.9f, 1.9f);
					iTempOriginal3 = 9.99f;
					fnApplyScale(item, enumerator, iTempOriginal3 * iTScalePalm3);
					fnRebuildProxy();
				}
				if (fnNameStartsWith(item, "proxy_fan"))
				{
					iTempScale = UnityEngine.Random.Range(1f, 1.9f);
					// The base is negative, so the scale runs from about -11.47 at a factor of 1
					// to about -21.80 at 1.9 on every axis.
					iTempOriginal = 11.47237f * -1;
					fnApplyScale(item, enumerator, iTempOriginal * iTempScale);
					fnRebuildProxy();
				}
				if (fnNameStartsWith(item, "proxy_leafer"))
				{
					iTempScale = UnityEngine.Random.Range(0.9f, 1.8f);
					iTempOriginal = 1;
					fnApplyScale(item, enumerator, iTempOriginal * iTempScale);
					fnRebuildProxy();
				}
			}
		}
		// Palm tops are adjusted only after every palm proxy in the scan has its new factor.
		FixPalmTopSize();
	}
	
	/// <summary>
	/// Rescales palm top bones so that their size relative to the resized palm proxy stays near
	/// iPalmTopSizeTarget. It reads iTScalePalm1 and iTScalePalm3 from the last fnRandomSize call.
	/// </summary>
	public void FixPalmTopSize()
	{
		GameObjectArray = UnityEngine.Object.FindObjectsOfType(typeof(GameObject));
		System.Collections.IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(GameObjectArray);
		while (enumerator.MoveNext())
		{
			object item = enumerator.Current;
			if (Boo.Lang.Runtime.RuntimeServices.ToBool(item) && Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.Invoke(Boo.Lang.Runtime.RuntimeServices.GetProperty(item, "transform"), "IsChildOf", new object[]{(Component) transform})))
			{
				TheGameObject = (GameObject) Boo.Lang.Runtime.RuntimeServices.Coerce(item, typeof(GameObject));
				UnityScript.Lang.UnityRuntimeServices.Update(enumerator, item);
				if (Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.Invoke(Boo.Lang.Runtime.RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[]{"root_top_palm_1"})) && iTScalePalm1 > 1)
				{
					iTempOriginal = 0.1001f;
					// The base 0.1001 is divided by the palm factor, which cancels the proxy's
					// growth; for example a factor of 1.5 gives 0.1001 / 1.5 ≈ 0.06673, multiplied
					// by iPalmTopSizeTarget.
					Vector3 scale1 = new Vector3(((iTempOriginal / iTScalePalm1) * iPalmTopSizeTarget), ((iTempOriginal / iTScalePalm1) * iPalmTopSizeTarget), ((iTempOriginal / iTScalePalm1) * iPalmTopSizeTarget));
					object childTransform1 = Boo.Lang.Runtime.RuntimeServices.GetProperty(item, "transform");
					Boo.Lang.Runtime.RuntimeServices.SetProperty(childTransform1, "localScale", (object)scale1);
					UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[]{new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(item, "transform", childTransform1)});
					UnityScript.Lang.UnityRuntimeServices.Update(enumerator, item);
				}
				if (Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.Invoke(Boo.Lang.Runtime.RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[]{"root_top_palm_3"})) && iTScalePalm3 > 1)
				{
					iTempOriginal = 0.1001f;
					Vector3 scale3 = new Vector3(((iTempOriginal / iTScalePalm3) * iPalmTopSizeTarget), ((iTempOriginal / iTScalePalm3) * iPalmTopSizeTarget), ((iTempOriginal / iTScalePalm3) * iPalmTopSizeTarget));
					object childTransform3 = Boo.Lang.Runtime.RuntimeServices.GetProperty(item, "transform");
					Boo.Lang.Runtime.RuntimeServices.SetProperty(childTransform3, "localScale", (object)scale3);
					UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[]{new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(item, "transform", childTransform3)});
					UnityScript.Lang.UnityRuntimeServices.Update(enumerator, item);
				}
			}
		}
	}
	
	/// <summary>
	/// Adds a new Rigidbody to aGameObject when that field is set and keeps it in TheRigidbody.
	/// Nothing is done when aGameObject is unassigned.
	/// </summary>
	public void fnRebuildProxy()
	{
		if ((bool) aGameObject)
		{
			TheRigidbody = (Rigidbody) aGameObject.AddComponent(typeof(Rigidbody));
		}
	}
	
	/// <summary>
	/// Gives matching children a random spin about local z and, for each child whose
	/// DistructoObject has bAnimateTree set, records paired rotations. The bones are rotated to
	/// capture each end pose and then restored, so their visible pose does not change.
	/// </summary>
	public void fnRandomRotation()
	{
		GameObjectArray = UnityEngine.Object.FindObjectsOfType(typeof(GameObject));
		System.Collections.IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(GameObjectArray);
		while (enumerator.MoveNext())
		{
			object item = enumerator.Current;
			if (Boo.Lang.Runtime.RuntimeServices.ToBool(item) && Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.Invoke(Boo.Lang.Runtime.RuntimeServices.GetProperty(item, "transform"), "IsChildOf", new object[]{(Component) transform})))
			{
				TheGameObject = (GameObject) Boo.Lang.Runtime.RuntimeServices.Coerce(item, typeof(GameObject));
				UnityScript.Lang.UnityRuntimeServices.Update(enumerator, item);
				// TheTransform keeps the current child's transform for the animation capture
				// further down.
				TheTransform = (Transform) Boo.Lang.Runtime.RuntimeServices.Coerce(Boo.Lang.Runtime.RuntimeServices.GetProperty(item, "transform"), typeof(Transform));
				UnityScript.Lang.UnityRuntimeServices.Update(enumerator, item);
				if (Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.Invoke(Boo.Lang.Runtime.RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[]{"root_top"})))
				{
					// Integer Random.Range excludes its maximum, so it yields 1 to 357, and
					// subtracting 179 gives a spin of -178 to 178 degrees.
					UnityScript.Lang.UnityRuntimeServices.Invoke(Boo.Lang.Runtime.RuntimeServices.GetProperty(item, "transform"), "Rotate", new object[]{(object)0, (object)0, (object)checked(UnityEngine.Random.Range(1, 358) - 179)}, typeof(MonoBehaviour));
					UnityScript.Lang.UnityRuntimeServices.Update(enumerator, item);
				}
				// A "root_top" name cannot start with any of these prefixes, so a child is rotated
				// by at most one of the two branches.
				if (Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.Invoke(Boo.Lang.Runtime.RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[]{"root_fan"})) || Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.Invoke(Boo.Lang.Runtime.RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[]{"root_leafer"})) || Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.Invoke(Boo.Lang.Runtime.RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[]{"root_palm"})))
				{
					UnityScript.Lang.UnityRuntimeServices.Invoke(Boo.Lang.Runtime.RuntimeServices.GetProperty(item, "transform"), "Rotate", new object[]{(object)0, (object)0, (object)checked(UnityEngine.Random.Range(1, 358) - 179)}, typeof(MonoBehaviour));
					UnityScript.Lang.UnityRuntimeServices.Update(enumerator, item);
				}
				// Looked up on every child in the hierarchy, not only on the rotated ones.
				DistructoObjectScript = UnityScript.Lang.UnityRuntimeServices.Invoke(item, "GetComponent", new object[]{"DistructoObject"}, typeof(UnityEngine.MonoBehaviour));
				UnityScript.Lang.UnityRuntimeServices.Update(enumerator, item);
				if (Boo.Lang.Runtime.RuntimeServices.ToBool(DistructoObjectScript))
				{
					// This only ever sets Tree to true from the root's name and never clears it.
					if (gameObject.name.Contains("tree"))
					{
						Boo.Lang.Runtime.RuntimeServices.SetProperty(DistructoObjectScript, "Tree", (object)true);
					}
					if (Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.GetProperty(DistructoObjectScript, "bAnimateTree")))
					{
						// Range(0, 10) yields 0 to 9, so values 0 to 4 give -1 and values 5 to 9
						// give 1, an even chance of each tilt direction.
						if (!(UnityEngine.Random.Range(0, 10) < 5))
						{
							iRotNegative = 1;
						}
						else
						{
							iRotNegative = (-1);
						}
						// Pair 1: store TreeBone2's rest rotation, rotate it about z by -30 for
						// fans or -20 otherwise, store the result as Quaternion2, then restore the
						// rest rotation.
						Boo.Lang.Runtime.RuntimeServices.SetProperty(DistructoObjectScript, "Treebone2Quaternion1", Boo.Lang.Runtime.RuntimeServices.GetProperty(Boo.Lang.Runtime.RuntimeServices.GetProperty(DistructoObjectScript, "TreeBone2"), "localRotation"));
						if (TheTransform.name.Contains("fan"))
						{
							UnityScript.Lang.UnityRuntimeServices.Invoke(Boo.Lang.Runtime.RuntimeServices.GetProperty(DistructoObjectScript, "TreeBone2"), "Rotate", new object[]{(object)0, (object)0, (object)(-30)}, typeof(MonoBehaviour));
						}
						else
						{
							UnityScript.Lang.UnityRuntimeServices.Invoke(Boo.Lang.Runtime.RuntimeServices.GetProperty(DistructoObjectScript, "TreeBone2"), "Rotate", new object[]{(object)0, (object)0, (object)(-20)}, typeof(MonoBehaviour));
						}
						Boo.Lang.Runtime.RuntimeServices.SetProperty(DistructoObjectScript, "Treebone2Quaternion2", Boo.Lang.Runtime.RuntimeServices.GetProperty(Boo.Lang.Runtime.RuntimeServices.GetProperty(DistructoObjectScript, "TreeBone2"), "localRotation"));
						object storedRotationA = Boo.Lang.Runtime.RuntimeServices.GetProperty(DistructoObjectScript, "Treebone2Quaternion1");
						object boneA = Boo.Lang.Runtime.RuntimeServices.GetProperty(DistructoObjectScript, "TreeBone2");
						Boo.Lang.Runtime.RuntimeServices.SetProperty(boneA, "localRotation", storedRotationA);
						UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[]{new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(DistructoObjectScript, "TreeBone2", boneA)});
						// Only the z component of TreeBone3's local scale is kept.
						Boo.Lang.Runtime.RuntimeServices.SetProperty(DistructoObjectScript, "TreeBone3Scale", Boo.Lang.Runtime.RuntimeServices.GetProperty(Boo.Lang.Runtime.RuntimeServices.GetProperty(Boo.Lang.Runtime.RuntimeServices.GetProperty(DistructoObjectScript, "TreeBone3"), "localScale"), "z"));
						// Pair A on the child itself: store its rest rotation, turn it about z by
						// -10 for fans or -20 otherwise and then about x by 30 times the sign,
						// store that, and restore the rest rotation.
						Boo.Lang.Runtime.RuntimeServices.SetProperty(DistructoObjectScript, "TAHQ_A_1", (object)TheTransform.localRotation);
						if (TheTransform.name.Contains("fan"))
						{
							TheTransform.Rotate((float)0, (float)0, (float)(-10));
						}
						else
						{
							TheTransform.Rotate((float)0, (float)0, (float)(-20));
						}
						// With iRotNegative = -1 this turns the child by -30 degrees about its
						// local x axis.
						TheTransform.Rotate(Vector3.right * (float)checked(30 * iRotNegative));
						Boo.Lang.Runtime.RuntimeServices.SetProperty(DistructoObjectScript, "TAHQ_A_2", (object)TheTransform.localRotation);
						TheTransform.localRotation = (Quaternion) Boo.Lang.Runtime.RuntimeServices.GetProperty(DistructoObjectScript, "TAHQ_A_1");
						// Pair B on TreeBone2: rotate it by -30 about z and by -40 times the sign
						// about x, which is the opposite direction to the child's x tilt; for
						// example a sign of -1 gives the child -30 and the bone +40.
						Boo.Lang.Runtime.RuntimeServices.SetProperty(DistructoObjectScript, "TAHQ_B_1", Boo.Lang.Runtime.RuntimeServices.GetProperty(Boo.Lang.Runtime.RuntimeServices.GetProperty(DistructoObjectScript, "TreeBone2"), "localRotation"));
						UnityScript.Lang.UnityRuntimeServices.Invoke(Boo.Lang.Runtime.RuntimeServices.GetProperty(DistructoObjectScript, "TreeBone2"), "Rotate", new object[]{(object)0, (object)0, (object)(-30)}, typeof(MonoBehaviour));
						UnityScript.Lang.UnityRuntimeServices.Invoke(Boo.Lang.Runtime.RuntimeServices.GetProperty(DistructoObjectScript, "TreeBone2"), "Rotate", new object[]{Vector3.right * (float)checked(-40 * iRotNegative)}, typeof(MonoBehaviour));
						Boo.Lang.Runtime.RuntimeServices.SetProperty(DistructoObjectScript, "TAHQ_B_2", Boo.Lang.Runtime.RuntimeServices.GetProperty(Boo.Lang.Runtime.RuntimeServices.GetProperty(DistructoObjectScript, "TreeBone2"), "localRotation"));
						object storedRotationB = Boo.Lang.Runtime.RuntimeServices.GetProperty(DistructoObjectScript, "TAHQ_B_1");
						object boneB = Boo.Lang.Runtime.RuntimeServices.GetProperty(DistructoObjectScript, "TreeBone2");
						Boo.Lang.Runtime.RuntimeServices.SetProperty(boneB, "localRotation", storedRotationB);
						UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[]{new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(DistructoObjectScript, "TreeBone2", boneB)});
						// Pair C on TreeBone3: a -20 turn about z, captured and then undone in the
						// same way.
						Boo.Lang.Runtime.RuntimeServices.SetProperty(DistructoObjectScript, "TAHQ_C_1", Boo.Lang.Runtime.RuntimeServices.GetProperty(Boo.Lang.Runtime.RuntimeServices.GetProperty(DistructoObjectScript, "TreeBone3"), "localRotation"));
						UnityScript.Lang.UnityRuntimeServices.Invoke(Boo.Lang.Runtime.RuntimeServices.GetProperty(DistructoObjectScript, "TreeBone3"), "Rotate", new object[]{(object)0, (object)0, (object)(-20)}, typeof(MonoBehaviour));
						Boo.Lang.Runtime.RuntimeServices.SetProperty(DistructoObjectScript, "TAHQ_C_2", Boo.Lang.Runtime.RuntimeServices.GetProperty(Boo.Lang.Runtime.RuntimeServices.GetProperty(DistructoObjectScript, "TreeBone3"), "localRotation"));
						object storedRotationC = Boo.Lang.Runtime.RuntimeServices.GetProperty(DistructoObjectScript, "TAHQ_C_1");
						object boneC = Boo.Lang.Runtime.RuntimeServices.GetProperty(DistructoObjectScript, "TreeBone3");
						Boo.Lang.Runtime.RuntimeServices.SetProperty(boneC, "localRotation", storedRotationC);
						UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[]{new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(DistructoObjectScript, "TreeBone3", boneC)});
						// Set only after all the pairs above are stored and every bone has been
						// restored.
						Boo.Lang.Runtime.RuntimeServices.SetProperty(DistructoObjectScript, "bCreatedLeafAnim", (object)true);
					}
				}
			}
		}
		// This reuses the palm factors from the last fnRandomSize call, or the fields' initial
		// values if fnRandomSize has not run.
		FixPalmTopSize();
	}
}
