// Map part: the weapons on the player prefab and the projectile prefabs they fire.
//   Weapons (FirstCameraNode child 2): _PlayerWeapons with its own NetworkView; its children are
//     the first-person weapons by index (sPlayer1Weapon less the offset): 0 unknown, 1 machinegun,
//     2 smg, 3 sump, 4 chrome, 5 universal, 6 thirtysix, 7 carbine, 8 blowback, 9 fortyone,
//     10 prime, 11 roller, 12 ghetto. A weapon with its own Animation is a _MachineGun (its own
//     NetworkView, the body model, the first-person MuzzleFlash with four flashes); the others
//     are _Weapon with _Weapon_Prepare, whose child 0 is the animated rig holding the skinned
//     parts (hands, gun, launcher, scope, muzzle flash) that the preparer wires by name. As in the
//     engine, where the preparer ran in the editor and its result was saved, the host runs
//     fnPrepare on the prefab before any _Weapon starts, and leaves the preparer off.
//   The third-person weapon models under the rig's WeaponNode (MuzzleFlash): one per weapon
//     index, each with its flashes in child 1.
//   The ragdoll: the model's bones under CharRigNode (RagdollPart, kinematic Rigidbody, a box,
//     CharacterJoint; the rig's NetworkView).
//   The projectiles (prefab assets): rpg_bullet (rocket, flies straight) and nade_bullet
//     (grenade, Nade 1, falls and bounces until its fuse), each RPG_Bullet with Rigidbody and
//     CapsuleCollider, model, trails, smoke, explosion and the hadouken models, and the map's fire
//     prefab to leave on what they hit; the shot and reload sound prefabs; the blood puff a hit
//     body part shows (ParticleRagdoll).
using System;
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        public static readonly string[] WeaponNames =
            { "unknown", "machinegun", "smg", "sump", "chrome", "universal", "thirtysix", "carbine", "blowback", "fortyone", "prime", "roller", "ghetto" };
        public const int MachineGunIndex = 1;

        /// The skinned parts of a first-person weapon, which _Weapon_Prepare wires by name.
        static readonly string[] WeaponParts =
        {
            "hands_high", "hands_low", "weapon_high", "weapon_low", "rails_low", "rpg_high", "rpg_low", "rpg_bullet",
            "scope_high", "scope_low", "scope_lense_dot", "scope_lense_refract", "scope_reflector", "scope_reflector_low",
        };

        static void Weapons(GameObject root)
        {
            var w = root.GetComponent<sFPSWalker>();
            var weapons = w.WeaponGameObject;
            var bulletOrigin = w.FirstCameraNode.transform.GetChild(3);
            var rig = w.CharRigNode;

            var fire = SoundPrefab("snd_fire_prefab");
            var reload = SoundPrefab("snd_reload_prefab");
            var particleFire = ParticleFirePrefab(); // the map's fire (Map.Water.cs)
            var particleRagdoll = Node("ParticleRagdoll", null, true, typeof(ParticleEmitter)).transform;

            var view = (NetworkView)weapons.AddComponent(typeof(NetworkView));
            view.stateSynchronization = NetworkStateSynchronization.Off;
            var pw = (_PlayerWeapons)Placeholders(weapons.AddComponent(typeof(_PlayerWeapons)));
            pw.BulletOriginTransform = bulletOrigin;
            pw.ParentNode = root.transform;
            pw.ParentNetworkView = root.networkView;
            pw.PlayerNode = rig.transform;
            pw.CameraRenderNode = w.CameraRenderNode;
            pw.MinimapTexture = new RenderTexture { name = "MinimapTexture" };
            pw.RPGPrefab = Projectile("rpg_bullet", false, particleFire);
            pw.NadePrefab = Projectile("nade_bullet", true, particleFire);

            for (int i = 0; i < WeaponNames.Length; i++)
            {
                if (i == MachineGunIndex) MachineGun(root, weapons.transform, bulletOrigin, fire, reload);
                else FirstPersonWeapon(WeaponNames[i], weapons.transform, fire, reload, particleRagdoll);
            }
            ThirdPersonWeapons(root, rig.transform);
            Ragdoll(w.HipNode.transform, rig.networkView);
        }

        /// A sound played once: an AudioSource that DestroySelfAudioPrefab removes when it ends.
        static Transform SoundPrefab(string name)
        {
            return Node(name, null, true, typeof(AudioSource), typeof(DestroySelfAudioPrefab)).transform;
        }

        /// A first-person weapon driven by _Weapon: built as the editor left it, then kept as part
        /// of the prefab.
        static void FirstPersonWeapon(string name, Transform weapons, Transform fire, Transform reload, Transform particleRagdoll)
        {
            var go = Obj(name, weapons);
            var weapon = (_Weapon)Placeholders(go.AddComponent(typeof(_Weapon)));
            var prepare = (_Weapon_Prepare)go.AddComponent(typeof(_Weapon_Prepare));
            weapon.WeaponName = name;
            weapon.snd_fire_prefab = fire;
            weapon.snd_reload_prefab = reload;
            weapon.ParticleRagdoll = particleRagdoll;
            if (name == "sump") weapon.damage = 9; // the old value, which Start raises
            var rigNode = Obj("fps_rig", go.transform, typeof(Animation));
            rigNode.animation.clip = new AnimationClip { name = "idle" };
            foreach (var part in WeaponParts)
            {
                var r = Obj(part, rigNode.transform, typeof(SkinnedMeshRenderer)).renderer;
                r.sharedMaterials = part == "scope_high"
                    ? new[] { new Material { name = part }, new Material { name = part + "_inner" } }
                    : new[] { new Material { name = part } };
            }
            var muzzle = Obj("bone_muzzle_flash", rigNode.transform);
            muzzle.transform.localPosition = new Vector3(0, 0, 0.6f);
            foreach (var flash in new[] { "muzzle_flash", "muzzle_flash_refract" })
                Obj(flash, muzzle.transform, typeof(SkinnedMeshRenderer)).renderer.sharedMaterial = new Material { name = flash };
            Obj("bone_scope_refract", rigNode.transform);
            Obj("fps_camera_01", rigNode.transform, typeof(Light));

            prepare.fnPrepare();
            prepare.enabled = false;
            KeepTree(go.transform);
        }

        /// The animated machine gun (_MachineGun): its own Animation and NetworkView, the body model
        /// and the first-person muzzle flash, whose four flashes blink on each shot.
        static void MachineGun(GameObject root, Transform weapons, Transform bulletOrigin, Transform fire, Transform reload)
        {
            var go = Node(WeaponNames[MachineGunIndex], weapons, true, typeof(Animation), typeof(NetworkView), typeof(AudioSource), typeof(AudioSource));
            go.animation.clip = new AnimationClip { name = "idle" };
            go.networkView.stateSynchronization = NetworkStateSynchronization.Off;
            var mg = (_MachineGun)Placeholders(go.AddComponent(typeof(_MachineGun)));
            mg.WeaponName = WeaponNames[MachineGunIndex];
            mg.fireRate = 0.1f;
            mg.MainNode = root.transform;
            mg.PlayerWeaponTransform = weapons;
            mg.BulletOrigin = bulletOrigin;
            mg.snd_fire_prefab = fire;
            mg.snd_reload_prefab = reload;
            var sources = go.GetComponents(typeof(AudioSource));
            mg.AudioFireSource = (AudioSource)sources[0];
            mg.AudioReloadSource = (AudioSource)sources[1];
            mg.BodyObject = Node("body", go.transform, true, typeof(SkinnedMeshRenderer));
            var muzzle = Node("muzzle", go.transform, true);
            muzzle.transform.localPosition = new Vector3(0, 0, 0.7f);
            var flash = (MuzzleFlash)muzzle.AddComponent(typeof(MuzzleFlash));
            flash.MuzzleFirstPerson = true;
            flash.TheActiveWeapon = MachineGunIndex;
            Flashes(muzzle.transform);
            mg.LocalMuzzleFlash = muzzle.transform;
        }

        /// Four flash meshes, hidden on layer 8 until a shot shows one.
        static void Flashes(Transform parent)
        {
            for (int i = 0; i < 4; i++) Node("flash" + i, parent, true, typeof(MeshRenderer)).layer = 8;
        }

        /// The third-person weapon models in the model's hand: the rig's WeaponNode (the model's,
        /// when it already has one), MuzzleFlash, one model per weapon index with its flashes in
        /// child 1; the scope and launcher shown with the secondary weapon.
        static void ThirdPersonWeapons(GameObject root, Transform rig)
        {
            var model = rig.GetComponent("PlayerNode") as PlayerNode;
            var node = model != null && model.WeaponNode ? model.WeaponNode : FindChild(rig, "WeaponNode");
            if (node == null) node = Node("WeaponNode", rig, true).transform;
            if (model != null && !model.WeaponNode) model.WeaponNode = node;
            var flash = (MuzzleFlash)node.gameObject.AddComponent(typeof(MuzzleFlash));
            flash.FPSWalkerNode = root;
            foreach (var name in WeaponNames)
            {
                var gun = Node(name, node, true);
                Node(name + "_model", gun.transform, true, typeof(MeshRenderer));
                Flashes(Node("flashes", gun.transform, true).transform);
            }
            flash.ScopeNode = Node("WeaponScope", rig, true, typeof(MeshRenderer));
            flash.RPGNode = Node("WeaponRPG", rig, true, typeof(MeshRenderer));
        }

        static Transform FindChild(Transform parent, string name)
        {
            foreach (Transform child in parent)
            {
                var found = child.name == name ? child : FindChild(child, name);
                if (found != null) return found;
            }
            return null;
        }

        /// The ragdoll: the model's bones (PlayerNode's Net* bones; HipNode alone without the
        /// model) get RagdollPart, a kinematic Rigidbody until fnPhysics and a box; the joints
        /// link each to the nearest bone above it.
        static void Ragdoll(Transform hip, NetworkView view)
        {
            var model = hip.parent.GetComponent("PlayerNode") as PlayerNode;
            var bones = model == null ? new[] { hip } : new[] { model.NetHip, model.NetWaist, model.NetHead,
                model.NetLShldr, model.NetLForeArm, model.NetRShldr, model.NetRForeArm, model.NetLThigh, model.NetLShin, model.NetRThigh, model.NetRShin };
            foreach (var bone in bones)
            {
                var body = (Rigidbody)bone.gameObject.AddComponent(typeof(Rigidbody));
                body.isKinematic = true;
                var box = (BoxCollider)bone.gameObject.AddComponent(typeof(BoxCollider));
                box.size = new Vector3(0.2f, 0.25f, 0.2f);
                var parent = bone.parent;
                while (parent != hip.parent && !parent.rigidbody) parent = parent.parent;
                if (bone != hip) ((CharacterJoint)bone.gameObject.AddComponent(typeof(CharacterJoint))).connectedBody = parent.rigidbody;
                ((RagdollPart)bone.gameObject.AddComponent(typeof(RagdollPart))).TheNetworkView = view;
            }
        }

        /// A projectile prefab: a rocket flies straight at ForcePerSecond; a grenade (Nade 1) is
        /// thrown by that force, falls and bursts when its fuse (MaxLife) ends.
        static Transform Projectile(string name, bool nade, Transform particleFire)
        {
            var go = Node(name, null, true, typeof(Rigidbody), typeof(CapsuleCollider), typeof(AudioSource), typeof(AudioSource));
            go.rigidbody.useGravity = nade;
            var capsule = (CapsuleCollider)go.collider;
            capsule.radius = 0.1f; capsule.height = 0.6f; capsule.direction = 2;
            var b = (RPG_Bullet)Placeholders(go.AddComponent(typeof(RPG_Bullet)));
            var sources = go.GetComponents(typeof(AudioSource));
            b.FireAudioSource = (AudioSource)sources[0];
            b.FireAudioSource.clip = new AudioClip { name = name + "_fly", length = 5 };
            b.FireAudioSource.loop = true;
            b.ParticleFirePrefab = particleFire;
            if (nade)
            {
                b.Nade = 1;
                b.WeaponName = "nade";
                b.ForcePerSecond = 600;
                b.MaxLife = 3;
                b.NadeFallSound = (AudioSource)sources[1];
            }
            var model = Node("model", go.transform, true);
            b.BulletModelNode = model.transform;
            b.BulletMesh = Node(nade ? "nade_mesh" : "rocket_mesh", model.transform, true, typeof(MeshRenderer));
            b.RPGTrail = Node("trail", go.transform, true, typeof(MeshRenderer));
            b.TrailBlue_Node = Node("trail_blue", go.transform, true, typeof(MeshRenderer));
            b.TrailRed_Node = Node("trail_red", go.transform, true, typeof(MeshRenderer));
            b.ParticleEmitterNode = Node("smoke", go.transform, true, typeof(EllipsoidParticleEmitter));
            b.ExplosionNode = Node("explosion", go.transform, true, typeof(AudioSource));
            b.ExplosionAudioSource = b.ExplosionNode.audio;
            var parts = new[] { "blast", "fireball", "smoke_cloud", "shock_wave", "debris" };
            var objects = new GameObject[parts.Length];
            for (int i = 0; i < parts.Length; i++) objects[i] = Node(parts[i], b.ExplosionNode.transform, true, typeof(MeshRenderer));
            b.ExplosionObject1 = objects[0]; b.ExplosionObject2 = objects[1]; b.ExplosionObject3 = objects[2];
            b.ExplosionObject4 = objects[3]; b.ExplosionObject5 = objects[4];
            b.RefractWaveTransform = objects[3].transform;
            foreach (var (colour, set) in new (string, Action<Transform, GameObject, GameObject, GameObject, AudioSource>)[]
            {
                ("blue", (n, m, t, e, a) => { b.HadoukenBlueNode = n; b.HadoukenBlueMesh = m; b.HadoukenBlueTrail = t; b.HadoukenBlueParticleEmitterNode = e; b.HadoukenBlueAudioSource = a; }),
                ("orange", (n, m, t, e, a) => { b.HadoukenOrangeNode = n; b.HadoukenOrangeMesh = m; b.HadoukenOrangeTrail = t; b.HadoukenOrangeParticleEmitterNode = e; b.HadoukenOrangeAudioSource = a; }),
            })
            {
                var n = Node("hadouken_" + colour, go.transform, true, typeof(AudioSource));
                set(n.transform, Node("hadouken_" + colour + "_mesh", n.transform, true, typeof(MeshRenderer)),
                    Node("hadouken_" + colour + "_trail", n.transform, true, typeof(MeshRenderer)),
                    Node("hadouken_" + colour + "_smoke", n.transform, true, typeof(EllipsoidParticleEmitter)), n.audio);
            }
            return go.transform;
        }

        /// Keeps a built hierarchy as part of the prefab, each object active in its clones.
        static void KeepTree(Transform t)
        {
            foreach (Transform child in t) KeepTree(child);
            StandIn.Prefab.Keep(t.gameObject);
        }
    }
}
