// Stand-in for the standard-asset components the graphics settings (UpdateSettings), the water
// scripts (WaterCameraScript, WaterFirstPerson) and the intro (Intro) look up by name: the
// reflective water IslandWater (UpdateSettings and WaterFirstPerson set m_TextureSize,
// UpdateSettings m_DisablePixelLights, WaterCameraScript m_ClipPlaneOffset, m_Update and
// m_UpdateOffset) and the camera image effects GlowThresholdEffect, GlowEffectIsland,
// ContrastStretchEffect and BlurEffect (switched on and off through enabled). Nothing is drawn;
// the values set read back.
using UnityEngine;

public class IslandWater : MonoBehaviour
{
    public int m_TextureSize = 256;
    public bool m_DisablePixelLights = true;
    public float m_ClipPlaneOffset = 0.07f;
    public bool m_Update = true;
    public int m_UpdateOffset = 0;
}

public class GlowThresholdEffect : MonoBehaviour { }

public class GlowEffectIsland : MonoBehaviour { }

public class ContrastStretchEffect : MonoBehaviour { }

public class BlurEffect : MonoBehaviour { }
