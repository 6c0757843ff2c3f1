/*
 * Plays a character's voice lines and a few weapon and water sounds so that every networked copy
 * of the character hears the same line. Most Sound* methods count calls, pick a random clip number
 * that avoids repeating the last one and, on the owning instance only, send the InstantCharSound
 * RPC to all peers with a category string, the number, a pitch and a custom-character flag.
 * InstantCharSound runs on each peer. It resolves the number to a clip from the inspector-assigned
 * lists and filters the clip against that peer's own LocalSettings. The owner plays the clip
 * through a freshly instantiated prefab, and other peers play it through a round-robin pool of
 * AudioSources. Start should run first so the list sizes and the pool size are known, and an
 * object named _Local_Settings carrying LocalSettings must exist before any of this is called.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CharacterVoice : MonoBehaviour {
	
	/// <summary>
	/// Parent for both the per-line voice prefab and the underwater loop prefab; each is placed at
	/// local (0, 0, 0.2) with unit scale under it, so the sound follows this node.
	/// </summary>
	public Transform ParentNode;
	/// <summary>
	/// Instantiated once per played line on the owning instance. InstantCharSound casts its
	/// AudioSource and a Behaviour named DestroySelfAudioPrefab without null checks, so the prefab
	/// must carry both.
	/// </summary>
	public Transform CharVoicePrefab;
	/// <summary>
	/// Looping underwater sound; at most one copy exists at a time, held in TempUnderWaterPrefab
	/// between SoundUnderWaterOn and SoundUnderWaterOff.
	/// </summary>
	public Transform UnderWaterPrefab;
	
	/// <summary>
	/// Single fixed clips: for the ammoreload and secammoreload prefixes the clip number sent in
	/// the RPC selects nothing.
	/// </summary>
	public AudioClip AmmoReload1;
	public AudioClip SecAmmoReload;
	
	/// <summary>
	/// When true, Start still reads the dedicated flag but skips fnGetMaxOfSounds and the pool
	/// setup, so the *Max fields keep their initializers and iMaxAudioSource stays 10.
	/// </summary>
	public bool IntroMode=false;
	
	
	private int RandomMultiplayer=1; //This should always be set to 1;  it exists so high unrated and normal versions of the game do not mix, and ONLY use 1 multiplayer # )
	
	/// <summary>
	/// Bounds of the random pitch most Sound* methods send; float Random.Range includes both ends,
	/// so the pitch lands between 0.95 and 1.05. InstantCharSound replaces it for owater2,
	/// WeaponClick and custom-character drown.
	/// </summary>
	float iPitch1=0.95f;
	float iPitch2=1.05f;
	
	//1
	private int TauntMax=10;
	/// <summary>
	/// Clip lists are indexed 1-based by the number sent in the RPC, through fnPickClip; an
	/// unassigned slot leaves StempSound null, and the clip test before playback then skips the
	/// line.
	/// </summary>
	public AudioClip Taunt1;
	public AudioClip Taunt2;	
	public AudioClip Taunt3;	
	public AudioClip Taunt4;	
	public AudioClip Taunt5;	
	public AudioClip Taunt6;	
	public AudioClip Taunt7;	
	public AudioClip Taunt8;	
	public AudioClip Taunt9;	
	public AudioClip Taunt10;	
	public AudioClip Taunt11;
	public AudioClip Taunt12;
	public AudioClip Taunt13;
	public AudioClip Taunt14;
	public AudioClip Taunt15;
	public AudioClip Taunt16;
	public AudioClip Taunt17;
	public AudioClip Taunt18;
	public AudioClip Taunt19;
	public AudioClip Taunt20;
	public AudioClip Taunt21;
	public AudioClip Taunt22;
	public AudioClip Taunt23;
	public AudioClip Taunt24;
	public AudioClip Taunt25;
	
	/// <summary>
	/// Used instead of Taunt when iCustomChar is 1, which also covers spawn, BehindYou,
	/// FriendlyIdle and FriendlyMoving requests remapped to taunt. With ten slots, a spawn number
	/// such as 17 clamps to BTaunt10.
	/// </summary>
	public AudioClip BTaunt1;
	public AudioClip BTaunt2;	
	public AudioClip BTaunt3;	
	public AudioClip BTaunt4;	
	public AudioClip BTaunt5;	
	public AudioClip BTaunt6;	
	public AudioClip BTaunt7;	
	public AudioClip BTaunt8;	
	public AudioClip BTaunt9;	
	public AudioClip BTaunt10;	
	
	/// <summary>
	/// Upper bound for stop-talking picks; fnGetMaxOfSounds replaces it with the last assigned
	/// StopTalking slot and keeps 10 when none is assigned.
	/// </summary>
	private int StopTalkingMax=10;
	public AudioClip StopTalking1;
	public AudioClip StopTalking2;	
	public AudioClip StopTalking3;	
	public AudioClip StopTalking4;	
	public AudioClip StopTalking5;	
	public AudioClip StopTalking6;	
	public AudioClip StopTalking7;	
	public AudioClip StopTalking8;	
	public AudioClip StopTalking9;	
	public AudioClip StopTalking10;	
	
	/// <summary>
	/// Set by fnGetMaxOfSounds to the highest assigned Spawn slot; SoundSpawn both draws up to it
	/// and clamps to it.
	/// </summary>
	private int SpawnMax=10;
	public AudioClip Spawn1;
	public AudioClip Spawn2;	
	public AudioClip Spawn3;	
	public AudioClip Spawn4;	
	public AudioClip Spawn5;	
	public AudioClip Spawn6;	
	public AudioClip Spawn7;	
	public AudioClip Spawn8;	
	public AudioClip Spawn9;	
	public AudioClip Spawn10;	
	public AudioClip Spawn11;	
	public AudioClip Spawn12;	
	public AudioClip Spawn13;	
	public AudioClip Spawn14;	
	public AudioClip Spawn15;	
	public AudioClip Spawn16;	
	public AudioClip Spawn17;	
	public AudioClip Spawn18;	
	public AudioClip Spawn19;	
	public AudioClip Spawn20;	
	
	/// <summary>
	/// Set by fnGetMaxOfSounds from the Die list; because the running iTempMax is the fallback, an
	/// empty Die list takes over the Spawn count.
	/// </summary>
	private int DieMax=10;
	public AudioClip Die1;
	public AudioClip Die2;	
	public AudioClip Die3;	
	public AudioClip Die4;	
	public AudioClip Die5;	
	public AudioClip Die6;	
	public AudioClip Die7;	
	public AudioClip Die8;	
	public AudioClip Die9;	
	public AudioClip Die10;	
	public AudioClip Die11;	
	public AudioClip Die12;	
	public AudioClip Die13;	
	public AudioClip Die14;	
	public AudioClip Die15;	
	public AudioClip Die16;	
	public AudioClip Die17;	
	public AudioClip Die18;	
	public AudioClip Die19;	
	public AudioClip Die20;	
	
	public AudioClip BDie1;
	public AudioClip BDie2;	
	public AudioClip BDie3;	
	public AudioClip BDie4;	
	public AudioClip BDie5;	
	public AudioClip BDie6;	
	public AudioClip BDie7;	
	public AudioClip BDie8;	
	public AudioClip BDie9;	
	public AudioClip BDie10;	
	public AudioClip BDie11;	
	public AudioClip BDie12;	
	public AudioClip BDie13;	
	public AudioClip BDie14;	
	public AudioClip BDie15;
	
	/// <summary>
	/// Bounds annoyed picks; it is derived like DieMax, with the Die count as the fallback.
	/// </summary>
	private int AnnoyedMax=10;
	public AudioClip Annoyed1;
	public AudioClip Annoyed2;	
	public AudioClip Annoyed3;	
	public AudioClip Annoyed4;	
	public AudioClip Annoyed5;	
	public AudioClip Annoyed6;	
	public AudioClip Annoyed7;	
	public AudioClip Annoyed8;	
	public AudioClip Annoyed9;	
	public AudioClip Annoyed10;	
	public AudioClip Annoyed11;	
	public AudioClip Annoyed12;	
	public AudioClip Annoyed13;	
	public AudioClip Annoyed14;	
	public AudioClip Annoyed15;	
	public AudioClip Annoyed16;	
	public AudioClip Annoyed17;	
	public AudioClip Annoyed18;	
	public AudioClip Annoyed19;	
	public AudioClip Annoyed20;	
	
	public AudioClip BAnnoyed1;
	public AudioClip BAnnoyed2;	
	public AudioClip BAnnoyed3;	
	public AudioClip BAnnoyed4;	
	public AudioClip BAnnoyed5;	
	public AudioClip BAnnoyed6;	
	public AudioClip BAnnoyed7;	
	public AudioClip BAnnoyed8;	
	public AudioClip BAnnoyed9;	
	public AudioClip BAnnoyed10;	
	public AudioClip BAnnoyed11;	
	public AudioClip BAnnoyed12;	
	public AudioClip BAnnoyed13;	
	public AudioClip BAnnoyed14;	
	public AudioClip BAnnoyed15;	
	
	/// <summary>
	/// Bounds drown picks; SoundDrown also flags any number above 10 as unrated, and only a list
	/// longer than 10 slots can produce such a number.
	/// </summary>
	private int DrownMax=10;
	public AudioClip Drown1;
	public AudioClip Drown2;	
	public AudioClip Drown3;	
	public AudioClip Drown4;	
	public AudioClip Drown5;	
	public AudioClip Drown6;	
	public AudioClip Drown7;	
	public AudioClip Drown8;	
	public AudioClip Drown9;	
	public AudioClip Drown10;	
	public AudioClip Drown11;	
	public AudioClip Drown12;	
	public AudioClip Drown13;	
	public AudioClip Drown14;	
	public AudioClip Drown15;	
	public AudioClip Drown16;	
	public AudioClip Drown17;	
	public AudioClip Drown18;	
	public AudioClip Drown19;	
	public AudioClip Drown20;	
	
	/// <summary>
	/// owater2 plays OWGeneric1 for clip numbers up to 7 and OWGeneric2 above that, with the same
	/// number also choosing a StepPitches entry.
	/// </summary>
	public AudioClip OWGeneric1;
	public AudioClip OWGeneric2;
	
	/// <summary>
	/// Bounds the voiced owater pick in SoundOWater, both as the draw limit (OWaterMax+1,
	/// exclusive) and as the clamp.
	/// </summary>
	private int OWaterMax=10;
	public AudioClip OWater1;
	public AudioClip OWater2;	
	public AudioClip OWater3;	
	public AudioClip OWater4;	
	public AudioClip OWater5;	
	public AudioClip OWater6;	
	public AudioClip OWater7;	
	public AudioClip OWater8;	
	public AudioClip OWater9;	
	public AudioClip OWater10;	
	public AudioClip OWater11;	
	public AudioClip OWater12;	
	public AudioClip OWater13;	
	public AudioClip OWater14;	
	public AudioClip OWater15;	
	public AudioClip OWater16;	
	public AudioClip OWater17;	
	public AudioClip OWater18;	
	public AudioClip OWater19;	
	public AudioClip OWater20;	
	
	public AudioClip BOWater1;
	public AudioClip BOWater2;	
	public AudioClip BOWater3;	
	public AudioClip BOWater4;	
	public AudioClip BOWater5;	
	public AudioClip BOWater6;	
	public AudioClip BOWater7;	
	public AudioClip BOWater8;	
	public AudioClip BOWater9;	
	public AudioClip BOWater10;	
	public AudioClip BOWater11;	
	public AudioClip BOWater12;	
	public AudioClip BOWater13;	
	public AudioClip BOWater14;	
	public AudioClip BOWater15;	
	
	//2
	private int BehindYouMax=10;
	/// <summary>
	/// BehindYou, FriendlyIdle, FriendlyMoving, OutOfBullets and SameTeam have no custom-character
	/// lists: when iCustomChar is 1, InstantCharSound remaps these requests to taunt or drops them.
	/// </summary>
	public AudioClip BehindYou1;
	public AudioClip BehindYou2;	
	public AudioClip BehindYou3;	
	public AudioClip BehindYou4;	
	public AudioClip BehindYou5;	
	public AudioClip BehindYou6;	
	public AudioClip BehindYou7;	
	public AudioClip BehindYou8;	
	public AudioClip BehindYou9;	
	public AudioClip BehindYou10;	
	
	//3
	private int FriendlyIdleMax=10;
	public AudioClip FriendlyIdle1;
	public AudioClip FriendlyIdle2;	
	public AudioClip FriendlyIdle3;	
	public AudioClip FriendlyIdle4;	
	public AudioClip FriendlyIdle5;	
	public AudioClip FriendlyIdle6;	
	public AudioClip FriendlyIdle7;	
	public AudioClip FriendlyIdle8;	
	public AudioClip FriendlyIdle9;	
	public AudioClip FriendlyIdle10;	
	
	//4
	private int FriendlyMovingMax=10;
	public AudioClip FriendlyMoving1;
	public AudioClip FriendlyMoving2;	
	public AudioClip FriendlyMoving3;	
	public AudioClip FriendlyMoving4;	
	public AudioClip FriendlyMoving5;	
	public AudioClip FriendlyMoving6;	
	public AudioClip FriendlyMoving7;	
	public AudioClip FriendlyMoving8;	
	public AudioClip FriendlyMoving9;	
	public AudioClip FriendlyMoving10;	
	
	//5
	private int OutOfBulletsMax=10;
	public AudioClip OutOfBullets1;
	public AudioClip OutOfBullets2;	
	public AudioClip OutOfBullets3;	
	public AudioClip OutOfBullets4;	
	public AudioClip OutOfBullets5;	
	public AudioClip OutOfBullets6;	
	public AudioClip OutOfBullets7;	
	public AudioClip OutOfBullets8;	
	public AudioClip OutOfBullets9;	
	public AudioClip OutOfBullets10;	
	
	//6
	private int PointAtDeadMax=10;
	/// <summary>
	/// PointAtDead picks run from 1 to PointAtDeadMax, or from 1 to 7 when iUnratedTemp is below 1.
	/// </summary>
	public AudioClip PointAtDead1;
	public AudioClip PointAtDead2;	
	public AudioClip PointAtDead3;	
	public AudioClip PointAtDead4;	
	public AudioClip PointAtDead5;	
	public AudioClip PointAtDead6;	
	public AudioClip PointAtDead7;	
	public AudioClip PointAtDead8;	
	public AudioClip PointAtDead9;	
	public AudioClip PointAtDead10;	
	
	/// <summary>
	/// Ten custom-character counterparts, indexed by the same number as the normal list.
	/// </summary>
	public AudioClip BPointAtDead1;
	public AudioClip BPointAtDead2;	
	public AudioClip BPointAtDead3;	
	public AudioClip BPointAtDead4;	
	public AudioClip BPointAtDead5;	
	public AudioClip BPointAtDead6;	
	public AudioClip BPointAtDead7;	
	public AudioClip BPointAtDead8;	
	public AudioClip BPointAtDead9;	
	public AudioClip BPointAtDead10;	
	
	//7
	private int TauntAfterKillMax=10;
	/// <summary>
	/// SoundTauntAfterKill clamps its pick to TauntAfterKillMax, so that value limits which of
	/// these slots can play; the 15-slot custom list is clamped by fnPickClip instead.
	/// </summary>
	public AudioClip TauntAfterKill1;
	public AudioClip TauntAfterKill2;	
	public AudioClip TauntAfterKill3;	
	public AudioClip TauntAfterKill4;	
	public AudioClip TauntAfterKill5;	
	public AudioClip TauntAfterKill6;	
	public AudioClip TauntAfterKill7;	
	public AudioClip TauntAfterKill8;	
	public AudioClip TauntAfterKill9;	
	public AudioClip TauntAfterKill10;	
	public AudioClip TauntAfterKill11;	
	public AudioClip TauntAfterKill12;	
	public AudioClip TauntAfterKill13;	
	public AudioClip TauntAfterKill14;	
	public AudioClip TauntAfterKill15;	
	public AudioClip TauntAfterKill16;	
	public AudioClip TauntAfterKill17;	
	public AudioClip TauntAfterKill18;	
	public AudioClip TauntAfterKill19;	
	public AudioClip TauntAfterKill20;	
	
	public AudioClip BTauntAfterKill1;
	public AudioClip BTauntAfterKill2;	
	public AudioClip BTauntAfterKill3;	
	public AudioClip BTauntAfterKill4;	
	public AudioClip BTauntAfterKill5;	
	public AudioClip BTauntAfterKill6;	
	public AudioClip BTauntAfterKill7;	
	public AudioClip BTauntAfterKill8;	
	public AudioClip BTauntAfterKill9;	
	public AudioClip BTauntAfterKill10;	
	public AudioClip BTauntAfterKill11;	
	public AudioClip BTauntAfterKill12;	
	public AudioClip BTauntAfterKill13;	
	public AudioClip BTauntAfterKill14;	
	public AudioClip BTauntAfterKill15;	
	
	//8
	private int SameTeamMax=10;
	public AudioClip SameTeam1;
	public AudioClip SameTeam2;	
	public AudioClip SameTeam3;	
	public AudioClip SameTeam4;	
	public AudioClip SameTeam5;	
	public AudioClip SameTeam6;	
	public AudioClip SameTeam7;	
	public AudioClip SameTeam8;	
	public AudioClip SameTeam9;	
	public AudioClip SameTeam10;	
	
	//9
	private int NadeMax=13;
	/// <summary>
	/// SoundNade draws from 1 to NadeMax (13), and the custom list BNade is indexed by the same
	/// number.
	/// </summary>
	public AudioClip Nade1;
	public AudioClip Nade2;	
	public AudioClip Nade3;	
	public AudioClip Nade4;	
	public AudioClip Nade5;	
	public AudioClip Nade6;	
	public AudioClip Nade7;	
	public AudioClip Nade8;	
	public AudioClip Nade9;	
	public AudioClip Nade10;	
	public AudioClip Nade11;	
	public AudioClip Nade12;	
	public AudioClip Nade13;	
	public AudioClip Nade14;	
	public AudioClip Nade15;	
	public AudioClip Nade16;	
	public AudioClip Nade17;	
	public AudioClip Nade18;	
	public AudioClip Nade19;	
	public AudioClip Nade20;	
	
	public AudioClip BNade1;
	public AudioClip BNade2;	
	public AudioClip BNade3;	
	public AudioClip BNade4;	
	public AudioClip BNade5;	
	public AudioClip BNade6;	
	public AudioClip BNade7;	
	public AudioClip BNade8;	
	public AudioClip BNade9;	
	public AudioClip BNade10;	
	public AudioClip BNade11;	
	public AudioClip BNade12;	
	public AudioClip BNade13;	
	public AudioClip BNade14;	
	public AudioClip BNade15;
	
	//10
	private int HadoukenMax=6;
	/// <summary>
	/// Hadouken clips play only for a custom character; otherwise InstantCharSound turns the prefix
	/// into null and nothing plays.
	/// </summary>
	public AudioClip Hadouken1;
	public AudioClip Hadouken2;	
	public AudioClip Hadouken3;	
	public AudioClip Hadouken4;	
	public AudioClip Hadouken5;	
	public AudioClip Hadouken6;	
	
	//11
	private int WeaponClickMax=1;
	/// <summary>
	/// The only weapon-click clip; for this prefix the clip number picks one of seven pitch steps
	/// instead of a clip.
	/// </summary>
	public AudioClip WeaponClick1;
	
	/// <summary>
	/// Pooled source chosen for the current remote line; if the round-robin index falls outside 1
	/// to 10, it keeps its previous value.
	/// </summary>
	AudioSource TempAudioSource;
	/// <summary>
	/// Cleared at the start of every InstantCharSound call. Only the WeaponClick branch sets it, to
	/// AudioSource1, so clicks on remote copies use that source.
	/// </summary>
	AudioSource ForceAudioSource;
	/// <summary>
	/// Round-robin index into the pool. It starts at 1 and wraps back to 2, so the first remote
	/// line uses AudioSource2 and AudioSource1 is left to forced WeaponClick sounds.
	/// </summary>
	int iLastAudioSource=1;
	/// <summary>
	/// Pool used to play lines for characters this peer does not own; Start sets their volume,
	/// roll-off and playOnAwake.
	/// </summary>
	public AudioSource AudioSource1;
	public AudioSource AudioSource2;
	public AudioSource AudioSource3;
	public AudioSource AudioSource4;
	public AudioSource AudioSource5;
	public AudioSource AudioSource6;
	public AudioSource AudioSource7;
	public AudioSource AudioSource8;
	public AudioSource AudioSource9;
	public AudioSource AudioSource10;
	
	/// <summary>
	/// After Start, the number of the highest assigned pool source, e.g. 6 when AudioSource1 to
	/// AudioSource6 are set and the rest are empty; the round robin wraps after it.
	/// </summary>
	private int iMaxAudioSource=10;
	
	/// <summary>
	/// Most recent per-line copy of CharVoicePrefab; it is overwritten on each owner-side line and
	/// is not destroyed by this class.
	/// </summary>
	private Transform SoundPrefab;
	/// <summary>
	/// Cached lookup of the _Local_Settings object and its LocalSettings component, filled lazily
	/// by SetLocalScript.
	/// </summary>
	private GameObject LocalSettings;
	private LocalSettings LocalSettingsScript;
	/// <summary>
	/// Subtracted from sPlayer1Char in fnSetCustomChar and from the water value in SoundOWater
	/// before those values are compared.
	/// </summary>
	private int TheOffset=4310431;
	private float TheOffset2=4310431.0f;
	
	/// <summary>
	/// Local copy of LocalSettings.iUnrated, refreshed by fnGetUnrated before each use. A value of
	/// 1 or more widens the random ranges to the full lists and admits clips whose name has an r; 2
	/// or more admits flagged clips whose name has a u.
	/// </summary>
	public int iUnratedTemp=0;
	
	/// <summary>
	/// Clip resolved by the current InstantCharSound call; each branch overwrites it only when its
	/// own prefix matches.
	/// </summary>
	public AudioClip StempSound;
	
	/// <summary>
	/// 1 when the line should use the custom-character lists, else 0. The sender sets it in
	/// fnSetCustomChar, and each receiver re-checks it against its own settings.
	/// </summary>
	private int iCustomChar=0;
	/// <summary>
	/// Per-call filter results inside InstantCharSound; each is reset at the start of its filter
	/// step, so nothing carries over between RPCs.
	/// </summary>
	private bool bAllowSample=true;
	private bool BHasU=false;
	private bool BHasR=false;
	
	/// <summary>
	/// Pitch applied to the clip; it starts from the RPC argument and some prefixes replace it.
	/// </summary>
	private float iTargetPitch=1f;
	
	/// <summary>
	/// Running result across the fnLastClip calls in fnGetMaxOfSounds; each call uses the previous
	/// list's count as its fallback.
	/// </summary>
	private int iTempMax=0;
	
	/// <summary>
	/// Applied only to the pooled sources, in fnPrepareAudioSource; instantiated prefabs keep their
	/// own settings.
	/// </summary>
	private float iAudioVolume=0.7f;
	private float iAudioRollOff=0.2f;
	
	/// <summary>
	/// Copied from LocalSettings in Start. When true, InstantCharSound plays nothing and
	/// SoundUnderWaterOn creates no loop, though the Sound* methods still send RPCs.
	/// </summary>
	private bool bDedicated=false;
	
	/// <summary>
	/// Clip number shared by every Sound* method; each writes it and sends it before its first
	/// yield, so another coroutine cannot change it between the pick and the RPC.
	/// </summary>
	public int iTempRandom=0;
	private int iTempRandom2=2;
	private int iTMax=0;
	/// <summary>
	/// Unrated flag sent with each RPC and shared by the Sound* methods. SoundOWater's owater2 RPC
	/// sends whatever value the last method left here, and InstantCharSound then forces it to false
	/// for that prefix.
	/// </summary>
	public bool bSTempUnrated=false;
	
	/// <summary>
	/// Per-category gate trio: the state is 1 while a coroutine waits out its cooldown, the counter
	/// counts calls toward a threshold, and the last value prevents an immediate repeat. Starting
	/// the spawn counter at 3 lets the very first call play.
	/// </summary>
	private int iSoundSpawnState=0;
	private int iSpawnCounter=3;
	private int iLastSpawn=-1;
	
	/// <summary>
	/// Die gate: the threshold is 1, so only the 4-second cooldown limits it.
	/// </summary>
	private int iSoundDieState=0;
	private int iDieCounter=3;
	private int iLastDie=-1;
	
	/// <summary>
	/// Annoyed gate: the counter starts at 3 and needs 2, so the first call plays; after that, a
	/// line plays on the first idle call once at least two calls have been counted.
	/// </summary>
	private int iSoundAnnoyedState=0;
	private int iAnnoyedCounter=3;
	private int iLastAnnoyed=-1;
	
	/// <summary>
	/// Reload gates have no counter; the state alone gives a half-second cooldown.
	/// </summary>
	private int iSoundAmmoReloadState=0;
	private int iLastAmmoReload=-1;
	
	private int iSoundSecAmmoReloadState=0;
	private int iLastSecAmmoReload=-1;
	
	/// <summary>
	/// SoundDrown has no wait and leaves this state at 0, so every call sends a line.
	/// </summary>
	private int iSoundDrownState=0;
	private int iDrownCounter=3;
	private int iLastDrownSound=-1;
	
	/// <summary>
	/// Starts at -1, so the first SoundOWater call only reaches 0 and sends nothing, yet still
	/// starts the 2-second cooldown; the first call after the cooldown plays.
	/// </summary>
	private int iSoundOWaterState=0;
	private int iOWaterCounter=-1;
	private int iLastOWaterSample=-1;
	
	/// <summary>
	/// Underwater loop instance and its cached AudioSource. Both are null while the loop is off,
	/// which is what lets SoundUnderWaterOn create a new loop. TempUnderName records the instance
	/// name while it exists.
	/// </summary>
	private Transform TempUnderWaterPrefab;
	private string TempUnderName="nil";
	private AudioSource TempComponent;
	private int iSoundUnderCounter=0;
	private int iSoundUnderCounter2=0;
	
	/// <summary>
	/// Taunt gate: SoundTaunt sets and clears the state within the same call, so taunts have no
	/// cooldown.
	/// </summary>
	private int iTauntSoundState=0;
	private int iTauntCounter=3;
	private int iLastTauntSound=-1;
	
	/// <summary>
	/// The stop-talking threshold is 0, so only the 2-second cooldown gates it.
	/// </summary>
	private int iSoundStopTalkingState=0;
	private int iStopTalkingCounter=3;
	private int iLastStopTalking=-1;
	
	private int iSoundBehindYouState=0;
	private int iBehindYouCounter=0;
	private int iLastBehindYouSample=-1;
	
	private int iSoundFriendlyIdleState=0;
	private int iFriendlyIdleCounter=0;
	private int iLastFriendlyIdleSample=-1;
	
	private int iSoundFriendlyMovingState=0;
	private int iFriendlyMovingCounter=0;
	private int iLastFriendlyMovingSample=-1;
	
	private int iSoundOutOfBulletsState=0;
	private int iOutOfBulletsCounter=0;
	private int iLastOutOfBulletsSample=-1;
	
	private int iSoundPointAtDeadState=0;
	private int iPointAtDeadCounter=0;
	private int iLastPointAtDeadSample=-1;
	
	private int iSoundTauntAfterKillState=0;
	private int iTauntAfterKillCounter=0;
	private int iLastTauntAfterKillSample=-1;
	
	/// <summary>
	/// From BehindYou onward the counters start at 0, or at 1 for Nade and Hadouken, with a
	/// threshold of 1, so the first call plays. Nade and Hadouken reset to 1 instead of 0, which
	/// does not change when they play.
	/// </summary>
	private int iSoundNadeState=0;
	private int iNadeCounter=1;
	private int iLastNadeSample=-1;
	
	private int iSoundHadoukenState=0;
	private int iHadoukenCounter=1;
	private int iLastHadoukenSample=-1;
	
	private int iSoundSameTeamState=0;
	private int iSameTeamCounter=0;
	private int iLastSameTeamSample=-1;
	
	/// <summary>
	/// Weapon clicks use a 0.15-second cooldown.
	/// </summary>
	private int iSoundWeaponClickState=0;
	private int iWeaponClickCounter=0;
	private int iLastWeaponClickSample=-1;
	
	/// <summary>
	/// Seven pitch steps from 0.7 to 1.3. owater2 maps clip number n to entry (n-1) mod 7, and
	/// WeaponClick maps n, clamped to 1..7, to entry n-1.
	/// </summary>
	private static readonly float[] StepPitches={0.7f, 0.8f, 0.9f, 1f, 1.1f, 1.2f, 1.3f};
	
	/// <summary>
	/// Finds and caches the settings object and component once; later calls stop at the first
	/// check.
	/// </summary>
	public void SetLocalScript()
	{
		if (LocalSettingsScript==null)
		{
			// The scene search by name is repeated only while the object has not been found.
			if (LocalSettings==null)
				LocalSettings=GameObject.Find("_Local_Settings");
			
			// If _Local_Settings is missing, both caches stay null, and callers that read
			// LocalSettingsScript without a check throw a NullReferenceException.
			if ((LocalSettings) && (LocalSettingsScript==null))
				LocalSettingsScript=LocalSettings.GetComponent("LocalSettings") as LocalSettings;	
		}
	}
	
	/// <summary>
	/// Refreshes iUnratedTemp from the settings. InstantCharSound and most Sound* methods call it
	/// first, so a changed setting applies to the next line.
	/// </summary>
	public void fnGetUnrated()
	{
		SetLocalScript();
		iUnratedTemp=LocalSettingsScript.iUnrated;
	}
	
	/// <summary>
	/// Sender-side choice: the character counts as custom only when the stored character value
	/// minus TheOffset equals 2, custom skins are allowed, and iCustomSkins is at least 1.
	/// LocalSettingsScript must already be set.
	/// </summary>
	public void fnSetCustomChar()
	{
		if( (LocalSettingsScript.sPlayer1Char-TheOffset==2) && (LocalSettingsScript.bCustomSkinsAllowed) && (LocalSettingsScript.iCustomSkins>=1) )
			iCustomChar=1;
		else
			iCustomChar=0;
	}
	
	/// <summary>
	/// Receiver-side veto: clears a custom flag received in an RPC when this peer's settings
	/// disallow custom skins, so this peer hears the normal lists instead.
	/// </summary>
	public void fnCheckCustomChar()
	{
		if ( (!LocalSettingsScript.bCustomSkinsAllowed) || (LocalSettingsScript.iCustomSkins<=0) )
			iCustomChar=0;
	}
	
	// Picks clip number iNumber, clamped to the first and last clip of the list
	private AudioClip fnPickClip(int iNumber, params AudioClip[] TheClips)
	{
		// Numbers below 1 give the first clip and numbers past the end give the last: with 10
		// clips, 0 gives index 0 and 17 gives index 9.
		return TheClips[Mathf.Clamp(iNumber, 1, TheClips.Length)-1];
	}
	
	/// <summary>
	/// Runs on every peer, the sender included, because the Sound* methods call it with
	/// RPCMode.All. It resolves the prefix and number to a clip, applies this peer's unrated and
	/// custom-skin settings, and plays the clip at iTTargetPtich unless a branch replaces that
	/// pitch.
	/// </summary>
	[RPC]
	public void InstantCharSound(string sSoundPrefix, int iTempClipNumber, bool bTempUnrated, float iTTargetPtich, int iTCustomChar)
	{
		// The unrated level and custom flag are settled first because the remapping, list choice
		// and filters below all read them.
		fnGetUnrated();
		iTargetPitch=iTTargetPtich;
		ForceAudioSource=null;
		iCustomChar=iTCustomChar;
		fnCheckCustomChar();
		
		// Custom characters lack these categories: spawn and the friendly and behind-you calls
		// reuse taunt clips with the same number, and the others become null so nothing plays.
		if (iCustomChar==1)
		{
			if (sSoundPrefix=="spawn") sSoundPrefix="taunt";
			if (sSoundPrefix=="stoptalking") sSoundPrefix="null";
			if (sSoundPrefix=="BehindYou") sSoundPrefix="taunt";
			if (sSoundPrefix=="FriendlyIdle") sSoundPrefix="taunt";
			if (sSoundPrefix=="FriendlyMoving") sSoundPrefix="taunt";
			if (sSoundPrefix=="OutOfBullets") sSoundPrefix="null";
			if (sSoundPrefix=="SameTeam") sSoundPrefix="null";
		}
		
		if (sSoundPrefix=="ammoreload") StempSound=AmmoReload1;
		if (sSoundPrefix=="secammoreload") StempSound=SecAmmoReload;
		
		// Each branch sets StempSound only for its own prefix; after the remapping above, at most
		// one prefix matches.
		if (sSoundPrefix=="spawn")
			StempSound=fnPickClip(iTempClipNumber, Spawn1, Spawn2, Spawn3, Spawn4, Spawn5, Spawn6, Spawn7, Spawn8, Spawn9, Spawn10, Spawn11, Spawn12, Spawn13, Spawn14, Spawn15, Spawn16, Spawn17, Spawn18, Spawn19, Spawn20);
		
		if (sSoundPrefix=="die")
		{
			if (iCustomChar==1)
				StempSound=fnPickClip(iTempClipNumber, BDie1, BDie2, BDie3, BDie4, BDie5, BDie6, BDie7, BDie8, BDie9, BDie10, BDie11, BDie12, BDie13, BDie14, BDie15);
			else
				StempSound=fnPickClip(iTempClipNumber, Die1, Die2, Die3, Die4, Die5, Die6, Die7, Die8, Die9, Die10, Die11, Die12, Die13, Die14, Die15, Die16, Die17, Die18, Die19, Die20);
		}
		
		if (sSoundPrefix=="annoyed")
		{
			if (iCustomChar==1)
				StempSound=fnPickClip(iTempClipNumber, BAnnoyed1, BAnnoyed2, BAnnoyed3, BAnnoyed4, BAnnoyed5, BAnnoyed6, BAnnoyed7, BAnnoyed8, BAnnoyed9, BAnnoyed10, BAnnoyed11, BAnnoyed12, BAnnoyed13, BAnnoyed14, BAnnoyed15);
			else
				StempSound=fnPickClip(iTempClipNumber, Annoyed1, Annoyed2, Annoyed3, Annoyed4, Annoyed5, Annoyed6, Annoyed7, Annoyed8, Annoyed9, Annoyed10, Annoyed11, Annoyed12, Annoyed13, Annoyed14, Annoyed15, Annoyed16, Annoyed17, Annoyed18, Annoyed19, Annoyed20);
		}
		
		// Drown uses one list for both character types; custom characters get a fixed 0.85 pitch
		// instead of the random one.
		if (sSoundPrefix=="drown")
		{
			StempSound=fnPickClip(iTempClipNumber, Drown1, Drown2, Drown3, Drown4, Drown5, Drown6, Drown7, Drown8, Drown9, Drown10, Drown11, Drown12, Drown13, Drown14, Drown15, Drown16, Drown17, Drown18, Drown19, Drown20);
			if (iCustomChar==1)
				iTargetPitch=0.85f;
		}
		
		if (sSoundPrefix=="owater")
		{
			if (iCustomChar==1)
				StempSound=fnPickClip(iTempClipNumber, BOWater1, BOWater2, BOWater3, BOWater4, BOWater5, BOWater6, BOWater7, BOWater8, BOWater9, BOWater10, BOWater11, BOWater12, BOWater13, BOWater14, BOWater15);
			else
				StempSound=fnPickClip(iTempClipNumber, OWater1, OWater2, OWater3, OWater4, OWater5, OWater6, OWater7, OWater8, OWater9, OWater10, OWater11, OWater12, OWater13, OWater14, OWater15, OWater16, OWater17, OWater18, OWater19, OWater20);
		}
		
		// Generic over-water sound: the clip number picks the clip and, up to 14, the pitch step.
		// For example, 9 gives OWGeneric2 at StepPitches[1] = 0.8, and 3 gives OWGeneric1 at 0.9.
		if (sSoundPrefix=="owater2")
		{
			if (iTempClipNumber<=7)
				StempSound=OWGeneric1;
			else
				StempSound=OWGeneric2;
			
			// Max guards the index: a number of 0 or less becomes 1 and maps to StepPitches[0].
			if (iTempClipNumber<=14)
				iTargetPitch=StepPitches[(Mathf.Max(iTempClipNumber, 1)-1)%7];
		}
		
		// With 25 normal and 10 custom taunts, a number of 20 resolves to Taunt20 normally and
		// clamps to BTaunt10 for a custom character.
		if (sSoundPrefix=="taunt")
		{
			if (iCustomChar==1)
				StempSound=fnPickClip(iTempClipNumber, BTaunt1, BTaunt2, BTaunt3, BTaunt4, BTaunt5, BTaunt6, BTaunt7, BTaunt8, BTaunt9, BTaunt10);
			else
				StempSound=fnPickClip(iTempClipNumber, Taunt1, Taunt2, Taunt3, Taunt4, Taunt5, Taunt6, Taunt7, Taunt8, Taunt9, Taunt10, Taunt11, Taunt12, Taunt13, Taunt14, Taunt15, Taunt16, Taunt17, Taunt18, Taunt19, Taunt20, Taunt21, Taunt22, Taunt23, Taunt24, Taunt25);
		}
		
		if (sSoundPrefix=="stoptalking")
			StempSound=fnPickClip(iTempClipNumber, StopTalking1, StopTalking2, StopTalking3, StopTalking4, StopTalking5, StopTalking6, StopTalking7, StopTalking8, StopTalking9, StopTalking10);
		
		if (sSoundPrefix=="BehindYou")
			StempSound=fnPickClip(iTempClipNumber, BehindYou1, BehindYou2, BehindYou3, BehindYou4, BehindYou5, BehindYou6, BehindYou7, BehindYou8, BehindYou9, BehindYou10);
		
		if (sSoundPrefix=="FriendlyIdle")
			StempSound=fnPickClip(iTempClipNumber, FriendlyIdle1, FriendlyIdle2, FriendlyIdle3, FriendlyIdle4, FriendlyIdle5, FriendlyIdle6, FriendlyIdle7, FriendlyIdle8, FriendlyIdle9, FriendlyIdle10);
		
		if (sSoundPrefix=="FriendlyMoving")
			StempSound=fnPickClip(iTempClipNumber, FriendlyMoving1, FriendlyMoving2, FriendlyMoving3, FriendlyMoving4, FriendlyMoving5, FriendlyMoving6, FriendlyMoving7, FriendlyMoving8, FriendlyMoving9, FriendlyMoving10);
		
		if (sSoundPrefix=="OutOfBullets")
			StempSound=fnPickClip(iTempClipNumber, OutOfBullets1, OutOfBullets2, OutOfBullets3, OutOfBullets4, OutOfBullets5, OutOfBullets6, OutOfBullets7, OutOfBullets8, OutOfBullets9, OutOfBullets10);
		
		if (sSoundPrefix=="PointAtDead")
		{
			if (iCustomChar==1)
				StempSound=fnPickClip(iTempClipNumber, BPointAtDead1, BPointAtDead2, BPointAtDead3, BPointAtDead4, BPointAtDead5, BPointAtDead6, BPointAtDead7, BPointAtDead8, BPointAtDead9, BPointAtDead10);
			else
				StempSound=fnPickClip(iTempClipNumber, PointAtDead1, PointAtDead2, PointAtDead3, PointAtDead4, PointAtDead5, PointAtDead6, PointAtDead7, PointAtDead8, PointAtDead9, PointAtDead10);
		}
		
		if (sSoundPrefix=="TauntAfterKill")
		{
			if (iCustomChar==1)
				StempSound=fnPickClip(iTempClipNumber, BTauntAfterKill1, BTauntAfterKill2, BTauntAfterKill3, BTauntAfterKill4, BTauntAfterKill5, BTauntAfterKill6, BTauntAfterKill7, BTauntAfterKill8, BTauntAfterKill9, BTauntAfterKill10, BTauntAfterKill11, BTauntAfterKill12, BTauntAfterKill13, BTauntAfterKill14, BTauntAfterKill15);
			else
				StempSound=fnPickClip(iTempClipNumber, TauntAfterKill1, TauntAfterKill2, TauntAfterKill3, TauntAfterKill4, TauntAfterKill5, TauntAfterKill6, TauntAfterKill7, TauntAfterKill8, TauntAfterKill9, TauntAfterKill10, TauntAfterKill11, TauntAfterKill12, TauntAfterKill13, TauntAfterKill14, TauntAfterKill15, TauntAfterKill16, TauntAfterKill17, TauntAfterKill18, TauntAfterKill19, TauntAfterKill20);
		}
		
		if (sSoundPrefix=="Hadouken")
		{
			if (iCustomChar==1)
				StempSound=fnPickClip(iTempClipNumber, Hadouken1, Hadouken2, Hadouken3, Hadouken4, Hadouken5, Hadouken6);
			else
				sSoundPrefix="null";
		}
		
		if (sSoundPrefix=="Nade")
		{
			if (iCustomChar==1)
				StempSound=fnPickClip(iTempClipNumber, BNade1, BNade2, BNade3, BNade4, BNade5, BNade6, BNade7, BNade8, BNade9, BNade10, BNade11, BNade12, BNade13, BNade14, BNade15);
			else
				StempSound=fnPickClip(iTempClipNumber, Nade1, Nade2, Nade3, Nade4, Nade5, Nade6, Nade7, Nade8, Nade9, Nade10, Nade11, Nade12, Nade13, Nade14, Nade15, Nade16, Nade17, Nade18, Nade19, Nade20);
		}
		
		if (sSoundPrefix=="SameTeam")
			StempSound=fnPickClip(iTempClipNumber, SameTeam1, SameTeam2, SameTeam3, SameTeam4, SameTeam5, SameTeam6, SameTeam7, SameTeam8, SameTeam9, SameTeam10);
		
		// The click pitch comes from the number, not from the RPC argument: 5 gives StepPitches[4]
		// = 1.1. Remote peers play the click on AudioSource1 through ForceAudioSource.
		if (sSoundPrefix=="WeaponClick")
		{
			StempSound=WeaponClick1;
			iTargetPitch=StepPitches[Mathf.Clamp(iTempClipNumber, 1, 7)-1];
			ForceAudioSource=AudioSource1;
		}
		
		// First filter: when the RPC marks the line as unrated, a clip whose name contains a u
		// plays only when iUnratedTemp is 2 or more.
		bAllowSample=true;
		BHasU=false;
		if (bTempUnrated)
		{
			// string.Contains is case-sensitive, so only a lowercase u anywhere in the clip name
			// counts.
			if (StempSound.name.Contains("u"))
				BHasU=true;
			
			if ((BHasU) && (iUnratedTemp>=2))
				bAllowSample=true;
			else if (BHasU)
				bAllowSample=false;
		}
		
		BHasR=false;
		// A missing clip blocks playback here. The reload, click and owater2 override below allows
		// it again, but the StempSound test before playback still stops it.
		if (!StempSound)
			bAllowSample=false;
		
		// Second filter, applied whatever the RPC flag says: a clip whose name contains a
		// lowercase r needs iUnratedTemp of at least 1.
		if (bAllowSample)
		{
			if (StempSound.name.Contains("r"))
				BHasR=true;
			
			if ((BHasR) && (iUnratedTemp>=1))
				bAllowSample=true;
			else if (BHasR)
				bAllowSample=false;
		}
		
		// Reload, click and owater2 sounds bypass both name filters and the unrated gate below.
		if ( (sSoundPrefix=="secammoreload") || (sSoundPrefix=="ammoreload") || (sSoundPrefix=="WeaponClick") || (sSoundPrefix=="owater2") )
		{
			bAllowSample=true;
			bTempUnrated=false;
		}
		
		// null is the drop marker set by the custom-character remapping and by the Hadouken
		// branch.
		if (sSoundPrefix=="null")
			bAllowSample=false;
		
		// Reseeds Unity's shared static generator from its own output, which affects every later
		// Random call, including the picks in the Sound* methods.
		Random.seed=Random.Range(1, 10000);
		
		// Unrated-flagged lines need iUnratedTemp of at least 1 on this peer, and unflagged lines
		// pass. Each peer decides from its own settings, so peers can differ in what they hear.
		if ( ((bTempUnrated) && (iUnratedTemp>=1)) || (!bTempUnrated) )
		{
			if ((StempSound) && (bAllowSample) && (!bDedicated))
			{
				// The owning peer hears its own character through a new prefab under ParentNode;
				// other peers use the fixed pool and create nothing.
				if (networkView.isMine)
				{
					SoundPrefab=(Transform)Instantiate(CharVoicePrefab, transform.position, transform.rotation);
					SoundPrefab.parent=ParentNode;
					SoundPrefab.localPosition=new Vector3(0, 0, 0.2f);
					SoundPrefab.localScale=new Vector3(1, 1, 1);
					
					// The prefab's AudioSource gets the settings' velocity update mode when
					// settings exist, then this clip and pitch.
					AudioSource ThePrefabAudio=(AudioSource)SoundPrefab.GetComponent("AudioSource");
					if (LocalSettingsScript!=null)
						ThePrefabAudio.velocityUpdateMode=LocalSettingsScript.TheAudioVelocityUpdateMode;
					ThePrefabAudio.clip=StempSound;
					ThePrefabAudio.pitch=iTargetPitch;
					ThePrefabAudio.Play();
					ThePrefabAudio.enabled=true;
					
					// The copy is not tracked after this; its DestroySelfAudioPrefab behaviour is
					// enabled only once the clip is playing.
					Behaviour TheDestroyScript=(Behaviour)SoundPrefab.GetComponent("DestroySelfAudioPrefab");
					TheDestroyScript.enabled=true;
				}
				else
				{
					// Round robin over sources 2 to iMaxAudioSource: with iMaxAudioSource at 6,
					// the sequence is 2, 3, 4, 5, 6, 2 and so on. A new line on a busy source
					// replaces what that source was playing.
					iLastAudioSource++;
					if (iLastAudioSource>iMaxAudioSource)
						iLastAudioSource=2;
					
					// Built on each call to map the 1-based index onto the inspector fields.
					AudioSource[] TheSources={AudioSource1, AudioSource2, AudioSource3, AudioSource4, AudioSource5, AudioSource6, AudioSource7, AudioSource8, AudioSource9, AudioSource10};
					if ((iLastAudioSource>=1) && (iLastAudioSource<=TheSources.Length))
						TempAudioSource=TheSources[iLastAudioSource-1];
					
					if (ForceAudioSource!=null)
						TempAudioSource=ForceAudioSource;
					
					TempAudioSource.clip=StempSound;
					TempAudioSource.pitch=iTargetPitch;
					TempAudioSource.Play();
				}
			}
		}
	}
	
	// Returns the number of the last assigned clip, or iCurrent when none is assigned
	private int fnLastClip(int iCurrent, params AudioClip[] TheClips)
	{
		// Scans every slot and keeps the last assigned one, so gaps count: with Spawn1 to Spawn5
		// and Spawn8 assigned, the result is 8. Unity's object truth test treats unassigned slots
		// as false.
		for (int i=0; i<TheClips.Length; i++)
		{
			if (TheClips[i])
				iCurrent=i+1;
		}
		return iCurrent;
	}
	
	/// <summary>
	/// Called from Start before any line plays. The order of the calls matters because iTempMax
	/// carries each count forward as the next fallback.
	/// </summary>
	public void fnGetMaxOfSounds()
	{
		iTempMax=fnLastClip(iTempMax, Spawn1, Spawn2, Spawn3, Spawn4, Spawn5, Spawn6, Spawn7, Spawn8, Spawn9, Spawn10, Spawn11, Spawn12, Spawn13, Spawn14, Spawn15, Spawn16, Spawn17, Spawn18, Spawn19, Spawn20);
		SpawnMax=iTempMax;
		
		iTempMax=fnLastClip(iTempMax, Die1, Die2, Die3, Die4, Die5, Die6, Die7, Die8, Die9, Die10, Die11, Die12, Die13, Die14, Die15, Die16, Die17, Die18, Die19, Die20);
		DieMax=iTempMax;
		
		iTempMax=fnLastClip(iTempMax, Annoyed1, Annoyed2, Annoyed3, Annoyed4, Annoyed5, Annoyed6, Annoyed7, Annoyed8, Annoyed9, Annoyed10, Annoyed11, Annoyed12, Annoyed13, Annoyed14, Annoyed15, Annoyed16, Annoyed17, Annoyed18, Annoyed19, Annoyed20);
		AnnoyedMax=iTempMax;
		
		iTempMax=fnLastClip(iTempMax, Drown1, Drown2, Drown3, Drown4, Drown5, Drown6, Drown7, Drown8, Drown9, Drown10, Drown11, Drown12, Drown13, Drown14, Drown15, Drown16, Drown17, Drown18, Drown19, Drown20);
		DrownMax=iTempMax;
		
		iTempMax=fnLastClip(iTempMax, OWater1, OWater2, OWater3, OWater4, OWater5, OWater6, OWater7, OWater8, OWater9, OWater10, OWater11, OWater12, OWater13, OWater14, OWater15, OWater16, OWater17, OWater18, OWater19, OWater20);
		
		// The taunt, stop-talking and same-team counts use their own field as the fallback, so an
		// empty list keeps the initial 10.
		TauntMax=fnLastClip(TauntMax, Taunt1, Taunt2, Taunt3, Taunt4, Taunt5, Taunt6, Taunt7, Taunt8, Taunt9, Taunt10, Taunt11, Taunt12, Taunt13, Taunt14, Taunt15, Taunt16, Taunt17, Taunt18, Taunt19, Taunt20, Taunt21, Taunt22, Taunt23, Taunt24, Taunt25);
		
		StopTalkingMax=fnLastClip(StopTalkingMax, StopTalking1, StopTalking2, StopTalking3, StopTalking4, StopTalking5, StopTalking6, StopTalking7, StopTalking8, StopTalking9, StopTalking10);
		
		iTempMax=fnLastClip(iTempMax, BehindYou1, BehindYou2, BehindYou3, BehindYou4, BehindYou5, BehindYou6, BehindYou7, BehindYou8, BehindYou9, BehindYou10);
		iTempMax=fnLastClip(iTempMax, FriendlyIdle1, FriendlyIdle2, FriendlyIdle3, FriendlyIdle4, FriendlyIdle5, FriendlyIdle6, FriendlyIdle7, FriendlyIdle8, FriendlyIdle9, FriendlyIdle10);
		iTempMax=fnLastClip(iTempMax, FriendlyMoving1, FriendlyMoving2, FriendlyMoving3, FriendlyMoving4, FriendlyMoving5, FriendlyMoving6, FriendlyMoving7, FriendlyMoving8, FriendlyMoving9, FriendlyMoving10);
		iTempMax=fnLastClip(iTempMax, OutOfBullets1, OutOfBullets2, OutOfBullets3, OutOfBullets4, OutOfBullets5, OutOfBullets6, OutOfBullets7, OutOfBullets8, OutOfBullets9, OutOfBullets10);
		iTempMax=fnLastClip(iTempMax, PointAtDead1, PointAtDead2, PointAtDead3, PointAtDead4, PointAtDead5, PointAtDead6, PointAtDead7, PointAtDead8, PointAtDead9, PointAtDead10);
		iTempMax=fnLastClip(iTempMax, TauntAfterKill1, TauntAfterKill2, TauntAfterKill3, TauntAfterKill4, TauntAfterKill5, TauntAfterKill6, TauntAfterKill7, TauntAfterKill8, TauntAfterKill9, TauntAfterKill10, TauntAfterKill11, TauntAfterKill12, TauntAfterKill13, TauntAfterKill14, TauntAfterKill15, TauntAfterKill16, TauntAfterKill17, TauntAfterKill18, TauntAfterKill19, TauntAfterKill20);
		iTempMax=fnLastClip(iTempMax, Nade1, Nade2, Nade3, Nade4, Nade5, Nade6, Nade7, Nade8, Nade9, Nade10, Nade11, Nade12, Nade13, Nade14, Nade15, Nade16, Nade17, Nade18, Nade19, Nade20);
		iTempMax=fnLastClip(iTempMax, Hadouken1, Hadouken2, Hadouken3, Hadouken4, Hadouken5, Hadouken6);
		
		SameTeamMax=fnLastClip(SameTeamMax, SameTeam1, SameTeam2, SameTeam3, SameTeam4, SameTeam5, SameTeam6, SameTeam7, SameTeam8, SameTeam9, SameTeam10);
	}
	
	/// <summary>
	/// Applies the shared volume and roll-off to one pool entry and records its number as the pool
	/// size. Start calls it in ascending order, so the last assigned entry wins; unassigned entries
	/// are skipped.
	/// </summary>
	private void fnPrepareAudioSource(AudioSource TheSource, int iNumber)
	{
		if (TheSource)
		{
			TheSource.volume=iAudioVolume;
			TheSource.rolloffFactor=iAudioRollOff;
			TheSource.playOnAwake=false;
			iMaxAudioSource=iNumber;
		}
	}
	
	/// <summary>
	/// Resolves the settings, then, outside intro mode, derives the list sizes and prepares the
	/// pool. It reads LocalSettingsScript without a check, so _Local_Settings must exist at
	/// startup.
	/// </summary>
	public void Start()
	{
		if (LocalSettingsScript==null)
			SetLocalScript();
		
		bDedicated=LocalSettingsScript.bDedicated;
		
		if (!IntroMode)
		{
			fnGetMaxOfSounds();
			
			// Reset to 0 so that an empty pool leaves it at 0 rather than the initial 10;
			// fnPrepareAudioSource raises it.
			iMaxAudioSource=0;
			fnPrepareAudioSource(AudioSource1, 1);
			fnPrepareAudioSource(AudioSource2, 2);
			fnPrepareAudioSource(AudioSource3, 3);
			fnPrepareAudioSource(AudioSource4, 4);
			fnPrepareAudioSource(AudioSource5, 5);
			fnPrepareAudioSource(AudioSource6, 6);
			fnPrepareAudioSource(AudioSource7, 7);
			fnPrepareAudioSource(AudioSource8, 8);
			fnPrepareAudioSource(AudioSource9, 9);
			fnPrepareAudioSource(AudioSource10, 10);
		}
	}
	
	/// <summary>
	/// Spawn line. Like every IEnumerator here, it runs only when started with StartCoroutine;
	/// calling it directly does not even advance the counter. It picks a number, rerolls once on a
	/// repeat, clamps, sends the RPC if this is the owner, then holds the gate for 5 seconds.
	/// </summary>
	public IEnumerator SoundSpawn()
	{
		// The counter grows on every call, busy or not. After a line it restarts at 0, so the
		// fourth call plays if the cooldown has ended; otherwise the first idle call after the
		// cooldown plays.
		iSpawnCounter++;
		if ((iSoundSpawnState==0) && (iSpawnCounter>=4))
		{
			iSpawnCounter=0;
			iSoundSpawnState=1;
			fnGetUnrated();
			
			// Integer Random.Range excludes its upper bound, hence SpawnMax+1. Below unrated level
			// 1 the range is fixed at 1 to 11, and the clamp below limits the result to SpawnMax.
			if (iUnratedTemp>=1)
				iTempRandom=Random.Range(1*RandomMultiplayer, (SpawnMax+1)*RandomMultiplayer);
			else
				iTempRandom=Random.Range(1*RandomMultiplayer, 12*RandomMultiplayer);
			// With RandomMultiplayer at 1, the scale and divide change nothing; at 2 with SpawnMax
			// 10, Range(2, 22) followed by halving would still give 1 to 10.
			iTempRandom=iTempRandom/RandomMultiplayer;
			
			// There is only one reroll, this time from 1 to SpawnMax-1, so a repeat becomes less
			// likely but stays possible; when SpawnMax is 1, Range(1, 1) returns 1.
			if (iLastSpawn==iTempRandom)
			{
				if (iUnratedTemp>=1)
					iTempRandom=Random.Range(1*RandomMultiplayer, SpawnMax*RandomMultiplayer);
				else
					iTempRandom=Random.Range(1*RandomMultiplayer, 12*RandomMultiplayer);
				iTempRandom=iTempRandom/RandomMultiplayer;
			}
			
			// Caps fixed-range draws to the list size; for example, a draw of 11 with SpawnMax 8
			// becomes 8.
			if (iTempRandom>SpawnMax)
				iTempRandom=SpawnMax;
			iLastSpawn=iTempRandom;
			bSTempUnrated=false;
			
			// Non-owners still run the gate and the cooldown but send nothing; the owner's RPC
			// reaches them.
			if (networkView.isMine)
			{
				fnSetCustomChar();
				networkView.RPC("InstantCharSound", RPCMode.All, "spawn", iTempRandom, bSTempUnrated, Random.Range(iPitch1, iPitch2), iCustomChar);
			}
			
			// Calls made during the cooldown only advance the counter.
			yield return new WaitForSeconds(5);
			iSoundSpawnState=0;
		}
	}
	
	/// <summary>
	/// Die line: same pattern as SoundSpawn, with 1 to 13 below unrated level 1 and a 4-second
	/// cooldown; the threshold of 1 means every idle call plays.
	/// </summary>
	public IEnumerator SoundDie()
	{
		iDieCounter++;
		if ((iSoundDieState==0) && (iDieCounter>=1))
		{
			iDieCounter=0;
			iSoundDieState=1;
			fnGetUnrated();
			
			if (iUnratedTemp>=1)
				iTempRandom=Random.Range(1*RandomMultiplayer, (DieMax+1)*RandomMultiplayer);
			else
				iTempRandom=Random.Range(1*RandomMultiplayer, 14*RandomMultiplayer);
			iTempRandom=iTempRandom/RandomMultiplayer;
			
			if (iLastDie==iTempRandom)
			{
				if (iUnratedTemp>=1)
					iTempRandom=Random.Range(1*RandomMultiplayer, DieMax*RandomMultiplayer);
				else
					iTempRandom=Random.Range(1*RandomMultiplayer, 14*RandomMultiplayer);
				iTempRandom=iTempRandom/RandomMultiplayer;
			}
			
			if (iTempRandom>DieMax)
				iTempRandom=DieMax;
			iLastDie=iTempRandom;
			bSTempUnrated=false;
			
			if (networkView.isMine)
			{
				fnSetCustomChar();
				networkView.RPC("InstantCharSound", RPCMode.All, "die", iTempRandom, bSTempUnrated, Random.Range(iPitch1, iPitch2), iCustomChar);
			}
			
			yield return new WaitForSeconds(4);
			iSoundDieState=0;
		}
	}
	
	/// <summary>
	/// Annoyed line: same pattern, with 1 to 12 below unrated level 1, a 4-second cooldown and a
	/// threshold of 2 calls.
	/// </summary>
	public IEnumerator SoundAnnoyed()
	{
		iAnnoyedCounter++;
		if ((iSoundAnnoyedState==0) && (iAnnoyedCounter>=2))
		{
			iAnnoyedCounter=0;
			iSoundAnnoyedState=1;
			fnGetUnrated();
			
			if (iUnratedTemp>=1)
				iTempRandom=Random.Range(1*RandomMultiplayer, (AnnoyedMax+1)*RandomMultiplayer);
			else
				iTempRandom=Random.Range(1*RandomMultiplayer, 13*RandomMultiplayer);
			iTempRandom=iTempRandom/RandomMultiplayer;
			
			if (iLastAnnoyed==iTempRandom)
			{
				if (iUnratedTemp>=1)
					iTempRandom=Random.Range(1*RandomMultiplayer, AnnoyedMax*RandomMultiplayer);
				else
					iTempRandom=Random.Range(1*RandomMultiplayer, 13*RandomMultiplayer);
				iTempRandom=iTempRandom/RandomMultiplayer;
			}
			
			if (iTempRandom>AnnoyedMax)
				iTempRandom=AnnoyedMax;
			iLastAnnoyed=iTempRandom;
			bSTempUnrated=false;
			
			if (networkView.isMine)
			{
				fnSetCustomChar();
				networkView.RPC("InstantCharSound", RPCMode.All, "annoyed", iTempRandom, bSTempUnrated, Random.Range(iPitch1, iPitch2), iCustomChar);
			}
			
			yield return new WaitForSeconds(4);
			iSoundAnnoyedState=0;
		}
	}
	
	/// <summary>
	/// Reload voice with a half-second cooldown. Integer Random.Range(1, 1) returns 1, so the
	/// number is 1 and the unrated flag is false; the clip is AmmoReload1 whatever the number.
	/// </summary>
	public IEnumerator SoundAmmoReload()
	{
		if (iSoundAmmoReloadState==0)
		{
			iSoundAmmoReloadState=1;
			fnGetUnrated();
			
			iTempRandom=Random.Range(1, 1);
			iLastAmmoReload=iTempRandom;
			
			if (iTempRandom<=5)
				bSTempUnrated=false;
			else
				bSTempUnrated=true;
			
			if (networkView.isMine)
			{
				fnSetCustomChar();
				networkView.RPC("InstantCharSound", RPCMode.All, "ammoreload", iTempRandom, bSTempUnrated, Random.Range(iPitch1, iPitch2), iCustomChar);
			}
			
			yield return new WaitForSeconds(0.5f);
			iSoundAmmoReloadState=0;
		}
	}
	
	/// <summary>
	/// Same as SoundAmmoReload, for the secondary reload clip.
	/// </summary>
	public IEnumerator SoundSecAmmoReload()
	{
		if (iSoundSecAmmoReloadState==0)
		{
			iSoundSecAmmoReloadState=1;
			fnGetUnrated();
			
			iTempRandom=Random.Range(1, 1);
			iLastSecAmmoReload=iTempRandom;
			
			if (iTempRandom<=5)
				bSTempUnrated=false;
			else
				bSTempUnrated=true;
			
			if (networkView.isMine)
			{
				fnSetCustomChar();
				networkView.RPC("InstantCharSound", RPCMode.All, "secammoreload", iTempRandom, bSTempUnrated, Random.Range(iPitch1, iPitch2), iCustomChar);
			}
			
			yield return new WaitForSeconds(0.5f);
			iSoundSecAmmoReloadState=0;
		}
	}
	
	/// <summary>
	/// Drown line, called directly and without a cooldown: every call picks 1 to DrownMax (1 to 9
	/// below unrated level 1), and the owner sends it.
	/// </summary>
	public void SoundDrown()
	{
		iDrownCounter++;
		if ((iSoundDrownState==0) && (iDrownCounter>=1))
		{
			iDrownCounter=0;
			fnGetUnrated();
			
			if (iUnratedTemp>=1)
				iTempRandom=Random.Range(1*RandomMultiplayer, (DrownMax+1)*RandomMultiplayer);
			else
				iTempRandom=Random.Range(1*RandomMultiplayer, 10*RandomMultiplayer);
			iTempRandom=iTempRandom/RandomMultiplayer;
			
			if (iLastDrownSound==iTempRandom)
			{
				if (iUnratedTemp>=1)
					iTempRandom=Random.Range(1*RandomMultiplayer, DrownMax*RandomMultiplayer);
				else
					iTempRandom=Random.Range(1*RandomMultiplayer, 10*RandomMultiplayer);
				iTempRandom=iTempRandom/RandomMultiplayer;
			}
			
			if (iTempRandom>DrownMax)
				iTempRandom=DrownMax;
			iLastDrownSound=iTempRandom;
			
			// Numbers of 11 and up are sent as unrated, so InstantCharSound applies the u-name
			// filter and the level gate to them; below unrated level 1 the range stops at 9, so
			// this case cannot arise.
			if (iTempRandom<=10)
				bSTempUnrated=false;
			else
				bSTempUnrated=true;
			
			if (networkView.isMine)
			{
				fnSetCustomChar();
				networkView.RPC("InstantCharSound", RPCMode.All, "drown", iTempRandom, bSTempUnrated, Random.Range(iPitch1, iPitch2), iCustomChar);
			}
			
			iSoundDrownState=0;
		}
	}
	
	/// <summary>
	/// Over-water sounds with a 2-second cooldown. The owner first sends a generic owater2 sound
	/// whose number, from 1 to 13, picks the clip and the pitch step. It then picks a voiced owater
	/// line and sends it only when iTempWaterHealth minus TheOffset is below 0.
	/// </summary>
	public IEnumerator SoundOWater(int iTempWaterHealth)
	{
		iOWaterCounter++;
		if (iSoundOWaterState==0)
		{
			iSoundOWaterState=1;
			if (iOWaterCounter>=1)
			{
				iOWaterCounter=0;
				
				// The generic sound needs no unrated check, so it is sent before fnGetUnrated.
				if (networkView.isMine)
				{
					iTMax=14;
					iTempRandom=Random.Range(1*RandomMultiplayer, iTMax*RandomMultiplayer);
					iTempRandom2=iTempRandom;
					iTempRandom=iTempRandom/RandomMultiplayer;
					
					fnSetCustomChar();
					networkView.RPC("InstantCharSound", RPCMode.All, "owater2", iTempRandom, bSTempUnrated, Random.Range(iPitch1, iPitch2), iCustomChar);
				}
				
				// Voiced pick: 1 to OWaterMax at unrated level 1 or more, else 1 to 12, with one
				// reroll over the same range and then a clamp.
				fnGetUnrated();
				if (iUnratedTemp>=1)
					iTMax=OWaterMax+1;
				else
					iTMax=13;
				
				iTempRandom=Random.Range(1*RandomMultiplayer, iTMax*RandomMultiplayer);
				iTempRandom2=iTempRandom;
				iTempRandom=iTempRandom/RandomMultiplayer;
				
				if (iLastOWaterSample==iTempRandom)
				{
					iTempRandom=Random.Range(1*RandomMultiplayer, iTMax*RandomMultiplayer);
					iTempRandom2=iTempRandom;
					iTempRandom=iTempRandom/RandomMultiplayer;
				}
				
				if (iTempRandom>OWaterMax)
					iTempRandom=OWaterMax;
				iLastOWaterSample=iTempRandom;
				bSTempUnrated=false;
				
				if ((networkView.isMine) && (iTempWaterHealth-TheOffset<0))
				{
					fnSetCustomChar();
					networkView.RPC("InstantCharSound", RPCMode.All, "owater", iTempRandom, bSTempUnrated, Random.Range(iPitch1, iPitch2), iCustomChar);
				}
			}
			
			yield return new WaitForSeconds(2);
			iSoundOWaterState=0;
		}
	}
	
	/// <summary>
	/// Starts the underwater loop on the owner. Calls made while a loop exists do nothing, so
	/// calling it every frame still creates only one loop.
	/// </summary>
	public void SoundUnderWaterOn()
	{
		iSoundUnderCounter++;
		if ((!bDedicated) && (networkView.isMine) && (TempUnderWaterPrefab==null) && (iSoundUnderCounter>=1))
		{
			iSoundUnderCounter=0;
			TempUnderWaterPrefab=(Transform)Instantiate(UnderWaterPrefab, transform.position, transform.rotation);
			TempUnderWaterPrefab.parent=ParentNode;
			TempUnderWaterPrefab.localPosition=new Vector3(0, 0, 0.2f);
			TempUnderWaterPrefab.localScale=new Vector3(1, 1, 1);
			
			// The component stays cached until SoundUnderWaterOff clears it, so each new loop
			// fetches its own AudioSource.
			if (TempComponent==null)
				TempComponent=(AudioSource)TempUnderWaterPrefab.GetComponent("AudioSource");
			
			if (LocalSettingsScript!=null)
				TempComponent.velocityUpdateMode=LocalSettingsScript.TheAudioVelocityUpdateMode;
			
			TempComponent.enabled=true;
			TempComponent.Play();
		}
		
		// Keeps the current instance's name in TempUnderName on every call.
		if (TempUnderWaterPrefab!=null)
			TempUnderName=TempUnderWaterPrefab.gameObject.name;
	}
	
	/// <summary>
	/// Stops the underwater loop by destroying the AudioSource and the instance, then clears both
	/// references so SoundUnderWaterOn can start a fresh loop; a call with no loop running does
	/// nothing.
	/// </summary>
	public void SoundUnderWaterOff()
	{
		iSoundUnderCounter2++;
		if ((networkView.isMine) && (TempUnderWaterPrefab!=null) && (iSoundUnderCounter2>=1))
		{
			iSoundUnderCounter2=0;
			
			if (TempComponent==null)
				TempComponent=(AudioSource)TempUnderWaterPrefab.GetComponent("AudioSource");
			
			Destroy(TempComponent);
			Destroy(TempUnderWaterPrefab.gameObject);
			TempUnderWaterPrefab=null;
			TempComponent=null;
		}
		
		if (TempUnderWaterPrefab!=null)
			TempUnderName=TempUnderWaterPrefab.gameObject.name;
	}
	
	/// <summary>
	/// Taunt line, called directly and without a cooldown; it picks 1 to TauntMax, or 1 to 10 below
	/// unrated level 1.
	/// </summary>
	public void SoundTaunt()
	{
		iTauntCounter++;
		if ((iTauntSoundState==0) && (iTauntCounter>=1))
		{
			iTauntSoundState=1;
			iTauntCounter=0;
			fnGetUnrated();
			
			if (iUnratedTemp>=1)
				iTempRandom=Random.Range(1*RandomMultiplayer, (TauntMax+1)*RandomMultiplayer);
			else
				iTempRandom=Random.Range(1*RandomMultiplayer, 11*RandomMultiplayer);
			iTempRandom=iTempRandom/RandomMultiplayer;
			
			if (iLastTauntSound==iTempRandom)
			{
				if (iUnratedTemp>=1)
					iTempRandom=Random.Range(1*RandomMultiplayer, TauntMax*RandomMultiplayer);
				else
					iTempRandom=Random.Range(1*RandomMultiplayer, 11*RandomMultiplayer);
				iTempRandom=iTempRandom/RandomMultiplayer;
			}
			
			if (iTempRandom>TauntMax)
				iTempRandom=TauntMax;
			iLastTauntSound=iTempRandom;
			bSTempUnrated=false;
			
			if (networkView.isMine)
			{
				fnSetCustomChar();
				networkView.RPC("InstantCharSound", RPCMode.All, "taunt", iTempRandom, bSTempUnrated, Random.Range(iPitch1, iPitch2), iCustomChar);
			}
			
			iTauntSoundState=0;
		}
	}
	
	/// <summary>
	/// Stop-talking line with a 2-second cooldown; below unrated level 1 only 1 to 4 are drawn, and
	/// custom characters drop it.
	/// </summary>
	public IEnumerator SoundStopTalking()
	{
		iStopTalkingCounter++;
		if ((iSoundStopTalkingState==0) && (iStopTalkingCounter>=0))
		{
			iStopTalkingCounter=0;
			iSoundStopTalkingState=1;
			fnGetUnrated();
			
			if (iUnratedTemp>=1)
				iTempRandom=Random.Range(1*RandomMultiplayer, (StopTalkingMax+1)*RandomMultiplayer);
			else
				iTempRandom=Random.Range(1*RandomMultiplayer, 5*RandomMultiplayer);
			iTempRandom=iTempRandom/RandomMultiplayer;
			
			if (iLastStopTalking==iTempRandom)
			{
				if (iUnratedTemp>=1)
					iTempRandom=Random.Range(1*RandomMultiplayer, StopTalkingMax*RandomMultiplayer);
				else
					iTempRandom=Random.Range(1*RandomMultiplayer, 5*RandomMultiplayer);
				iTempRandom=iTempRandom/RandomMultiplayer;
			}
			
			if (iTempRandom>StopTalkingMax)
				iTempRandom=StopTalkingMax;
			iLastStopTalking=iTempRandom;
			bSTempUnrated=false;
			
			if (networkView.isMine)
			{
				fnSetCustomChar();
				networkView.RPC("InstantCharSound", RPCMode.All, "stoptalking", iTempRandom, bSTempUnrated, Random.Range(iPitch1, iPitch2), iCustomChar);
			}
			
			yield return new WaitForSeconds(2);
			iSoundStopTalkingState=0;
		}
	}
	
	/// <summary>
	/// Behind-you line. Here the gate closes before the counter is checked, and the reroll uses the
	/// same range, so it can land on BehindYouMax itself; 1 to 8 below unrated level 1, with a
	/// 4-second cooldown.
	/// </summary>
	public IEnumerator SoundBehindYou()
	{
		iBehindYouCounter++;
		if (iSoundBehindYouState==0)
		{
			iSoundBehindYouState=1;
			if (iBehindYouCounter>=1)
			{
				iBehindYouCounter=0;
				fnGetUnrated();
				
				if (iUnratedTemp>=1)
					iTMax=BehindYouMax+1;
				else
					iTMax=9;
				
				iTempRandom=Random.Range(1*RandomMultiplayer, iTMax*RandomMultiplayer);
				iTempRandom2=iTempRandom;
				iTempRandom=iTempRandom/RandomMultiplayer;
				
				if (iLastBehindYouSample==iTempRandom)
				{
					iTempRandom=Random.Range(1*RandomMultiplayer, iTMax*RandomMultiplayer);
					iTempRandom2=iTempRandom;
					iTempRandom=iTempRandom/RandomMultiplayer;
				}
				
				if (iTempRandom>BehindYouMax)
					iTempRandom=BehindYouMax;
				iLastBehindYouSample=iTempRandom;
				bSTempUnrated=false;
				
				if (networkView.isMine)
				{
					fnSetCustomChar();
					networkView.RPC("InstantCharSound", RPCMode.All, "BehindYou", iTempRandom, bSTempUnrated, Random.Range(iPitch1, iPitch2), iCustomChar);
				}
			}
			
			yield return new WaitForSeconds(4);
			iSoundBehindYouState=0;
		}
	}
	
	/// <summary>
	/// Friendly-idle line: same pattern as SoundBehindYou, with 1 to 7 below unrated level 1.
	/// </summary>
	public IEnumerator SoundFriendlyIdle()
	{
		iFriendlyIdleCounter++;
		if (iSoundFriendlyIdleState==0)
		{
			iSoundFriendlyIdleState=1;
			if (iFriendlyIdleCounter>=1)
			{
				iFriendlyIdleCounter=0;
				fnGetUnrated();
				
				if (iUnratedTemp>=1)
					iTMax=FriendlyIdleMax+1;
				else
					iTMax=8;
				
				iTempRandom=Random.Range(1*RandomMultiplayer, iTMax*RandomMultiplayer);
				iTempRandom2=iTempRandom;
				iTempRandom=iTempRandom/RandomMultiplayer;
				
				if (iLastFriendlyIdleSample==iTempRandom)
				{
					iTempRandom=Random.Range(1*RandomMultiplayer, iTMax*RandomMultiplayer);
					iTempRandom2=iTempRandom;
					iTempRandom=iTempRandom/RandomMultiplayer;
				}
				
				if (iTempRandom>FriendlyIdleMax)
					iTempRandom=FriendlyIdleMax;
				iLastFriendlyIdleSample=iTempRandom;
				bSTempUnrated=false;
				
				if (networkView.isMine)
				{
					fnSetCustomChar();
					networkView.RPC("InstantCharSound", RPCMode.All, "FriendlyIdle", iTempRandom, bSTempUnrated, Random.Range(iPitch1, iPitch2), iCustomChar);
				}
			}
			
			yield return new WaitForSeconds(4);
			iSoundFriendlyIdleState=0;
		}
	}
	
	/// <summary>
	/// Friendly-moving line: same pattern, with 1 to 9 below unrated level 1.
	/// </summary>
	public IEnumerator SoundFriendlyMoving()
	{
		iFriendlyMovingCounter++;
		if (iSoundFriendlyMovingState==0)
		{
			iSoundFriendlyMovingState=1;
			if (iFriendlyMovingCounter>=1)
			{
				iFriendlyMovingCounter=0;
				fnGetUnrated();
				
				if (iUnratedTemp>=1)
					iTMax=FriendlyMovingMax+1;
				else
					iTMax=10;
				
				iTempRandom=Random.Range(1*RandomMultiplayer, iTMax*RandomMultiplayer);
				iTempRandom2=iTempRandom;
				iTempRandom=iTempRandom/RandomMultiplayer;
				
				if (iLastFriendlyMovingSample==iTempRandom)
				{
					iTempRandom=Random.Range(1*RandomMultiplayer, iTMax*RandomMultiplayer);
					iTempRandom2=iTempRandom;
					iTempRandom=iTempRandom/RandomMultiplayer;
				}
				
				if (iTempRandom>FriendlyMovingMax)
					iTempRandom=FriendlyMovingMax;
				iLastFriendlyMovingSample=iTempRandom;
				bSTempUnrated=false;
				
				if (networkView.isMine)
				{
					fnSetCustomChar();
					networkView.RPC("InstantCharSound", RPCMode.All, "FriendlyMoving", iTempRandom, bSTempUnrated, Random.Range(iPitch1, iPitch2), iCustomChar);
				}
			}
			
			yield return new WaitForSeconds(4);
			iSoundFriendlyMovingState=0;
		}
	}
	
	/// <summary>
	/// Out-of-bullets line: same pattern, with 1 to 9 below unrated level 1; custom characters drop
	/// it.
	/// </summary>
	public IEnumerator SoundOutOfBullets()
	{
		iOutOfBulletsCounter++;
		if (iSoundOutOfBulletsState==0)
		{
			iSoundOutOfBulletsState=1;
			if (iOutOfBulletsCounter>=1)
			{
				iOutOfBulletsCounter=0;
				fnGetUnrated();
				
				if (iUnratedTemp>=1)
					iTMax=OutOfBulletsMax+1;
				else
					iTMax=10;
				
				iTempRandom=Random.Range(1*RandomMultiplayer, iTMax*RandomMultiplayer);
				iTempRandom2=iTempRandom;
				iTempRandom=iTempRandom/RandomMultiplayer;
				
				if (iLastOutOfBulletsSample==iTempRandom)
				{
					iTempRandom=Random.Range(1*RandomMultiplayer, iTMax*RandomMultiplayer);
					iTempRandom2=iTempRandom;
					iTempRandom=iTempRandom/RandomMultiplayer;
				}
				
				if (iTempRandom>OutOfBulletsMax)
					iTempRandom=OutOfBulletsMax;
				iLastOutOfBulletsSample=iTempRandom;
				bSTempUnrated=false;
				
				if (networkView.isMine)
				{
					fnSetCustomChar();
					networkView.RPC("InstantCharSound", RPCMode.All, "OutOfBullets", iTempRandom, bSTempUnrated, Random.Range(iPitch1, iPitch2), iCustomChar);
				}
			}
			
			yield return new WaitForSeconds(4);
			iSoundOutOfBulletsState=0;
		}
	}
	
	/// <summary>
	/// Point-at-dead line: same pattern, with 1 to 7 below unrated level 1.
	/// </summary>
	public IEnumerator SoundPointAtDead()
	{
		iPointAtDeadCounter++;
		if (iSoundPointAtDeadState==0)
		{
			iSoundPointAtDeadState=1;
			if (iPointAtDeadCounter>=1)
			{
				iPointAtDeadCounter=0;
				fnGetUnrated();
				
				if (iUnratedTemp>=1)
					iTMax=PointAtDeadMax+1;
				else
					iTMax=8;
				
				iTempRandom=Random.Range(1*RandomMultiplayer, iTMax*RandomMultiplayer);
				iTempRandom2=iTempRandom;
				iTempRandom=iTempRandom/RandomMultiplayer;
				
				if (iLastPointAtDeadSample==iTempRandom)
				{
					iTempRandom=Random.Range(1*RandomMultiplayer, iTMax*RandomMultiplayer);
					iTempRandom2=iTempRandom;
					iTempRandom=iTempRandom/RandomMultiplayer;
				}
				
				if (iTempRandom>PointAtDeadMax)
					iTempRandom=PointAtDeadMax;
				iLastPointAtDeadSample=iTempRandom;
				bSTempUnrated=false;
				
				if (networkView.isMine)
				{
					fnSetCustomChar();
					networkView.RPC("InstantCharSound", RPCMode.All, "PointAtDead", iTempRandom, bSTempUnrated, Random.Range(iPitch1, iPitch2), iCustomChar);
				}
			}
			
			yield return new WaitForSeconds(4);
			iSoundPointAtDeadState=0;
		}
	}
	
	/// <summary>
	/// Taunt-after-kill line: same pattern, with 1 to 9 below unrated level 1.
	/// </summary>
	public IEnumerator SoundTauntAfterKill()
	{
		iTauntAfterKillCounter++;
		if (iSoundTauntAfterKillState==0)
		{
			iSoundTauntAfterKillState=1;
			if (iTauntAfterKillCounter>=1)
			{
				iTauntAfterKillCounter=0;
				fnGetUnrated();
				
				if (iUnratedTemp>=1)
					iTMax=TauntAfterKillMax+1;
				else
					iTMax=10;
				
				iTempRandom=Random.Range(1*RandomMultiplayer, iTMax*RandomMultiplayer);
				iTempRandom2=iTempRandom;
				iTempRandom=iTempRandom/RandomMultiplayer;
				
				if (iLastTauntAfterKillSample==iTempRandom)
				{
					iTempRandom=Random.Range(1*RandomMultiplayer, iTMax*RandomMultiplayer);
					iTempRandom2=iTempRandom;
					iTempRandom=iTempRandom/RandomMultiplayer;
				}
				
				if (iTempRandom>TauntAfterKillMax)
					iTempRandom=TauntAfterKillMax;
				iLastTauntAfterKillSample=iTempRandom;
				bSTempUnrated=false;
				
				if (networkView.isMine)
				{
					fnSetCustomChar();
					networkView.RPC("InstantCharSound", RPCMode.All, "TauntAfterKill", iTempRandom, bSTempUnrated, Random.Range(iPitch1, iPitch2), iCustomChar);
				}
			}
			
			yield return new WaitForSeconds(4);
			iSoundTauntAfterKillState=0;
		}
	}
	
	/// <summary>
	/// Grenade line: same pattern, with 1 to NadeMax at unrated level 1 or more, else 1 to 12.
	/// </summary>
	public IEnumerator SoundNade()
	{
		iNadeCounter++;
		if (iSoundNadeState==0)
		{
			iSoundNadeState=1;
			if (iNadeCounter>=1)
			{
				iNadeCounter=1;
				fnGetUnrated();
				
				if (iUnratedTemp>=1)
					iTMax=NadeMax+1;
				else
					iTMax=13;
				
				iTempRandom=Random.Range(1*RandomMultiplayer, iTMax*RandomMultiplayer);
				iTempRandom2=iTempRandom;
				iTempRandom=iTempRandom/RandomMultiplayer;
				
				if (iLastNadeSample==iTempRandom)
				{
					iTempRandom=Random.Range(1*RandomMultiplayer, iTMax*RandomMultiplayer);
					iTempRandom2=iTempRandom;
					iTempRandom=iTempRandom/RandomMultiplayer;
				}
				
				if (iTempRandom>NadeMax)
					iTempRandom=NadeMax;
				iLastNadeSample=iTempRandom;
				bSTempUnrated=false;
				
				if (networkView.isMine)
				{
					fnSetCustomChar();
					networkView.RPC("InstantCharSound", RPCMode.All, "Nade", iTempRandom, bSTempUnrated, Random.Range(iPitch1, iPitch2), iCustomChar);
				}
			}
			
			yield return new WaitForSeconds(4);
			iSoundNadeState=0;
		}
	}
	
	/// <summary>
	/// Custom-character special line: it always draws 1 to HadoukenMax regardless of the unrated
	/// level, uses its own 0.9 to 1.1 pitch and has a 1-second cooldown; lines without the custom
	/// flag are dropped in InstantCharSound.
	/// </summary>
	public IEnumerator SoundHadouken()
	{
		iHadoukenCounter++;
		if (iSoundHadoukenState==0)
		{
			iSoundHadoukenState=1;
			if (iHadoukenCounter>=1)
			{
				iHadoukenCounter=1;
				fnGetUnrated();
				
				iTMax=HadoukenMax+1;
				
				iTempRandom=Random.Range(1*RandomMultiplayer, iTMax*RandomMultiplayer);
				iTempRandom2=iTempRandom;
				iTempRandom=iTempRandom/RandomMultiplayer;
				
				if (iLastHadoukenSample==iTempRandom)
				{
					iTempRandom=Random.Range(1*RandomMultiplayer, iTMax*RandomMultiplayer);
					iTempRandom2=iTempRandom;
					iTempRandom=iTempRandom/RandomMultiplayer;
				}
				
				if (iTempRandom>HadoukenMax)
					iTempRandom=HadoukenMax;
				iLastHadoukenSample=iTempRandom;
				bSTempUnrated=false;
				
				if (networkView.isMine)
				{
					fnSetCustomChar();
					networkView.RPC("InstantCharSound", RPCMode.All, "Hadouken", iTempRandom, bSTempUnrated, Random.Range(0.9f, 1.1f), iCustomChar);
				}
			}
			
			yield return new WaitForSeconds(1);
			iSoundHadoukenState=0;
		}
	}
	
	/// <summary>
	/// Same-team line: same pattern, with 1 to 6 below unrated level 1 and a 5-second cooldown;
	/// custom characters drop it.
	/// </summary>
	public IEnumerator SoundSameTeam()
	{
		iSameTeamCounter++;
		if (iSoundSameTeamState==0)
		{
			iSoundSameTeamState=1;
			if (iSameTeamCounter>=1)
			{
				iSameTeamCounter=0;
				fnGetUnrated();
				
				if (iUnratedTemp>=1)
					iTMax=SameTeamMax+1;
				else
					iTMax=7;
				
				iTempRandom=Random.Range(1*RandomMultiplayer, iTMax*RandomMultiplayer);
				iTempRandom2=iTempRandom;
				iTempRandom=iTempRandom/RandomMultiplayer;
				
				if (iLastSameTeamSample==iTempRandom)
				{
					iTempRandom=Random.Range(1*RandomMultiplayer, iTMax*RandomMultiplayer);
					iTempRandom2=iTempRandom;
					iTempRandom=iTempRandom/RandomMultiplayer;
				}
				
				if (iTempRandom>SameTeamMax)
					iTempRandom=SameTeamMax;
				iLastSameTeamSample=iTempRandom;
				bSTempUnrated=false;
				
				if (networkView.isMine)
				{
					fnSetCustomChar();
					networkView.RPC("InstantCharSound", RPCMode.All, "SameTeam", iTempRandom, bSTempUnrated, Random.Range(iPitch1, iPitch2), iCustomChar);
				}
			}
			
			yield return new WaitForSeconds(5);
			iSoundSameTeamState=0;
		}
	}
	
	/// <summary>
	/// Weapon click: the number, from 1 to 7 at any unrated level, selects a pitch step instead of
	/// a clip, and the 0.15-second cooldown limits how fast clicks repeat.
	/// </summary>
	public IEnumerator SoundWeaponClick()
	{
		iWeaponClickCounter++;
		if (iSoundWeaponClickState==0)
		{
			iSoundWeaponClickState=1;
			if (iWeaponClickCounter>=1)
			{
				iWeaponClickCounter=0;
				fnGetUnrated();
				
				iTMax=7+1;
				
				iTempRandom=Random.Range(1*RandomMultiplayer, iTMax*RandomMultiplayer);
				iTempRandom2=iTempRandom;
				iTempRandom=iTempRandom/RandomMultiplayer;
				
				if (iLastWeaponClickSample==iTempRandom)
				{
					iTempRandom=Random.Range(1*RandomMultiplayer, iTMax*RandomMultiplayer);
					iTempRandom2=iTempRandom;
					iTempRandom=iTempRandom/RandomMultiplayer;
				}
				
				// Range(1, 8) already stays within 1 to 7; the cap matches the seven StepPitches
				// entries.
				if (iTempRandom>7)
					iTempRandom=7;
				iLastWeaponClickSample=iTempRandom;
				bSTempUnrated=false;
				
				if (networkView.isMine)
				{
					fnSetCustomChar();
					networkView.RPC("InstantCharSound", RPCMode.All, "WeaponClick", iTempRandom, bSTempUnrated, Random.Range(iPitch1, iPitch2), iCustomChar);
				}
			}
			
			yield return new WaitForSeconds(0.15f);
			iSoundWeaponClickState=0;
		}
	}

}
