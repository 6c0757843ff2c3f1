// Map part: the prop groups whose visibility follows the section in play and whose detail follows
// the camera. Each group is a root object with AlterChildren; its InSection names the sections
// (numbers after TheOffset, space-separated) its children are shown in, and every 2 s it picks the
// detail by the camera's distance, direction and the graphics settings of _Local_Settings:
//   houses_north (sections 1 and 2): the high and low skins AlterChildren switches
//     (DistructoHigh/Low on its children houses_north_high/_low), and a porch lamp whose
//     ChangeLayer picks its own layer by camera distance (LayerParent): beyond the visibility
//     distance it turns its light (DisableNode1) off and shrinks its glow (ShrinkNode1) to nothing;
//   lights_harbour (sections 5, 6 and 7): lamp posts without skins, so the group's name (starting
//     with "light") has AlterChildren send the detail as the message ChangeLayer (8 hidden, 18 low,
//     19 high) to the posts' ChangeLayer.
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        public static readonly Vector3 HousesNorth = new Vector3(20, 90, 30), LightsHarbour = new Vector3(350, 90, 650);

        static void Detail(GameObject mainCamera)
        {
            var houses = Obj("houses_north", null, typeof(AlterChildren));
            houses.transform.position = HousesNorth;
            var ac = houses.GetComponent<AlterChildren>();
            ac.InSection = "1 2";
            var high = Obj("houses_north_high", houses.transform, typeof(SkinnedMeshRenderer));
            var low = Obj("houses_north_low", houses.transform, typeof(SkinnedMeshRenderer));
            high.transform.localPosition = low.transform.localPosition = Vector3.zero;
            high.layer = LayerMask.NameToLayer("distructo_high");
            low.layer = LayerMask.NameToLayer("distructo_low");
            ac.DistructoHigh = (SkinnedMeshRenderer)high.renderer;
            ac.DistructoLow = (SkinnedMeshRenderer)low.renderer;
            ac.DistructoHighObject = high;
            ac.DistructoLowObject = low;
            var lamp = Obj("porch_lamp", houses.transform, typeof(MeshRenderer), typeof(ChangeLayer));
            lamp.transform.localPosition = new Vector3(4, 3, 0);
            var cl = lamp.GetComponent<ChangeLayer>();
            cl.LayerParent = true;
            cl.DisableNode1 = Obj("lamp_light", lamp.transform, typeof(Light));
            cl.ShrinkNode1 = Obj("lamp_glow", lamp.transform, typeof(MeshRenderer)).transform;
            cl.ShrinkNode1.localScale = new Vector3(2, 2, 2);

            var lights = Obj("lights_harbour", null, typeof(AlterChildren));
            lights.transform.position = LightsHarbour;
            lights.GetComponent<AlterChildren>().InSection = "5 6 7";
            for (int i = 1; i <= 2; i++)
                Obj("lamp_post_" + i, lights.transform, typeof(MeshRenderer), typeof(ChangeLayer)).transform.localPosition = new Vector3(i * 6 - 9, 0, 0);
        }
    }
}
