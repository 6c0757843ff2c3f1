// Map part, on the player prefab (PlayerPrefab calls Model): the third-person model, its animation
// and voice, and the spectator camera, shaped as PlayerNode, CharacterVoice, NetworkDisableIdent,
// PlayerAnimation and MouseOrbit dereference them:
//   player (root): NetworkDisableIdent (owner versus remote copy: its PlayerNode is PlayerModel
//     below; WeaponGameObject and CameraRenderNode are the walker's), PlayerAnimation (playeranim
//     is the rig's Animation)
//     0 FirstCameraNode: MouseOrbit, off until the dead owner spectates (the walker turns it on),
//       with the NetworkView it asks whether the camera is this peer's; the owner's voice lines
//       play 0.2 m in front of it (CharacterVoice.ParentNode)
//     1 PlayerNode / CharRigNode: PlayerNode, CharacterVoice, NetworkRestartAnimation; the Animation
//       plays idle, forward, back, left, right and the diagonals (idle by default)
//         Body1-3, Cloth1-3: the body and cloth details (SkinnedMeshRenderer), near to far
//         HipNode / WaistNode (Belts) / AbdomenNode / ChestNode / Head: AndyHead (AndyFace1-2,
//           AndyHair, AndyBeard), TyroneHead (TyroneFace1-2, TyroneHair), BlakumaHair,
//           BlakumaBeads, Beret, ShadesRed, ShadesBlue; LShldr (Armband) / LForeArm;
//           RShldr / RForeArm / WeaponNode (empty: the weapons' part fills it, with MuzzleFlash);
//           LThigh / LShin, RThigh / RShin. These eleven bones are PlayerNode's Net* bones.
//         Voice: AudioSource1-10, the sources another peer's lines play through
//     PlayerModel: the node a remote copy shows and the owner hides (NetworkDisableIdent.PlayerNode).
//       It is not the PlayerNode above: the owner's rig must stay active, as the walker sends it
//       the voice lines and PlayerNode shows the owner's own ragdoll.
// Prefab assets: CharVoice (AudioSource, DestroySelfAudioPrefab off until CharacterVoice turns it
// on) and UnderWaterVoice (a looping AudioSource). Voice clips are 2 s blank placeholders named as
// their fields; the rating filter reads the name ("r" in a name needs the setting iUnrated >= 1).
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        static void Model(GameObject root)
        {
            var w = root.GetComponent<sFPSWalker>();
            var rig = w.CharRigNode;
            var firstCamera = w.FirstCameraNode;

            var ident = (NetworkDisableIdent)root.AddComponent(typeof(NetworkDisableIdent));
            ident.PlayerNode = Node("PlayerModel", root.transform, true);
            ident.WeaponGameObject = w.WeaponGameObject;
            ident.CameraRenderNode = w.CameraRenderNode;

            rig.animation.clip = new AnimationClip { name = "idle" };
            ((PlayerAnimation)root.AddComponent(typeof(PlayerAnimation))).playeranim = rig.animation;
            rig.AddComponent(typeof(NetworkRestartAnimation));

            firstCamera.AddComponent(typeof(NetworkView));
            ((MouseOrbit)firstCamera.AddComponent(typeof(MouseOrbit))).enabled = false;

            // The bones and model parts, each named as the PlayerNode field that holds it (if one does).
            var pn = (PlayerNode)Placeholders(rig.AddComponent(typeof(PlayerNode)));
            GameObject Part(string name, Transform parent, float x, float y, float z, params System.Type[] components)
            {
                var go = Node(name, parent, true, components);
                go.transform.localPosition = new Vector3(x, y, z);
                var f = typeof(PlayerNode).GetField(name);
                if (f != null) f.SetValue(pn, f.FieldType == typeof(Transform) ? (object)go.transform : go);
                return go;
            }
            var hip = w.HipNode.transform;
            var waist = Part("WaistNode", hip, 0, 0.1f, 0).transform;
            var chest = Part("ChestNode", Part("AbdomenNode", waist, 0, 0.15f, 0).transform, 0, 0.2f, 0).transform;
            var head = Part("Head", chest, 0, 0.3f, 0).transform;
            var lShldr = Part("LShldr", chest, -0.2f, 0.2f, 0).transform;
            var lForeArm = Part("LForeArm", lShldr, -0.3f, 0, 0).transform;
            var rShldr = Part("RShldr", chest, 0.2f, 0.2f, 0).transform;
            var rForeArm = Part("RForeArm", rShldr, 0.3f, 0, 0).transform;
            Part("WeaponNode", rForeArm, 0.25f, 0, 0.1f);
            var lThigh = Part("LThigh", hip, -0.1f, -0.05f, 0).transform;
            var lShin = Part("LShin", lThigh, 0, -0.45f, 0).transform;
            var rThigh = Part("RThigh", hip, 0.1f, -0.05f, 0).transform;
            var rShin = Part("RShin", rThigh, 0, -0.45f, 0).transform;
            pn.RootPlayerNode = root.transform;
            pn.HipNode = hip;
            pn.FirstCameraTransform = firstCamera.transform;
            pn.TheRigidBody = root.rigidbody;
            pn.NetHip = hip; pn.NetWaist = waist; pn.NetHead = head;
            pn.NetLShldr = lShldr; pn.NetLForeArm = lForeArm; pn.NetRShldr = rShldr; pn.NetRForeArm = rForeArm;
            pn.NetLThigh = lThigh; pn.NetLShin = lShin; pn.NetRThigh = rThigh; pn.NetRShin = rShin;

            // The model: body and cloth details, the two heads with their faces and hair, the accessories.
            foreach (var n in new[] { "Body1", "Body2", "Body3", "Cloth1", "Cloth2", "Cloth3" })
                Part(n, rig.transform, 0, 0, 0, typeof(SkinnedMeshRenderer));
            var andy = Part("AndyHead", head, 0, 0, 0, typeof(MeshRenderer)).transform;
            foreach (var n in new[] { "AndyFace1", "AndyFace2", "AndyHair", "AndyBeard" }) Part(n, andy, 0, 0, 0, typeof(MeshRenderer));
            var tyrone = Part("TyroneHead", head, 0, 0, 0, typeof(MeshRenderer)).transform;
            foreach (var n in new[] { "TyroneFace1", "TyroneFace2", "TyroneHair" }) Part(n, tyrone, 0, 0, 0, typeof(MeshRenderer));
            foreach (var n in new[] { "BlakumaHair", "BlakumaBeads", "Beret", "ShadesRed", "ShadesBlue" }) Part(n, head, 0, 0, 0, typeof(MeshRenderer));
            Part("Armband", lShldr, -0.1f, 0, 0, typeof(MeshRenderer));
            Part("Belts", waist, 0, 0, 0, typeof(MeshRenderer));

            // The voice: lines of the owner from a fresh CharVoice in front of the camera node,
            // another peer's through the rig's ten sources.
            var cv = (CharacterVoice)Placeholders(rig.AddComponent(typeof(CharacterVoice)));
            foreach (var f in typeof(CharacterVoice).GetFields())
                if (f.GetValue(cv) is AudioClip clip) clip.length = 2;
            cv.ParentNode = firstCamera.transform;
            var voicePrefab = Node("CharVoice", null, true, typeof(AudioSource), typeof(DestroySelfAudioPrefab));
            voicePrefab.audio.playOnAwake = false;
            voicePrefab.GetComponent<DestroySelfAudioPrefab>().enabled = false;
            cv.CharVoicePrefab = voicePrefab.transform;
            var underWater = Node("UnderWaterVoice", null, true, typeof(AudioSource));
            underWater.audio.clip = new AudioClip { name = "underwater", length = 3 };
            underWater.audio.loop = true; underWater.audio.playOnAwake = false;
            cv.UnderWaterPrefab = underWater.transform;
            var sources = Node("Voice", rig.transform, true);
            for (int i = 1; i <= 10; i++)
                typeof(CharacterVoice).GetField("AudioSource" + i).SetValue(cv, sources.AddComponent(typeof(AudioSource)));
        }
    }
}
