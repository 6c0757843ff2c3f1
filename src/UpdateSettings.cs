/*
 * Applies the player's stored graphics choices to whichever scene object this component sits on,
 * with the SettingsUpdate string choosing one role: grass and terrain, water, lighting, vertex
 * light, two bloom variants, or sky. Start caches the light, transform and role-specific
 * components and finds the shared _Local_Settings object. It then calls ApplySettings, which reads
 * integer levels by property name from that object's LocalSettings component and runs the matching
 * fnUpdate method only when a level differs from its cached copy. Update keeps the result current
 * each frame. It switches terrain and shadow detail as the camera zooms. On a resolution,
 * fullscreen, lighting or Escape change it runs a two-frame bloom cycle: the effects are disabled
 * for one frame and reapplied on the next.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class UpdateSettings : MonoBehaviour
{
	/// <summary>
	/// Role selector, compared by exact string everywhere; "nothing" or any unrecognised value
	/// matches no branch, so ApplySettings changes nothing and Update only runs BloomFlash2.
	/// </summary>
	public string SettingsUpdate = "nothing";
	/// <summary>
	/// When true and the role is lighting at level 4 or above, Update drops shadows while the main
	/// camera's field of view is 30 or less and restores soft shadows above that.
	/// </summary>
	public bool ZoomShadowsAdjust = true;
	/// <summary>
	/// When true and the role is grass, Update swaps the heightmap error between a zoomed-in value
	/// and the terrain level's own value.
	/// </summary>
	public bool ZoomTerrainAdjust = true;
	private GameObject LocalSettings;
	/// <summary>
	/// Held as object and read through RuntimeServices by property name, so the property names are
	/// only resolved when each call runs.
	/// </summary>
	private object LocalSettingsScript;
	/// <summary>
	/// Cached levels copied from LocalSettingsScript; the fnUpdate methods read these copies rather
	/// than the live values, so ApplySettings copies new values in before calling them.
	/// </summary>
	private int iGrass;
	private int iTerrain;
	private int iWaterQuality;
	private int iLighting;
	private int iExtraEffects1;
	/// <summary>
	/// A second copy of the same iExtraEffects property, used by the bloom2 and sky roles so their
	/// change checks are kept apart from iExtraEffects1, which the lighting, vertexlight and bloom1
	/// roles use.
	/// </summary>
	private int iExtraEffects2;
	private int iViewDistance;
	private int iCrosshair;
	private int iSky;
	private bool bEnableDOF;
	private Camera TheCamera;
	private Light TheLight;
	/// <summary>
	/// Effect components looked up by type name on this object; any may be null if absent, and the
	/// bloom2 set is fetched again only while LocalBloom2c is missing.
	/// </summary>
	private object LocalBloom1a;
	private object LocalBloom2a;
	private object LocalBloom2b;
	private object LocalBloom2c;
	private object LocalFlareLayer;
	private object LocalDOF1;
	private object LocalDOF2;
	/// <summary>
	/// Set from the inspector; water level 2 deactivates it, level 5 activates it, and other levels
	/// leave it as it is.
	/// </summary>
	public GameObject Water_Glass_2kX;
	/// <summary>
	/// Water children and their IslandWater components, cached by fnUpdateWater the first time each
	/// is found.
	/// </summary>
	private GameObject WaterScriptObject;
	private object WaterScript;
	private object WaterScriptMedium;
	private GameObject WaterScriptObjectMedium;
	/// <summary>
	/// Latch so fnSpawnPlay starts the animation at most once per instance.
	/// </summary>
	private bool bSpawnPlay;
	/// <summary>
	/// Screen state recorded by fnResetBloomVars; Update compares the live screen against it to
	/// detect a resize or fullscreen toggle.
	/// </summary>
	private int iLastScreenWidth;
	private int iLastScreenHeight;
	private bool bLastFullscreen;
	private Transform TheTransform;
	/// <summary>
	/// Bloom restart state: 0 is idle; fnResetBloomVars sets 1 so that the next Update disables the
	/// effects, which moves it to 2; the Update after that reapplies the effects and returns it to
	/// 0.
	/// </summary>
	private int iBloomResizeState;
	/// <summary>
	/// Lighting1 holds the level read this frame and Lighting2 the level at the last bloom reset;
	/// they start unequal, so unless a reset has already run, the first bloom-role Update triggers
	/// one.
	/// </summary>
	private int iBloomLastLighting1;
	private int iBloomLastLighting2;
	/// <summary>
	/// basemapDistance last written by Update (120 or 64); -1 forces the first write, and the
	/// comparison limits writes to frames where the zoom crosses the threshold.
	/// </summary>
	private int iLastTerrainZoom;
	/// <summary>
	/// Frame counters for BloomFlash2; iBloomFlash2Max is the limit for the second counter.
	/// </summary>
	private int iBloomFlashTrigger;
	private int iBloomFlashTrigger2;
	private int iBloomFlash2Max;
	/// <summary>
	/// Terrain held as object; grass roles take it from this object and publish it to
	/// LocalSettingsScript.TheTerrain, while other roles read it back from there.
	/// </summary>
	private object TheTerrain;
	private GameObject TheGameObject;

	public UpdateSettings() 
	{
		this.SettingsUpdate = "nothing";
		this.ZoomShadowsAdjust = true;
		this.ZoomTerrainAdjust = true;
		// -1 never matches a stored level, so the first ApplySettings call always applies grass,
		// terrain, water, lighting, effects, view distance and sky.
		this.iGrass = -1;
		this.iTerrain = -1;
		this.iWaterQuality = -1;
		this.iLighting = -1;
		this.iExtraEffects1 = -1;
		this.iExtraEffects2 = -1;
		this.iViewDistance = -1;
		this.iCrosshair = -1;
		this.iSky = -1;
		this.bEnableDOF = false;
		this.bSpawnPlay = false;
		this.iLastScreenWidth = 0;
		this.iLastScreenHeight = 0;
		this.bLastFullscreen = false;
		this.iBloomResizeState = 0;
		this.iBloomLastLighting1 = 0;
		this.iBloomLastLighting2 = -1;
		this.iLastTerrainZoom = -1;
		this.iBloomFlashTrigger = 0;
		this.iBloomFlashTrigger2 = 0;
		// BloomFlash2 raises this limit to 5 for either bloom role.
		this.iBloomFlash2Max = 3;
	}

	/// <summary>
	/// Nothing happens if the settings object or its component is missing. Example: with role
	/// water, cached -1 and stored 3, it copies 3 and calls fnUpdateWater; a second call with 3
	/// still stored does nothing.
	/// </summary>
	public void ApplySettings()
	{
		// The scene search runs only while the cached reference is missing.
		FindLocalSettings();
		if ((UnityEngine.Object) this.LocalSettings && (!(RuntimeServices.EqualityOperator(this.LocalSettingsScript, null)))) 
		{
			if (this.SettingsUpdate == "grass") 
			{
				// Grass output also depends on terrain and lighting, so a change in any of the
				// three reapplies grass distances, terrain error and terrain lighting together.
				if ((!(RuntimeServices.EqualityOperator(this.iGrass, RuntimeServices.GetProperty(this.LocalSettingsScript, "iGrass")))) || 
					(!(RuntimeServices.EqualityOperator(this.iTerrain, RuntimeServices.GetProperty(this.LocalSettingsScript, "iTerrain")))) || 
					(!(RuntimeServices.EqualityOperator(this.iLighting, RuntimeServices.GetProperty(this.LocalSettingsScript, "iLighting"))))) 
				{
					this.iGrass = RuntimeServices.UnboxInt32(RuntimeServices.GetProperty(this.LocalSettingsScript, "iGrass"));
					this.iTerrain = RuntimeServices.UnboxInt32(RuntimeServices.GetProperty(this.LocalSettingsScript, "iTerrain"));
					this.iLighting = RuntimeServices.UnboxInt32(RuntimeServices.GetProperty(this.LocalSettingsScript, "iLighting"));
					fnUpdateGrass();
				}
			}
			else if (this.SettingsUpdate == "water") 
			{
				if (!(RuntimeServices.EqualityOperator(this.iWaterQuality, RuntimeServices.GetProperty(this.LocalSettingsScript, "iWaterQuality")))) 
				{
					this.iWaterQuality = RuntimeServices.UnboxInt32(RuntimeServices.GetProperty(this.LocalSettingsScript, "iWaterQuality"));
					fnUpdateWater();
				}
			}
			else if (this.SettingsUpdate == "lighting") 
			{
				// After a lighting change the water is refreshed only when the stored water level
				// is 3 or higher.
				if ((!(RuntimeServices.EqualityOperator(this.iLighting, RuntimeServices.GetProperty(this.LocalSettingsScript, "iLighting")))) || 
					(!(RuntimeServices.EqualityOperator(this.iExtraEffects1, RuntimeServices.GetProperty(this.LocalSettingsScript, "iExtraEffects"))))) 
				{
					this.iExtraEffects1 = RuntimeServices.UnboxInt32(RuntimeServices.GetProperty(this.LocalSettingsScript, "iExtraEffects"));
					this.iLighting = RuntimeServices.UnboxInt32(RuntimeServices.GetProperty(this.LocalSettingsScript, "iLighting"));
					fnUpdateLighting();
					this.iWaterQuality = RuntimeServices.UnboxInt32(RuntimeServices.GetProperty(this.LocalSettingsScript, "iWaterQuality"));
					if (!(this.iWaterQuality < 3))
					{
						fnUpdateWater();
					}
				}
			}
			else if (this.SettingsUpdate == "vertexlight") 
			{
				// No change check here; Update also reapplies vertex mode every frame for this
				// role.
				this.iExtraEffects1 = RuntimeServices.UnboxInt32(RuntimeServices.GetProperty(this.LocalSettingsScript, "iExtraEffects"));
				fnForceVertexLight();
			}
			else if (this.SettingsUpdate == "bloom1") 
			{
				// An unchanged effects level still restarts the bloom cycle, so the glow is turned
				// off for one frame and reapplied on the next.
				if (!(RuntimeServices.EqualityOperator(this.iExtraEffects1, RuntimeServices.GetProperty(this.LocalSettingsScript, "iExtraEffects")))) 
				{
					this.iExtraEffects1 = RuntimeServices.UnboxInt32(RuntimeServices.GetProperty(this.LocalSettingsScript, "iExtraEffects"));
					fnUpdateBloom1();
				}
				else
				{
					fnResetBloomVars();
				}
				// The bloom1 object also sets the camera's far clip distance, checked
				// independently of the effects level.
				if (!(RuntimeServices.EqualityOperator(this.iViewDistance, RuntimeServices.GetProperty(this.LocalSettingsScript, "iViewDistance")))) 
				{
					this.iViewDistance = RuntimeServices.UnboxInt32(RuntimeServices.GetProperty(this.LocalSettingsScript, "iViewDistance"));
					fnUpdateViewDistance();
				}
			}
			else if (this.SettingsUpdate == "bloom2") 
			{
				// The flare layer follows the crosshair level, so a crosshair change alone is
				// enough to reapply.
				if ((!(RuntimeServices.EqualityOperator(this.iExtraEffects2, RuntimeServices.GetProperty(this.LocalSettingsScript, "iExtraEffects")))) || 
					(!(RuntimeServices.EqualityOperator(this.iCrosshair, RuntimeServices.GetProperty(this.LocalSettingsScript, "iCrosshair"))))) 
				{
					this.iExtraEffects2 = RuntimeServices.UnboxInt32(RuntimeServices.GetProperty(this.LocalSettingsScript, "iExtraEffects"));
					this.iCrosshair = RuntimeServices.UnboxInt32(RuntimeServices.GetProperty(this.LocalSettingsScript, "iCrosshair"));
					fnUpdateBloom2();
				}
				else
				{
					fnResetBloomVars();
				}
			}
			else if (this.SettingsUpdate == "sky") 
			{
				if ((!(RuntimeServices.EqualityOperator(this.iSky, RuntimeServices.GetProperty(this.LocalSettingsScript, "iSky")))) || 
					(!(RuntimeServices.EqualityOperator(this.iExtraEffects2, RuntimeServices.GetProperty(this.LocalSettingsScript, "iExtraEffects"))))) 
				{
					this.iSky = RuntimeServices.UnboxInt32(RuntimeServices.GetProperty(this.LocalSettingsScript, "iSky"));
					this.iExtraEffects2 = RuntimeServices.UnboxInt32(RuntimeServices.GetProperty(this.LocalSettingsScript, "iExtraEffects"));
					fnUpdateSky();
				}
			}
		}
	}

	/// <summary>
	/// Level 0 hides this renderer and deactivates child 0 with its children; level 1 shows both
	/// and uses a dimmer emission with effects on (0.09 grey) than off (0.235 grey). Other levels
	/// change nothing. Needs a renderer and at least one child.
	/// </summary>
	public void fnUpdateSky()
	{
		if (this.iSky == 0) 
		{
			this.renderer.enabled = false;
			this.transform.GetChild(0).gameObject.SetActiveRecursively(false);
		}
		else if (this.iSky == 1) 
		{
			this.renderer.enabled = true;
			if (!(this.iExtraEffects2 < 1))
			{
				this.renderer.material.SetColor("_Color", new Color(0.725F, 0.725F, 0.725F, 0.05F));
				this.renderer.material.SetColor("_Emission", new Color(0.09F, 0.09F, 0.09F, 0));
			}
			else
			{
				this.renderer.material.SetColor("_Color", new Color(0.725F, 0.725F, 0.725F, 0.05F));
				this.renderer.material.SetColor("_Emission", new Color(0.235F, 0.235F, 0.235F, 0));
			}
			this.transform.GetChild(0).gameObject.SetActiveRecursively(true);
		}
	}

	/// <summary>
	/// Level 0 gives a 300 far clip and any level of 1 or more gives 7000; negative levels leave
	/// the camera unchanged.
	/// </summary>
	public void fnUpdateViewDistance()
	{
		if (this.iViewDistance == 0) 
		{
			this.camera.farClipPlane = 300;
		}
		else if (!(this.iViewDistance < 1)) 
		{
			this.camera.farClipPlane = 7000;
		}
	}

	/// <summary>
	/// Turns the threshold glow on for effects level 1 or more and off at 0. The component is
	/// fetched only for the bloom1 role and only if not yet cached. Update's second bloom-cycle
	/// step also calls this to reapply the glow.
	/// </summary>
	public void fnUpdateBloom1()
	{
		if ((this.SettingsUpdate == "bloom1") && (RuntimeServices.EqualityOperator(this.LocalBloom1a, null))) 
		{
			this.LocalBloom1a = this.GetComponent("GlowThresholdEffect");
		}
		if (!(this.iExtraEffects1 < 1)) 
		{
			RuntimeServices.SetProperty(this.LocalBloom1a, "enabled", true);
		}
		else if (this.iExtraEffects1 == 0) 
		{
			RuntimeServices.SetProperty(this.LocalBloom1a, "enabled", false);
		}
	}

	/// <summary>
	/// Effects level 1 or more keeps only the threshold glow on, with the other two effects off;
	/// level 0 turns all three off. Missing components are skipped. Update's second bloom-cycle
	/// step calls this too.
	/// </summary>
	public void fnUpdateBloom2()
	{
		if ((this.SettingsUpdate == "bloom2") && (!(RuntimeServices.ToBool(this.LocalBloom2c)))) 
		{
			this.LocalBloom2a = this.GetComponent("GlowEffectIsland");
			this.LocalBloom2b = this.GetComponent("ContrastStretchEffect");
			this.LocalBloom2c = this.GetComponent("GlowThresholdEffect");
			this.LocalFlareLayer = this.GetComponent("FlareLayer");
		}
		if (!(this.iExtraEffects2 < 1)) 
		{
			if (RuntimeServices.ToBool(this.LocalBloom2a)) 
			{
				RuntimeServices.SetProperty(this.LocalBloom2a, "enabled", false);
			}
			if (RuntimeServices.ToBool(this.LocalBloom2b)) 
			{
				RuntimeServices.SetProperty(this.LocalBloom2b, "enabled", false);
			}
			if (RuntimeServices.ToBool(this.LocalBloom2c)) 
			{
				RuntimeServices.SetProperty(this.LocalBloom2c, "enabled", true);
			}
		}
		else if (this.iExtraEffects2 == 0) 
		{
			if (RuntimeServices.ToBool(this.LocalBloom2a)) 
			{
				RuntimeServices.SetProperty(this.LocalBloom2a, "enabled", false);
			}
			if (RuntimeServices.ToBool(this.LocalBloom2b)) 
			{
				RuntimeServices.SetProperty(this.LocalBloom2b, "enabled", false);
			}
			if (RuntimeServices.ToBool(this.LocalBloom2c)) 
			{
				RuntimeServices.SetProperty(this.LocalBloom2c, "enabled", false);
			}
		}
		// The flare layer is on only when the crosshair level is above 0.
		if (!(RuntimeServices.EqualityOperator(this.LocalFlareLayer, null))) 
		{
			if (!(this.iCrosshair > 0)) 
			{
				RuntimeServices.SetProperty(this.LocalFlareLayer, "enabled", false);
			}
			else
			{
				RuntimeServices.SetProperty(this.LocalFlareLayer, "enabled", true);
			}
		}
	}

	/// <summary>
	/// Refreshes iLighting from the settings object. Level 4 and above gives pixel terrain lighting
	/// and anything lower gives lightmap lighting; both turn terrain shadow casting off. Without a
	/// terrain reference, only iLighting is updated.
	/// </summary>
	public void fnTerrainLightUpdate()
	{
		if (!(RuntimeServices.EqualityOperator(this.iLighting, RuntimeServices.GetProperty(this.LocalSettingsScript, "iLighting")))) 
		{
			this.iLighting = RuntimeServices.UnboxInt32(RuntimeServices.GetProperty(this.LocalSettingsScript, "iLighting"));
		}
		if ((!(RuntimeServices.ToBool(this.TheTerrain))) && (RuntimeServices.ToBool(this.LocalSettingsScript))) 
		{
			this.TheTerrain = RuntimeServices.GetProperty(this.LocalSettingsScript, "TheTerrain");
		}
		if (!(this.iLighting < 4)) 
		{
			if (RuntimeServices.ToBool(this.TheTerrain)) 
			{
				RuntimeServices.SetProperty(this.TheTerrain, "lighting", TerrainLighting.Pixel);
				RuntimeServices.SetProperty(this.TheTerrain, "castShadows", false);
			}
		}
		else if (RuntimeServices.ToBool(this.TheTerrain)) 
		{
			RuntimeServices.SetProperty(this.TheTerrain, "lighting", TerrainLighting.Lightmap);
			RuntimeServices.SetProperty(this.TheTerrain, "castShadows", false);
		}
	}

	/// <summary>
	/// Refreshes iLighting and the terrain reference and updates terrain lighting, then configures
	/// this light. Levels 1 and 2 force vertex lighting with no shadows, 3 uses automatic mode with
	/// no shadows, and 4 uses automatic mode with soft shadows. Levels 0 and above 4 leave the mode
	/// and shadows untouched.
	/// </summary>
	public void fnUpdateLighting()
	{
		if (!(RuntimeServices.EqualityOperator(this.iLighting, RuntimeServices.GetProperty(this.LocalSettingsScript, "iLighting")))) 
		{
			this.iLighting = RuntimeServices.UnboxInt32(RuntimeServices.GetProperty(this.LocalSettingsScript, "iLighting"));
		}
		if ((!(RuntimeServices.ToBool(this.TheTerrain))) && (RuntimeServices.ToBool(this.LocalSettingsScript))) 
		{
			this.TheTerrain = RuntimeServices.GetProperty(this.LocalSettingsScript, "TheTerrain");
		}
		fnTerrainLightUpdate();
		// Intensity is set before the level switch: 0.9 with effects level 1 or more, 1 otherwise,
		// so it applies even to levels that have no branch.
		if ((UnityEngine.Object) this.TheLight) 
		{
			if (!(this.iExtraEffects1 < 1)) 
			{
				this.TheLight.intensity = 0.9F;
			}
			else
			{
				this.TheLight.intensity = 1;
			}
			if (this.iLighting == 1) 
			{
				if ((UnityEngine.Object) this.TheLight) 
				{
					this.TheLight.renderMode = LightRenderMode.ForceVertex;
					this.TheLight.shadows = LightShadows.None;
				}
			}
			else if (this.iLighting == 2) 
			{
				this.TheLight.renderMode = LightRenderMode.ForceVertex;
				this.TheLight.shadows = LightShadows.None;
			}
			else if (this.iLighting == 3) 
			{
				this.TheLight.renderMode = LightRenderMode.Auto;
				this.TheLight.shadows = LightShadows.None;
			}
			else if (this.iLighting == 4) 
			{
				this.TheLight.renderMode = LightRenderMode.Auto;
				this.TheLight.shadows = LightShadows.Soft;
			}
		}
	}

	/// <summary>
	/// Finds the terrain on this object if none is held and publishes it to the settings object. It
	/// then sets detail, tree, billboard, full-LOD-count and cross-fade values by grass level.
	/// Level 4 is farthest (70/80/40/10/20), 2 and 3 are identical (55/65/35/4/20), and 1 drops
	/// detail objects but keeps trees (0/65/35/3/20). Any other level, including 0, zeroes all
	/// five. It ends by reapplying terrain error and terrain lighting, since ApplySettings calls
	/// only this method for the grass role.
	/// </summary>
	public void fnUpdateGrass()
	{
		if (!(RuntimeServices.ToBool(this.TheTerrain))) 
		{
			this.TheTerrain = this.GetComponent(typeof(UnityEngine.Terrain));
			if (RuntimeServices.ToBool(this.LocalSettingsScript)) 
			{
				RuntimeServices.SetProperty(this.LocalSettingsScript, "TheTerrain", this.TheTerrain);
			}
		}
		if (this.iGrass == 2) 
		{
			RuntimeServices.SetProperty(this.TheTerrain, "detailObjectDistance", 55);
			RuntimeServices.SetProperty(this.TheTerrain, "treeDistance", 65);
			RuntimeServices.SetProperty(this.TheTerrain, "treeBillboardDistance", 35);
			RuntimeServices.SetProperty(this.TheTerrain, "treeMaximumFullLODCount", 4);
			RuntimeServices.SetProperty(this.TheTerrain, "treeCrossFadeLength", 20);
		}
		else if (this.iGrass == 3) 
		{
			RuntimeServices.SetProperty(this.TheTerrain, "detailObjectDistance", 55);
			RuntimeServices.SetProperty(this.TheTerrain, "treeDistance", 65);
			RuntimeServices.SetProperty(this.TheTerrain, "treeBillboardDistance", 35);
			RuntimeServices.SetProperty(this.TheTerrain, "treeMaximumFullLODCount", 4);
			RuntimeServices.SetProperty(this.TheTerrain, "treeCrossFadeLength", 20);
		}
		else if (this.iGrass == 4) 
		{
			RuntimeServices.SetProperty(this.TheTerrain, "detailObjectDistance", 70);
			RuntimeServices.SetProperty(this.TheTerrain, "treeDistance", 80);
			RuntimeServices.SetProperty(this.TheTerrain, "treeBillboardDistance", 40);
			RuntimeServices.SetProperty(this.TheTerrain, "treeMaximumFullLODCount", 10);
			RuntimeServices.SetProperty(this.TheTerrain, "treeCrossFadeLength", 20);
		}
		else if (this.iGrass == 1) 
		{
			RuntimeServices.SetProperty(this.TheTerrain, "detailObjectDistance", 0);
			RuntimeServices.SetProperty(this.TheTerrain, "treeDistance", 65);
			RuntimeServices.SetProperty(this.TheTerrain, "treeBillboardDistance", 35);
			RuntimeServices.SetProperty(this.TheTerrain, "treeMaximumFullLODCount", 3);
			RuntimeServices.SetProperty(this.TheTerrain, "treeCrossFadeLength", 20);
		}
		else
		{
			RuntimeServices.SetProperty(this.TheTerrain, "detailObjectDistance", 0);
			RuntimeServices.SetProperty(this.TheTerrain, "treeDistance", 0);
			RuntimeServices.SetProperty(this.TheTerrain, "treeBillboardDistance", 0);
			RuntimeServices.SetProperty(this.TheTerrain, "treeMaximumFullLODCount", 0);
			RuntimeServices.SetProperty(this.TheTerrain, "treeCrossFadeLength", 0);
		}
		TerrainAdjust();
		fnTerrainLightUpdate();
	}

	/// <summary>
	/// Levels 1 to 3 all give a heightmapPixelError of 133, and every other level gives 200. Update
	/// also calls this when the camera zooms back out, to restore the level's value.
	/// </summary>
	public void TerrainAdjust()
	{
		if ((!(RuntimeServices.ToBool(this.TheTerrain))) && (RuntimeServices.ToBool(this.LocalSettingsScript))) 
		{
			this.TheTerrain = RuntimeServices.GetProperty(this.LocalSettingsScript, "TheTerrain");
		}
		if (RuntimeServices.ToBool(this.TheTerrain)) 
		{
			if (this.iTerrain == 1) 
			{
				RuntimeServices.SetProperty(this.TheTerrain, "heightmapPixelError", 133);
			}
			else if (this.iTerrain == 2) 
			{
				RuntimeServices.SetProperty(this.TheTerrain, "heightmapPixelError", 133);
			}
			else if (this.iTerrain == 3) 
			{
				RuntimeServices.SetProperty(this.TheTerrain, "heightmapPixelError", 133);
			}
			else
			{
				RuntimeServices.SetProperty(this.TheTerrain, "heightmapPixelError", 200);
			}
		}
	}

	/// <summary>
	/// Children 0, 1 and 2 are alternative water setups, and the first grandchild of children 1 and
	/// 2 carries an IslandWater component. Level 1 shows child 0, levels 2 and 5 child 1, levels 3
	/// and 4 child 2, and any other level leaves all three off. Reflection texture size is 256 for
	/// levels 2 and 3 and 512 for levels 4 and 5. All four of those levels disable pixel lights in
	/// the reflection.
	/// </summary>
	public void fnUpdateWater()
	{
		if (RuntimeServices.EqualityOperator(this.WaterScript, null)) 
		{
			if ((!(this.transform.childCount < 3)) && (!(this.transform.GetChild(2).transform.childCount < 1))) 
			{
				this.WaterScriptObject = this.transform.GetChild(2).transform.GetChild(0).gameObject;
			}
			if ((UnityEngine.Object) this.WaterScriptObject) 
			{
				this.WaterScript = this.WaterScriptObject.GetComponent("IslandWater");
			}
		}
		if (RuntimeServices.EqualityOperator(this.WaterScriptMedium, null)) 
		{
			if ((!(this.transform.childCount < 3)) && (!(this.transform.GetChild(1).transform.childCount < 1))) 
			{
				this.WaterScriptObjectMedium = this.transform.GetChild(1).transform.GetChild(0).gameObject;
			}
			if ((UnityEngine.Object) this.WaterScriptObjectMedium) 
			{
				this.WaterScriptMedium = this.WaterScriptObjectMedium.GetComponent("IslandWater");
			}
		}
		// Deactivating every child first leaves only the chosen variant active, whatever was on
		// before.
		if (!(this.transform.childCount < 1)) 
		{
			this.transform.GetChild(0).gameObject.SetActiveRecursively(false);
		}
		if (!(this.transform.childCount < 2)) 
		{
			this.transform.GetChild(1).gameObject.SetActiveRecursively(false);
		}
		if (!(this.transform.childCount < 3)) 
		{
			this.transform.GetChild(2).gameObject.SetActiveRecursively(false);
		}
		// Levels 1, 2 and 5 index their child without a count check, so those children must exist.
		if (this.iWaterQuality == 1) 
		{
			this.transform.GetChild(0).gameObject.SetActiveRecursively(true);
		}
		else if (this.iWaterQuality == 2) 
		{
			this.transform.GetChild(1).gameObject.SetActiveRecursively(true);
			if ((UnityEngine.Object) this.Water_Glass_2kX) 
			{
				this.Water_Glass_2kX.active = false;
			}
			if (!(RuntimeServices.EqualityOperator(this.WaterScriptMedium, null))) 
			{
				RuntimeServices.SetProperty(this.WaterScriptMedium, "m_TextureSize", 256);
				if (!(RuntimeServices.EqualityOperator(this.LocalSettingsScript, null)))
				{
					this.iLighting = RuntimeServices.UnboxInt32(RuntimeServices.GetProperty(this.LocalSettingsScript, "iLighting"));
				}
				RuntimeServices.SetProperty(this.WaterScriptMedium, "m_DisablePixelLights", true);
			}
		}
		else if (this.iWaterQuality == 3) 
		{
			if (!(this.transform.childCount < 3)) 
			{
				this.transform.GetChild(2).gameObject.SetActiveRecursively(true);
			}
			if (!(RuntimeServices.EqualityOperator(this.WaterScript, null))) 
			{
				RuntimeServices.SetProperty(this.WaterScript, "m_TextureSize", 256);
				if (!(RuntimeServices.EqualityOperator(this.LocalSettingsScript, null)))
				{
					this.iLighting = RuntimeServices.UnboxInt32(RuntimeServices.GetProperty(this.LocalSettingsScript, "iLighting"));
				}
				RuntimeServices.SetProperty(this.WaterScript, "m_DisablePixelLights", true);
			}
		}
		else if (this.iWaterQuality == 4) 
		{
			if (!(this.transform.childCount < 3)) 
			{
				this.transform.GetChild(2).gameObject.SetActiveRecursively(true);
			}
			if (!(RuntimeServices.EqualityOperator(this.WaterScript, null))) 
			{
				RuntimeServices.SetProperty(this.WaterScript, "m_TextureSize", 512);
				if (!(RuntimeServices.EqualityOperator(this.LocalSettingsScript, null)))
				{
					this.iLighting = RuntimeServices.UnboxInt32(RuntimeServices.GetProperty(this.LocalSettingsScript, "iLighting"));
				}
				RuntimeServices.SetProperty(this.WaterScript, "m_DisablePixelLights", true);
			}
		}
		else if (this.iWaterQuality == 5) 
		{
			this.transform.GetChild(1).gameObject.SetActiveRecursively(true);
			if ((UnityEngine.Object) this.Water_Glass_2kX) 
			{
				this.Water_Glass_2kX.active = true;
			}
			if (!(RuntimeServices.EqualityOperator(this.WaterScriptMedium, null))) 
			{
				RuntimeServices.SetProperty(this.WaterScriptMedium, "m_TextureSize", 512);
				if (!(RuntimeServices.EqualityOperator(this.LocalSettingsScript, null)))
				{
					this.iLighting = RuntimeServices.UnboxInt32(RuntimeServices.GetProperty(this.LocalSettingsScript, "iLighting"));
				}
				RuntimeServices.SetProperty(this.WaterScriptMedium, "m_DisablePixelLights", true);
			}
		}
	}

	/// <summary>
	/// Searches by object name only while no object is cached, then fetches the LocalSettings
	/// component only while it is missing; either can stay null, and later calls retry.
	/// </summary>
	public void FindLocalSettings()
	{
		if (this.LocalSettings == null) 
		{
			this.LocalSettings = GameObject.Find("_Local_Settings");
		}
		if ((UnityEngine.Object) this.LocalSettings && (RuntimeServices.EqualityOperator(this.LocalSettingsScript, null))) 
		{
			this.LocalSettingsScript = this.LocalSettings.GetComponent("LocalSettings");
		}
	}

	/// <summary>
	/// Plays the default animation once, only on the instance whose network view belongs to this
	/// player and only if an Animation component is present.
	/// </summary>
	public void fnSpawnPlay()
	{
		if ((!(this.bSpawnPlay)) && (this.networkView.isMine) && ((UnityEngine.Object) this.animation)) 
		{
			this.bSpawnPlay = true;
			this.animation.Play();
		}
	}

	/// <summary>
	/// Records the current screen size, fullscreen flag and lighting level as the new baseline, so
	/// Update's change test stays false until something changes again. It also sets state 1 to
	/// start the bloom cycle.
	/// </summary>
	public void fnResetBloomVars()
	{
		this.bLastFullscreen = UnityEngine.Screen.fullScreen;
		this.iLastScreenWidth = UnityEngine.Screen.width;
		this.iLastScreenHeight = UnityEngine.Screen.height;
		this.iBloomResizeState = 1;
		this.iBloomLastLighting2 = this.iBloomLastLighting1;
	}

	/// <summary>
	/// Restarts the bloom cycle; ignored for roles other than bloom1 and bloom2.
	/// </summary>
	public void ResetBloom()
	{
		if ((this.SettingsUpdate == "bloom1") || (this.SettingsUpdate == "bloom2")) 
		{
			fnResetBloomVars();
		}
	}

	/// <summary>
	/// For a lighting role at level 4 or above, turns this object about its local forward axis at
	/// -0.5 degrees per second; at 60 fps each call rotates about -0.0083 degrees.
	/// </summary>
	public void fnCloudShadow()
	{
		if (this.SettingsUpdate == "lighting") 
		{
			if (!(this.iLighting < 4)) 
			{
				if (!(((bool) this.TheTransform))) 
				{
					this.TheTransform = this.transform;
				}
				this.TheTransform.Rotate(Vector3.forward * Time.deltaTime * (0.5F * -1));
			}
		}
	}

	public void Update()
	{
		BloomFlash2();
		// The basemap distance is 120 while the field of view is 30 or less and 64 otherwise.
		// Example: a zoom from 60 to 25 writes 120 once, then nothing more until the field of view
		// rises above 30.
		if ((((this.SettingsUpdate == "grass") && (RuntimeServices.ToBool(this.LocalSettingsScript))) && ((bool) Camera.main)) && (RuntimeServices.ToBool(this.TheTerrain))) 
		{
			if (!(Camera.main.fieldOfView > 30)) 
			{
				if (!(this.iLastTerrainZoom == 120)) 
				{
					this.iLastTerrainZoom = 120;
					RuntimeServices.SetProperty(this.TheTerrain, "basemapDistance", this.iLastTerrainZoom);
				}
			}
			else if (!(this.iLastTerrainZoom == 64)) 
			{
				this.iLastTerrainZoom = 64;
				RuntimeServices.SetProperty(this.TheTerrain, "basemapDistance", this.iLastTerrainZoom);
			}
		}
		// Any difference in lighting level, screen size or fullscreen flag from the baseline, or
		// Escape pressed this frame, restarts the bloom cycle.
		if ((this.SettingsUpdate == "bloom1") || (this.SettingsUpdate == "bloom2")) 
		{
			if (RuntimeServices.ToBool(this.LocalSettingsScript)) 
			{
				this.iBloomLastLighting1 = RuntimeServices.UnboxInt32(RuntimeServices.GetProperty(this.LocalSettingsScript, "iLighting"));
			}
			if ((this.iBloomLastLighting2 != this.iBloomLastLighting1) || (UnityEngine.Screen.width != this.iLastScreenWidth) || (UnityEngine.Screen.height != this.iLastScreenHeight) || (this.bLastFullscreen != UnityEngine.Screen.fullScreen) || Input.GetKeyDown("escape")) 
			{
				fnResetBloomVars();
			}
		}
		// State 2 is tested before state 1, so the 2 set below is acted on next frame and not this
		// one: frame A disables the effects and frame B reapplies them.
		if ((this.iBloomResizeState == 2) && (this.SettingsUpdate == "bloom1")) 
		{
			this.iBloomResizeState = 0;
			fnUpdateBloom1();
		}
		// State 1 switches the threshold glow off for exactly one frame.
		if ((this.iBloomResizeState == 1) && (this.SettingsUpdate == "bloom1")) 
		{
			this.iBloomResizeState = this.iBloomResizeState + 1;
			if ((this.SettingsUpdate == "bloom1") && (RuntimeServices.EqualityOperator(this.LocalBloom1a, null))) 
			{
				this.LocalBloom1a = this.GetComponent("GlowThresholdEffect");
			}
			if (!(RuntimeServices.EqualityOperator(this.LocalBloom1a, null))) 
			{
				RuntimeServices.SetProperty(this.LocalBloom1a, "enabled", false);
			}
		}
		if ((this.iBloomResizeState == 2) && (this.SettingsUpdate == "bloom2")) 
		{
			this.iBloomResizeState = 0;
			fnUpdateBloom2();
		}
		// The bloom2 equivalent: all three effects go off for a frame, and the flare layer is left
		// alone until fnUpdateBloom2 runs.
		if ((this.iBloomResizeState == 1) && (this.SettingsUpdate == "bloom2")) 
		{
			this.iBloomResizeState = this.iBloomResizeState + 1;
			if ((this.SettingsUpdate == "bloom2") && (RuntimeServices.EqualityOperator(this.LocalBloom2c, null))) 
			{
				this.LocalBloom2a = this.GetComponent("GlowEffectIsland");
				this.LocalBloom2b = this.GetComponent("ContrastStretchEffect");
				this.LocalBloom2c = this.GetComponent("GlowThresholdEffect");
				this.LocalFlareLayer = this.GetComponent("FlareLayer");
			}
			if (!(RuntimeServices.EqualityOperator(this.LocalBloom2c, null))) 
			{
				if (RuntimeServices.ToBool(this.LocalBloom2a)) 
				{
					RuntimeServices.SetProperty(this.LocalBloom2a, "enabled", false);
				}
				if (RuntimeServices.ToBool(this.LocalBloom2b)) 
				{
					RuntimeServices.SetProperty(this.LocalBloom2b, "enabled", false);
				}
				if (RuntimeServices.ToBool(this.LocalBloom2c)) 
				{
					RuntimeServices.SetProperty(this.LocalBloom2c, "enabled", false);
				}
			}
		}
		if (this.SettingsUpdate == "vertexlight") 
		{
			fnForceVertexLight();
		}
		// Takes this object's Light if Start did not, retries the settings lookup, and at level 4
		// or above replaces soft shadows with none while the camera is zoomed in.
		if (this.SettingsUpdate == "lighting") 
		{
			if ((!(((bool) this.TheLight))) && (((bool) this.light))) 
			{
				this.TheLight = this.light;
			}
			if (!(RuntimeServices.ToBool(this.LocalSettingsScript))) 
			{
				FindLocalSettings();
			}
			if ((((this.ZoomShadowsAdjust && (RuntimeServices.ToBool(this.LocalSettingsScript))) && ((bool) Camera.main)) && ((bool) this.TheLight))) 
			{
				this.iLighting = RuntimeServices.UnboxInt32(RuntimeServices.GetProperty(this.LocalSettingsScript, "iLighting"));
				if (!(this.iLighting < 4)) 
				{
					if (!(Camera.main.fieldOfView > 30)) 
					{
						this.TheLight.shadows = LightShadows.None;
					}
					else
					{
						this.TheLight.shadows = LightShadows.Soft;
					}
				}
			}
		}
		// While zoomed in, the heightmap error is forced to 133; zoomed out, TerrainAdjust
		// restores the value for the terrain level, which is reread every frame.
		if ((this.SettingsUpdate == "grass") && this.ZoomTerrainAdjust) 
		{
			if (!(RuntimeServices.ToBool(this.LocalSettingsScript))) 
			{
				FindLocalSettings();
			}
			if ((!(RuntimeServices.ToBool(this.TheTerrain))) && (RuntimeServices.ToBool(this.LocalSettingsScript))) 
			{
				this.TheTerrain = RuntimeServices.GetProperty(this.LocalSettingsScript, "TheTerrain");
			}
			if (((RuntimeServices.ToBool(this.LocalSettingsScript) && ((bool) Camera.main)) && (RuntimeServices.ToBool(this.TheTerrain)))) 
			{
				this.iTerrain = RuntimeServices.UnboxInt32(RuntimeServices.GetProperty(this.LocalSettingsScript, "iTerrain"));
				if (!(Camera.main.fieldOfView > 30)) 
				{
					RuntimeServices.SetProperty(this.TheTerrain, "heightmapPixelError", 133);
				}
				else
				{
					TerrainAdjust();
				}
			}
		}
	}

	/// <summary>
	/// Forces per-vertex rendering, writing the mode only when it differs, and sets intensity to
	/// 0.9 with effects level 1 or more and 1 otherwise. Shadows are left as they are. Needs
	/// TheLight, which Start takes from this object.
	/// </summary>
	public void fnForceVertexLight()
	{
		if ((UnityEngine.Object) this.TheLight) 
		{
			if (!(this.TheLight.renderMode == LightRenderMode.ForceVertex)) 
			{
				this.TheLight.renderMode = LightRenderMode.ForceVertex;
			}
			if (!(this.iExtraEffects1 < 1)) 
			{
				this.TheLight.intensity = 0.9F;
			}
			else
			{
				this.TheLight.intensity = 1;
			}
		}
	}

	/// <summary>
	/// Only caches this object's Camera in TheCamera when none is held.
	/// </summary>
	public void BloomFlash()
	{
		if ((!(((UnityEngine.Object) this.TheCamera)) && ((bool) this.camera))) 
		{
			this.TheCamera = this.camera;
		}
	}

	/// <summary>
	/// Two delayed actions driven by counters. A counter at 1 or more advances once per frame and
	/// fires on reaching its limit, then rests at 0. The second counter enables TheCamera. Example
	/// for a bloom role: starting from 1 it reads 2, 3, 4, then 5 and fires. The first counter
	/// fires on reaching 3. It turns the threshold glow back on, and for bloom2 it also turns the
	/// other two effects off.
	/// </summary>
	public void BloomFlash2()
	{
		if (!(this.iBloomFlashTrigger2 < 1)) 
		{
			this.iBloomFlashTrigger2 = this.iBloomFlashTrigger2 + 1;
			if (this.SettingsUpdate == "bloom1") 
			{
				this.iBloomFlash2Max = 5;
			}
			if (this.SettingsUpdate == "bloom2") 
			{
				this.iBloomFlash2Max = 5;
			}
			if (!(this.iBloomFlashTrigger2 < this.iBloomFlash2Max)) 
			{
				this.iBloomFlashTrigger2 = 0;
				if ((!(((UnityEngine.Object) this.TheCamera)) && ((bool) this.camera))) 
				{
					this.TheCamera = this.camera;
				}
				if ((UnityEngine.Object) this.TheCamera) 
				{
					this.TheCamera.enabled = true;
				}
			}
		}
		if (!(this.iBloomFlashTrigger < 1)) 
		{
			this.iBloomFlashTrigger = this.iBloomFlashTrigger + 1;
			if (!(this.iBloomFlashTrigger < 3)) 
			{
				this.iBloomFlashTrigger = 0;
				if ((this.SettingsUpdate == "bloom1") && (RuntimeServices.ToBool(this.LocalBloom1a))) 
				{
					RuntimeServices.SetProperty(this.LocalBloom1a, "enabled", true);
				}
				if ((this.SettingsUpdate == "bloom2") && (RuntimeServices.ToBool(this.LocalBloom2a))) 
				{
					if (RuntimeServices.ToBool(this.LocalBloom2a)) 
					{
						RuntimeServices.SetProperty(this.LocalBloom2a, "enabled", false);
					}
					if (RuntimeServices.ToBool(this.LocalBloom2b)) 
					{
						RuntimeServices.SetProperty(this.LocalBloom2b, "enabled", false);
					}
					if (RuntimeServices.ToBool(this.LocalBloom2c)) 
					{
						RuntimeServices.SetProperty(this.LocalBloom2c, "enabled", true);
					}
				}
			}
		}
	}

	/// <summary>
	/// Caches this object's transform and light, finds the settings and records the screen size.
	/// Per role it then takes the terrain (grass) or the bloom components. ApplySettings runs last
	/// because the methods it calls use these cached references.
	/// </summary>
	public void Start()
	{
		this.TheGameObject = this.gameObject;
		this.TheTransform = this.transform;
		if ((UnityEngine.Object) this.light) 
		{
			this.TheLight = this.light;
		}
		FindLocalSettings();
		this.iLastScreenWidth = UnityEngine.Screen.width;
		this.iLastScreenHeight = UnityEngine.Screen.height;
		if ((this.SettingsUpdate == "grass") && (!(RuntimeServices.ToBool(this.TheTerrain)))) 
		{
			this.TheTerrain = this.GetComponent(typeof(UnityEngine.Terrain));
			if (RuntimeServices.ToBool(this.LocalSettingsScript)) 
			{
				RuntimeServices.SetProperty(this.LocalSettingsScript, "TheTerrain", this.TheTerrain);
			}
		}
		if ((this.SettingsUpdate == "bloom1") || (this.SettingsUpdate == "bloom2")) 
		{
			this.bLastFullscreen = UnityEngine.Screen.fullScreen;
		}
		if (this.SettingsUpdate == "bloom1") 
		{
			this.LocalBloom1a = this.GetComponent("GlowThresholdEffect");
		}
		if ((this.SettingsUpdate == "bloom2") && (RuntimeServices.EqualityOperator(this.LocalBloom2c, null))) 
		{
			this.LocalBloom2a = this.GetComponent("GlowEffectIsland");
			this.LocalBloom2b = this.GetComponent("ContrastStretchEffect");
			this.LocalBloom2c = this.GetComponent("GlowThresholdEffect");
			this.LocalFlareLayer = this.GetComponent("FlareLayer");
		}
		ApplySettings();
	}

	public void Main()
	{
	}
}
