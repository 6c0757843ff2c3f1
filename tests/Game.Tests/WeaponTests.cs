// The weapons on the player prefab: selection (_PlayerWeapons), the main weapon's fire, hit,
// reload and ammo HUD (_Weapon, prepared by _Weapon_Prepare), the machine gun (_MachineGun),
// rockets and grenades (RPG_Bullet), the muzzle flashes (MuzzleFlash) and the ragdoll bones
// (RagdollPart). Counters are kept with the offset 4310431 added.
using System.Collections.Generic;
using System.Linq;
using Host;
using StandIn;
using UnityEngine;
using Xunit;
using static Game.Tests.Harness;

namespace Game.Tests
{
    /// Records the messages a weapon sends to what it hits or to the player's rig.
    public class WeaponProbe : MonoBehaviour
    {
        /// <summary>
        /// Each message is stored as its name, plus a space and its argument where it has one, so
        /// tests can compare exact strings such as "SetForcePower 50000" or split the number off
        /// after the space. Entries keep the order the messages arrived in.
        /// </summary>
        public readonly List<string> Got = new List<string>();
        void SetForceType(int t) { Got.Add("SetForceType " + t); }
        void SetForcePower(float p) { Got.Add("SetForcePower " + p); }
        void ApplyForce() { Got.Add("ApplyForce"); }
        void ApplyDamage(float d) { Got.Add("ApplyDamage " + d); }
        void SoundWeaponClick() { Got.Add("SoundWeaponClick"); }
        void SoundOutOfBullets() { Got.Add("SoundOutOfBullets"); }
        void SoundNade() { Got.Add("SoundNade"); }
    }

    /// <summary>
    /// Each test builds its own Harness, mostly through Hosted, then drives input with Run scripts.
    /// It checks the player prefab, the recorded RPCs and the HUD lines. Counters on the prefab and
    /// in the local settings hold their value plus Off, so every read subtracts Off and every write
    /// adds it.
    /// </summary>
    public class WeaponTests
    {
        /// <summary>
        /// A stored 4310433 is weapon 2, and a stored 4310431 is zero. Teams, weapon states and
        /// ammo use the same form.
        /// </summary>
        const int Off = 4310431;
        static LocalSettings Ls { get { return Harness.Get<LocalSettings>("_Local_Settings"); } }

        /// Logs in anonymously, hosts a practice game and spawns with the smg; debug on (the weapon keys).
        static Harness Hosted()
        {
            var h = new Harness(new Options { StreamSeconds = 0 }, toMap: true);
            // The login and menu clicks run in this order with frames between them so each window
            // can open. The spawn window is left open so the loadout can be set before it is
            // accepted.
            h.Run("seconds 1", "click anonymous access", "frames 3", "click ok", "frames 2", "click close", "frames 2", "click practice", "seconds 3");
            // This is written before "click accept", so the player spawns holding index 2. The
            // selection test checks that as its starting weapon.
            Ls.sPlayer1Weapon = 2 + Off;
            h.Run("click accept", "seconds 2");
            Ls.sPlayer1Debug = 431 + Off;
            return h;
        }
        /// <summary>
        /// The player's weapon holder; its children are the weapon models in index order, so
        /// Weapon(w, i) is child i.
        /// </summary>
        static _PlayerWeapons Weapons(sFPSWalker w) { return w.WeaponGameObject.GetComponent<_PlayerWeapons>(); }
        static Transform Weapon(sFPSWalker w, int index) { return w.WeaponGameObject.transform.GetChild(index); }
        static int Selected(sFPSWalker w)
        {
            // Single throws unless exactly one weapon child is active, so every call also checks
            // that a selection leaves only one weapon shown.
            return Enumerable.Range(0, Scenes.WeaponNames.Length).Single(i => Weapon(w, i).gameObject.active);
        }
        /// Another peer's player (Peers.Join), a frame on: alive, its body is solid again.
        static sFPSWalker Remote(string name, int team, Vector3 position)
        {
            var w = Peers.Join(name, team, position);
            // One frame after joining lets the joined body turn solid before a test aims or fires
            // at it.
            Play.Frames(1);
            return w;
        }
        /// <summary>
        /// Callers pass 3 - Team(me) to put a remote player on the other side, e.g. team 2 for a
        /// player on team 1.
        /// </summary>
        static int Team(sFPSWalker w) { return w.sPlayer1Team - Off; }
        /// <summary>
        /// The probe is added as a component, so it hears any SendMessage made to that object.
        /// </summary>
        static WeaponProbe Probe(GameObject on) { return (WeaponProbe)on.AddComponent(typeof(WeaponProbe)); }

        [Fact]
        public void TheWeaponKeysSelectAWeaponByRpcShowingOnlyItsModelsAndTheHud()
        {
            var h = Hosted();
            var me = Me;
            var weapons = Weapons(me);
            Assert.Equal(2, Selected(me)); // the loadout's smg
            // From here the list records the RPCs that are sent. Each record carries the RPC's
            // name, its arguments and the object it was sent on.
            var sent = Sent();
            h.Run("press 3", "frames 2"); // the next weapon
            int next = 3;
            // One key press is checked for three effects: the active child, a SelectWeapon RPC
            // carrying the index, and the stored weapon field with Off added.
            Assert.Equal(next, Selected(me));
            Assert.Contains(sent, s => s.name == "SelectWeapon" && (int)s.args[0] == next);
            Assert.Equal(next + Off, me.sPlayer1Weapon);
            Assert.Equal(Scenes.WeaponNames[next], weapons.CurrentWeaponScriptName);
            h.Run("seconds 1");
            var gui = h.Gui();
            Assert.Contains("<CrosshairCenter 48x48>", gui);
            // The HUD line after the "ammo" label must be the selected weapon's name. The line
            // after that is the ammo count, which the fire test reads.
            Assert.Equal(new[] { "ammo", Scenes.WeaponNames[next] }, gui.SkipWhile(l => l != "ammo").Take(2));
            h.Run("press 2", "frames 2");
            // Key 2 selects the machine gun's index. Its script is a _MachineGun, not a _Weapon.
            Assert.Equal(Scenes.MachineGunIndex, Selected(me));
            Assert.IsType<_MachineGun>(weapons.CurrentWeaponScript);

            // Another peer's selection shows only that weapon's model in his player's hand (when he
            // is near this peer's camera).
            var bob = Remote("bob", 3 - Team(me), Camera.main.transform.position + new Vector3(0, 0, 10));
            // bob's visible weapons hang under his rig's WeaponNode, one child per weapon index,
            // parallel to the weapon holder's children.
            var hand = bob.CharRigNode.GetComponent<PlayerNode>().WeaponNode;
            // No frame runs before the checks, so the RPC's handler must update the hand within
            // this call.
            Rpc.Call(bob.WeaponGameObject, "SelectWeapon", new object[] { 5 });
            Assert.Equal(new[] { 5 }, Enumerable.Range(0, Scenes.WeaponNames.Length).Where(i => hand.GetChild(i).gameObject.active));
            // The hand's MuzzleFlash also records the active index; the muzzle flash test later
            // blinks that model's flashes on a remote shot.
            Assert.Equal(5, hand.GetComponent<MuzzleFlash>().TheActiveWeapon);
        }

        [Fact]
        public void EachWeaponComesPreparedAsTheEditorLeftIt_PartsWiredByNameAndThePreparerOff()
        {
            var h = Hosted();
            var me = Me;
            var weapons = me.WeaponGameObject.transform;
            // Children without a _Weapon component are skipped.
            foreach (var weapon in weapons.Cast<Transform>().Select(t => t.GetComponent<_Weapon>()).Where(w => w != null))
            {
                Assert.False(weapon.GetComponent<_Weapon_Prepare>().enabled);
                Assert.Same(me.transform, weapon.MainNode);
                Assert.Same(me.networkView, weapon.ParentNetworkView);
                Assert.Same(weapons, weapon.PlayerWeaponTransform);
                // The bullet origin is the fourth child of the first-person camera node, so
                // reordering that node's children breaks this.
                Assert.Same(me.FirstCameraNode.transform.GetChild(3), weapon.BulletOrigin);
                Assert.Same(weapon.transform.GetChild(0).animation, weapon.TheAnimation);
                Assert.Equal(("hands_high", "scope_reflector_low", "bone_muzzle_flash", "muzzle_flash_refract"),
                    (weapon.HandsHigh_Renderer.name, weapon.Scope_Lense_Reflector_Low_Renderer.name, weapon.LocalMuzzleFlash.name, weapon.LocalMuzzleFlashRefractSkin.name));
                Assert.Equal("weapon_light", weapon.WeaponLight.name); // fps_camera_01, renamed
                Assert.Equal(LayerMask.NameToLayer("refraction_camera"), weapon.Scope_Lense_Refract_Object.layer);
                Assert.Equal(LayerMask.NameToLayer("playerweapon"), weapon.WeaponHigh_Object.layer);
                // Fire and reload sounds must come from two distinct AudioSources.
                Assert.NotSame(weapon.AudioFireSource, weapon.AudioReloadSource);
            }
        }

        [Fact]
        public void TheFireKeyShootsThePlayerInFrontReloadRefillsAndAnEmptyWeaponClicks()
        {
            var h = Hosted();
            var me = Me;
            var smg = Weapon(me, 2).GetComponent<_Weapon>();
            // bob stands 6 m straight ahead on the other team, so the aim ray and every shot meet
            // him.
            var bob = Remote("bob", 3 - Team(me), me.transform.position + new Vector3(0, 0, 6));
            var rig = Probe(me.CharRigNode);
            var sent = Sent();
            // Seven frames let the aim ray run and record the name of the player in front.
            h.Run("frames 7");
            Assert.Equal("bob", Ls.sPointName); // the aim ray names the player in front
            h.Run("hold mouse 0", "frames 30", "release mouse 0", "frames 1");
            // The shot count is derived from the magazine: 30 rounds less what is left. Thirty
            // frames at 1/60 s are 0.5 s, which at one shot per 0.15 s gives 3 or 4.
            int shots = 30 - (smg.bulletsLeft - Off);
            Assert.InRange(shots, 3, 4); // one each 0.15 s
            // The reserve starts at 120 and loses one per shot, e.g. 116 after 4 shots. The HUD's
            // third line after "ammo" shows the same number.
            Assert.Equal(120 - shots, smg.ammo - Off);
            Assert.Equal((120 - shots).ToString(), h.Gui().SkipWhile(l => l != "ammo").ElementAt(2)); // the ammo HUD
            var hits = sent.Where(s => s.name == "RPCDamage").ToList();
            Assert.Equal(shots, hits.Count);
            // Every hit is an RPCDamage sent on bob's object with 10 damage and the weapon name
            // "smg" as its third argument.
            Assert.All(hits, s => Assert.Equal((bob.gameObject, 10f, "smg"), (s.on, (float)s.args[0], (string)s.args[2])));
            Assert.Equal(shots, sent.Count(s => s.name == "RPCFireOneShot" && (string)s.args[0] == "smg"));

            // A reload takes about 3 s. At 2.9 s the magazine still holds 30 - shots and the state
            // reads 2; at 3.1 s it is back to 30.
            h.Run("press r", "seconds 2.9");
            Assert.Equal(30 - shots, smg.bulletsLeft - Off);
            Assert.Equal(2, smg.WeaponState - Off); // reloading: no fire
            h.Run("seconds 0.2");
            Assert.Equal(30, smg.bulletsLeft - Off);

            // Setting both fields to Off empties the magazine and the reserve.
            smg.bulletsLeft = smg.ammo = Off;
            sent.Clear();
            h.Run("hold mouse 0", "seconds 1", "release mouse 0");
            Assert.DoesNotContain(sent, s => s.name == "RPCFireOneShot");
            // Holding fire for 1 s on an empty weapon yields exactly two clicks. The
            // out-of-bullets sound comes only once.
            Assert.Equal(2, rig.Got.Count(g => g == "SoundWeaponClick")); // at most one each 0.5 s
            Assert.Single(rig.Got, "SoundOutOfBullets");
        }

        /// A kinematic box (so a rocket stops on it) with a probe for the messages it gets.
        static WeaponProbe Target(string name, Vector3 position)
        {
            // The GameObject constructor adds the listed components, so the collider and body
            // exist before they are set.
            var go = new GameObject(name, typeof(BoxCollider), typeof(Rigidbody));
            go.transform.position = position;
            ((BoxCollider)go.collider).size = new Vector3(2, 2, 2);
            // A kinematic body is not moved by the rocket or the burst force, so the box stays
            // where the assertions expect it.
            go.rigidbody.isKinematic = true;
            return Probe(go);
        }

        [Fact]
        public void TheRocketKeyFiresARocketThatBurstsOnWhatItHitsDamagingAndPushingByName()
        {
            var h = Hosted();
            var me = Me;
            Ls.sPlayer1RPG = 2 + Off; // the launcher
            Ls.sPlayer1RPGBullets = 10 + Off;
            var part = Target("bn_target", me.transform.position + new Vector3(0, 0.5f, 20));
            var crate = Target("crate", me.transform.position + new Vector3(-3, 0.5f, 19));
            var bob = Remote("bob", 3 - Team(me), me.transform.position + new Vector3(3, 0, 18));
            var sent = Sent();
            h.Run("press g", "frames 14");
            // Rockets are named "rpg_bullet_", the player's name, "_" and a count that starts at
            // 1.
            var rocket = Harness.Find("rpg_bullet_" + Ls.sPlayer1Name2 + "_1");
            // 10 units less two for one rocket leaves 8.
            Assert.Equal(8, Ls.sPlayer1RPGBullets - Off); // two units a rocket
            var start = rocket.transform.position;
            h.Run("frames 6");
            // Six frames at 1/60 s are 0.1 s; at 50 m/s that is 5 m along z, compared to one
            // decimal place.
            Assert.Equal(5, rocket.transform.position.z - start.z, 1); // 50 m/s
            h.Run("frames 20");
            // A burst is the RPCNadeBoth whose seventh argument is 1. Its first argument is the
            // projectile's name and its second the burst position.
            var burst = sent.Single(s => s.name == "RPCNadeBoth" && (int)s.args[6] == 1);
            Assert.True(rocket.rigidbody.isKinematic);
            Assert.True(rocket.GetComponent<RPG_Bullet>().ExplosionNode.active);
            // The box spans 1 m either side of its centre, so a burst on its near face lands about
            // 1 m short. The check allows 0.9 to 1.5 m.
            Assert.InRange(((Vector3)burst.args[1]).z, part.transform.position.z - 1.5f, part.transform.position.z - 0.9f);
            // Within the radius (8; "bn_" parts within half of it): the explosion force, then 400
            // damage less the fall-off over the distance (the crate's near side is 2 m away).
            Assert.Equal(new[] { "SetForceType 2", "SetForcePower 50000", "ApplyForce" }, part.Got.Take(3));
            // The damage is read from "ApplyDamage <d>" by splitting on the space.
            Assert.InRange(float.Parse(part.Got[3].Split(' ')[1]), 350, 400);
            // The crate's exact 300 matches 400 × (1 − 2/8), with its near side 2 m inside the
            // radius of 8.
            Assert.Equal(new[] { "SetForceType 2", "SetForcePower 50000", "ApplyForce", "ApplyDamage 300" }, crate.Got);
            var hit = sent.Single(s => s.name == "RPCDamage");
            Assert.Equal((bob.gameObject, "rpg"), (hit.on, (string)hit.args[2]));
            // bob's damage falls between 100 and 400, depending on his distance from the burst.
            Assert.InRange((float)hit.args[0], 100, 400);
        }

        [Fact]
        public void ARocketThatHitsNothingBurstsWhenItsLifeEnds_TheLauncherIsReloadedBetweenRockets()
        {
            var h = Hosted();
            var me = Me;
            Ls.sPlayer1RPG = 2 + Off;
            Ls.sPlayer1RPGBullets = 10 + Off;
            // Another peer's rocket that arrives within 15 s of joining may predate this peer, so
            // it counts as old; one that arrives later counts its age from its start.
            var bob = Remote("bob", 3 - Team(me), me.transform.position + new Vector3(-30, 0, -30));
            // iSinceCreated is the age the two checks below read.
            float Age(string rocketName) { return Harness.Find(rocketName).GetComponent<RPG_Bullet>().iSinceCreated; }
            Rpc.Call(bob.WeaponGameObject, "RPCInsantiateRPG", new object[] { "rpg_bullet_bob_1", bob.transform.position + new Vector3(0, 50, 0), Quaternion.identity });
            h.Run("frames 1");
            // 10000 marks a rocket that arrived within 15 s of bob joining as old.
            Assert.Equal(10000, Age("rpg_bullet_bob_1"));
            var sent = Sent();
            // After 1.1 s the first rocket is out and the launcher is ready.
            h.Run("press g", "seconds 1.1"); // fired after 0.2 s, ready after 1 s
            var rocket = Harness.Find("rpg_bullet_" + Ls.sPlayer1Name2 + "_1");
            // Empty: the rocket key reloads the launcher (4 s) instead of firing.
            h.Run("press g", "frames 2");
            var weapon = Weapon(me, 2).GetComponent<_Weapon>();
            // State 2 is reloading, as in the fire test.
            Assert.Equal(2, weapon.WeaponState - Off);
            // The reload sound is sent as RPCTheSound with 3 as its second argument.
            Assert.Contains(sent, s => s.name == "RPCTheSound" && (int)s.args[1] == 3); // the launcher's reload sound
            h.Run("seconds 4.1", "press g", "seconds 1");
            Assert.NotNull(Harness.Find("rpg_bullet_" + Ls.sPlayer1Name2 + "_2"));
            // Two rockets at two units each: 10, 8, 6.
            Assert.Equal(6, Ls.sPlayer1RPGBullets - Off);

            // No burst has been sent yet for the first rocket.
            Assert.DoesNotContain(sent, s => s.name == "RPCNadeBoth" && (int)s.args[6] == 1 && (string)s.args[0] == rocket.name);
            h.Run("seconds 14.5"); // 20 s after the first rocket left
            var burst = sent.Single(s => s.name == "RPCNadeBoth" && (int)s.args[6] == 1 && (string)s.args[0] == rocket.name);
            // 20 s at 50 m/s is 1000 m along z; the range allows 950 to 1010.
            Assert.InRange(((Vector3)burst.args[1]).z - me.transform.position.z, 950, 1010); // 20 s at 50 m/s
            Rpc.Call(bob.WeaponGameObject, "RPCInsantiateRPG", new object[] { "rpg_bullet_bob_2", bob.transform.position + new Vector3(0, 50, 0), Quaternion.identity });
            h.Run("frames 1");
            // A rocket that arrives later than 15 s after joining starts near age 0.
            Assert.InRange(Age("rpg_bullet_bob_2"), 0, 0.1f);
        }

        [Fact]
        public void ARocketFiredAtThePlayersFeetSticksInTheGroundAndBurstsThereOwningThePlayer()
        {
            var h = Hosted();
            Ls.sPlayer1RPG = 2 + Off;
            Ls.sPlayer1RPGBullets = 10 + Off;
            var sent = Sent();
            h.Run("axis Mouse Y -20", "frames 1", "axis Mouse Y 0", "press g", "seconds 1"); // 60 degrees down
            var at = Harness.Find("rpg_bullet_" + Ls.sPlayer1Name2 + "_1").transform.position;
            // Aimed 60 degrees down, the rocket sits below the ground's top instead of flying off.
            Assert.True(at.y < Scenes.GroundTop - 1, "left 3 m ahead, in the ground: " + at);
            h.Run("seconds 19.5"); // its life (20 s) ends
            // The burst position equals where the rocket lodged, so it did not move in those 20 s.
            Assert.Equal(at, (Vector3)sent.Single(s => s.name == "RPCNadeBoth" && (int)s.args[6] == 1).args[1]);
            Assert.False(Ls.bAlive);
            Assert.Contains("owned himself", h.GuiText());
        }

        [Fact]
        public void AGrenadeIsThrownBurstsWhenItsFuseEndsAndAnEnemysGrenadeWarnsThePlayer()
        {
            var h = Hosted();
            var me = Me;
            Ls.sPlayer1RPG = 1 + Off; // grenades
            Ls.sPlayer1RPGBullets = 3 + Off;
            var sent = Sent();
            h.Run("press g", "seconds 0.6");
            var nade = Harness.Find("nade_bullet_" + Ls.sPlayer1Name2 + "_1");
            // A grenade costs one unit: 3 becomes 2.
            Assert.Equal(2, Ls.sPlayer1RPGBullets - Off); // one unit a grenade
            h.Run("seconds 1");
            var fall = nade.transform.position - me.transform.position;
            Assert.True(fall.z > 3 && nade.transform.position.y < Scenes.GroundTop + 0.5f, "thrown forward, lying on the ground: " + fall);
            h.Run("seconds 1.8");
            // The fuse has not ended 3.4 s after the throw.
            Assert.DoesNotContain(sent, s => s.name == "RPCNadeBoth" && (int)s.args[6] == 1);
            h.Run("seconds 0.3");
            // By 3.7 s the grenade has burst under its own name.
            Assert.Contains(sent, s => s.name == "RPCNadeBoth" && (int)s.args[6] == 1 && (string)s.args[0] == nade.name);
            Assert.True(nade.GetComponent<RPG_Bullet>().ExplosionNode.active);

            // bob's grenade lands 5 m away: his peer's state packets give it his team.
            var bob = Remote("bob", 3 - Team(me), me.transform.position + new Vector3(0, 0, 30));
            var rig = Probe(me.CharRigNode);
            var at = me.transform.position + new Vector3(0, 0, 5);
            Rpc.Call(bob.WeaponGameObject, "RPCInsantiateNade", new object[] { "nade_bullet_player_bob_1234_1", at, Quaternion.identity });
            // The team is passed in its stored form, with Off still added. The seventh argument is
            // 0, so this call is not the burst form.
            Rpc.Call(bob.gameObject, "RPCNadeBoth", new object[] { "nade_bullet_player_bob_1234_1", at, Quaternion.identity, Vector3.zero, Vector3.zero, bob.sPlayer1Team, 0 });
            h.Run("frames 6");
            // The warning reaches the player's rig as SoundNade.
            Assert.Contains("SoundNade", rig.Got);
        }

        [Fact]
        public void TheMachineGunFiresAutomaticallyByRpcAndReloads()
        {
            var h = Hosted();
            var me = Me;
            // 1.1 s lets the machine gun finish being drawn before the trigger is held.
            h.Run("press 2", "seconds 1.1"); // drawn
            var mg = Weapon(me, Scenes.MachineGunIndex).GetComponent<_MachineGun>();
            var sent = Sent();
            h.Run("hold mouse 0", "seconds 1", "release mouse 0", "frames 1");
            var shots = sent.Where(s => s.name == "FireOneShot").ToList();
            // 1 s at one shot per 0.1 s gives 10, or 11 with the extra frame.
            Assert.InRange(shots.Count, 10, 11); // one each 0.1 s
            // FireOneShot is sent on the machine gun's own object.
            Assert.All(shots, s => Assert.Equal(mg.gameObject, s.on));
            Assert.Equal(30 - shots.Count, mg.bulletsLeft - Off);
            Assert.Equal(120 - shots.Count, mg.ammo - Off);
            h.Run("press r", "seconds 2.9");
            Assert.Equal(2, mg.WeaponState - Off);
            // The reload sound goes out as RPCReloadSound with 1 as its argument.
            Assert.Contains(sent, s => s.name == "RPCReloadSound" && (int)s.args[0] == 1);
            h.Run("seconds 0.2");
            Assert.Equal(30, mg.bulletsLeft - Off);
        }

        /// The flashes under a flash node that are showing (off their hiding layer 8).
        static int Showing(Transform flashes) { return flashes.Cast<Transform>().Count(f => f.gameObject.layer != 8); }

        [Fact]
        public void AShotBlinksAMuzzleFlashForAFewHundredthsOfASecond()
        {
            var h = Hosted();
            var me = Me;
            // The owner's smg: its muzzle flash mesh.
            var smg = Weapon(me, 2).GetComponent<_Weapon>();
            h.Run("press mouse 0", "frames 1");
            Assert.True(smg.LocalMuzzleFlashSkin.enabled);
            // Five frames at 1/60 s is about 0.08 s, by which time the flash mesh is hidden again.
            h.Run("frames 5"); // 0.03 to 0.07 s
            Assert.False(smg.LocalMuzzleFlashSkin.enabled);

            // The machine gun's first-person flash: one of its four flashes.
            h.Run("press 2", "seconds 1.1");
            var muzzle = Weapon(me, Scenes.MachineGunIndex).GetComponent<_MachineGun>().LocalMuzzleFlash;
            // Before any shot, all the flashes sit on layer 8.
            Assert.Equal(0, Showing(muzzle));
            h.Run("press mouse 0", "frames 1");
            Assert.Equal(1, Showing(muzzle));
            h.Run("frames 5");
            Assert.Equal(0, Showing(muzzle));

            // bob's shot (his peer's RPC) flashes the weapon model in his player's hand.
            var bob = Remote("bob", 3 - Team(me), Camera.main.transform.position + new Vector3(0, 0, 10));
            // Child 2 of the hand is the smg model, and its second child holds the flashes that
            // Showing counts.
            var flashes = bob.CharRigNode.GetComponent<PlayerNode>().WeaponNode.GetChild(2).GetChild(1);
            Rpc.Call(bob.WeaponGameObject, "RPCFireOneShot", new object[] { "smg", Quaternion.identity, 1f });
            // One flash shows straight after the RPC, with no frame run.
            Assert.Equal(1, Showing(flashes));
            h.Run("frames 5");
            Assert.Equal(0, Showing(flashes));
        }

        [Fact]
        public void AtDeathTheBonesTurnDynamicAndAForceQueuedByAHitPushesItsBone()
        {
            var h = Hosted();
            var me = Me;
            h.Run("seconds 5"); // past the spawn immunity
            var model = me.CharRigNode.GetComponent<PlayerNode>();
            var bones = me.CharRigNode.GetComponentsInChildren(typeof(RagdollPart)).Select(c => c.rigidbody).ToList();
            // All 11 bones start kinematic on layer 20 while the player is alive.
            Assert.Equal(11, bones.Count);
            Assert.All(bones, b => Assert.True(b.isKinematic && b.gameObject.layer == 20));
            // A shot's force, queued while alive.
            var waist = model.NetWaist.gameObject;
            waist.SendMessage("SetForceType", 1);
            waist.SendMessage("SetForceForce", new Vector3(600, 0, 0));
            waist.SendMessage("SetForcePos", waist.transform.position);
            waist.SendMessage("ApplyForce");
            h.Run("frames 1");
            // The queued force does not move the waist while the bones are kinematic.
            Assert.Equal(Vector3.zero, waist.rigidbody.velocity);

            for (int i = 0; i < 2; i++)
                Rpc.Call(me.gameObject, "RPCDamage", new object[] { 50f, "player_bob_1234", "smg", "bob", 99 + 4.310431e6f, Off, Off });
            Assert.False(me.bAlive);
            // Death turns every bone dynamic before the next frame runs.
            Assert.All(bones, b => Assert.False(b.isKinematic));
            h.Run("frames 1");
            Assert.Equal(10, waist.rigidbody.velocity.x, 1); // 600 N on 1 kg for a 1/60 s step
            // Only the waist, the bone the force was queued on, gains velocity along x.
            Assert.All(bones.Where(b => b.gameObject != waist), b => Assert.Equal(0, b.velocity.x, 3));
        }
    }
}
