/*
 * Sets up a hierarchy of destructible scene pieces by name. Each entry of GameObjectArray that
 * sits under this object's transform is sorted by prefixes and substrings of its name, and gets
 * renderer, layer, material, collider, Rigidbody and component settings to match. High- and
 * low-detail skinned meshes get layers, shadow flags and material swaps. Names containing proxy_
 * become hidden mesh-collided bodies, and most bn_ names get hand-sized box colliders and
 * kinematic bodies; both kinds get a freshly re-added DistructoObject and a disabled Boyancy
 * component, whose hit points, particle prefabs and dependents depend on the name. Shared fields
 * carry values from one entry to the next, so the order of GameObjectArray matters, and
 * SetVectorMember writes single Vector3 axes back through the late-bound RuntimeServices calls
 * used throughout.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

public partial class _Distructo_Prepare : MonoBehaviour
{
    /// <summary>
    /// Runs the whole preparation pass in a fixed order. It resets two scratch values and looks up
    /// the helper scripts only when their fields are unset. It then calls fnPrepareInfo and
    /// configures each qualifying GameObjectArray entry by name. Last come fnAlterchildrenScript
    /// and then fnSecondPass, which run once, after every entry is done. TheSkinMeshRenderer1,
    /// TheSkinMeshRenderer2, TheLensFlare and the other working fields are not cleared here, so
    /// values left by earlier entries, or by an earlier call, stay visible to later ones.
    /// </summary>
    public void fnPrepare()
    {
        
        // Scratch values are reset at the start of every call. sColliderName only receives a name
        // when a pole raycast hits a collider, and iTempDistance only changes on such a hit, so
        // both start from these values for each run.
        sColliderName = string.Empty;
        iTempDistance = 0.001f;
        // LocalSettingsScript and DistructoHubScript are only looked up when they are still unset,
        // so calling fnPrepare again reuses references found on an earlier call.
        if (!RuntimeServices.ToBool(LocalSettingsScript))
        {
            SetLocalScript();
        }
        if (!RuntimeServices.ToBool(DistructoHubScript))
        {
            FindDistructoHub();
        }
        // fnPrepareInfo runs before the loop starts, so the loop reads the fields as they stand
        // after that call returns.
        fnPrepareInfo();
        // Entries are typed as object, so every member access on item below goes through
        // RuntimeServices late binding. A misspelled member name therefore fails only when that
        // line runs, not at build time.
        foreach (object item in GameObjectArray)
        {
            // Skips null entries and entries not under this transform. Unity's IsChildOf also
            // returns true for the transform itself, so this object is processed too if it appears
            // in the array. The null test comes first, so the transform lookup never runs on a
            // missing entry.
            if (RuntimeServices.ToBool(item) && RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "transform"), "IsChildOf", new object[] {transform})))
            {
                // TheGameObject holds the current entry as a typed GameObject. It is read later by
                // the rock branch to look up a BoxCollider.
                TheGameObject = (GameObject)RuntimeServices.Coerce(item, typeof(GameObject));
                // iTempCount counts accepted entries and is never reset in this method, so it
                // keeps adding up across calls. The checked block throws OverflowException instead
                // of wrapping if it passes int.MaxValue.
                iTempCount = checked(iTempCount + 1);
                // High-detail skinned meshes are picked by the distructo_high prefix. The entry is
                // kept in TheSkinMeshRenderer1Object even when it has no SkinnedMeshRenderer, in
                // which case only the null renderer is stored.
                if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"distructo_high"})))
                {
                    TheSkinMeshRenderer1 = (SkinnedMeshRenderer)RuntimeServices.Coerce(UnityRuntimeServices.Invoke(item, "GetComponent", new object[] {typeof(SkinnedMeshRenderer)}, typeof(MonoBehaviour)), typeof(SkinnedMeshRenderer));
                    TheSkinMeshRenderer1Object = (GameObject)RuntimeServices.Coerce(item, typeof(GameObject));
                    // Every setting below needs the renderer. A distructo_high object without one
                    // keeps its layer and materials unchanged.
                    if (RuntimeServices.ToBool(TheSkinMeshRenderer1))
                    {
                        // The high-detail skin is switched on with shadows cast and received,
                        // skinning quality is limited to one bone per vertex, and it is not
                        // updated while off screen.
                        TheSkinMeshRenderer1.updateWhenOffscreen = false;
                        TheSkinMeshRenderer1.enabled = true;
                        TheSkinMeshRenderer1.castShadows = true;
                        TheSkinMeshRenderer1.receiveShadows = true;
                        TheSkinMeshRenderer1.quality = SkinQuality.Bone1;
                        // The test uses the name of the object this component sits on, not the
                        // entry's name. For tree hierarchies the skin goes to trees_high_nowater
                        // and receiveShadows is turned back off, overriding the true set just
                        // above.
                        if (gameObject.name.Contains("tree"))
                        {
                            RuntimeServices.SetProperty(item, "layer", LayerMask.NameToLayer("trees_high_nowater"));
                            TheSkinMeshRenderer1.receiveShadows = false;
                        }
                        else
                        {
                            RuntimeServices.SetProperty(item, "layer", LayerMask.NameToLayer("distructo_high"));
                        }
                        // tMatCount starts at -1 so the first increment inside the loop gives
                        // index 0. It then stays equal to the foreach position, which points at
                        // the same slot in tSharedMat.
                        tMatCount = -1;
                        // The swaps below edit tSharedMat, not the renderer. They only reach the
                        // renderer when the array is assigned back to sharedMaterials after the
                        // loop.
                        tSharedMat = TheSkinMeshRenderer1.sharedMaterials;
                        foreach (Material material in TheSkinMeshRenderer1.sharedMaterials)
                        {
                            tMatCount = checked(tMatCount + 1);
                            // The checks run in order and the first matching name prefix wins. A
                            // material whose name matches none of the three prefixes keeps its
                            // slot unchanged. For example, a slot named southern_straw_main plus a
                            // suffix is replaced by the southern_straw_main field, and the other
                            // slots stay as they are.
                            if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(RuntimeServices.GetSlice(this, "tSharedMat", new object[] {tMatCount}), "name"), "StartsWith", new object[] {"southern_wood_combined"})))
                            {
                                RuntimeServices.SetSlice(this, "tSharedMat", new object[] {tMatCount, southern_wood_combined});
                            }
                            else if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(RuntimeServices.GetSlice(this, "tSharedMat", new object[] {tMatCount}), "name"), "StartsWith", new object[] {"southern_straw_main"})))
                            {
                                RuntimeServices.SetSlice(this, "tSharedMat", new object[] {tMatCount, southern_straw_main});
                            }
                            else if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(RuntimeServices.GetSlice(this, "tSharedMat", new object[] {tMatCount}), "name"), "StartsWith", new object[] {"southern_straw_edge"})))
                            {
                                RuntimeServices.SetSlice(this, "tSharedMat", new object[] {tMatCount, southern_straw_edge});
                            }
                        }
                        // Assigning the edited array back through the sharedMaterials setter is
                        // the step that applies the replacements. Without it the loop above would
                        // have no visible effect.
                        TheSkinMeshRenderer1.sharedMaterials = (Material[])RuntimeServices.Coerce(tSharedMat, typeof(Material[]));
                    }
                }
                // Low-detail skinned meshes are picked by the distructo_low prefix. This is a
                // separate if, not an else, but one name cannot start with both distructo_high and
                // distructo_low.
                if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"distructo_low"})))
                {
                    TheSkinMeshRenderer2 = (SkinnedMeshRenderer)RuntimeServices.Coerce(UnityRuntimeServices.Invoke(item, "GetComponent", new object[] {typeof(SkinnedMeshRenderer)}, typeof(MonoBehaviour)), typeof(SkinnedMeshRenderer));
                    TheSkinMeshRenderer2Object = (GameObject)RuntimeServices.Coerce(item, typeof(GameObject));
                    if (RuntimeServices.ToBool(TheSkinMeshRenderer2))
                    {
                        TheSkinMeshRenderer2.updateWhenOffscreen = false;
                        // Unlike the high-detail skin, the low skin starts disabled with no
                        // shadows.
                        TheSkinMeshRenderer2.enabled = false;
                        TheSkinMeshRenderer2.castShadows = false;
                        TheSkinMeshRenderer2.receiveShadows = false;
                        TheSkinMeshRenderer2.quality = SkinQuality.Bone1;
                        // skinNormals is turned off only when the owning object's name contains
                        // leafer, again tested on this component's object, not on the entry.
                        if (gameObject.name.Contains("leafer"))
                        {
                            TheSkinMeshRenderer2.skinNormals = false;
                        }
                        // Trees put the low skin on trees_low. All other low skins go on
                        // distructo_low, which mirrors the high-detail layer choice above.
                        if (gameObject.name.Contains("tree"))
                        {
                            RuntimeServices.SetProperty(item, "layer", LayerMask.NameToLayer("trees_low"));
                        }
                        else
                        {
                            RuntimeServices.SetProperty(item, "layer", LayerMask.NameToLayer("distructo_low"));
                        }
                        tMatCount = -1;
                        tSharedMat = TheSkinMeshRenderer2.sharedMaterials;
                        foreach (Material material in TheSkinMeshRenderer2.sharedMaterials)
                        {
                            tMatCount = checked(tMatCount + 1);
                            // This follows the same first-match prefix mapping as the high skin,
                            // but uses the _low material fields. It also has two extra entries for
                            // the palm trunk and combined palm leaf materials, which the high skin
                            // leaves alone.
                            if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(RuntimeServices.GetSlice(this, "tSharedMat", new object[] {tMatCount}), "name"), "StartsWith", new object[] {"southern_wood_combined"})))
                            {
                                RuntimeServices.SetSlice(this, "tSharedMat", new object[] {tMatCount, southern_wood_combined_low});
                            }
                            else if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(RuntimeServices.GetSlice(this, "tSharedMat", new object[] {tMatCount}), "name"), "StartsWith", new object[] {"southern_straw_main"})))
                            {
                                RuntimeServices.SetSlice(this, "tSharedMat", new object[] {tMatCount, southern_straw_main_low});
                            }
                            else if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(RuntimeServices.GetSlice(this, "tSharedMat", new object[] {tMatCount}), "name"), "StartsWith", new object[] {"southern_straw_edge"})))
                            {
                                RuntimeServices.SetSlice(this, "tSharedMat", new object[] {tMatCount, southern_straw_edge_low});
                            }
                            else if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(RuntimeServices.GetSlice(this, "tSharedMat", new object[] {tMatCount}), "name"), "StartsWith", new object[] {"tree_batch-palm_trunk_4"})))
                            {
                                RuntimeServices.SetSlice(this, "tSharedMat", new object[] {tMatCount, tree_trunk_low});
                            }
                            else if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(RuntimeServices.GetSlice(this, "tSharedMat", new object[] {tMatCount}), "name"), "StartsWith", new object[] {"tree_batch-combined_palms"})))
                            {
                                RuntimeServices.SetSlice(this, "tSharedMat", new object[] {tMatCount, tree_leaves_low});
                            }
                        }
                        // Writes the swapped low-detail materials back. This is needed for the
                        // same reason as the high skin's write-back.
                        TheSkinMeshRenderer2.sharedMaterials = (Material[])RuntimeServices.Coerce(tSharedMat, typeof(Material[]));
                    }
                }
                // An entry starting with root keeps its MeshRenderer enabled with no shadows and
                // is moved to the invisible layer. Nothing else is done to it.
                if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"root"})))
                {
                    TheMeshRenderer = (MeshRenderer)RuntimeServices.Coerce(UnityRuntimeServices.Invoke(item, "GetComponent", new object[] {typeof(MeshRenderer)}, typeof(MonoBehaviour)), typeof(MeshRenderer));
                    if (RuntimeServices.ToBool(TheMeshRenderer))
                    {
                        TheMeshRenderer.enabled = true;
                        TheMeshRenderer.castShadows = false;
                        TheMeshRenderer.receiveShadows = false;
                        RuntimeServices.SetProperty(item, "layer", LayerMask.NameToLayer("invisible"));
                    }
                }
                // Uses Contains, not StartsWith, so proxy_ anywhere in the name qualifies. This
                // branch and the later bn_ block are independent ifs, so one entry can pass
                // through both.
                if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "Contains", new object[] {"proxy_"})))
                {
                    // A MeshCollider and a Rigidbody are added on every call, without checking for
                    // existing ones first, unlike the b_light_patch and bn_ branches, which reuse
                    // a Rigidbody.
                    TheCollider = (Collider)RuntimeServices.Coerce(UnityRuntimeServices.Invoke(item, "AddComponent", new object[] {typeof(MeshCollider)}, typeof(MonoBehaviour)), typeof(Collider));
                    TheRigidbody = (Rigidbody)RuntimeServices.Coerce(UnityRuntimeServices.Invoke(item, "AddComponent", new object[] {typeof(Rigidbody)}, typeof(MonoBehaviour)), typeof(Rigidbody));
                    if (RuntimeServices.ToBool(TheRigidbody))
                    {
                        // Proxy bodies start at mass 2001 with drag and angular drag of 1. They
                        // are kinematic, so physics forces do not move them until something
                        // switches that off.
                        TheRigidbody.mass = 2001;
                        TheRigidbody.drag = 1;
                        TheRigidbody.angularDrag = 1;
                        TheRigidbody.useGravity = true;
                        TheRigidbody.isKinematic = true;
                    }
                    if (RuntimeServices.ToBool(TheCollider))
                    {
                        // Palm, leafer and fan proxies get a convex collider, and their mass drops
                        // from 2001 to 800. Any other proxy keeps a non-convex MeshCollider and
                        // mass 2001.
                        if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "Contains", new object[] {"_palm"})) || RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "Contains", new object[] {"_leafer"})) || RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "Contains", new object[] {"_fan"})))
                        {
                            RuntimeServices.SetProperty(TheCollider, "convex", true);
                            if ((UnityEngine.Object)TheRigidbody)
                            {
                                TheRigidbody.mass = 800;
                            }
                        }
                        else
                        {
                            RuntimeServices.SetProperty(TheCollider, "convex", false);
                        }
                    }
                    // The proxy's own mesh is hidden: the renderer is disabled and the object goes
                    // to the invisible layer, so only its collider and body matter.
                    TheMeshRenderer = (MeshRenderer)RuntimeServices.Coerce(UnityRuntimeServices.Invoke(item, "GetComponent", new object[] {typeof(MeshRenderer)}, typeof(MonoBehaviour)), typeof(MeshRenderer));
                    if (RuntimeServices.ToBool(TheMeshRenderer))
                    {
                        TheMeshRenderer.enabled = false;
                        TheMeshRenderer.castShadows = false;
                        TheMeshRenderer.receiveShadows = false;
                        RuntimeServices.SetProperty(item, "layer", LayerMask.NameToLayer("invisible"));
                    }
                    // An existing DistructoObject is removed with DestroyImmediate, not Destroy.
                    // Destroy would only take effect later, so the old component would still be
                    // present when the new one is added and looked up just below.
                    aTempDestory5 = UnityRuntimeServices.Invoke(item, "GetComponent", new object[] {"DistructoObject"}, typeof(MonoBehaviour));
                    if (RuntimeServices.ToBool(aTempDestory5))
                    {
                        UnityEngine.Object.DestroyImmediate((UnityEngine.Object)RuntimeServices.Coerce(aTempDestory5, typeof(UnityEngine.Object)));
                    }
                    // The component is added by its string name, so it is resolved at run time.
                    // The result is an untyped object and is set through late-bound property
                    // calls.
                    DistructoObjectScript = UnityRuntimeServices.Invoke(item, "AddComponent", new object[] {"DistructoObject"}, typeof(MonoBehaviour));
                    // UniqueNameCheck runs after the new component exists and before any of its
                    // properties are set.
                    if (GenerateUnique)
                    {
                        UniqueNameCheck();
                    }
                    // If adding by name returned nothing, a DistructoObject already on the entry
                    // is used instead. If there is none, every setting in the next block is
                    // skipped.
                    if (!RuntimeServices.ToBool(DistructoObjectScript))
                    {
                        DistructoObjectScript = UnityRuntimeServices.Invoke(item, "GetComponent", new object[] {"DistructoObject"}, typeof(MonoBehaviour));
                    }
                    if (RuntimeServices.ToBool(DistructoObjectScript))
                    {
                        // The Tree flag depends on the owning object's name containing tree, so
                        // all proxies under a tree hierarchy get it.
                        if (gameObject.name.Contains("tree"))
                        {
                            RuntimeServices.SetProperty(DistructoObjectScript, "Tree", true);
                        }
                        // Every proxy receives this component's DetachTransform and starts with
                        // bAllowBoyancy off. The later palm branches set it off again.
                        RuntimeServices.SetProperty(DistructoObjectScript, "DetachTransform", DetachTransform);
                        RuntimeServices.SetProperty(DistructoObjectScript, "bAllowBoyancy", false);
                        // LadderLarge and Walkway are optional. When present, their transforms
                        // become Dependent1 and Dependent2 on every proxy. The palm, leafer and
                        // fan branch further down overwrites Dependent1 with the parent transform.
                        if ((UnityEngine.Object)LadderLarge)
                        {
                            RuntimeServices.SetProperty(DistructoObjectScript, "Dependent1", LadderLarge.transform);
                        }
                        if ((UnityEngine.Object)Walkway)
                        {
                            RuntimeServices.SetProperty(DistructoObjectScript, "Dependent2", Walkway.transform);
                        }
                        // Hit points are chosen by name prefix. proxy_palm_1, _2 and _3 get 500;
                        // proxy_leafer and proxy_fan get 500 first and are then lowered to 300.
                        if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"proxy_palm_1"})) || RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"proxy_palm_2"})) || RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"proxy_palm_3"})) || RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"proxy_leafer"})) || RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"proxy_fan"})))
                        {
                            RuntimeServices.SetProperty(DistructoObjectScript, "hitPoints", 500);
                            if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"proxy_leafer"})) || RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"proxy_fan"})))
                            {
                                RuntimeServices.SetProperty(DistructoObjectScript, "hitPoints", 300);
                            }
                        }
                        else if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"proxy_floor"})))
                        {
                            // proxy_floor is the only proxy that sets Dependents, here to 4. Like
                            // the fallback below, it gets hitPoints 777777 and MaxLife -777.
                            RuntimeServices.SetProperty(DistructoObjectScript, "Dependents", 4);
                            RuntimeServices.SetProperty(DistructoObjectScript, "hitPoints", 777777);
                            RuntimeServices.SetProperty(DistructoObjectScript, "MaxLife", -777);
                        }
                        else
                        {
                            // Proxies with no listed prefix, including names where proxy_ appears
                            // mid-name, share the floor's hitPoints and MaxLife but leave
                            // Dependents unset.
                            RuntimeServices.SetProperty(DistructoObjectScript, "hitPoints", 777777);
                            RuntimeServices.SetProperty(DistructoObjectScript, "MaxLife", -777);
                        }
                        // These are the default particle prefabs for every proxy. The palm, fan
                        // and leafer branches below replace ParticlePrefab, DeathParticlePrefab
                        // and WaterParticlePrefab, and add CollisionParticlePrefab.
                        RuntimeServices.SetProperty(DistructoObjectScript, "ParticlePrefab", OldParticleWood);
                        RuntimeServices.SetProperty(DistructoObjectScript, "DeathParticlePrefab", Main_Building_Smash);
                        RuntimeServices.SetProperty(DistructoObjectScript, "WaterParticlePrefab", Water_Large_Fall);
                        RuntimeServices.SetProperty(DistructoObjectScript, "KillChildren", true);
                        // ChildrenNode points at the proxy's own transform, and KillChildren is
                        // switched on with it.
                        RuntimeServices.SetProperty(DistructoObjectScript, "ChildrenNode", RuntimeServices.GetProperty(item, "transform"));
                        // Both skins are passed only when both fields are set. Because the fields
                        // keep their last values, a proxy is linked to the most recent high and
                        // low skins met in the array, or left without them if it comes before
                        // either.
                        if ((UnityEngine.Object)TheSkinMeshRenderer1 && (UnityEngine.Object)TheSkinMeshRenderer2)
                        {
                            RuntimeServices.SetProperty(DistructoObjectScript, "DistructoHighSkin", TheSkinMeshRenderer1);
                            RuntimeServices.SetProperty(DistructoObjectScript, "DistructoLowSkin", TheSkinMeshRenderer2);
                        }
                    }
                    // Boyancy follows the same destroy-then-add pattern as DistructoObject, so
                    // every run leaves exactly one freshly added Boyancy from this code.
                    aTempDestory6 = UnityRuntimeServices.Invoke(item, "GetComponent", new object[] {"Boyancy"}, typeof(MonoBehaviour));
                    if (RuntimeServices.ToBool(aTempDestory6))
                    {
                        UnityEngine.Object.DestroyImmediate((UnityEngine.Object)RuntimeServices.Coerce(aTempDestory6, typeof(UnityEngine.Object)));
                    }
                    BoyancyScript = UnityRuntimeServices.Invoke(item, "AddComponent", new object[] {"Boyancy"}, typeof(MonoBehaviour));
                    if (RuntimeServices.ToBool(BoyancyScript))
                    {
                        // The new Boyancy component is disabled straight away. It is added but
                        // does nothing until something enables it.
                        RuntimeServices.SetProperty(BoyancyScript, "enabled", false);
                    }
                    // proxy_palm_1 and proxy_palm_3 are matched with Contains here but with
                    // StartsWith in the hit-point block. A name that only contains them mid-name
                    // gets these prefabs, and Dependents of 1, without the 500 hit points.
                    if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "Contains", new object[] {"proxy_palm_1"})) || RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "Contains", new object[] {"proxy_palm_3"})))
                    {
                        if (RuntimeServices.ToBool(DistructoObjectScript))
                        {
                            RuntimeServices.SetProperty(DistructoObjectScript, "bAllowBoyancy", false);
                            RuntimeServices.SetProperty(DistructoObjectScript, "ParticlePrefab", Leaf_Hit);
                            RuntimeServices.SetProperty(DistructoObjectScript, "DeathParticlePrefab", Tree_Smash);
                            RuntimeServices.SetProperty(DistructoObjectScript, "CollisionParticlePrefab", Tree_Fall);
                            RuntimeServices.SetProperty(DistructoObjectScript, "WaterParticlePrefab", Water_Fall);
                            RuntimeServices.SetProperty(DistructoObjectScript, "Dependents", 1);
                        }
                    }
                    // proxy_palm_2, proxy_fan and proxy_leafer get a smaller death effect than
                    // palms 1 and 3, and they depend on their parent's transform instead of a
                    // count.
                    if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "Contains", new object[] {"proxy_palm_2"})) || RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "Contains", new object[] {"proxy_fan"})) || RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "Contains", new object[] {"proxy_leafer"})))
                    {
                        if (RuntimeServices.ToBool(DistructoObjectScript))
                        {
                            RuntimeServices.SetProperty(DistructoObjectScript, "bAllowBoyancy", false);
                            RuntimeServices.SetProperty(DistructoObjectScript, "ParticlePrefab", Leaf_Hit);
                            RuntimeServices.SetProperty(DistructoObjectScript, "DeathParticlePrefab", Tree_Smash_Smaller);
                            RuntimeServices.SetProperty(DistructoObjectScript, "CollisionParticlePrefab", Tree_Fall);
                            RuntimeServices.SetProperty(DistructoObjectScript, "WaterParticlePrefab", Water_Fall);
                            // parent.transform is the parent Transform itself. This replaces any
                            // Dependent1 set from LadderLarge above.
                            RuntimeServices.SetProperty(DistructoObjectScript, "Dependent1", RuntimeServices.GetProperty(RuntimeServices.GetProperty(RuntimeServices.GetProperty(item, "transform"), "parent"), "transform"));
                        }
                    }
                }
                // bProcessBLObject is reset to true for every entry and cleared only by the prefix
                // list below. It gates the large bn_ block further down.
                bProcessBLObject = true;
                // These b and c plant pieces and trunk pieces skip the whole bn_ block, so they
                // get no collider, Rigidbody, DistructoObject or Boyancy from this method. The b_
                // patch and tripod checks below still run for them, but none of those prefixes can
                // match a bn_ name.
                if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_pl_b"})) || RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_pl_c"})) || RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_fan_b"})) || RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_fan_c"})) || RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_fan_small_b"})) || RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_fan_small_c"})) || RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_leafer_b"})) || RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_leafer_c"})) || RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_fan_trunk"})) || RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_leafer_trunk"})) || RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_palm_trunk"})))
                {
                    bProcessBLObject = false;
                }
                // bn_floor_base gets only this fixed box, with center x equal to -0.01. It is
                // explicitly excluded from the bn_ block, so it gets no Rigidbody or
                // DistructoObject there.
                if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_floor_base"})))
                {
                    TheCollider = (Collider)RuntimeServices.Coerce(UnityRuntimeServices.Invoke(item, "AddComponent", new object[] {typeof(BoxCollider)}, typeof(MonoBehaviour)), typeof(Collider));
                    if (RuntimeServices.ToBool(TheCollider))
                    {
                        SetVectorMember(TheCollider, "size", "x", 2.5f);
                        SetVectorMember(TheCollider, "size", "y", 1.43f);
                        SetVectorMember(TheCollider, "size", "z", 0.1f);
                        SetVectorMember(TheCollider, "center", "x", 0.01f * -1);
                        SetVectorMember(TheCollider, "center", "y", 0.28f);
                        SetVectorMember(TheCollider, "center", "z", 0.06f);
                    }
                }
                // The b_prox_patch_1, b_prox_patch_2 and b_tripod_base checks only add a sized
                // BoxCollider in the entry's local space. They start with b_ rather than bn_, so
                // no Rigidbody or DistructoObject is added for them.
                if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"b_prox_patch_1"})))
                {
                    TheCollider = (Collider)RuntimeServices.Coerce(UnityRuntimeServices.Invoke(item, "AddComponent", new object[] {typeof(BoxCollider)}, typeof(MonoBehaviour)), typeof(Collider));
                    if (RuntimeServices.ToBool(TheCollider))
                    {
                        SetVectorMember(TheCollider, "size", "x", 1.45f);
                        SetVectorMember(TheCollider, "size", "y", 2.15f);
                        SetVectorMember(TheCollider, "size", "z", 0.02f);
                        SetVectorMember(TheCollider, "center", "x", 0);
                        SetVectorMember(TheCollider, "center", "y", 0.04f * -1);
                        SetVectorMember(TheCollider, "center", "z", 0.03f);
                    }
                }
                if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"b_prox_patch_2"})))
                {
                    TheCollider = (Collider)RuntimeServices.Coerce(UnityRuntimeServices.Invoke(item, "AddComponent", new object[] {typeof(BoxCollider)}, typeof(MonoBehaviour)), typeof(Collider));
                    if (RuntimeServices.ToBool(TheCollider))
                    {
                        SetVectorMember(TheCollider, "size", "x", 1.2f);
                        SetVectorMember(TheCollider, "size", "y", 1);
                        SetVectorMember(TheCollider, "size", "z", 0.02f);
                        SetVectorMember(TheCollider, "center", "x", 0.1f * -1);
                        SetVectorMember(TheCollider, "center", "y", 0.06f);
                        SetVectorMember(TheCollider, "center", "z", 0.03f);
                    }
                }
                // b_light_patch is the only b_ piece that also gets a Rigidbody, set kinematic
                // with gravity on.
                if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"b_light_patch"})))
                {
                    TheCollider = (Collider)RuntimeServices.Coerce(UnityRuntimeServices.Invoke(item, "AddComponent", new object[] {typeof(BoxCollider)}, typeof(MonoBehaviour)), typeof(Collider));
                    if (RuntimeServices.ToBool(TheCollider))
                    {
                        SetVectorMember(TheCollider, "size", "x", 0.5f);
                        SetVectorMember(TheCollider, "size", "y", 0.28f);
                        SetVectorMember(TheCollider, "size", "z", 0.45f);
                        SetVectorMember(TheCollider, "center", "x", 0);
                        SetVectorMember(TheCollider, "center", "y", 0.005f * -1);
                        SetVectorMember(TheCollider, "center", "z", 0.02f);
                    }
                    // An existing Rigidbody is reused before a new one is added, so calling
                    // fnPrepare again does not try to stack a second body on the same object.
                    TheRigidbody = (Rigidbody)RuntimeServices.Coerce(UnityRuntimeServices.Invoke(item, "GetComponent", new object[] {typeof(Rigidbody)}, typeof(MonoBehaviour)), typeof(Rigidbody));
                    if (!RuntimeServices.ToBool(TheRigidbody))
                    {
                        TheRigidbody = (Rigidbody)RuntimeServices.Coerce(UnityRuntimeServices.Invoke(item, "AddComponent", new object[] {typeof(Rigidbody)}, typeof(MonoBehaviour)), typeof(Rigidbody));
                    }
                    if (RuntimeServices.ToBool(TheRigidbody))
                    {
                        TheRigidbody.isKinematic = true;
                        TheRigidbody.useGravity = true;
                    }
                }
                if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"b_tripod_base"})))
                {
                    TheCollider = (Collider)RuntimeServices.Coerce(UnityRuntimeServices.Invoke(item, "AddComponent", new object[] {typeof(BoxCollider)}, typeof(MonoBehaviour)), typeof(Collider));
                    if (RuntimeServices.ToBool(TheCollider))
                    {
                        SetVectorMember(TheCollider, "size", "x", 0.4f);
                        SetVectorMember(TheCollider, "size", "y", 0.4f);
                        SetVectorMember(TheCollider, "size", "z", 0.15f);
                        SetVectorMember(TheCollider, "center", "x", 0);
                        SetVectorMember(TheCollider, "center", "y", 0);
                        SetVectorMember(TheCollider, "center", "z", 0);
                    }
                }
                // This is the main bn_ block. It needs bProcessBLObject still true, a bn_ prefix,
                // and a name that is not bn_floor_base. Each shape test inside is its own if, so
                // one name can match several, such as bn_fence plus bn_fence_bottom1.
                if (bProcessBLObject && RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_"})) && !RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_floor_base"})))
                {
                    // Poles get a 0.09 by 0.09 box whose depth is fitted to the distance measured
                    // by a raycast along the pole.
                    if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_pole"})))
                    {
                        TheCollider = (Collider)RuntimeServices.Coerce(UnityRuntimeServices.Invoke(item, "AddComponent", new object[] {typeof(BoxCollider)}, typeof(MonoBehaviour)), typeof(Collider));
                        if (RuntimeServices.ToBool(TheCollider))
                        {
                            SetVectorMember(TheCollider, "size", "x", 0.09f);
                            SetVectorMember(TheCollider, "size", "y", 0.09f);
                            // TransformDirection turns the entry's local -Z axis into a world
                            // direction. It ignores the transform's scale, so the ray length is
                            // measured in world units.
                            direction = UnityRuntimeServices.Invoke(RuntimeServices.GetProperty(item, "transform"), "TransformDirection", new object[] {0, 0, -1}, typeof(MonoBehaviour));
                            // The mask 1 << 12 equals 4096 and selects layer 12 only. Colliders on
                            // any other layer, including the pole's own, are ignored by the cast.
                            TheLayerMask = 1 << 12;
                            tDistance = 1000.001f;
                            // The ray starts at the pole's world position and reaches at most
                            // 1000.001 units. On a hit, hit holds the nearest collider on layer
                            // 12.
                            if (Physics.Raycast((Vector3)RuntimeServices.GetProperty(RuntimeServices.GetProperty(item, "transform"), "position"), (Vector3)direction, out hit, tDistance, TheLayerMask))
                            {
                                if (RuntimeServices.ToBool(hit.collider))
                                {
                                    sColliderName = (string)RuntimeServices.Coerce(RuntimeServices.GetProperty(hit.collider, "name"), typeof(string));
                                    // TheScale2 starts from TheScale1. When the pole's parent name
                                    // contains root, it is multiplied by the parent's
                                    // localScale.x. For example, TheScale1 = 2 with a root parent
                                    // scaled 0.5 gives TheScale2 = 1.
                                    TheScale2 = TheScale1;
                                    if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(RuntimeServices.GetProperty(RuntimeServices.GetProperty(item, "transform"), "parent"), "name"), "Contains", new object[] {"root"})))
                                    {
                                        TheScale2 = RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Multiply", TheScale2, RuntimeServices.GetProperty(RuntimeServices.GetProperty(RuntimeServices.GetProperty(RuntimeServices.GetProperty(RuntimeServices.GetProperty(item, "transform"), "parent"), "transform"), "localScale"), "x")));
                                    }
                                    // With TheScale2 = 1 and hit.distance = 3.74, iTempDistance is
                                    // 3.74. The pole's localScale.z becomes 3.74 / 1.87 = 2, which
                                    // treats 1.87 as the unscaled pole length.
                                    iTempDistance = hit.distance / TheScale2;
                                    SetVectorMember(RuntimeServices.GetProperty(item, "transform"), "localScale", "z", iTempDistance / 1.87f);
                                    // The box depth is first set to 1.87 and then read back and
                                    // multiplied by 0.96, giving 1.7952. Scaled by localScale.z =
                                    // 2 this spans 3.5904, which is 96% of the 3.74 measured. The
                                    // read-back only works because SetVectorMember stored the
                                    // first value.
                                    SetVectorMember(TheCollider, "size", "z", 1.87f);
                                    SetVectorMember(TheCollider, "size", "z", RuntimeServices.InvokeBinaryOperator("op_Multiply", RuntimeServices.GetProperty(RuntimeServices.GetProperty(TheCollider, "size"), "z"), 0.96f));
                                }
                                else
                                {
                                    // A hit whose collider is missing, or a miss within 1000.001
                                    // units, leaves the pole's scale as it was and uses a depth of
                                    // 1, so the center set below becomes -0.5.
                                    SetVectorMember(TheCollider, "size", "z", 1);
                                }
                            }
                            else
                            {
                                SetVectorMember(TheCollider, "size", "z", 1);
                            }
                            SetVectorMember(TheCollider, "center", "x", 0);
                            SetVectorMember(TheCollider, "center", "y", 0);
                            // Center z is minus half the depth, so the box runs from the pole's
                            // origin along local -Z, the same way the ray was cast. With depth
                            // 1.7952 the center is -0.8976.
                            SetVectorMember(TheCollider, "center", "z", RuntimeServices.InvokeBinaryOperator("op_Multiply", RuntimeServices.InvokeBinaryOperator("op_Division", RuntimeServices.GetProperty(RuntimeServices.GetProperty(TheCollider, "size"), "z"), 2), (-1)));
                        }
                    }
                    // bn_pl_a gets a small box offset 0.27 along local -X.
                    if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_pl_a"})))
                    {
                        TheCollider = (Collider)RuntimeServices.Coerce(UnityRuntimeServices.Invoke(item, "AddComponent", new object[] {typeof(BoxCollider)}, typeof(MonoBehaviour)), typeof(Collider));
                        if (RuntimeServices.ToBool(TheCollider))
                        {
                            SetVectorMember(TheCollider, "size", "x", 0.4f);
                            SetVectorMember(TheCollider, "size", "y", 0.12f);
                            SetVectorMember(TheCollider, "size", "z", 0.04f);
                            SetVectorMember(TheCollider, "center", "x", 0.27f * -1);
                            SetVectorMember(TheCollider, "center", "y", 0.02f);
                            SetVectorMember(TheCollider, "center", "z", 0);
                        }
                        // Rotate works in the entry's local space and adds -20 degrees about z
                        // each time it runs. bFirstTimeReset is what keeps repeated calls from
                        // turning the piece further.
                        if (bFirstTimeReset)
                        {
                            UnityRuntimeServices.Invoke(RuntimeServices.GetProperty(item, "transform"), "Rotate", new object[] {0, 0, -20}, typeof(MonoBehaviour));
                        }
                    }
                    // The leafer, fan and fan_small "a" pieces each get a fixed, small box offset
                    // along local -X. The values are hand-set per model and nothing else in the
                    // method depends on them.
                    if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_leafer_a"})))
                    {
                        TheCollider = (Collider)RuntimeServices.Coerce(UnityRuntimeServices.Invoke(item, "AddComponent", new object[] {typeof(BoxCollider)}, typeof(MonoBehaviour)), typeof(Collider));
                        if (RuntimeServices.ToBool(TheCollider))
                        {
                            SetVectorMember(TheCollider, "size", "x", 0.32f);
                            SetVectorMember(TheCollider, "size", "y", 0.04f);
                            SetVectorMember(TheCollider, "size", "z", 0.07f);
                            SetVectorMember(TheCollider, "center", "x", 0.27f * -1);
                            SetVectorMember(TheCollider, "center", "y", 0.03f * -1);
                            SetVectorMember(TheCollider, "center", "z", 0);
                        }
                    }
                    if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_fan_a"})))
                    {
                        TheCollider = (Collider)RuntimeServices.Coerce(UnityRuntimeServices.Invoke(item, "AddComponent", new object[] {typeof(BoxCollider)}, typeof(MonoBehaviour)), typeof(Collider));
                        if (RuntimeServices.ToBool(TheCollider))
                        {
                            SetVectorMember(TheCollider, "size", "x", 0.12f);
                            SetVectorMember(TheCollider, "size", "y", 0.04f);
                            SetVectorMember(TheCollider, "size", "z", 0.13f);
                            SetVectorMember(TheCollider, "center", "x", 0.3f * -1);
                            SetVectorMember(TheCollider, "center", "y", 0.05f * -1);
                            SetVectorMember(TheCollider, "center", "z", 0);
                        }
                    }
                    if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_fan_small_a"})))
                    {
                        TheCollider = (Collider)RuntimeServices.Coerce(UnityRuntimeServices.Invoke(item, "AddComponent", new object[] {typeof(BoxCollider)}, typeof(MonoBehaviour)), typeof(Collider));
                        if (RuntimeServices.ToBool(TheCollider))
                        {
                            SetVectorMember(TheCollider, "size", "x", 0.03f);
                            SetVectorMember(TheCollider, "size", "y", 0.1f);
                            SetVectorMember(TheCollider, "size", "z", 0.1f);
                            SetVectorMember(TheCollider, "center", "x", 0.07f * -1);
                            SetVectorMember(TheCollider, "center", "y", 0.03f * -1);
                            SetVectorMember(TheCollider, "center", "z", 0);
                        }
                    }
                    // bn_ladder_large and bn_ladder_small differ only in box length, 2.29 against
                    // 1.22, and a 0.022 z offset on the small one.
                    if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_ladder_large"})))
                    {
                        TheCollider = (Collider)RuntimeServices.Coerce(UnityRuntimeServices.Invoke(item, "AddComponent", new object[] {typeof(BoxCollider)}, typeof(MonoBehaviour)), typeof(Collider));
                        if (RuntimeServices.ToBool(TheCollider))
                        {
                            SetVectorMember(TheCollider, "size", "x", 0.26f);
                            SetVectorMember(TheCollider, "size", "y", 0.04f);
                            SetVectorMember(TheCollider, "size", "z", 2.29f);
                            SetVectorMember(TheCollider, "center", "x", 0);
                            SetVectorMember(TheCollider, "center", "y", 0);
                            SetVectorMember(TheCollider, "center", "z", 0);
                        }
                    }
                    if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_ladder_small"})))
                    {
                        TheCollider = (Collider)RuntimeServices.Coerce(UnityRuntimeServices.Invoke(item, "AddComponent", new object[] {typeof(BoxCollider)}, typeof(MonoBehaviour)), typeof(Collider));
                        if (RuntimeServices.ToBool(TheCollider))
                        {
                            SetVectorMember(TheCollider, "size", "x", 0.26f);
                            SetVectorMember(TheCollider, "size", "y", 0.04f);
                            SetVectorMember(TheCollider, "size", "z", 1.22f);
                            SetVectorMember(TheCollider, "center", "x", 0);
                            SetVectorMember(TheCollider, "center", "y", 0);
                            SetVectorMember(TheCollider, "center", "z", 0.022f);
                        }
                    }
                    // bn_walkway gets a long, thin box set 0.05 below its origin.
                    if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_walkway"})))
                    {
                        TheCollider = (Collider)RuntimeServices.Coerce(UnityRuntimeServices.Invoke(item, "AddComponent", new object[] {typeof(BoxCollider)}, typeof(MonoBehaviour)), typeof(Collider));
                        if (RuntimeServices.ToBool(TheCollider))
                        {
                            SetVectorMember(TheCollider, "size", "x", 0.5f);
                            SetVectorMember(TheCollider, "size", "y", 0.07f);
                            SetVectorMember(TheCollider, "size", "z", 2.05f);
                            SetVectorMember(TheCollider, "center", "x", 0);
                            SetVectorMember(TheCollider, "center", "y", 0.05f * -1);
                            SetVectorMember(TheCollider, "center", "z", 0);
                        }
                    }
                    // The small check must come first. bn_balcony_floor is a prefix of
                    // bn_balcony_floor_small, so in the other order the small floor would take the
                    // large floor's box.
                    if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_balcony_floor_small"})))
                    {
                        TheCollider = (Collider)RuntimeServices.Coerce(UnityRuntimeServices.Invoke(item, "AddComponent", new object[] {typeof(BoxCollider)}, typeof(MonoBehaviour)), typeof(Collider));
                        if (RuntimeServices.ToBool(TheCollider))
                        {
                            SetVectorMember(TheCollider, "size", "x", 1);
                            SetVectorMember(TheCollider, "size", "y", 0.7f);
                            SetVectorMember(TheCollider, "size", "z", 0.1f);
                            SetVectorMember(TheCollider, "center", "x", 0.01f * -1);
                            SetVectorMember(TheCollider, "center", "y", 0.09f * -1);
                            SetVectorMember(TheCollider, "center", "z", 0.05f);
                        }
                    }
                    else if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_balcony_floor"})))
                    {
                        TheCollider = (Collider)RuntimeServices.Coerce(UnityRuntimeServices.Invoke(item, "AddComponent", new object[] {typeof(BoxCollider)}, typeof(MonoBehaviour)), typeof(Collider));
                        if (RuntimeServices.ToBool(TheCollider))
                        {
                            // bn_balcony_floor_02 is 0.05 taller and sits 0.04 lower than the
                            // other large balcony floors. All other values are the same.
                            if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_balcony_floor_02"})))
                            {
                                SetVectorMember(TheCollider, "size", "x", 1.95f);
                                SetVectorMember(TheCollider, "size", "y", 0.65f);
                                SetVectorMember(TheCollider, "size", "z", 0.1f);
                                SetVectorMember(TheCollider, "center", "x", 0.06f * -1);
                                SetVectorMember(TheCollider, "center", "y", 0.08f * -1);
                                SetVectorMember(TheCollider, "center", "z", 0.05f);
                            }
                            else
                            {
                                SetVectorMember(TheCollider, "size", "x", 1.95f);
                                SetVectorMember(TheCollider, "size", "y", 0.6f);
                                SetVectorMember(TheCollider, "size", "z", 0.1f);
                                SetVectorMember(TheCollider, "center", "x", 0.06f * -1);
                                SetVectorMember(TheCollider, "center", "y", 0.04f * -1);
                                SetVectorMember(TheCollider, "center", "z", 0.05f);
                            }
                        }
                    }
                    // The order matters here for the same prefix reason as the balcony floors.
                    // bn_balcony_roof_small is tested before bn_balcony_roof.
                    if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_balcony_roof_small"})))
                    {
                        TheCollider = (Collider)RuntimeServices.Coerce(UnityRuntimeServices.Invoke(item, "AddComponent", new object[] {typeof(BoxCollider)}, typeof(MonoBehaviour)), typeof(Collider));
                        if (RuntimeServices.ToBool(TheCollider))
                        {
                            SetVectorMember(TheCollider, "size", "x", 1.03f);
                            SetVectorMember(TheCollider, "size", "y", 0.78f);
                            SetVectorMember(TheCollider, "size", "z", 0.1f);
                            SetVectorMember(TheCollider, "center", "x", 0.08f);
                            SetVectorMember(TheCollider, "center", "y", 0.015f * -1);
                            SetVectorMember(TheCollider, "center", "z", 0.024f * -1);
                        }
                    }
                    else if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_balcony_roof"})))
                    {
                        TheCollider = (Collider)RuntimeServices.Coerce(UnityRuntimeServices.Invoke(item, "AddComponent", new object[] {typeof(BoxCollider)}, typeof(MonoBehaviour)), typeof(Collider));
                        if (RuntimeServices.ToBool(TheCollider))
                        {
                            SetVectorMember(TheCollider, "size", "x", 1.95f);
                            SetVectorMember(TheCollider, "size", "y", 0.68f);
                            SetVectorMember(TheCollider, "size", "z", 0.1f);
                            SetVectorMember(TheCollider, "center", "x", 0);
                            SetVectorMember(TheCollider, "center", "y", 0.04f);
                            SetVectorMember(TheCollider, "center", "z", 0.024f * -1);
                        }
                    }
                    // Shields 01, 02, 05, 06 and fort_02 share the 0.91-wide box. The next group
                    // (03, 04, 07, 08, fort_01, fort_03) uses a 0.67-wide box shifted 0.02 along
                    // -X.
                    if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_shield_01"})) || RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_shield_02"})) || RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_shield_05"})) || RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_shield_06"})) || RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_shield_fort_02"})))
                    {
                        TheCollider = (Collider)RuntimeServices.Coerce(UnityRuntimeServices.Invoke(item, "AddComponent", new object[] {typeof(BoxCollider)}, typeof(MonoBehaviour)), typeof(Collider));
                        if (RuntimeServices.ToBool(TheCollider))
                        {
                            SetVectorMember(TheCollider, "size", "x", 0.91f);
                            SetVectorMember(TheCollider, "size", "y", 0.093f);
                            SetVectorMember(TheCollider, "size", "z", 0.43f);
                            SetVectorMember(TheCollider, "center", "x", 0);
                            SetVectorMember(TheCollider, "center", "y", 0);
                            SetVectorMember(TheCollider, "center", "z", 0);
                        }
                    }
                    if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_shield_03"})) || RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_shield_04"})) || RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_shield_07"})) || RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_shield_08"})) || RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_shield_fort_01"})) || RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_shield_fort_03"})))
                    {
                        TheCollider = (Collider)RuntimeServices.Coerce(UnityRuntimeServices.Invoke(item, "AddComponent", new object[] {typeof(BoxCollider)}, typeof(MonoBehaviour)), typeof(Collider));
                        if (RuntimeServices.ToBool(TheCollider))
                        {
                            SetVectorMember(TheCollider, "size", "x", 0.67f);
                            SetVectorMember(TheCollider, "size", "y", 0.093f);
                            SetVectorMember(TheCollider, "size", "z", 0.43f);
                            SetVectorMember(TheCollider, "center", "x", 0.02f * -1);
                            SetVectorMember(TheCollider, "center", "y", 0);
                            SetVectorMember(TheCollider, "center", "z", 0);
                        }
                    }
                    // bn_fence_top1 is tested before the general bn_fence prefix so that its box
                    // can carry a 0.02 z offset. Every other bn_fence name gets the same box with
                    // z centered at 0.
                    if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_fence_top1"})))
                    {
                        TheCollider = (Collider)RuntimeServices.Coerce(UnityRuntimeServices.Invoke(item, "AddComponent", new object[] {typeof(BoxCollider)}, typeof(MonoBehaviour)), typeof(Collider));
                        if (RuntimeServices.ToBool(TheCollider))
                        {
                            SetVectorMember(TheCollider, "size", "x", 0.517f);
                            SetVectorMember(TheCollider, "size", "y", 0.08f);
                            SetVectorMember(TheCollider, "size", "z", 0.43f);
                            SetVectorMember(TheCollider, "center", "x", 0.004f * -1);
                            SetVectorMember(TheCollider, "center", "y", 0.015f);
                            SetVectorMember(TheCollider, "center", "z", 0.02f);
                        }
                    }
                    else if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_fence"})))
                    {
                        TheCollider = (Collider)RuntimeServices.Coerce(UnityRuntimeServices.Invoke(item, "AddComponent", new object[] {typeof(BoxCollider)}, typeof(MonoBehaviour)), typeof(Collider));
                        if (RuntimeServices.ToBool(TheCollider))
                        {
                            SetVectorMember(TheCollider, "size", "x", 0.517f);
                            SetVectorMember(TheCollider, "size", "y", 0.08f);
                            SetVectorMember(TheCollider, "size", "z", 0.43f);
                            SetVectorMember(TheCollider, "center", "x", 0.004f * -1);
                            SetVectorMember(TheCollider, "center", "y", 0.015f);
                            SetVectorMember(TheCollider, "center", "z", 0);
                        }
                    }
                    // No collider is added here. These lines adjust the box just added by the
                    // bn_fence or bn_fence_top1 branch, which TheCollider still refers to.
                    // bn_fence_bottom1 moves it to -0.007 on x.
                    if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_fence_bottom1"})))
                    {
                        SetVectorMember(TheCollider, "center", "x", 0.007f * -1);
                    }
                    // bn_fence_bottom2 shifts the other way and pulls z back by 0.0045. The two
                    // top pieces move x by ±0.007 and shorten the box from 0.43 to 0.41 deep.
                    if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_fence_bottom2"})))
                    {
                        SetVectorMember(TheCollider, "center", "x", 0.007f);
                        SetVectorMember(TheCollider, "center", "z", 0.0045f * -1);
                    }
                    else if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_fence_top1"})))
                    {
                        SetVectorMember(TheCollider, "center", "x", 0.007f * -1);
                        SetVectorMember(TheCollider, "size", "z", 0.41f);
                    }
                    else if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_fence_top2"})))
                    {
                        SetVectorMember(TheCollider, "center", "x", 0.007f);
                        SetVectorMember(TheCollider, "size", "z", 0.41f);
                    }
                    // The three wallbig pieces share a width of 1.25 and thickness of 0.07. Only
                    // the depth changes: 0.2 for the top, 0.325 for the middle and 0.425 for the
                    // bottom. The top is also shifted 0.02 on z.
                    if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_wallbig_top"})))
                    {
                        TheCollider = (Collider)RuntimeServices.Coerce(UnityRuntimeServices.Invoke(item, "AddComponent", new object[] {typeof(BoxCollider)}, typeof(MonoBehaviour)), typeof(Collider));
                        if (RuntimeServices.ToBool(TheCollider))
                        {
                            SetVectorMember(TheCollider, "size", "x", 1.25f);
                            SetVectorMember(TheCollider, "size", "y", 0.07f);
                            SetVectorMember(TheCollider, "size", "z", 0.2f);
                            SetVectorMember(TheCollider, "center", "x", 0);
                            SetVectorMember(TheCollider, "center", "y", 0);
                            SetVectorMember(TheCollider, "center", "z", 0.02f);
                        }
                    }
                    if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_wallbig_mid"})))
                    {
                        TheCollider = (Collider)RuntimeServices.Coerce(UnityRuntimeServices.Invoke(item, "AddComponent", new object[] {typeof(BoxCollider)}, typeof(MonoBehaviour)), typeof(Collider));
                        if (RuntimeServices.ToBool(TheCollider))
                        {
                            SetVectorMember(TheCollider, "size", "x", 1.25f);
                            SetVectorMember(TheCollider, "size", "y", 0.07f);
                            SetVectorMember(TheCollider, "size", "z", 0.325f);
                            SetVectorMember(TheCollider, "center", "x", 0);
                            SetVectorMember(TheCollider, "center", "y", 0);
                            SetVectorMember(TheCollider, "center", "z", 0);
                        }
                    }
                    if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_wallbig_bottom"})))
                    {
                        TheCollider = (Collider)RuntimeServices.Coerce(UnityRuntimeServices.Invoke(item, "AddComponent", new object[] {typeof(BoxCollider)}, typeof(MonoBehaviour)), typeof(Collider));
                        if (RuntimeServices.ToBool(TheCollider))
                        {
                            SetVectorMember(TheCollider, "size", "x", 1.25f);
                            SetVectorMember(TheCollider, "size", "y", 0.07f);
                            SetVectorMember(TheCollider, "size", "z", 0.425f);
                            SetVectorMember(TheCollider, "center", "x", 0);
                            SetVectorMember(TheCollider, "center", "y", 0);
                            SetVectorMember(TheCollider, "center", "z", 0);
                        }
                    }
                    // The wallsmall pieces repeat the wallbig sizes at half the width, 1.25 / 2 =
                    // 0.625.
                    if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_wallsmall_top"})))
                    {
                        TheCollider = (Collider)RuntimeServices.Coerce(UnityRuntimeServices.Invoke(item, "AddComponent", new object[] {typeof(BoxCollider)}, typeof(MonoBehaviour)), typeof(Collider));
                        if (RuntimeServices.ToBool(TheCollider))
                        {
                            SetVectorMember(TheCollider, "size", "x", 1.25f / 2);
                            SetVectorMember(TheCollider, "size", "y", 0.07f);
                            SetVectorMember(TheCollider, "size", "z", 0.2f);
                            SetVectorMember(TheCollider, "center", "x", 0);
                            SetVectorMember(TheCollider, "center", "y", 0);
                            SetVectorMember(TheCollider, "center", "z", 0.02f);
                        }
                    }
                    if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_wallsmall_mid"})))
                    {
                        TheCollider = (Collider)RuntimeServices.Coerce(UnityRuntimeServices.Invoke(item, "AddComponent", new object[] {typeof(BoxCollider)}, typeof(MonoBehaviour)), typeof(Collider));
                        if (RuntimeServices.ToBool(TheCollider))
                        {
                            SetVectorMember(TheCollider, "size", "x", 1.25f / 2);
                            SetVectorMember(TheCollider, "size", "y", 0.07f);
                            SetVectorMember(TheCollider, "size", "z", 0.325f);
                            SetVectorMember(TheCollider, "center", "x", 0);
                            SetVectorMember(TheCollider, "center", "y", 0);
                            SetVectorMember(TheCollider, "center", "z", 0);
                        }
                    }
                    if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_wallsmall_bottom"})))
                    {
                        TheCollider = (Collider)RuntimeServices.Coerce(UnityRuntimeServices.Invoke(item, "AddComponent", new object[] {typeof(BoxCollider)}, typeof(MonoBehaviour)), typeof(Collider));
                        if (RuntimeServices.ToBool(TheCollider))
                        {
                            SetVectorMember(TheCollider, "size", "x", 1.25f / 2);
                            SetVectorMember(TheCollider, "size", "y", 0.07f);
                            SetVectorMember(TheCollider, "size", "z", 0.425f);
                            SetVectorMember(TheCollider, "center", "x", 0);
                            SetVectorMember(TheCollider, "center", "y", 0);
                            SetVectorMember(TheCollider, "center", "z", 0);
                        }
                    }
                    else
                    {
                        TheCollider = (Collider)RuntimeServices.Coerce(UnityRuntimeServices.Invoke(item, "AddComponent", new object[] {typeof(BoxCollider)}, typeof(MonoBehaviour)), typeof(Collider));
                        if (RuntimeServices.ToBool(TheCollider))
                        {
                            SetVectorMember(TheCollider, "size", "x", 0);
                            SetVectorMember(TheCollider, "size", "y", 0);
                            SetVectorMember(TheCollider, "size", "z", 0);
                        }
                    }
                    // Any bn_ name containing rock swaps one BoxCollider for a non-convex
                    // MeshCollider and moves to the distructo_high layer. It also receives heavy,
                    // gravity-free body settings and near-fixed DistructoObject values further
                    // down.
                    if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_"})) && RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "Contains", new object[] {"rock"})))
                    {
                        // GetComponent returns one BoxCollider, so only that one is removed.
                        // DestroyImmediate takes it off before the MeshCollider is added on the
                        // next line.
                        aTempDestory2 = TheGameObject.GetComponent(typeof(BoxCollider));
                        if (RuntimeServices.ToBool(aTempDestory2))
                        {
                            UnityEngine.Object.DestroyImmediate((UnityEngine.Object)RuntimeServices.Coerce(aTempDestory2, typeof(UnityEngine.Object)));
                        }
                        TheCollider = (Collider)RuntimeServices.Coerce(UnityRuntimeServices.Invoke(item, "AddComponent", new object[] {typeof(MeshCollider)}, typeof(MonoBehaviour)), typeof(Collider));
                        if (RuntimeServices.ToBool(TheCollider))
                        {
                            RuntimeServices.SetProperty(TheCollider, "convex", false);
                        }
                        RuntimeServices.SetProperty(item, "layer", LayerMask.NameToLayer("distructo_high"));
                    }
                    // The lighthouse, light and beam branches try AddComponent first and fall back
                    // to an existing BoxCollider if adding returned nothing. Either way, the box
                    // found is resized.
                    if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_lhouse_base"})))
                    {
                        TheCollider = (Collider)RuntimeServices.Coerce(UnityRuntimeServices.Invoke(item, "AddComponent", new object[] {typeof(BoxCollider)}, typeof(MonoBehaviour)), typeof(Collider));
                        if (!RuntimeServices.ToBool(TheCollider))
                        {
                            TheCollider = (Collider)RuntimeServices.Coerce(UnityRuntimeServices.Invoke(item, "GetComponent", new object[] {typeof(BoxCollider)}, typeof(MonoBehaviour)), typeof(Collider));
                        }
                        if (RuntimeServices.ToBool(TheCollider))
                        {
                            SetVectorMember(TheCollider, "size", "x", 0.147f);
                            SetVectorMember(TheCollider, "size", "y", 0.151f);
                            SetVectorMember(TheCollider, "size", "z", 0.37f);
                            SetVectorMember(TheCollider, "center", "x", 0);
                            SetVectorMember(TheCollider, "center", "y", 0);
                            SetVectorMember(TheCollider, "center", "z", 0.31f);
                        }
                        // The lighthouse base and beam keep their mesh visible with no shadows.
                        // The main and part lights below do cast shadows.
                        TheMeshRenderer = (MeshRenderer)RuntimeServices.Coerce(UnityRuntimeServices.Invoke(item, "GetComponent", new object[] {typeof(MeshRenderer)}, typeof(MonoBehaviour)), typeof(MeshRenderer));
                        if ((UnityEngine.Object)TheMeshRenderer)
                        {
                            TheMeshRenderer.enabled = true;
                            TheMeshRenderer.castShadows = false;
                            TheMeshRenderer.receiveShadows = false;
                        }
                    }
                    if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_lhouse_beam"})))
                    {
                        TheCollider = (Collider)RuntimeServices.Coerce(UnityRuntimeServices.Invoke(item, "AddComponent", new object[] {typeof(BoxCollider)}, typeof(MonoBehaviour)), typeof(Collider));
                        if (!RuntimeServices.ToBool(TheCollider))
                        {
                            TheCollider = (Collider)RuntimeServices.Coerce(UnityRuntimeServices.Invoke(item, "GetComponent", new object[] {typeof(BoxCollider)}, typeof(MonoBehaviour)), typeof(Collider));
                        }
                        if (RuntimeServices.ToBool(TheCollider))
                        {
                            SetVectorMember(TheCollider, "size", "x", 0.05f);
                            SetVectorMember(TheCollider, "size", "y", 0.05f);
                            SetVectorMember(TheCollider, "size", "z", 0.02f);
                            SetVectorMember(TheCollider, "center", "x", 0);
                            SetVectorMember(TheCollider, "center", "y", 0);
                            SetVectorMember(TheCollider, "center", "z", 0.02f * -1);
                        }
                        TheMeshRenderer = (MeshRenderer)RuntimeServices.Coerce(UnityRuntimeServices.Invoke(item, "GetComponent", new object[] {typeof(MeshRenderer)}, typeof(MonoBehaviour)), typeof(MeshRenderer));
                        if ((UnityEngine.Object)TheMeshRenderer)
                        {
                            TheMeshRenderer.enabled = true;
                            TheMeshRenderer.castShadows = false;
                            TheMeshRenderer.receiveShadows = false;
                        }
                        // The beam's LensFlare is also stored in TheLensFlare, which is handed to
                        // its DistructoObject later. The flare asset is set only when
                        // LightLensFlare is assigned, at brightness 0.3.
                        TheLensFlare = UnityRuntimeServices.Invoke(item, "AddComponent", new object[] {typeof(LensFlare)}, typeof(MonoBehaviour));
                        if (!RuntimeServices.ToBool(TheLensFlare))
                        {
                            TheLensFlare = UnityRuntimeServices.Invoke(item, "GetComponent", new object[] {typeof(LensFlare)}, typeof(MonoBehaviour));
                        }
                        if (RuntimeServices.ToBool(TheLensFlare) && (UnityEngine.Object)LightLensFlare)
                        {
                            RuntimeServices.SetProperty(TheLensFlare, "flare", LightLensFlare);
                            RuntimeServices.SetProperty(TheLensFlare, "brightness", 0.3f);
                        }
                    }
                    // bn_main_light's 1-unit box is centered at -0.5 on z, so it runs from the
                    // origin along local -Z. bn_part_light gets a wide, flat 1.6 by 0.2 box
                    // instead.
                    if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_main_light"})))
                    {
                        TheCollider = (Collider)RuntimeServices.Coerce(UnityRuntimeServices.Invoke(item, "AddComponent", new object[] {typeof(BoxCollider)}, typeof(MonoBehaviour)), typeof(Collider));
                        if (!RuntimeServices.ToBool(TheCollider))
                        {
                            TheCollider = (Collider)RuntimeServices.Coerce(UnityRuntimeServices.Invoke(item, "GetComponent", new object[] {typeof(BoxCollider)}, typeof(MonoBehaviour)), typeof(Collider));
                        }
                        if (RuntimeServices.ToBool(TheCollider))
                        {
                            SetVectorMember(TheCollider, "size", "x", 0.1f);
                            SetVectorMember(TheCollider, "size", "y", 0.1f);
                            SetVectorMember(TheCollider, "size", "z", 1);
                            SetVectorMember(TheCollider, "center", "x", 0);
                            SetVectorMember(TheCollider, "center", "y", 0);
                            SetVectorMember(TheCollider, "center", "z", 0.5f * -1);
                        }
                        TheMeshRenderer = (MeshRenderer)RuntimeServices.Coerce(UnityRuntimeServices.Invoke(item, "GetComponent", new object[] {typeof(MeshRenderer)}, typeof(MonoBehaviour)), typeof(MeshRenderer));
                        if ((UnityEngine.Object)TheMeshRenderer)
                        {
                            TheMeshRenderer.enabled = true;
                            TheMeshRenderer.castShadows = true;
                            TheMeshRenderer.receiveShadows = false;
                        }
                    }
                    if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_part_light"})))
                    {
                        TheCollider = (Collider)RuntimeServices.Coerce(UnityRuntimeServices.Invoke(item, "AddComponent", new object[] {typeof(BoxCollider)}, typeof(MonoBehaviour)), typeof(Collider));
                        if (!RuntimeServices.ToBool(TheCollider))
                        {
                            TheCollider = (Collider)RuntimeServices.Coerce(UnityRuntimeServices.Invoke(item, "GetComponent", new object[] {typeof(BoxCollider)}, typeof(MonoBehaviour)), typeof(Collider));
                        }
                        if (RuntimeServices.ToBool(TheCollider))
                        {
                            SetVectorMember(TheCollider, "size", "x", 1.6f);
                            SetVectorMember(TheCollider, "size", "y", 0.2f);
                            SetVectorMember(TheCollider, "size", "z", 0.1f);
                            SetVectorMember(TheCollider, "center", "x", 0);
                            SetVectorMember(TheCollider, "center", "y", 0.02f * -1);
                            SetVectorMember(TheCollider, "center", "z", 0.008f);
                        }
                        TheMeshRenderer = (MeshRenderer)RuntimeServices.Coerce(UnityRuntimeServices.Invoke(item, "GetComponent", new object[] {typeof(MeshRenderer)}, typeof(MonoBehaviour)), typeof(MeshRenderer));
                        if ((UnityEngine.Object)TheMeshRenderer)
                        {
                            TheMeshRenderer.enabled = true;
                            TheMeshRenderer.castShadows = true;
                            TheMeshRenderer.receiveShadows = false;
                        }
                    }
                    // bn_light gets a thin box and a lens flare at brightness 0.23. Its transform
                    // is also reset to fixed local values.
                    if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_light"})))
                    {
                        TheCollider = (Collider)RuntimeServices.Coerce(UnityRuntimeServices.Invoke(item, "AddComponent", new object[] {typeof(BoxCollider)}, typeof(MonoBehaviour)), typeof(Collider));
                        if (!RuntimeServices.ToBool(TheCollider))
                        {
                            TheCollider = (Collider)RuntimeServices.Coerce(UnityRuntimeServices.Invoke(item, "GetComponent", new object[] {typeof(BoxCollider)}, typeof(MonoBehaviour)), typeof(Collider));
                        }
                        if (RuntimeServices.ToBool(TheCollider))
                        {
                            SetVectorMember(TheCollider, "size", "x", 0.57f);
                            SetVectorMember(TheCollider, "size", "y", 0.43f);
                            SetVectorMember(TheCollider, "size", "z", 0.025f);
                            SetVectorMember(TheCollider, "center", "x", 0);
                            SetVectorMember(TheCollider, "center", "y", 0.02f);
                            SetVectorMember(TheCollider, "center", "z", 0.0129f * -1);
                        }
                        // These assignments are absolute, not added on, so running fnPrepare again
                        // leaves the light at 90 degrees on local x and -0.252 on local y,
                        // wherever it started.
                        SetVectorMember(RuntimeServices.GetProperty(item, "transform"), "localEulerAngles", "x", 90);
                        SetVectorMember(RuntimeServices.GetProperty(item, "transform"), "localPosition", "y", 0.252f * -1);
                        TheLensFlare = UnityRuntimeServices.Invoke(item, "AddComponent", new object[] {typeof(LensFlare)}, typeof(MonoBehaviour));
                        if (!RuntimeServices.ToBool(TheLensFlare))
                        {
                            TheLensFlare = UnityRuntimeServices.Invoke(item, "GetComponent", new object[] {typeof(LensFlare)}, typeof(MonoBehaviour));
                        }
                        if (RuntimeServices.ToBool(TheLensFlare) && (UnityEngine.Object)LightLensFlare)
                        {
                            RuntimeServices.SetProperty(TheLensFlare, "flare", LightLensFlare);
                            RuntimeServices.SetProperty(TheLensFlare, "brightness", 0.23f);
                        }
                    }
                    // Every bn_ entry in this block ends up with one Rigidbody. An existing body
                    // is reused before a new one is added.
                    TheRigidbody = (Rigidbody)RuntimeServices.Coerce(UnityRuntimeServices.Invoke(item, "GetComponent", new object[] {typeof(Rigidbody)}, typeof(MonoBehaviour)), typeof(Rigidbody));
                    if (!RuntimeServices.ToBool(TheRigidbody))
                    {
                        TheRigidbody = (Rigidbody)RuntimeServices.Coerce(UnityRuntimeServices.Invoke(item, "AddComponent", new object[] {typeof(Rigidbody)}, typeof(MonoBehaviour)), typeof(Rigidbody));
                    }
                    // Defaults first, then name-based overrides in sequence, where later matches
                    // win. Every branch here keeps the body kinematic. For example,
                    // bn_balcony_floor_02 ends at mass 2001 with drag and angular drag of 3.
                    if (RuntimeServices.ToBool(TheRigidbody))
                    {
                        TheRigidbody.useGravity = true;
                        TheRigidbody.isKinematic = true;
                        TheRigidbody.mass = 80;
                        TheRigidbody.drag = 1;
                        TheRigidbody.angularDrag = 1;
                        // Rocks are the only bn_ bodies with gravity turned off, at mass 2000 with
                        // drag 3.
                        if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_"})) && RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "Contains", new object[] {"rock"})))
                        {
                            TheRigidbody.mass = 2000;
                            TheRigidbody.drag = 3;
                            TheRigidbody.angularDrag = 3;
                            TheRigidbody.useGravity = false;
                            TheRigidbody.isKinematic = true;
                        }
                        // The bn_lhouse prefix covers both the base and the beam, giving them mass
                        // 800 and drag 3.
                        if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_lhouse"})))
                        {
                            TheRigidbody.mass = 800;
                            TheRigidbody.drag = 3;
                            TheRigidbody.angularDrag = 3;
                            TheRigidbody.useGravity = true;
                            TheRigidbody.isKinematic = true;
                        }
                        if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_main_light"})))
                        {
                            TheRigidbody.mass = 300;
                            TheRigidbody.drag = 1;
                            TheRigidbody.angularDrag = 1;
                            TheRigidbody.useGravity = true;
                            TheRigidbody.isKinematic = true;
                        }
                        if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_part_light"})))
                        {
                            TheRigidbody.mass = 300;
                            TheRigidbody.drag = 1;
                            TheRigidbody.angularDrag = 1;
                            TheRigidbody.useGravity = true;
                            TheRigidbody.isKinematic = true;
                        }
                        // bn_light is the lightest body at mass 50. bn_main_light and
                        // bn_part_light, matched just above, use 300.
                        if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_light"})))
                        {
                            TheRigidbody.mass = 50;
                            TheRigidbody.drag = 1;
                            TheRigidbody.angularDrag = 1;
                            TheRigidbody.useGravity = true;
                            TheRigidbody.isKinematic = true;
                        }
                        // Poles, including bn_pole_small names, and balcony roofs move to mass 500
                        // with drag 3. Gravity and kinematic keep the default values.
                        if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_pole"})))
                        {
                            TheRigidbody.mass = 500;
                            TheRigidbody.drag = 3;
                            TheRigidbody.angularDrag = 3;
                        }
                        if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_balcony_roof"})))
                        {
                            TheRigidbody.mass = 500;
                            TheRigidbody.drag = 3;
                            TheRigidbody.angularDrag = 3;
                        }
                        if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_balcony_floor"})))
                        {
                            TheRigidbody.mass = 2001;
                            TheRigidbody.drag = 3;
                            TheRigidbody.angularDrag = 3;
                        }
                        // Any name containing floor gets drag 3 last, whatever mass an earlier
                        // step picked.
                        if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "Contains", new object[] {"floor"})))
                        {
                            TheRigidbody.drag = 3;
                            TheRigidbody.angularDrag = 3;
                        }
                    }
                    // As in the proxy branch, an existing DistructoObject is destroyed at once
                    // before a new one is added and configured. A floor processed after a roof in
                    // the same run therefore loses the Dependent1 link that roof set on it.
                    aTempDestory5 = UnityRuntimeServices.Invoke(item, "GetComponent", new object[] {"DistructoObject"}, typeof(MonoBehaviour));
                    if (RuntimeServices.ToBool(aTempDestory5))
                    {
                        UnityEngine.Object.DestroyImmediate((UnityEngine.Object)RuntimeServices.Coerce(aTempDestory5, typeof(UnityEngine.Object)));
                    }
                    DistructoObjectScript = UnityRuntimeServices.Invoke(item, "AddComponent", new object[] {"DistructoObject"}, typeof(MonoBehaviour));
                    if (GenerateUnique)
                    {
                        UniqueNameCheck();
                    }
                    if (!RuntimeServices.ToBool(DistructoObjectScript))
                    {
                        DistructoObjectScript = UnityRuntimeServices.Invoke(item, "GetComponent", new object[] {"DistructoObject"}, typeof(MonoBehaviour));
                    }
                    if (RuntimeServices.ToBool(DistructoObjectScript))
                    {
                        if (gameObject.name.Contains("tree"))
                        {
                            RuntimeServices.SetProperty(DistructoObjectScript, "Tree", true);
                        }
                        RuntimeServices.SetProperty(DistructoObjectScript, "DetachTransform", DetachTransform);
                        // bAllowBoyancy starts on for every bn_ piece. The branches below switch
                        // it off for balconies, poles, floors, plant pieces, roofs, rocks,
                        // lighthouse parts and lights, and keep it on for ladders.
                        RuntimeServices.SetProperty(DistructoObjectScript, "bAllowBoyancy", true);
                        // Poles, ladders and balcony roofs start at 400 hit points. A balcony roof
                        // is raised to 500, and only ladders keep buoyancy.
                        if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_pole"})) || RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_ladder"})) || RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_balcony_roof"})))
                        {
                            RuntimeServices.SetProperty(DistructoObjectScript, "hitPoints", 400);
                            if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_balcony"})))
                            {
                                RuntimeServices.SetProperty(DistructoObjectScript, "hitPoints", 500);
                                RuntimeServices.SetProperty(DistructoObjectScript, "bAllowBoyancy", false);
                            }
                            else if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_ladder"})))
                            {
                                RuntimeServices.SetProperty(DistructoObjectScript, "bAllowBoyancy", true);
                            }
                            else
                            {
                                RuntimeServices.SetProperty(DistructoObjectScript, "bAllowBoyancy", false);
                            }
                            // A balcony roof that has a matching floor object is given Dependents
                            // 1, and its own transform is written into that floor's
                            // DistructoObject as Dependent1. The link only lasts if the floor's
                            // DistructoObject was created before this roof was processed.
                            if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_balcony_roof_01"})))
                            {
                                if ((UnityEngine.Object)BalconyFloor1Object)
                                {
                                    RuntimeServices.SetProperty(DistructoObjectScript, "Dependents", 1);
                                    DistructoObjectScript2 = BalconyFloor1Object.GetComponent("DistructoObject");
                                    if (RuntimeServices.ToBool(DistructoObjectScript2))
                                    {
                                        RuntimeServices.SetProperty(DistructoObjectScript2, "Dependent1", RuntimeServices.GetProperty(item, "transform"));
                                    }
                                }
                            }
                            else if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_balcony_roof_02"})))
                            {
                                if ((UnityEngine.Object)BalconyFloor2Object)
                                {
                                    RuntimeServices.SetProperty(DistructoObjectScript, "Dependents", 1);
                                    DistructoObjectScript2 = BalconyFloor2Object.GetComponent("DistructoObject");
                                    if (RuntimeServices.ToBool(DistructoObjectScript2))
                                    {
                                        RuntimeServices.SetProperty(DistructoObjectScript2, "Dependent1", RuntimeServices.GetProperty(item, "transform"));
                                    }
                                }
                            }
                            else if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_balcony_roof_small_01"})) && (UnityEngine.Object)BalconyFloorSmallObject)
                            {
                                RuntimeServices.SetProperty(DistructoObjectScript, "Dependents", 1);
                                DistructoObjectScript2 = BalconyFloorSmallObject.GetComponent("DistructoObject");
                                if (RuntimeServices.ToBool(DistructoObjectScript2))
                                {
                                    RuntimeServices.SetProperty(DistructoObjectScript2, "Dependent1", RuntimeServices.GetProperty(item, "transform"));
                                }
                            }
                        }
                        else if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_walkway"})) || RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_balcony_floor"})) || RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_floor_base"})))
                        {
                            // Walkways and balcony floors get a very high hit-point value and
                            // MaxLife -777 with no buoyancy. Only balcony floors also set
                            // KillChildren with ChildrenNode pointing at themselves.
                            RuntimeServices.SetProperty(DistructoObjectScript, "hitPoints", 700000);
                            RuntimeServices.SetProperty(DistructoObjectScript, "MaxLife", -777);
                            RuntimeServices.SetProperty(DistructoObjectScript, "bAllowBoyancy", false);
                            if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_balcony_floor"})))
                            {
                                RuntimeServices.SetProperty(DistructoObjectScript, "KillChildren", true);
                                RuntimeServices.SetProperty(DistructoObjectScript, "ChildrenNode", RuntimeServices.GetProperty(item, "transform"));
                            }
                        }
                        else
                        {
                            // Every remaining bn_ piece starts at 300 hit points, or 350 if its
                            // name contains shield.
                            if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "Contains", new object[] {"shield"})))
                            {
                                RuntimeServices.SetProperty(DistructoObjectScript, "hitPoints", 350);
                            }
                            else
                            {
                                RuntimeServices.SetProperty(DistructoObjectScript, "hitPoints", 300);
                            }
                            if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_fence_bottom"})))
                            {
                                // The current value is read back and 25 added, so a fence bottom
                                // ends at 300 + 25 = 325.
                                RuntimeServices.SetProperty(DistructoObjectScript, "hitPoints", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.GetProperty(DistructoObjectScript, "hitPoints"), 25));
                            }
                            else if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_pl_a"})) || RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_leafer_a"})) || RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_fan_a"})) || RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_fan_small_a"})))
                            {
                                // The "a" plant pieces drop to 100 hit points, lose buoyancy, and
                                // turn on bAnimateTree.
                                RuntimeServices.SetProperty(DistructoObjectScript, "hitPoints", 100);
                                RuntimeServices.SetProperty(DistructoObjectScript, "bAllowBoyancy", false);
                                RuntimeServices.SetProperty(DistructoObjectScript, "bAnimateTree", true);
                                // The float overload of Random.Range includes both ends. Each
                                // plant piece gets its own iTreeAnimSpeed between 0.80001 and
                                // 1.20001, drawn again on every call.
                                RuntimeServices.SetProperty(DistructoObjectScript, "iTreeAnimSpeed", UnityEngine.Random.Range(0.80001f, 1.20001f));
                            }
                            else
                            {
                                RuntimeServices.SetProperty(DistructoObjectScript, "bAllowBoyancy", true);
                            }
                            // Any name containing roof loses buoyancy, even after the branch above
                            // set it to true.
                            if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "Contains", new object[] {"roof"})))
                            {
                                RuntimeServices.SetProperty(DistructoObjectScript, "bAllowBoyancy", false);
                            }
                        }
                        // The skins are linked only when both skin fields are set, using whichever
                        // high and low skins were met last in the array.
                        if (RuntimeServices.ToBool(DistructoObjectScript) && (UnityEngine.Object)TheSkinMeshRenderer1 && (UnityEngine.Object)TheSkinMeshRenderer2)
                        {
                            RuntimeServices.SetProperty(DistructoObjectScript, "DistructoHighSkin", TheSkinMeshRenderer1);
                            RuntimeServices.SetProperty(DistructoObjectScript, "DistructoLowSkin", TheSkinMeshRenderer2);
                        }
                        // Unless DontAlterShields is set, shields and fence bottoms get
                        // localScale.z = localScale.x / TheScale0.y. For example, x = 1.2 with
                        // TheScale0.y = 0.6 gives z = 2. The value is recomputed from x on every
                        // call rather than added on.
                        if (!DontAlterShields)
                        {
                            if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_shield"})) || RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_fence_bottom"})))
                            {
                                SetVectorMember(RuntimeServices.GetProperty(item, "transform"), "localScale", "z", RuntimeServices.InvokeBinaryOperator("op_Division", RuntimeServices.GetProperty(RuntimeServices.GetProperty(RuntimeServices.GetProperty(item, "transform"), "localScale"), "x"), TheScale0.y));
                            }
                        }
                        // The particle prefabs follow a first-match chain. bn_shield gets metal,
                        // then bn_wall and bn_fence get boards, then any name containing ladder,
                        // then bn_pole, then bn_balcony_floor. Every other name gets only
                        // OldParticleWood.
                        if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_shield"})))
                        {
                            RuntimeServices.SetProperty(DistructoObjectScript, "ParticlePrefab", OldParticleMetal);
                            RuntimeServices.SetProperty(DistructoObjectScript, "DeathParticlePrefab", Metal_Smash);
                            RuntimeServices.SetProperty(DistructoObjectScript, "CollisionParticlePrefab", Metal_Smash);
                            RuntimeServices.SetProperty(DistructoObjectScript, "WaterParticlePrefab", Water_Fall);
                        }
                        else if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_wall"})) || RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_fence"})))
                        {
                            RuntimeServices.SetProperty(DistructoObjectScript, "ParticlePrefab", Board_Hit);
                            RuntimeServices.SetProperty(DistructoObjectScript, "DeathParticlePrefab", Board_Smash);
                            RuntimeServices.SetProperty(DistructoObjectScript, "CollisionParticlePrefab", Board_Fall);
                            RuntimeServices.SetProperty(DistructoObjectScript, "WaterParticlePrefab", Water_Fall);
                            // Fence bottoms and tops also destroy their children, with
                            // ChildrenNode set to their own transform.
                            if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_fence_bottom"})) || RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_fence_top"})))
                            {
                                RuntimeServices.SetProperty(DistructoObjectScript, "KillChildren", true);
                                RuntimeServices.SetProperty(DistructoObjectScript, "ChildrenNode", RuntimeServices.GetProperty(item, "transform"));
                            }
                        }
                        else if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "Contains", new object[] {"ladder"})))
                        {
                            RuntimeServices.SetProperty(DistructoObjectScript, "ParticlePrefab", Board_Hit);
                            RuntimeServices.SetProperty(DistructoObjectScript, "DeathParticlePrefab", Board_Smash);
                            RuntimeServices.SetProperty(DistructoObjectScript, "CollisionParticlePrefab", Pole_Hit);
                            RuntimeServices.SetProperty(DistructoObjectScript, "WaterParticlePrefab", Water_Fall);
                        }
                        else if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_pole"})))
                        {
                            RuntimeServices.SetProperty(DistructoObjectScript, "ParticlePrefab", Pole_Hit);
                            RuntimeServices.SetProperty(DistructoObjectScript, "DeathParticlePrefab", Pole_Smash);
                            RuntimeServices.SetProperty(DistructoObjectScript, "CollisionParticlePrefab", Pole_Hit);
                            RuntimeServices.SetProperty(DistructoObjectScript, "WaterParticlePrefab", Water_Fall);
                        }
                        else if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_balcony_floor"})))
                        {
                            RuntimeServices.SetProperty(DistructoObjectScript, "ParticlePrefab", OldParticleWood);
                            RuntimeServices.SetProperty(DistructoObjectScript, "DeathParticlePrefab", Balcony_Smash);
                            RuntimeServices.SetProperty(DistructoObjectScript, "CollisionParticlePrefab", Pole_Hit);
                            RuntimeServices.SetProperty(DistructoObjectScript, "WaterParticlePrefab", Water_Large_Fall);
                        }
                        else
                        {
                            RuntimeServices.SetProperty(DistructoObjectScript, "ParticlePrefab", OldParticleWood);
                        }
                        // Leaf-like names override the particle prefabs picked above and add
                        // LeafAnimParticlePrefab. This covers any name containing leaf, such as
                        // bn_leafer_a, and the pl_a, fan_a and fan_small_a pieces.
                        if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "Contains", new object[] {"leaf"})) || RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_pl_a"})) || RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_fan_a"})) || RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_fan_small_a"})))
                        {
                            if (RuntimeServices.ToBool(DistructoObjectScript))
                            {
                                RuntimeServices.SetProperty(DistructoObjectScript, "bAllowBoyancy", false);
                                RuntimeServices.SetProperty(DistructoObjectScript, "ParticlePrefab", Leaf_Hit);
                                RuntimeServices.SetProperty(DistructoObjectScript, "DeathParticlePrefab", Leaf_Smash);
                                RuntimeServices.SetProperty(DistructoObjectScript, "CollisionParticlePrefab", Leaf_Fall);
                                RuntimeServices.SetProperty(DistructoObjectScript, "WaterParticlePrefab", Water_Fall);
                                RuntimeServices.SetProperty(DistructoObjectScript, "LeafAnimParticlePrefab", Leaf_Anim);
                            }
                        }
                        // Rocks override earlier values: hit points go to 777777, buoyancy and
                        // forced buoyancy are off, DetachFromParent is off, ForceUpdateSeconds is
                        // 0 and MaxLife is -2.
                        if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_"})) && RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "Contains", new object[] {"rock"})))
                        {
                            RuntimeServices.SetProperty(DistructoObjectScript, "hitPoints", 777777);
                            RuntimeServices.SetProperty(DistructoObjectScript, "ForceUpdateSeconds", 0);
                            RuntimeServices.SetProperty(DistructoObjectScript, "MaxLife", -2);
                            RuntimeServices.SetProperty(DistructoObjectScript, "bAllowBoyancy", false);
                            RuntimeServices.SetProperty(DistructoObjectScript, "bForceBoyancy", false);
                            RuntimeServices.SetProperty(DistructoObjectScript, "DetachFromParent", false);
                        }
                        // The lighthouse base and beam share metal effects, 450 hit points and
                        // KillChildren on themselves.
                        if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_lhouse"})))
                        {
                            RuntimeServices.SetProperty(DistructoObjectScript, "hitPoints", 450);
                            RuntimeServices.SetProperty(DistructoObjectScript, "bAllowBoyancy", false);
                            RuntimeServices.SetProperty(DistructoObjectScript, "bForceBoyancy", false);
                            RuntimeServices.SetProperty(DistructoObjectScript, "ParticlePrefab", OldParticleMetal);
                            RuntimeServices.SetProperty(DistructoObjectScript, "DeathParticlePrefab", Metal_Smash);
                            RuntimeServices.SetProperty(DistructoObjectScript, "CollisionParticlePrefab", Metal_Smash);
                            RuntimeServices.SetProperty(DistructoObjectScript, "WaterParticlePrefab", Water_Fall);
                            RuntimeServices.SetProperty(DistructoObjectScript, "KillChildren", true);
                            RuntimeServices.SetProperty(DistructoObjectScript, "ChildrenNode", RuntimeServices.GetProperty(item, "transform"));
                            // Only the beam also sets MaxLife to 1 with AcceptMaxLifeInfo off. It
                            // passes on the LensFlare added to it earlier in this iteration.
                            if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "Contains", new object[] {"beam"})))
                            {
                                RuntimeServices.SetProperty(DistructoObjectScript, "MaxLife", 1);
                                RuntimeServices.SetProperty(DistructoObjectScript, "AcceptMaxLifeInfo", false);
                                if (RuntimeServices.ToBool(TheLensFlare))
                                {
                                    RuntimeServices.SetProperty(DistructoObjectScript, "TheLensFlare", TheLensFlare);
                                }
                            }
                        }
                        // bn_main_light and bn_part_light get the same 450 hit points, no
                        // buoyancy, metal effects and KillChildren set.
                        if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_main_light"})))
                        {
                            RuntimeServices.SetProperty(DistructoObjectScript, "hitPoints", 450);
                            RuntimeServices.SetProperty(DistructoObjectScript, "bAllowBoyancy", false);
                            RuntimeServices.SetProperty(DistructoObjectScript, "bForceBoyancy", false);
                            RuntimeServices.SetProperty(DistructoObjectScript, "ParticlePrefab", OldParticleMetal);
                            RuntimeServices.SetProperty(DistructoObjectScript, "DeathParticlePrefab", Metal_Smash);
                            RuntimeServices.SetProperty(DistructoObjectScript, "CollisionParticlePrefab", Metal_Smash);
                            RuntimeServices.SetProperty(DistructoObjectScript, "WaterParticlePrefab", Water_Fall);
                            RuntimeServices.SetProperty(DistructoObjectScript, "KillChildren", true);
                            RuntimeServices.SetProperty(DistructoObjectScript, "ChildrenNode", RuntimeServices.GetProperty(item, "transform"));
                        }
                        if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_part_light"})))
                        {
                            RuntimeServices.SetProperty(DistructoObjectScript, "hitPoints", 450);
                            RuntimeServices.SetProperty(DistructoObjectScript, "bAllowBoyancy", false);
                            RuntimeServices.SetProperty(DistructoObjectScript, "bForceBoyancy", false);
                            RuntimeServices.SetProperty(DistructoObjectScript, "ParticlePrefab", OldParticleMetal);
                            RuntimeServices.SetProperty(DistructoObjectScript, "DeathParticlePrefab", Metal_Smash);
                            RuntimeServices.SetProperty(DistructoObjectScript, "CollisionParticlePrefab", Metal_Smash);
                            RuntimeServices.SetProperty(DistructoObjectScript, "WaterParticlePrefab", Water_Fall);
                            RuntimeServices.SetProperty(DistructoObjectScript, "KillChildren", true);
                            RuntimeServices.SetProperty(DistructoObjectScript, "ChildrenNode", RuntimeServices.GetProperty(item, "transform"));
                        }
                        // bn_light drops to 1 hit point and MaxLife 1, with AcceptMaxLifeInfo off.
                        // It uses Light_Smash for both death and collision, and receives the flare
                        // added for it above.
                        if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_light"})))
                        {
                            RuntimeServices.SetProperty(DistructoObjectScript, "hitPoints", 1);
                            RuntimeServices.SetProperty(DistructoObjectScript, "AcceptMaxLifeInfo", false);
                            RuntimeServices.SetProperty(DistructoObjectScript, "MaxLife", 1);
                            RuntimeServices.SetProperty(DistructoObjectScript, "bAllowBoyancy", false);
                            RuntimeServices.SetProperty(DistructoObjectScript, "bForceBoyancy", false);
                            RuntimeServices.SetProperty(DistructoObjectScript, "DeathParticlePrefab", Light_Smash);
                            RuntimeServices.SetProperty(DistructoObjectScript, "CollisionParticlePrefab", Light_Smash);
                            if (RuntimeServices.ToBool(TheLensFlare))
                            {
                                RuntimeServices.SetProperty(DistructoObjectScript, "TheLensFlare", TheLensFlare);
                            }
                        }
                        // Poles 01, 02, 03 and 06 depend on MainFloorObject when it is set.
                        // bn_pole_small_01 depends on the small balcony floor, pole 04 on balcony
                        // floor 1, and pole 05 on balcony floor 2.
                        if ((UnityEngine.Object)MainFloorObject)
                        {
                            if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_pole_01"})) || RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_pole_02"})) || RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_pole_03"})) || RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_pole_06"})))
                            {
                                RuntimeServices.SetProperty(DistructoObjectScript, "Dependent1", MainFloorObject.transform);
                            }
                        }
                        if ((UnityEngine.Object)BalconyFloorSmallObject && RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_pole_small_01"})))
                        {
                            RuntimeServices.SetProperty(DistructoObjectScript, "Dependent1", BalconyFloorSmallObject.transform);
                        }
                        // The large ladder, the walkway and every name starting bn_balcony_floor_
                        // get Dependents 1. Only bn_balcony_floor_small_01 is also tied to
                        // LadderLarge.
                        if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_ladder_large"})))
                        {
                            RuntimeServices.SetProperty(DistructoObjectScript, "Dependents", 1);
                        }
                        if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_walkway"})))
                        {
                            RuntimeServices.SetProperty(DistructoObjectScript, "Dependents", 1);
                        }
                        if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_balcony_floor_"})))
                        {
                            RuntimeServices.SetProperty(DistructoObjectScript, "Dependents", 1);
                            if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_balcony_floor_small_01"})) && (UnityEngine.Object)LadderLarge)
                            {
                                RuntimeServices.SetProperty(DistructoObjectScript, "Dependent1", LadderLarge.transform);
                            }
                        }
                        if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_pole_04"})) && (UnityEngine.Object)BalconyFloor1Object)
                        {
                            RuntimeServices.SetProperty(DistructoObjectScript, "Dependent1", BalconyFloor1Object.transform);
                        }
                        if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(item, "name"), "StartsWith", new object[] {"bn_pole_05"})) && (UnityEngine.Object)BalconyFloor2Object)
                        {
                            RuntimeServices.SetProperty(DistructoObjectScript, "Dependent1", BalconyFloor2Object.transform);
                        }
                    }
                    // Every bn_ piece in this block ends with one freshly added, disabled Boyancy,
                    // in the same way as the proxies.
                    aTempDestory6 = UnityRuntimeServices.Invoke(item, "GetComponent", new object[] {"Boyancy"}, typeof(MonoBehaviour));
                    if (RuntimeServices.ToBool(aTempDestory6))
                    {
                        UnityEngine.Object.DestroyImmediate((UnityEngine.Object)RuntimeServices.Coerce(aTempDestory6, typeof(UnityEngine.Object)));
                    }
                    BoyancyScript = UnityRuntimeServices.Invoke(item, "AddComponent", new object[] {"Boyancy"}, typeof(MonoBehaviour));
                    if (RuntimeServices.ToBool(BoyancyScript))
                    {
                        RuntimeServices.SetProperty(BoyancyScript, "enabled", false);
                    }
                }
                // RemoveUniqueName runs for every accepted entry when RemoveUnique is set,
                // including entries that matched none of the name checks above.
                if (RemoveUnique)
                {
                    RemoveUniqueName();
                }
            }
        }
        // These two calls run once, after every entry has been configured. fnSecondPass is called
        // last.
        fnAlterchildrenScript();
        fnSecondPass();
    }

    /// <summary>
    /// Changes one axis of a Vector3 property reached through late binding. It reads owner.member,
    /// sets the axis on the boxed copy, and then assigns the whole vector back to owner.member. For
    /// example, SetVectorMember(col, "size", "z", 1.87f) leaves the x and y of size unchanged.
    /// </summary>
    private static void SetVectorMember(object owner, string member, string axis, object value)
    {
        // The getter returns the vector as a boxed value, not a live reference into owner, so
        // changing it alone would not alter the collider or transform.
        object vector = RuntimeServices.GetProperty(owner, member);
        RuntimeServices.SetProperty(vector, axis, value);
        // PropagateValueTypeChanges stores the edited vector back into owner.member. Without it
        // every SetVectorMember call would be silently lost. Each call is a full
        // read-modify-write, so setting six axes writes the property six times.
        UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[] {new UnityRuntimeServices.MemberValueTypeChange(owner, member, vector)});
    }

}
