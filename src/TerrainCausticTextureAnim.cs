/*
 * Animates a caustic pattern on a terrain texture by copying one of 32 frame textures into the
 * level 0 pixels of TheTexture at a fixed interval, and restores a clean texture when the
 * animation is off. Update polls a scene object named "_Local_Settings" for a component whose
 * iWaterQuality value, read dynamically, decides the mode. At 3 or above, each frame goes to
 * fnTerrainCausticAnim; below 3, TT_Clean is copied in once. The component lookup is retried each
 * frame until it succeeds, so the settings object may appear after Start. TextureAltered links the
 * two modes so the clean copy runs once per switch rather than every frame.
 */
using UnityEngine;

[System.Serializable]
public class TerrainCausticTextureAnim : MonoBehaviour
{
    /// <summary>
    /// Target texture whose mip level 0 is overwritten in place; every frame texture and TT_Clean
    /// must be readable and match its level 0 size for GetPixels and SetPixels to succeed.
    /// </summary>
    public Texture2D TheTexture;
    /// <summary>
    /// Frames 1 to 32 of the cycle, picked by iLast; each must be assigned, since a null frame
    /// throws when its turn comes.
    /// </summary>
    public Texture2D TT01;
    public Texture2D TT02;
    public Texture2D TT03;
    public Texture2D TT04;
    public Texture2D TT05;
    public Texture2D TT06;
    public Texture2D TT07;
    public Texture2D TT08;
    public Texture2D TT09;
    public Texture2D TT10;
    public Texture2D TT11;
    public Texture2D TT12;
    public Texture2D TT13;
    public Texture2D TT14;
    public Texture2D TT15;
    public Texture2D TT16;
    public Texture2D TT17;
    public Texture2D TT18;
    public Texture2D TT19;
    public Texture2D TT20;
    public Texture2D TT21;
    public Texture2D TT22;
    public Texture2D TT23;
    public Texture2D TT24;
    public Texture2D TT25;
    public Texture2D TT26;
    public Texture2D TT27;
    public Texture2D TT28;
    public Texture2D TT29;
    public Texture2D TT30;
    public Texture2D TT31;
    public Texture2D TT32;
    /// <summary>
    /// Pixels copied into TheTexture once whenever water quality drops below 3.
    /// </summary>
    public Texture2D TT_Clean;
    Texture2D TheTexture1;
    Texture2D TheTexture2;
    private object mipCount;
    private GameObject LocalSettings;
    private object LocalSettingsScript;
    /// <summary>
    /// Starts true so the first Update below quality 3 also writes the clean pixels; set true on
    /// every animated frame so the next drop restores them.
    /// </summary>
    private bool TextureAltered = true;
    /// <summary>
    /// Seconds between frame changes; see fnTerrainCausticAnim for how this maps to rendered
    /// frames.
    /// </summary>
    public float AnimInterval = 0.035f;
    /// <summary>
    /// Time gathered since the last frame change; reset to 0.0001 rather than carrying over any
    /// overshoot.
    /// </summary>
    public float iSinceCausticAnim = 0.0001f;
    /// <summary>
    /// Index of the frame last shown, 1 to 32 in use; 0 at start so the first step shows frame 1.
    /// </summary>
    public int iLast = 0;
    private Color[] cols;
    private Color[] cols1;
    private Color[] cols2;
    private object mip;
    private object i;

    public void Start()
    {
        fnInit();
    }

    /// <summary>
    /// Caches the LocalSettings component from the object named "_Local_Settings". The component is
    /// fetched by type name and kept as object, so its members are reached only through the Boo
    /// runtime calls in Update. If the object is absent, both fields stay null and the search
    /// repeats on the next call.
    /// </summary>
    public void SetLocalScript()
    {
        if (LocalSettingsScript == null)
        {
            if (this.LocalSettings == null)
                this.LocalSettings = GameObject.Find("_Local_Settings");
            if (this.LocalSettings && LocalSettingsScript == null)
                LocalSettingsScript = this.LocalSettings.GetComponent("LocalSettings");
        }
    }

    public void Update()
    {
        // Retried every frame until the component is found, since GameObject.Find only sees active
        // objects present at the time of the call.
        if (! Boo.Lang.Runtime.RuntimeServices.ToBool(LocalSettingsScript))
            SetLocalScript();
        // iWaterQuality is read by name through the Boo runtime, so a renamed or missing property
        // shows up only at run time.
        var waterQuality = Boo.Lang.Runtime.RuntimeServices.GetProperty(LocalSettingsScript, "iWaterQuality");
        // The dynamic op_GreaterThanOrEqual lets the untyped value be compared; quality 3 and
        // above animates, and the early return skips the restore.
        if (Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", waterQuality, 3)))
        {
            TextureAltered = true;
            fnTerrainCausticAnim();
            return;
        }
        if (TextureAltered)
        {
            TextureAltered = false;
            // Runs only on the first frame below quality 3 after animating or after start, copying
            // TT_Clean's level 0 and uploading it without rebuilding mipmaps.
            cols1 = TT_Clean.GetPixels(0);
            TheTexture.SetPixels(cols1, 0);
            TheTexture.Apply(false);
        }
    }

    public void fnInit()
    {
        // Caps the stored mip count at 3; a texture with a single mip level gives 1.
        mipCount = Mathf.Min(3, TheTexture.mipmapCount);
        if (! Boo.Lang.Runtime.RuntimeServices.ToBool(LocalSettingsScript))
            SetLocalScript();
    }

    /// <summary>
    /// Advances the caustic frame once the accumulated time reaches AnimInterval. Example with
    /// AnimInterval 0.035 at 60 fps (deltaTime about 0.01667): the timer goes from 0.0001 to
    /// 0.0168, then 0.0334, both below 0.035. On the third call it reaches 0.0501 and triggers a
    /// step, so the frame changes every third rendered frame and a 32 frame loop lasts about 1.6
    /// seconds.
    /// </summary>
    public void fnTerrainCausticAnim()
    {
        iSinceCausticAnim += 1.0001F*Time.deltaTime;
        if (! (iSinceCausticAnim < AnimInterval))
        {
            iSinceCausticAnim = 0.0001F;
            // checked makes an overflow of iLast throw instead of wrapping to a negative value.
            checked
            {
                ++iLast;
            }
            // Wraps back to 1 after frame 32 and resets any negative value set from outside; a
            // value that becomes 0 here matches no frame, so only the Apply below runs.
            if (iLast > 32 || iLast < 0)
                iLast = 1;
            // Exactly one branch matches an iLast from 1 to 32 and copies that frame's level 0
            // pixels into TheTexture; cols1 is a scratch buffer reused each time.
            if (iLast == 1)
            {
                cols1 = TT01.GetPixels(0);
                TheTexture.SetPixels(cols1, 0);
            }
            if (iLast == 2)
            {
                cols1 = TT02.GetPixels(0);
                TheTexture.SetPixels(cols1, 0);
            }
            if (iLast == 3)
            {
                cols1 = TT03.GetPixels(0);
                TheTexture.SetPixels(cols1, 0);
            }
            if (iLast == 4)
            {
                cols1 = TT04.GetPixels(0);
                TheTexture.SetPixels(cols1, 0);
            }
            if (iLast == 5)
            {
                cols1 = TT05.GetPixels(0);
                TheTexture.SetPixels(cols1, 0);
            }
            if (iLast == 6)
            {
                cols1 = TT06.GetPixels(0);
                TheTexture.SetPixels(cols1, 0);
            }
            if (iLast == 7)
            {
                cols1 = TT07.GetPixels(0);
                TheTexture.SetPixels(cols1, 0);
            }
            if (iLast == 8)
            {
                cols1 = TT08.GetPixels(0);
                TheTexture.SetPixels(cols1, 0);
            }
            if (iLast == 9)
            {
                cols1 = TT09.GetPixels(0);
                TheTexture.SetPixels(cols1, 0);
            }
            if (iLast == 10)
            {
                cols1 = TT10.GetPixels(0);
                TheTexture.SetPixels(cols1, 0);
            }
            if (iLast == 11)
            {
                cols1 = TT11.GetPixels(0);
                TheTexture.SetPixels(cols1, 0);
            }
            if (iLast == 12)
            {
                cols1 = TT12.GetPixels(0);
                TheTexture.SetPixels(cols1, 0);
            }
            if (iLast == 13)
            {
                cols1 = TT13.GetPixels(0);
                TheTexture.SetPixels(cols1, 0);
            }
            if (iLast == 14)
            {
                cols1 = TT14.GetPixels(0);
                TheTexture.SetPixels(cols1, 0);
            }
            if (iLast == 15)
            {
                cols1 = TT15.GetPixels(0);
                TheTexture.SetPixels(cols1, 0);
            }
            if (iLast == 16)
            {
                cols1 = TT16.GetPixels(0);
                TheTexture.SetPixels(cols1, 0);
            }
            if (iLast == 17)
            {
                cols1 = TT17.GetPixels(0);
                TheTexture.SetPixels(cols1, 0);
            }
            if (iLast == 18)
            {
                cols1 = TT18.GetPixels(0);
                TheTexture.SetPixels(cols1, 0);
            }
            if (iLast == 19)
            {
                cols1 = TT19.GetPixels(0);
                TheTexture.SetPixels(cols1, 0);
            }
            if (iLast == 20)
            {
                cols1 = TT20.GetPixels(0);
                TheTexture.SetPixels(cols1, 0);
            }
            if (iLast == 21)
            {
                cols1 = TT21.GetPixels(0);
                TheTexture.SetPixels(cols1, 0);
            }
            if (iLast == 22)
            {
                cols1 = TT22.GetPixels(0);
                TheTexture.SetPixels(cols1, 0);
            }
            if (iLast == 23)
            {
                cols1 = TT23.GetPixels(0);
                TheTexture.SetPixels(cols1, 0);
            }
            if (iLast == 24)
            {
                cols1 = TT24.GetPixels(0);
                TheTexture.SetPixels(cols1, 0);
            }
            if (iLast == 25)
            {
                cols1 = TT25.GetPixels(0);
                TheTexture.SetPixels(cols1, 0);
            }
            if (iLast == 26)
            {
                cols1 = TT26.GetPixels(0);
                TheTexture.SetPixels(cols1, 0);
            }
            if (iLast == 27)
            {
                cols1 = TT27.GetPixels(0);
                TheTexture.SetPixels(cols1, 0);
            }
            if (iLast == 28)
            {
                cols1 = TT28.GetPixels(0);
                TheTexture.SetPixels(cols1, 0);
            }
            if (iLast == 29)
            {
                cols1 = TT29.GetPixels(0);
                TheTexture.SetPixels(cols1, 0);
            }
            if (iLast == 30)
            {
                cols1 = TT30.GetPixels(0);
                TheTexture.SetPixels(cols1, 0);
            }
            if (iLast == 31)
            {
                cols1 = TT31.GetPixels(0);
                TheTexture.SetPixels(cols1, 0);
            }
            if (iLast == 32)
            {
                cols1 = TT32.GetPixels(0);
                TheTexture.SetPixels(cols1, 0);
            }
            // Uploads the new pixels once per step; false leaves the lower mip levels as they
            // were, so only level 0 shows the new frame.
            TheTexture.Apply(false);
        }
    }

    public void Main()
    {
    }
}
