/*
 * Snaps tagged objects under this transform onto colliders on physics layer 12, or stretches them
 * to reach those colliders. The first pass over all GameObjects seeds TheScale1 from a "scale"
 * object. The second pass then raycasts from each matching item along its local -Z axis and writes
 * the result into its position, its localScale or its BoxCollider. The fields direction, hit,
 * TheLayerMask and tDistance are shared scratch state, and every block sets them again before it
 * reads them. Vector3 edits made through the UnityScript runtime only take effect once
 * PropagateValueTypeChanges writes them back. After both passes, fnAlterchildrenScript runs once.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

public partial class _Distructo_Prepare : MonoBehaviour
{
    /// <summary>
    /// Positions every GameObject under this transform by its name prefix: trees, palms and fences
    /// are dropped onto layer 12, while poles and main lights are stretched along their local -Z to
    /// reach it. A prefix match runs its block, and one object can match more than one prefix. A
    /// "scale" object is read before any item is positioned, so items do not depend on where it
    /// falls in enumeration order.
    /// </summary>
    public void fnPosition()
    {
        // FindObjectsOfType returns only active objects, so inactive items are neither positioned
        // nor read as a scale source. The array is kept in a field and enumerated twice, once by
        // each pass.
        GameObjectArray = UnityEngine.Object.FindObjectsOfType(typeof(GameObject));
        // This pass exists only to fill TheScale1 before any item reads it. If several "scale"
        // objects are children, the one enumerated last sets the value.
        IEnumerator scaleEnumerator = UnityRuntimeServices.GetEnumerator(GameObjectArray);
        while (scaleEnumerator.MoveNext())
        {
            GameObject scaleObject = scaleEnumerator.Current as GameObject;
            // The "as" cast yields null for non-GameObject entries, and the null check skips them.
            // IsChildOf limits the search to this object's own hierarchy.
            if (scaleObject != null && scaleObject.transform.IsChildOf(base.transform) && scaleObject.name.StartsWith("scale"))
            {
                TheScale1 = scaleObject.transform.localScale.x;
            }
        }
        // The main pass works through the runtime's late-bound helpers on an untyped element, so
        // every property read and call below resolves at runtime.
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(GameObjectArray);
        while (enumerator.MoveNext())
        {
            object current = enumerator.Current;
            // Null elements and objects outside this transform's hierarchy are skipped before any
            // name test.
            if (!RuntimeServices.ToBool(current) || !RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(current, "transform"), "IsChildOf", new object[1] { base.transform })))
            {
                continue;
            }
            // TheGameObject is overwritten for every processed item, so after the loop it holds
            // the last one handled.
            TheGameObject = (GameObject)RuntimeServices.Coerce(current, typeof(GameObject));
            UnityRuntimeServices.Update(enumerator, current);
            // TheScale1 is first set by the pass above and carried between iterations. Every
            // later item uses the last "scale" value read before it, and if no "scale" object
            // exists, whatever value the field already held.
            if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(current, "name"), "StartsWith", new object[1] { "scale" })))
            {
                TheScale1 = RuntimeServices.UnboxSingle(RuntimeServices.GetProperty(RuntimeServices.GetProperty(RuntimeServices.GetProperty(current, "transform"), "localScale"), "x"));
                UnityRuntimeServices.Update(enumerator, current);
            }
            // Each prefix block runs independently, with no else between them. The fan, leafer and
            // two palm blocks differ only in which distance field they add.
            if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(current, "name"), "StartsWith", new object[1] { "root_fan" })))
            {
                // TransformDirection turns local (0,0,-1) into world space. The ray therefore
                // follows the item's own back axis, not necessarily world down.
                direction = UnityRuntimeServices.Invoke(RuntimeServices.GetProperty(current, "transform"), "TransformDirection", new object[3] { 0, 0, -1 }, typeof(MonoBehaviour));
                UnityRuntimeServices.Update(enumerator, current);
                // 1 << 12 is 4096, so the raycast can hit only colliders on layer 12.
                TheLayerMask = 1 << 12;
                tDistance = 1000.001f;
                // The ray starts 500 units above the item and reaches 1000.001 units. If local -Z
                // points straight down, it covers about 500 above to 500 below the item's origin.
                // A miss, or a hit whose collider is gone, leaves the item where it was.
                if (Physics.Raycast((Vector3)RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.GetProperty(RuntimeServices.GetProperty(current, "transform"), "position"), new Vector3(0, 500, 0)), (Vector3)direction, out hit, tDistance, TheLayerMask) && RuntimeServices.ToBool(hit.collider))
                {
                    // sColliderName only records the hit collider's name; nothing below reads it.
                    sColliderName = (string)RuntimeServices.Coerce(RuntimeServices.GetProperty(hit.collider, "name"), typeof(string));
                    // The new height is the ground hit plus a per-type offset scaled by TheScale1.
                    // For example, hit.point.y 10, iFanDistance 0.5 and TheScale1 2 give a height
                    // of 11.
                    float groundY = hit.point.y + iFanDistance * TheScale1;
                    // position is a struct, so this edits a copy of it. PropagateValueTypeChanges
                    // then writes the copy back to transform.position; skipping it would leave the
                    // object unmoved.
                    object itemTransform = RuntimeServices.GetProperty(current, "transform");
                    object itemPosition = RuntimeServices.GetProperty(itemTransform, "position");
                    RuntimeServices.SetProperty(itemPosition, "y", groundY);
                    UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[2]
                    {
                        new UnityRuntimeServices.MemberValueTypeChange(itemTransform, "position", itemPosition),
                        new UnityRuntimeServices.MemberValueTypeChange(current, "transform", itemTransform)
                    });
                    UnityRuntimeServices.Update(enumerator, current);
                    // The tree patch is subtracted after the ground snap and re-reads the freshly
                    // written y. Continuing the example, 11 minus an iTreePositionPatch of 0.2
                    // gives 10.8.
                    object patchedY = RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.GetProperty(RuntimeServices.GetProperty(RuntimeServices.GetProperty(current, "transform"), "position"), "y"), iTreePositionPatch);
                    object patchedTransform = RuntimeServices.GetProperty(current, "transform");
                    object patchedPosition = RuntimeServices.GetProperty(patchedTransform, "position");
                    RuntimeServices.SetProperty(patchedPosition, "y", patchedY);
                    UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[2]
                    {
                        new UnityRuntimeServices.MemberValueTypeChange(patchedTransform, "position", patchedPosition),
                        new UnityRuntimeServices.MemberValueTypeChange(current, "transform", patchedTransform)
                    });
                    UnityRuntimeServices.Update(enumerator, current);
                }
            }
            if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(current, "name"), "StartsWith", new object[1] { "root_leafer" })))
            {
                direction = UnityRuntimeServices.Invoke(RuntimeServices.GetProperty(current, "transform"), "TransformDirection", new object[3] { 0, 0, -1 }, typeof(MonoBehaviour));
                UnityRuntimeServices.Update(enumerator, current);
                TheLayerMask = 1 << 12;
                tDistance = 1000.001f;
                if (Physics.Raycast((Vector3)RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.GetProperty(RuntimeServices.GetProperty(current, "transform"), "position"), new Vector3(0, 500, 0)), (Vector3)direction, out hit, tDistance, TheLayerMask) && RuntimeServices.ToBool(hit.collider))
                {
                    sColliderName = (string)RuntimeServices.Coerce(RuntimeServices.GetProperty(hit.collider, "name"), typeof(string));
                    // This is the same two-step snap as the fan block, with iLeaferDistance as the
                    // offset.
                    float groundY = hit.point.y + iLeaferDistance * TheScale1;
                    object itemTransform = RuntimeServices.GetProperty(current, "transform");
                    object itemPosition = RuntimeServices.GetProperty(itemTransform, "position");
                    RuntimeServices.SetProperty(itemPosition, "y", groundY);
                    UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[2]
                    {
                        new UnityRuntimeServices.MemberValueTypeChange(itemTransform, "position", itemPosition),
                        new UnityRuntimeServices.MemberValueTypeChange(current, "transform", itemTransform)
                    });
                    UnityRuntimeServices.Update(enumerator, current);
                    object patchedY = RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.GetProperty(RuntimeServices.GetProperty(RuntimeServices.GetProperty(current, "transform"), "position"), "y"), iTreePositionPatch);
                    object patchedTransform = RuntimeServices.GetProperty(current, "transform");
                    object patchedPosition = RuntimeServices.GetProperty(patchedTransform, "position");
                    RuntimeServices.SetProperty(patchedPosition, "y", patchedY);
                    UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[2]
                    {
                        new UnityRuntimeServices.MemberValueTypeChange(patchedTransform, "position", patchedPosition),
                        new UnityRuntimeServices.MemberValueTypeChange(current, "transform", patchedTransform)
                    });
                    UnityRuntimeServices.Update(enumerator, current);
                }
            }
            if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(current, "name"), "StartsWith", new object[1] { "root_palm_1" })))
            {
                direction = UnityRuntimeServices.Invoke(RuntimeServices.GetProperty(current, "transform"), "TransformDirection", new object[3] { 0, 0, -1 }, typeof(MonoBehaviour));
                UnityRuntimeServices.Update(enumerator, current);
                TheLayerMask = 1 << 12;
                tDistance = 1000.001f;
                if (Physics.Raycast((Vector3)RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.GetProperty(RuntimeServices.GetProperty(current, "transform"), "position"), new Vector3(0, 500, 0)), (Vector3)direction, out hit, tDistance, TheLayerMask) && RuntimeServices.ToBool(hit.collider))
                {
                    sColliderName = (string)RuntimeServices.Coerce(RuntimeServices.GetProperty(hit.collider, "name"), typeof(string));
                    // This is the same snap for palm type 1, using iPalm1Distance.
                    float groundY = hit.point.y + iPalm1Distance * TheScale1;
                    object itemTransform = RuntimeServices.GetProperty(current, "transform");
                    object itemPosition = RuntimeServices.GetProperty(itemTransform, "position");
                    RuntimeServices.SetProperty(itemPosition, "y", groundY);
                    UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[2]
                    {
                        new UnityRuntimeServices.MemberValueTypeChange(itemTransform, "position", itemPosition),
                        new UnityRuntimeServices.MemberValueTypeChange(current, "transform", itemTransform)
                    });
                    UnityRuntimeServices.Update(enumerator, current);
                    object patchedY = RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.GetProperty(RuntimeServices.GetProperty(RuntimeServices.GetProperty(current, "transform"), "position"), "y"), iTreePositionPatch);
                    object patchedTransform = RuntimeServices.GetProperty(current, "transform");
                    object patchedPosition = RuntimeServices.GetProperty(patchedTransform, "position");
                    RuntimeServices.SetProperty(patchedPosition, "y", patchedY);
                    UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[2]
                    {
                        new UnityRuntimeServices.MemberValueTypeChange(patchedTransform, "position", patchedPosition),
                        new UnityRuntimeServices.MemberValueTypeChange(current, "transform", patchedTransform)
                    });
                    UnityRuntimeServices.Update(enumerator, current);
                }
            }
            if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(current, "name"), "StartsWith", new object[1] { "root_palm_2" })))
            {
                direction = UnityRuntimeServices.Invoke(RuntimeServices.GetProperty(current, "transform"), "TransformDirection", new object[3] { 0, 0, -1 }, typeof(MonoBehaviour));
                UnityRuntimeServices.Update(enumerator, current);
                TheLayerMask = 1 << 12;
                tDistance = 1000.001f;
                if (Physics.Raycast((Vector3)RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.GetProperty(RuntimeServices.GetProperty(current, "transform"), "position"), new Vector3(0, 500, 0)), (Vector3)direction, out hit, tDistance, TheLayerMask) && RuntimeServices.ToBool(hit.collider))
                {
                    sColliderName = (string)RuntimeServices.Coerce(RuntimeServices.GetProperty(hit.collider, "name"), typeof(string));
                    // This is the same snap for palm type 2, using iPalm2Distance.
                    float groundY = hit.point.y + iPalm2Distance * TheScale1;
                    object itemTransform = RuntimeServices.GetProperty(current, "transform");
                    object itemPosition = RuntimeServices.GetProperty(itemTransform, "position");
                    RuntimeServices.SetProperty(itemPosition, "y", groundY);
                    UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[2]
                    {
                        new UnityRuntimeServices.MemberValueTypeChange(itemTransform, "position", itemPosition),
                        new UnityRuntimeServices.MemberValueTypeChange(current, "transform", itemTransform)
                    });
                    UnityRuntimeServices.Update(enumerator, current);
                    object patchedY = RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.GetProperty(RuntimeServices.GetProperty(RuntimeServices.GetProperty(current, "transform"), "position"), "y"), iTreePositionPatch);
                    object patchedTransform = RuntimeServices.GetProperty(current, "transform");
                    object patchedPosition = RuntimeServices.GetProperty(patchedTransform, "position");
                    RuntimeServices.SetProperty(patchedPosition, "y", patchedY);
                    UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[2]
                    {
                        new UnityRuntimeServices.MemberValueTypeChange(patchedTransform, "position", patchedPosition),
                        new UnityRuntimeServices.MemberValueTypeChange(current, "transform", patchedTransform)
                    });
                    UnityRuntimeServices.Update(enumerator, current);
                }
            }
            if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(current, "name"), "StartsWith", new object[1] { "root_fence" })))
            {
                direction = UnityRuntimeServices.Invoke(RuntimeServices.GetProperty(current, "transform"), "TransformDirection", new object[3] { 0, 0, -1 }, typeof(MonoBehaviour));
                UnityRuntimeServices.Update(enumerator, current);
                TheLayerMask = 1 << 12;
                tDistance = 1000.001f;
                if (Physics.Raycast((Vector3)RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.GetProperty(RuntimeServices.GetProperty(current, "transform"), "position"), new Vector3(0, 500, 0)), (Vector3)direction, out hit, tDistance, TheLayerMask) && RuntimeServices.ToBool(hit.collider))
                {
                    sColliderName = (string)RuntimeServices.Coerce(RuntimeServices.GetProperty(hit.collider, "name"), typeof(string));
                    // Fences get an extra TheScaleFences factor and skip the iTreePositionPatch
                    // step. For example, hit.point.y 4, FenceGroundOffset 1, TheScaleFences 0.5
                    // and TheScale1 2 give a height of 5.
                    float groundY = hit.point.y + FenceGroundOffset * (TheScaleFences * TheScale1);
                    object itemTransform = RuntimeServices.GetProperty(current, "transform");
                    object itemPosition = RuntimeServices.GetProperty(itemTransform, "position");
                    RuntimeServices.SetProperty(itemPosition, "y", groundY);
                    UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[2]
                    {
                        new UnityRuntimeServices.MemberValueTypeChange(itemTransform, "position", itemPosition),
                        new UnityRuntimeServices.MemberValueTypeChange(current, "transform", itemTransform)
                    });
                    UnityRuntimeServices.Update(enumerator, current);
                }
            }
            // Poles are not moved. Their BoxCollider and local Z scale are reshaped so the pole
            // spans the gap to layer 12.
            if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(current, "name"), "StartsWith", new object[1] { "bn_pole" })))
            {
                TheCollider = UnityRuntimeServices.Invoke(current, "GetComponent", new object[1] { typeof(BoxCollider) }, typeof(MonoBehaviour));
                UnityRuntimeServices.Update(enumerator, current);
                // A pole without a BoxCollider skips the whole block, including its scale change.
                if (RuntimeServices.ToBool(TheCollider))
                {
                    // The box's cross-section is fixed at 0.09 by 0.09 local units. Each axis is
                    // written through its own copy of size, so each edit needs its own write-back.
                    float sizeX = 0.09f;
                    object sizeForX = RuntimeServices.GetProperty(TheCollider, "size");
                    RuntimeServices.SetProperty(sizeForX, "x", sizeX);
                    UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[1]
                    {
                        new UnityRuntimeServices.MemberValueTypeChange(TheCollider, "size", sizeForX)
                    });
                    float sizeY = 0.09f;
                    object sizeForY = RuntimeServices.GetProperty(TheCollider, "size");
                    RuntimeServices.SetProperty(sizeForY, "y", sizeY);
                    UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[1]
                    {
                        new UnityRuntimeServices.MemberValueTypeChange(TheCollider, "size", sizeForY)
                    });
                    direction = UnityRuntimeServices.Invoke(RuntimeServices.GetProperty(current, "transform"), "TransformDirection", new object[3] { 0, 0, -1 }, typeof(MonoBehaviour));
                    UnityRuntimeServices.Update(enumerator, current);
                    TheLayerMask = 1 << 12;
                    tDistance = 1000.001f;
                    // Unlike the other blocks, this ray starts at the pole's own position, not 500
                    // units above. A miss sets the box depth to 1 and leaves the pole's scale
                    // unchanged.
                    if (!Physics.Raycast((Vector3)RuntimeServices.GetProperty(RuntimeServices.GetProperty(current, "transform"), "position"), (Vector3)direction, out hit, tDistance, TheLayerMask))
                    {
                        int depth = 1;
                        object sizeForZ = RuntimeServices.GetProperty(TheCollider, "size");
                        RuntimeServices.SetProperty(sizeForZ, "z", depth);
                        UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[1]
                        {
                            new UnityRuntimeServices.MemberValueTypeChange(TheCollider, "size", sizeForZ)
                        });
                    }
                    else if (RuntimeServices.ToBool(hit.collider))
                    {
                        // TheScale2 starts from the scene scale. It also takes in the parent's
                        // scale when the parent is named like a root, so the hit distance can be
                        // turned back into unscaled local length.
                        sColliderName = (string)RuntimeServices.Coerce(RuntimeServices.GetProperty(hit.collider, "name"), typeof(string));
                        TheScale2 = TheScale1;
                        // This reads the parent's name, so a pole reaching this line needs a
                        // parent.
                        if (RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(RuntimeServices.GetProperty(RuntimeServices.GetProperty(current, "transform"), "parent"), "name"), "Contains", new object[1] { "root" })))
                        {
                            // For example, TheScale1 2 and a parent localScale.x of 0.5 give
                            // TheScale2 = 1.
                            TheScale2 = RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Multiply", TheScale2, RuntimeServices.GetProperty(RuntimeServices.GetProperty(RuntimeServices.GetProperty(RuntimeServices.GetProperty(RuntimeServices.GetProperty(current, "transform"), "parent"), "transform"), "localScale"), "x")));
                            UnityRuntimeServices.Update(enumerator, current);
                        }
                        // The world hit distance is divided by the combined scale, then by 1.87,
                        // the box's base depth. For example, hit.distance 3.74 with TheScale2 1
                        // gives iTempDistance 3.74 and a local Z scale of 2.
                        iTempDistance = hit.distance / TheScale2;
                        float scaleZ = iTempDistance / 1.87f;
                        // localScale is a struct, so it is edited as a copy and written back
                        // through the transform.
                        object poleTransform = RuntimeServices.GetProperty(current, "transform");
                        object poleScale = RuntimeServices.GetProperty(poleTransform, "localScale");
                        RuntimeServices.SetProperty(poleScale, "z", scaleZ);
                        UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[2]
                        {
                            new UnityRuntimeServices.MemberValueTypeChange(poleTransform, "localScale", poleScale),
                            new UnityRuntimeServices.MemberValueTypeChange(current, "transform", poleTransform)
                        });
                        UnityRuntimeServices.Update(enumerator, current);
                        // The box depth is reset to 1.87 before shortening, so the result does not
                        // depend on an earlier size. The next step takes 96% of it: 1.87 × 0.96 =
                        // 1.7952. The pole's Z scale then stretches this box across the measured
                        // distance.
                        float colliderDepth = 1.87f;
                        object sizeForDepth = RuntimeServices.GetProperty(TheCollider, "size");
                        RuntimeServices.SetProperty(sizeForDepth, "z", colliderDepth);
                        UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[1]
                        {
                            new UnityRuntimeServices.MemberValueTypeChange(TheCollider, "size", sizeForDepth)
                        });
                        // The multiply goes through the runtime's operator dispatch because size.z
                        // is read late-bound. The boxed product is written back as the new depth.
                        object shortenedDepth = RuntimeServices.InvokeBinaryOperator("op_Multiply", RuntimeServices.GetProperty(RuntimeServices.GetProperty(TheCollider, "size"), "z"), 0.96f);
                        object sizeForShortened = RuntimeServices.GetProperty(TheCollider, "size");
                        RuntimeServices.SetProperty(sizeForShortened, "z", shortenedDepth);
                        UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[1]
                        {
                            new UnityRuntimeServices.MemberValueTypeChange(TheCollider, "size", sizeForShortened)
                        });
                    }
                    else
                    {
                        // A hit with no live collider is handled like a miss, with depth 1.
                        int depth = 1;
                        object sizeForZ = RuntimeServices.GetProperty(TheCollider, "size");
                        RuntimeServices.SetProperty(sizeForZ, "z", depth);
                        UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[1]
                        {
                            new UnityRuntimeServices.MemberValueTypeChange(TheCollider, "size", sizeForZ)
                        });
                    }
                    // Centre x and y are zeroed so the box stays on the pole's axis.
                    int centerX = 0;
                    object centerForX = RuntimeServices.GetProperty(TheCollider, "center");
                    RuntimeServices.SetProperty(centerForX, "x", centerX);
                    UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[1]
                    {
                        new UnityRuntimeServices.MemberValueTypeChange(TheCollider, "center", centerForX)
                    });
                    int centerY = 0;
                    object centerForY = RuntimeServices.GetProperty(TheCollider, "center");
                    RuntimeServices.SetProperty(centerForY, "y", centerY);
                    UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[1]
                    {
                        new UnityRuntimeServices.MemberValueTypeChange(TheCollider, "center", centerForY)
                    });
                    // Centre z is minus half the depth, so the box runs from the pivot along local
                    // -Z, the same way the ray was cast. With depth 1.7952 the centre z is
                    // -0.8976; with depth 1 it is -0.5.
                    object centerZ = RuntimeServices.InvokeBinaryOperator("op_Multiply", RuntimeServices.InvokeBinaryOperator("op_Division", RuntimeServices.GetProperty(RuntimeServices.GetProperty(TheCollider, "size"), "z"), 2), -1);
                    object centerForZ = RuntimeServices.GetProperty(TheCollider, "center");
                    RuntimeServices.SetProperty(centerForZ, "z", centerZ);
                    UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[1]
                    {
                        new UnityRuntimeServices.MemberValueTypeChange(TheCollider, "center", centerForZ)
                    });
                }
            }
            // Main lights are the last case, so skipping here only ends this item's iteration.
            if (!RuntimeServices.ToBool(RuntimeServices.Invoke(RuntimeServices.GetProperty(current, "name"), "StartsWith", new object[1] { "bn_main_light" })))
            {
                continue;
            }
            TheCollider = UnityRuntimeServices.Invoke(current, "GetComponent", new object[1] { typeof(BoxCollider) }, typeof(MonoBehaviour));
            UnityRuntimeServices.Update(enumerator, current);
            // Lights use the same upward-offset ray as the ground-snapped items. A miss or a hit
            // with no collider leaves the light unchanged.
            direction = UnityRuntimeServices.Invoke(RuntimeServices.GetProperty(current, "transform"), "TransformDirection", new object[3] { 0, 0, -1 }, typeof(MonoBehaviour));
            UnityRuntimeServices.Update(enumerator, current);
            TheLayerMask = 1 << 12;
            tDistance = 1000.001f;
            if (!Physics.Raycast((Vector3)RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.GetProperty(RuntimeServices.GetProperty(current, "transform"), "position"), new Vector3(0, 500, 0)), (Vector3)direction, out hit, tDistance, TheLayerMask) || !RuntimeServices.ToBool(hit.collider))
            {
                continue;
            }
            sColliderName = (string)RuntimeServices.Coerce(RuntimeServices.GetProperty(hit.collider, "name"), typeof(string));
            TheScale2 = TheScale1;
            // Subtracting the 500-unit start offset gives the distance measured from the light
            // itself, assuming the ray points straight down. iLightDistanceOffset then converts
            // that distance to a Z scale. For example, hit.distance 520 gives 20, and an offset of
            // 4 gives a scale of 5.
            iTempDistance = hit.distance - 500;
            iTempDistance2 = iTempDistance / iLightDistanceOffset;
            float lightScaleZ = iTempDistance2;
            object lightTransform = RuntimeServices.GetProperty(current, "transform");
            object lightScale = RuntimeServices.GetProperty(lightTransform, "localScale");
            RuntimeServices.SetProperty(lightScale, "z", lightScaleZ);
            UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[2]
            {
                new UnityRuntimeServices.MemberValueTypeChange(lightTransform, "localScale", lightScale),
                new UnityRuntimeServices.MemberValueTypeChange(current, "transform", lightTransform)
            });
            UnityRuntimeServices.Update(enumerator, current);
            // The first child gets the reciprocal Z scale, so its world Z size stays about 1 while
            // the parent stretches. With scale 5 the child's Z scale is 1.0001 / 5, about 0.2.
            float childScaleZ = 1.0001f / iTempDistance2;
            // GetChild(0) requires the light to have at least one child; Unity throws if it has
            // none.
            object child = UnityRuntimeServices.Invoke(RuntimeServices.GetProperty(current, "transform"), "GetChild", new object[1] { 0 }, typeof(MonoBehaviour));
            object childTransform = RuntimeServices.GetProperty(child, "transform");
            object childScale = RuntimeServices.GetProperty(childTransform, "localScale");
            RuntimeServices.SetProperty(childScale, "z", childScaleZ);
            UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[2]
            {
                new UnityRuntimeServices.MemberValueTypeChange(childTransform, "localScale", childScale),
                new UnityRuntimeServices.MemberValueTypeChange(child, "transform", childTransform)
            });
            UnityRuntimeServices.Update(enumerator, current);
        }
        // This call runs once, after every object has been positioned.
        fnAlterchildrenScript();
    }
}
