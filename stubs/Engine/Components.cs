// Stand-in for the Unity engine's rendering, audio, animation, particle, terrain and physics-state components: inert, but every value set reads back.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // Collections are never changed in place (a changed copy replaces them), because Instantiate
    // copies fields shallowly and a clone may share them with its original.

    public enum LightRenderMode { Auto, ForcePixel, ForceVertex }
    public enum LightShadows { None, Hard, Soft }
    public enum LightType { Spot, Directional, Point }
    public enum AudioVelocityUpdateMode { Auto, Fixed, Dynamic }
    public enum SkinQuality { Auto, Bone1, Bone2, Bone4 }
    public enum WrapMode { Default, Once, Loop, PingPong, ClampForever }
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
    [Flags] public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4, CollidedSides = 1, CollidedAbove = 2, CollidedBelow = 4 }
    public enum Space { World, Self }
    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
    public enum TerrainLighting { Vertex, Lightmap, Pixel }

    // ---- Assets ----

    public class Texture : Object
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public class Texture2D : Texture
    {
        Color[] pixels;
        public int mipmapCount { get; set; } = 1;

        public Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        Color[] Level0()
        {
            int n = Math.Max(0, width) * Math.Max(0, height);
            if (pixels == null || pixels.Length != n) pixels = new Color[n];
            return pixels;
        }
        static int MipSize(int size, int mip) { return Math.Max(1, size >> mip); }

        public Color[] GetPixels(int miplevel)
        {
            if (miplevel == 0) return (Color[])Level0().Clone();
            // Mip levels above 0 hold no data in this stub: GetPixels gives a blank array of that
            // mip's size (a 64x32 texture at level 2 gives 64>>2 by 32>>2, 16x8 colors), unlike
            // Unity, which returns that mip's pixels.
            return new Color[MipSize(width, miplevel) * MipSize(height, miplevel)];
        }
        public void SetPixels(Color[] colors, int miplevel)
        {
            if (colors == null) throw new ArgumentNullException("colors");
            // A mip level other than 0 is ignored here, unlike Unity, which writes the colors into
            // that level.
            if (miplevel != 0) return;
            if (colors.Length != Math.Max(0, width) * Math.Max(0, height))
                throw new ArgumentException("Texture2D.SetPixels: " + colors.Length + " colors given for a " + width + "x" + height + " texture");
            pixels = (Color[])colors.Clone();
        }
        /// <summary>
        /// Apply does nothing in this stub and builds no lower mip levels, unlike Unity, which
        /// uploads the pixels to the GPU and, with updateMipmaps, recomputes the lower levels.
        /// </summary>
        public void Apply(bool updateMipmaps) { }
        public void Apply() { }
    }

    public class RenderTexture : Texture
    {
        public bool isPowerOfTwo { get; set; }
        public bool useMipMap { get; set; }
        public void Release() { }
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();
        /// <summary>
        /// Find makes and caches a shader for any name that is not null, so it never returns null
        /// for one, unlike Unity, which returns null when no shader of that name exists.
        /// </summary>
        public static Shader Find(string name)
        {
            if (name == null) return null;
            Shader s;
            if (!found.TryGetValue(name, out s) || !s) found[name] = s = new Shader { name = name };
            return s;
        }
    }

    public class Material : Object
    {
        Dictionary<string, Color> colors = new Dictionary<string, Color>();
        Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        [NonSerialized] internal Renderer instanceOf;

        public Shader shader { get; set; }
        public Texture mainTexture { get; set; }

        public Material() { }
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            mainTexture = source.mainTexture;
            colors = new Dictionary<string, Color>(source.colors);
            offsets = new Dictionary<string, Vector2>(source.offsets);
        }

        static Dictionary<string, T> With<T>(Dictionary<string, T> d, string key, T value)
        {
            var copy = new Dictionary<string, T>(d);
            copy[key] = value;
            return copy;
        }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public void SetColor(string propertyName, Color value) { colors = With(colors, propertyName, value); }
        public Color GetColor(string propertyName) { Color c; return colors.TryGetValue(propertyName, out c) ? c : propertyName == "_Color" ? Color.white : default(Color); }
        public void SetTextureOffset(string propertyName, Vector2 offset) { offsets = With(offsets, propertyName, offset); }
        public Vector2 GetTextureOffset(string propertyName) { Vector2 v; return offsets.TryGetValue(propertyName, out v) ? v : Vector2.zero; }
    }

    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    public class Mesh : Object { }
    public class Flare : Object { }
    public class AnimationClip : Object { }
    public class GUISkin : Object { }
    public class PhysicMaterial : Object { }

    // ---- Rendering ----

    public class Renderer : Component
    {
        Material[] mats = new Material[0];

        public bool enabled { get; set; } = true;
        public bool castShadows { get; set; } = true;
        public bool receiveShadows { get; set; } = true;
        public Vector3 boundsSize = Vector3.zero;
        /// <summary>
        /// bounds is a box of the public boundsSize field around the transform's position and
        /// ignores mesh, rotation and scale, unlike Unity, which derives it from the rendered mesh.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.position, boundsSize); } }

        Material Own(Material m)
        {
            if (m is null || ReferenceEquals(m.instanceOf, this)) return m;
            var copy = new Material(m) { name = m.name + " (Instance)" };
            copy.instanceOf = this;
            return copy;
        }

        public Material sharedMaterial
        {
            get { return mats.Length > 0 ? mats[0] : null; }
            set { var a = (Material[])mats.Clone(); if (a.Length == 0) a = new Material[1]; a[0] = value; mats = a; }
        }
        public Material material
        {
            get
            {
                var m = sharedMaterial;
                var own = m is null ? new Material { instanceOf = this } : Own(m);
                if (!ReferenceEquals(own, m)) sharedMaterial = own;
                return own;
            }
            set { if (!(value is null)) value.instanceOf = this; sharedMaterial = value; }
        }
        public Material[] sharedMaterials
        {
            get { return (Material[])mats.Clone(); }
            set { mats = value == null ? new Material[0] : (Material[])value.Clone(); }
        }
        public Material[] materials
        {
            get
            {
                var a = new Material[mats.Length];
                bool changed = false;
                for (int i = 0; i < a.Length; i++) { a[i] = Own(mats[i]); changed |= !ReferenceEquals(a[i], mats[i]); }
                if (changed) mats = a;
                return (Material[])a.Clone();
            }
            set
            {
                var a = value == null ? new Material[0] : (Material[])value.Clone();
                foreach (var m in a) if (!(m is null)) m.instanceOf = this;
                mats = a;
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        public bool updateWhenOffscreen { get; set; }
        public SkinQuality quality { get; set; } = SkinQuality.Auto;
        public bool skinNormals { get; set; } = true;
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }
        /// <summary>
        /// mesh hands back the shared mesh itself here, unlike Unity, whose getter makes an
        /// instance copy of it for this filter on first access.
        /// </summary>
        public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
    }

    public class Light : Behaviour
    {
        public LightType type { get; set; } = LightType.Point;
        public Color color { get; set; } = Color.white;
        public float intensity { get; set; } = 1f;
        public float range { get; set; } = 10f;
        public Texture cookie { get; set; }
        public LightRenderMode renderMode { get; set; } = LightRenderMode.Auto;
        public LightShadows shadows { get; set; } = LightShadows.None;
        public int cullingMask { get; set; } = -1;
    }

    public class LensFlare : Behaviour
    {
        public Flare flare { get; set; }
        public float brightness { get; set; } = 1f;
        public Color color { get; set; } = Color.white;
    }

    public class Camera : Behaviour
    {
        /// The newest enabled camera tagged "MainCamera" (a spawned player's before the map's).
        public static Camera main
        {
            get
            {
                Camera main = null;
                foreach (var o in FindObjectsOfType(typeof(Camera)))
                {
                    var c = (Camera)o;
                    if (c.enabled && c.gameObject.tag == "MainCamera") main = c;
                }
                return main;
            }
        }

        public float fieldOfView { get; set; } = 60f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
    }

    public class FlareLayer : Behaviour { }

    // ---- Audio ----

    public class AudioListener : Behaviour
    {
        public static float volume = 1f;
        public static bool pause;
        public AudioVelocityUpdateMode velocityUpdateMode { get; set; } = AudioVelocityUpdateMode.Auto;
    }

    public class AudioSource : Behaviour
    {
        // Playback position in clip seconds: 'position' at Time.time == 'since', advancing at |pitch|.
        // Play state is not copied by Instantiate: a clone starts fresh, as after Awake.
        [NonSerialized] bool playing, paused, awoken, clipGiven;
        [NonSerialized] float position, since, created = Time.time;
        float pitchValue = 1f;
        AudioClip clipValue;

        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float rolloffFactor { get; set; } = 1f;
        public AudioVelocityUpdateMode velocityUpdateMode { get; set; } = AudioVelocityUpdateMode.Auto;

        public AudioClip clip { get { return clipValue; } set { clipValue = value; clipGiven = true; } }
        public float pitch
        {
            get { return pitchValue; }
            set { if (playing) { position = Position(); since = Time.time; } pitchValue = value; }
        }

        float ClipLength { get { return clipValue is null ? 0f : clipValue.length; } }
        float Position() { return playing ? position + (Time.time - since) * Math.Abs(pitchValue) : position; }

        // playOnAwake: the engine wakes only MonoBehaviours, so a source wakes the first time its
        // state is read while its object is active. It then counts as playing since it was created
        // if it holds a clip it came with (from Instantiate), not one assigned to it afterwards
        // (as with AddComponent then clip = ..., whose Awake saw no clip).
        void Wake()
        {
            if (awoken) return;
            var go = gameObject;
            if (go is null || !go.active) return;
            awoken = true;
            if (playOnAwake && enabled && !clipGiven && !(clipValue is null)) { playing = true; position = 0f; since = created; }
        }

        public bool isPlaying
        {
            get
            {
                Wake();
                float len = ClipLength;
                return playing && len > 0f && (loop || Position() < len);
            }
        }

        public float time
        {
            get
            {
                Wake();
                float len = ClipLength;
                if (len <= 0f || (!playing && !paused)) return 0f;
                return loop ? Position() % len : Math.Min(Position(), len);
            }
            set { position = Math.Max(0f, value); since = Time.time; }
        }

        public void Play() { awoken = true; playing = true; paused = false; position = 0f; since = Time.time; }
        public void Stop() { awoken = true; playing = false; paused = false; position = 0f; }
        public void Pause()
        {
            awoken = true;
            if (!playing) return;
            position = Position(); playing = false; paused = true;
        }
        /// <summary>
        /// PlayOneShot plays nothing in this stub and leaves isPlaying and time unchanged, unlike
        /// Unity, which plays the clip.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
    }

    // ---- Animation ----

    public class Animation : Behaviour
    {
        [NonSerialized] bool playing;
        [NonSerialized] string current;

        public AnimationClip clip { get; set; }
        public bool playAutomatically { get; set; } = true;
        public WrapMode wrapMode { get; set; } = WrapMode.Default;
        /// <summary>
        /// isPlaying stays true after any Play until Stop, whatever the clip's length or wrapMode,
        /// unlike Unity, where an animation that does not loop stops at its end.
        /// </summary>
        public bool isPlaying { get { return playing; } }
        public bool IsPlaying(string name) { return playing && current == name; }

        public bool Play() { playing = true; current = clip is null ? null : clip.name; return true; }
        /// <summary>
        /// Play always returns true here, even for a name with no clip, unlike Unity, which returns
        /// false when the animation cannot be played.
        /// </summary>
        public bool Play(string animation) { playing = true; current = animation; return true; }
        /// <summary>
        /// CrossFade switches at once here, unlike Unity, which blends from the playing animation
        /// over 0.3 seconds by default.
        /// </summary>
        public void CrossFade(string animation) { Play(animation); }
        public void Rewind() { }
        public void Rewind(string name) { }
        public void Stop() { playing = false; current = null; }
        public void Stop(string name) { if (current == name) Stop(); }
    }

    // ---- Particles ----

    public class ParticleEmitter : Component
    {
        public bool emit { get; set; } = true;
        public float minSize { get; set; } = 0.1f;
        public float maxSize { get; set; } = 0.1f;
        public float minEnergy { get; set; } = 3f;
        public float maxEnergy { get; set; } = 5f;
        public float minEmission { get; set; } = 50f;
        public float maxEmission { get; set; } = 50f;
    }

    public class EllipsoidParticleEmitter : ParticleEmitter { }

    // ---- Terrain ----

    public class TerrainData : Object
    {
        // Row-major heights, heightmapHeight rows of heightmapWidth samples (a flat array, which Instantiate can copy).
        float[] heights = new float[33 * 33];
        int w = 33, h = 33;

        public Vector3 size { get; set; } = new Vector3(2000f, 600f, 2000f);
        public int heightmapWidth { get { return w; } }
        public int heightmapHeight { get { return h; } }

        public float[,] GetHeights(int xBase, int yBase, int width, int height)
        {
            if (xBase < 0 || yBase < 0 || width < 0 || height < 0 || xBase + width > w || yBase + height > h)
                throw new ArgumentException("TerrainData.GetHeights: region outside the heightmap");
            var r = new float[height, width];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++) r[y, x] = heights[(yBase + y) * w + xBase + x];
            return r;
        }

        // values is [rows, columns]; the heightmap grows when the block reaches past it.
        public void SetHeights(int xBase, int yBase, float[,] values)
        {
            // SetHeights enlarges the heightmap to fit the block here, unlike Unity, where the
            // heightmap's size is fixed by heightmapResolution and a block reaching past its edge
            // is an error.
            int nh = Math.Max(h, yBase + values.GetLength(0)), nw = Math.Max(w, xBase + values.GetLength(1));
            var a = new float[nh * nw];
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++) a[y * nw + x] = heights[y * w + x];
            for (int y = 0; y < values.GetLength(0); y++)
                for (int x = 0; x < values.GetLength(1); x++) a[(yBase + y) * nw + xBase + x] = values[y, x];
            heights = a; w = nw; h = nh;
        }
    }

    public class Terrain : Component
    {
        static Terrain active;
        public static Terrain activeTerrain
        {
            get
            {
                if (active) return active;
                foreach (var o in FindObjectsOfType(typeof(Terrain))) return (Terrain)o;
                return null;
            }
            set { active = value; }
        }

        public TerrainData terrainData { get; set; }
        public float detailObjectDistance { get; set; } = 80f;
        public float treeDistance { get; set; } = 5000f;
        public float treeBillboardDistance { get; set; } = 50f;
        public float treeCrossFadeLength { get; set; } = 5f;
        public int treeMaximumFullLODCount { get; set; } = 50;
        public float heightmapPixelError { get; set; } = 5f;
        public float basemapDistance { get; set; } = 1000f;
        public TerrainLighting lighting { get; set; } = TerrainLighting.Lightmap;
        public bool castShadows { get; set; } = true;
    }

    // ---- GUI elements ----

    public class GUIElement : Behaviour
    {
        public Rect screenRect;
        public Rect GetScreenRect() { return screenRect; }
    }

    public class GUIText : GUIElement
    {
        public string text { get; set; } = "";
        public Material material { get; set; }
        /// No font here: the text's rect is 7 pixels a character wide, one 16-pixel line high.
        public new Rect GetScreenRect() { return new Rect(screenRect.x, screenRect.y, text.Length * 7, 16); }
    }

    // ---- Physics state (the simulation is in Physics.cs) ----

    public class Rigidbody : Component
    {
        bool sleeping;

        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public float angularDrag { get; set; } = 0.05f;
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public bool freezeRotation { get; set; }
        public Vector3 centerOfMass { get; set; }
        // Forces and torques added since the physics step last consumed them.
        public Vector3 accumulatedForce;
        // The static colliders touched at the last physics step (for OnCollisionEnter/Stay/Exit).
        [NonSerialized] internal List<Collider> contacts = new List<Collider>();
        public Vector3 accumulatedTorque;

        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        internal Vector3 worldCenterOfMass { get { return transform.position + transform.rotation * centerOfMass; } }

        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
        public void AddForce(Vector3 force, ForceMode mode)
        {
            sleeping = false;
            switch (mode)
            {
                case ForceMode.Force: accumulatedForce += force; break;
                case ForceMode.Acceleration: accumulatedForce += force * mass; break;
                case ForceMode.Impulse: velocity += force * (1f / mass); break;
                case ForceMode.VelocityChange: velocity += force; break;
            }
        }
        public void AddRelativeForce(Vector3 force) { AddForce(transform.rotation * force, ForceMode.Force); }
        public void AddRelativeForce(Vector3 force, ForceMode mode) { AddForce(transform.rotation * force, mode); }

        // Torque impulses divide by mass: there is no inertia tensor here.
        public void AddTorque(Vector3 torque) { AddTorque(torque, ForceMode.Force); }
        public void AddTorque(Vector3 torque, ForceMode mode)
        {
            sleeping = false;
            switch (mode)
            {
                case ForceMode.Force: accumulatedTorque += torque; break;
                case ForceMode.Acceleration: accumulatedTorque += torque * mass; break;
                case ForceMode.Impulse: angularVelocity += torque * (1f / mass); break;
                case ForceMode.VelocityChange: angularVelocity += torque; break;
            }
        }
        public void AddRelativeTorque(Vector3 torque) { AddTorque(transform.rotation * torque, ForceMode.Force); }
        public void AddRelativeTorque(Vector3 torque, ForceMode mode) { AddTorque(transform.rotation * torque, mode); }
        public void AddRelativeTorque(float x, float y, float z) { AddRelativeTorque(new Vector3(x, y, z)); }

        public void AddForceAtPosition(Vector3 force, Vector3 position) { AddForceAtPosition(force, position, ForceMode.Force); }
        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode)
        {
            AddForce(force, mode);
            AddTorque(Vector3.Cross(position - worldCenterOfMass, force), mode);
        }

        // Falls off linearly to nothing at radius (radius 0: no falloff); the explosion centre is
        // lowered by upwardsModifier, which tilts the push upwards.
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
        {
            AddExplosionForce(explosionForce, explosionPosition, explosionRadius, upwardsModifier, ForceMode.Force);
        }
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
        {
            var centre = worldCenterOfMass;
            float distance = (centre - explosionPosition).magnitude;
            if (explosionRadius > 0f && distance > explosionRadius) return;
            var from = explosionPosition - new Vector3(0f, upwardsModifier, 0f);
            var dir = centre - from;
            dir = dir.magnitude > 0f ? dir.normalized : Vector3.up;
            float scale = explosionRadius > 0f ? 1f - distance / explosionRadius : 1f;
            AddForce(dir * (explosionForce * scale), mode);
        }

        public void Sleep() { sleeping = true; velocity = Vector3.zero; angularVelocity = Vector3.zero; }
        public void WakeUp() { sleeping = false; }
        /// <summary>
        /// IsSleeping turns true only through Sleep in this stub, unlike Unity, which also puts a
        /// body to sleep on its own once it has come to rest.
        /// </summary>
        public bool IsSleeping() { return sleeping; }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public PhysicMaterial material { get; set; }
        // A trigger's colliders inside it at the last physics step (for OnTriggerEnter/Stay/Exit).
        [NonSerialized] internal List<Collider> triggered = new List<Collider>();

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (var t = transform; !(t is null); t = t.parent)
                {
                    var rb = t.GetComponent<Rigidbody>();
                    if (rb) return rb;
                }
                return null;
            }
        }

        /// <summary>
        /// Colliders without an override, MeshCollider among them, give a zero-size box at the
        /// transform's position here, unlike Unity, where a mesh collider's bounds cover its mesh.
        /// </summary>
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
        public Vector3 ClosestPointOnBounds(Vector3 position) { return bounds.ClosestPoint(position); }

        // World-space box around a local box, through the transform's scale and rotation.
        internal Bounds LocalBoxBounds(Vector3 localCenter, Vector3 localSize)
        {
            var t = transform;
            var s = Vector3.Scale(localSize, t.lossyScale) * 0.5f;
            var r = t.rotation;
            var ax = r * new Vector3(s.x, 0f, 0f);
            var ay = r * new Vector3(0f, s.y, 0f);
            var az = r * new Vector3(0f, 0f, s.z);
            var ext = new Vector3(Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x),
                                  Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y),
                                  Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
            return new Bounds(t.TransformPoint(localCenter), ext * 2f);
        }

        internal static Vector3 CapsuleSize(float radius, float height, int direction)
        {
            float d = radius * 2f, h = Math.Max(height, d);
            return new Vector3(direction == 0 ? h : d, direction == 1 ? h : d, direction == 2 ? h : d);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        public override Bounds bounds { get { return LocalBoxBounds(center, size); } }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public override Bounds bounds
        {
            get
            {
                var s = transform.lossyScale;
                float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
                return new Bounds(transform.TransformPoint(center), Vector3.one * (2f * r));
            }
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public int direction { get; set; } = 1;
        public override Bounds bounds { get { return LocalBoxBounds(center, CapsuleSize(radius, height, direction)); } }
    }

    public class MeshCollider : Collider
    {
        public bool convex { get; set; }
        public Mesh sharedMesh { get; set; }
    }

    public class CharacterController : Collider
    {
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public float slopeLimit { get; set; } = 45f;
        public float stepOffset { get; set; } = 0.3f;
        public Vector3 center { get; set; }
        /// <summary>
        /// isGrounded and velocity can be set here, and Move updates only isGrounded, unlike Unity,
        /// where both are read-only and velocity follows the controller's movement.
        /// </summary>
        public bool isGrounded { get; set; }
        public Vector3 velocity { get; set; }
        public override Bounds bounds { get { return LocalBoxBounds(center, CapsuleSize(radius, height, 1)); } }

        public virtual CollisionFlags Move(Vector3 motion)
        {
            var flags = Physics.Move(this, motion);
            isGrounded = (flags & CollisionFlags.Below) != 0;
            return flags;
        }
    }

    public struct SoftJointLimit
    {
        public float limit, spring, damper, bounciness;
    }

    public class Joint : Component
    {
        public Rigidbody connectedBody { get; set; }
        public float breakForce { get; set; } = float.PositiveInfinity;
        public float breakTorque { get; set; } = float.PositiveInfinity;
        public Vector3 anchor { get; set; }
        public Vector3 axis { get; set; } = Vector3.right;
    }

    public class CharacterJoint : Joint
    {
        public SoftJointLimit lowTwistLimit { get; set; }
        public SoftJointLimit highTwistLimit { get; set; }
        public SoftJointLimit swing1Limit { get; set; }
        public SoftJointLimit swing2Limit { get; set; }
    }

    public class Collision
    {
        public Collider collider;
        public Vector3 relativeVelocity;
        public Rigidbody rigidbody { get { return collider ? collider.attachedRigidbody : null; } }
        public GameObject gameObject { get { return collider ? collider.gameObject : null; } }
        public Transform transform { get { var rb = rigidbody; return rb ? rb.transform : collider ? collider.transform : null; } }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public Vector3 normal;
        public float distance;
        public Rigidbody rigidbody { get { return collider ? collider.attachedRigidbody : null; } }
        public Transform transform { get { return collider ? collider.transform : null; } }
    }
}
