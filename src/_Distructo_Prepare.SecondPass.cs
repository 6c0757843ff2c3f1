/*
 * Wires up a prefab hierarchy after it is built, working only on scene GameObjects that sit under
 * this component's transform. fnSecondPass matches objects by name prefix to give bone transforms,
 * drag values and a dependent link to their DistructoObject components. GenerateUniquePass gives
 * the high and low skinned renderers to DistructoObject components and calls the unique-name
 * helpers when their flags are set. fnCheckForSectionVariantSeed finds or adds an AlterChildren
 * component and turns its InSection text into a numeric SectionSeed. The three methods share state
 * through class fields, so values from one call remain in place for later calls.
 */
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

public partial class _Distructo_Prepare : MonoBehaviour
{
    public void fnSecondPass()
    {
        // FindObjectsOfType returns every active GameObject in the scene. The IsChildOf test below
        // narrows this to this object's hierarchy, and IsChildOf is also true for this transform
        // itself.
        GameObjectArray = UnityEngine.Object.FindObjectsOfType(typeof(GameObject));
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(GameObjectArray);
        while (enumerator.MoveNext())
        {
            object current = enumerator.Current;
            // The first test skips entries that are null or already destroyed, so the reflective
            // property calls that follow always run on a live object.
            if (RuntimeServices.ToBool(current) && RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(current, "transform"), "IsChildOf", new object[1] { ((Component)this).transform })))
            {
                TheGameObject = (GameObject)RuntimeServices.Coerce(current, typeof(GameObject));
                UnityRuntimeServices.Update(enumerator, current);
                // A bone named with one of these "_b" prefixes gives its transform to its direct
                // parent's DistructoObject as TreeBone2. The parent is found by transform.parent,
                // one level up.
                if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(current, "name"), "StartsWith", new object[1] { "bn_pl_b" })) || RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(current, "name"), "StartsWith", new object[1] { "bn_leafer_b" })) || RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(current, "name"), "StartsWith", new object[1] { "bn_fan_b" })) || RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(current, "name"), "StartsWith", new object[1] { "bn_fan_small_b" })))
                {
                    // The parent's GameObject is kept in aTBObject. The component lookup goes
                    // through that object, not through the bone.
                    aTBObject = (GameObject)RuntimeServices.Coerce(RuntimeServices.GetProperty(RuntimeServices.GetProperty(RuntimeServices.GetProperty(current, "transform"), "parent"), "gameObject"), typeof(GameObject));
                    UnityRuntimeServices.Update(enumerator, current);
                    LastDistructoLeafScript = aTBObject.GetComponent("DistructoObject");
                    if (RuntimeServices.ToBool(LastDistructoLeafScript))
                    {
                        RuntimeServices.SetProperty(LastDistructoLeafScript, "TreeBone2", RuntimeServices.GetProperty(current, "transform"));
                        UnityRuntimeServices.Update(enumerator, current);
                    }
                }
                // A bone named with one of the "_c" prefixes sits one level deeper, so the owner
                // is the grandparent (parent.parent). It receives the bone as TreeBone3.
                if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(current, "name"), "StartsWith", new object[1] { "bn_pl_c" })) || RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(current, "name"), "StartsWith", new object[1] { "bn_leafer_c" })) || RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(current, "name"), "StartsWith", new object[1] { "bn_fan_c" })) || RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(current, "name"), "StartsWith", new object[1] { "bn_fan_small_c" })))
                {
                    aTBObject = (GameObject)RuntimeServices.Coerce(RuntimeServices.GetProperty(RuntimeServices.GetProperty(RuntimeServices.GetProperty(RuntimeServices.GetProperty(current, "transform"), "parent"), "parent"), "gameObject"), typeof(GameObject));
                    UnityRuntimeServices.Update(enumerator, current);
                    LastDistructoLeafScript = aTBObject.GetComponent("DistructoObject");
                    if (RuntimeServices.ToBool(LastDistructoLeafScript))
                    {
                        RuntimeServices.SetProperty(LastDistructoLeafScript, "TreeBone3", RuntimeServices.GetProperty(current, "transform"));
                        UnityRuntimeServices.Update(enumerator, current);
                    }
                }
                if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(current, "name"), "StartsWith", new object[1] { "proxy_palm_2" })))
                {
                    // The drag values are only set when a rigidbody is present. An object without
                    // one is passed over without error.
                    if (RuntimeServices.ToBool(RuntimeServices.GetProperty(current, "rigidbody")))
                    {
                        object property = RuntimeServices.GetProperty(current, "rigidbody");
                        RuntimeServices.SetProperty(property, "drag", 3);
                        // Each value change is made on a fetched property object. The runtime
                        // helper then writes that object back to the rigidbody member of the
                        // current object, and this happens after each of the two assignments.
                        UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[1] { new UnityRuntimeServices.MemberValueTypeChange(current, "rigidbody", property) });
                        UnityRuntimeServices.Update(enumerator, current);
                        object property2 = RuntimeServices.GetProperty(current, "rigidbody");
                        RuntimeServices.SetProperty(property2, "angularDrag", 3);
                        UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[1] { new UnityRuntimeServices.MemberValueTypeChange(current, "rigidbody", property2) });
                        UnityRuntimeServices.Update(enumerator, current);
                    }
                }
                // This step only runs when SpecialDependent is assigned. It marks
                // SpecialDependent's DistructoObject as having one dependent and points the
                // matching roof object's Dependent1 back to SpecialDependent.
                if ((bool)SpecialDependent && RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(current, "name"), "StartsWith", new object[1] { "bn_balcony_roof_small_special01" })))
                {
                    DistructoObjectScript = ((Component)SpecialDependent).GetComponent("DistructoObject");
                    if (RuntimeServices.ToBool(DistructoObjectScript))
                        RuntimeServices.SetProperty(DistructoObjectScript, "Dependents", 1);
                    DistructoObjectScript = UnityRuntimeServices.Invoke(current, "GetComponent", new object[1] { "DistructoObject" }, typeof(MonoBehaviour));
                    UnityRuntimeServices.Update(enumerator, current);
                    if (RuntimeServices.ToBool(DistructoObjectScript))
                        RuntimeServices.SetProperty(DistructoObjectScript, "Dependent1", SpecialDependent);
                }
            }
        }
    }

    public void GenerateUniquePass()
    {
        GameObjectArray = UnityEngine.Object.FindObjectsOfType(typeof(GameObject));
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(GameObjectArray);
        while (enumerator.MoveNext())
        {
            object current = enumerator.Current;
            if (RuntimeServices.ToBool(current) && RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(current, "transform"), "IsChildOf", new object[1] { ((Component)this).transform })))
            {
                TheGameObject = (GameObject)RuntimeServices.Coerce(current, typeof(GameObject));
                UnityRuntimeServices.Update(enumerator, current);
                // This uses Contains, not StartsWith, so an object with "root" anywhere in its
                // name gets a unique-name check. An object that also carries a DistructoObject
                // reaches UniqueNameCheck a second time further down.
                if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(current, "name"), "Contains", new object[1] { "root" })) || RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(current, "name"), "Contains", new object[1] { "ammo_box" })) || RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(current, "name"), "Contains", new object[1] { "distructo_high" })) || RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(current, "name"), "Contains", new object[1] { "distructo_low" })))
                    if (GenerateUnique)
                        UniqueNameCheck();
                if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(current, "name"), "StartsWith", new object[1] { "distructo_high" })))
                {
                    // The renderer and its object are kept in fields and are never cleared in this
                    // method. A later DistructoObject receives whichever high and low renderers
                    // were found last, in this pass or an earlier one, in enumeration order.
                    TheSkinMeshRenderer1 = (SkinnedMeshRenderer)RuntimeServices.Coerce(UnityRuntimeServices.Invoke(current, "GetComponent", new object[1] { typeof(SkinnedMeshRenderer) }, typeof(MonoBehaviour)), typeof(SkinnedMeshRenderer));
                    UnityRuntimeServices.Update(enumerator, current);
                    TheSkinMeshRenderer1Object = (GameObject)RuntimeServices.Coerce(current, typeof(GameObject));
                    UnityRuntimeServices.Update(enumerator, current);
                }
                if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(current, "name"), "StartsWith", new object[1] { "distructo_low" })))
                {
                    TheSkinMeshRenderer2 = (SkinnedMeshRenderer)RuntimeServices.Coerce(UnityRuntimeServices.Invoke(current, "GetComponent", new object[1] { typeof(SkinnedMeshRenderer) }, typeof(MonoBehaviour)), typeof(SkinnedMeshRenderer));
                    UnityRuntimeServices.Update(enumerator, current);
                    TheSkinMeshRenderer2Object = (GameObject)RuntimeServices.Coerce(current, typeof(GameObject));
                    UnityRuntimeServices.Update(enumerator, current);
                }
                DistructoObjectScript = UnityRuntimeServices.Invoke(current, "GetComponent", new object[1] { "DistructoObject" }, typeof(MonoBehaviour));
                UnityRuntimeServices.Update(enumerator, current);
                if (RuntimeServices.ToBool(DistructoObjectScript))
                {
                    // Both skins are assigned together or not at all. If only one of the two
                    // renderers has been found so far, the DistructoObject keeps its existing
                    // skins.
                    if ((bool)TheSkinMeshRenderer1 && (bool)TheSkinMeshRenderer2)
                    {
                        RuntimeServices.SetProperty(DistructoObjectScript, "DistructoHighSkin", TheSkinMeshRenderer1);
                        RuntimeServices.SetProperty(DistructoObjectScript, "DistructoLowSkin", TheSkinMeshRenderer2);
                    }
                    if (GenerateUnique)
                        UniqueNameCheck();
                }
                // When RemoveUnique is set, RemoveUniqueName runs for every object in the
                // hierarchy, not only for the objects matched by name.
                if (RemoveUnique)
                    RemoveUniqueName();
            }
        }
    }

    public void fnCheckForSectionVariantSeed()
    {
        // The AlterChildren component is looked up first and only added if it is missing. After
        // this step the script reference is set unless AddComponent fails.
        if (!RuntimeServices.ToBool(AlterChildrenScript))
            AlterChildrenScript = ((Component)this).gameObject.GetComponent("AlterChildren");
        if (!RuntimeServices.ToBool(AlterChildrenScript))
            AlterChildrenScript = ((Component)this).gameObject.AddComponent("AlterChildren");
        // The seed is only changed when SectionVariant is greater than zero. Otherwise SectionSeed
        // keeps whatever value it already had.
        if (RuntimeServices.ToBool(AlterChildrenScript) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", RuntimeServices.GetProperty(AlterChildrenScript, "SectionVariant"), 0)))
        {
            // The collected string and the count are reset here because both are fields that would
            // otherwise carry over from the last call.
            sTempArrayFloat = string.Empty;
            iArrayCount = 0;
            // The seed is set to 1 before parsing, so it holds a defined value while InSection is
            // being read.
            RuntimeServices.SetProperty(AlterChildrenScript, "SectionSeed", 1);
            IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(RuntimeServices.GetProperty(AlterChildrenScript, "InSection"));
            while (enumerator.MoveNext())
            {
                char character = RuntimeServices.UnboxChar(enumerator.Current);
                // Only space characters are dropped, and other whitespace such as tabs is kept.
                // iArrayCount ends equal to the length of the collected string.
                if (!character.ToString().Contains(" "))
                {
                    iArrayCount = checked(iArrayCount + 1);
                    sTempArrayFloat = sTempArrayFloat + character.ToString();
                    UnityRuntimeServices.Update(enumerator, character);
                }
            }
            // Example: an InSection of " 12.5 " collects "12.5" and gives a SectionSeed of 12.5,
            // and "1 2" collects "12" and gives 12. An empty InSection, or one made only of
            // spaces, leaves the string empty, so the seed falls back to 1.
            if (!(sTempArrayFloat.Length < 1) && !sTempArrayFloat.Contains(" "))
                RuntimeServices.SetProperty(AlterChildrenScript, "SectionSeed", UnityBuiltins.parseFloat(sTempArrayFloat));
            else
                RuntimeServices.SetProperty(AlterChildrenScript, "SectionSeed", 1);
        }
    }
}
