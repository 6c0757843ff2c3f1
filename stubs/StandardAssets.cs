// Stand-in for the standard-asset components the graphics settings (UpdateSettings) and the intro
// (Intro) look up by name: the reflective water IslandWater (UpdateSettings sets m_TextureSize and
// m_DisablePixelLights) and the camera image effects GlowThresholdEffect, GlowEffectIsland,
// ContrastStretchEffect and BlurEffect (switched on and off through enabled). Nothing is drawn;
// the values set read back.
using UnityEngine;

public class IslandWater : MonoBehaviour
{
    public int m_TextureSize = 256;
    public bool m_DisablePixelLights = true;
}

public class GlowThresholdEffect : MonoBehaviour { }

public class GlowEffectIsland : MonoBehaviour { }

public class ContrastStretchEffect : MonoBehaviour { }

public class BlurEffect : MonoBehaviour { }
