/*
 * Sets particle budgets and main and tree visibility distances on LocalSettings from the iQuality
 * tier, and tier 0 also checks iLighting and iExtraEffects.
 */
using UnityEngine;

public partial class LocalSettings:MonoBehaviour
{
	public void fnParticleQualityUpdate()
	{
		// These defaults are written before the tier checks; every branch overwrites
		// MaxMaxVisibilityDistance, and all but tier 0 overwrite both minimum distances.
		MaxMaxVisibilityDistance = 90.0001f;
		MinMaxVisibilityDistance = 70.0001f;
		TreeMinMaxVisibilityDistance = 40.0001f;

		// Negative values satisfy iQuality <= 2 and take the next branch, and values above 4 take
		// the final branch.
		if (iQuality == 0)
		{
			MaxTotalActiveParticles = 30;
			MaxActiveFirePrefabs = 5;
			if (MinMaxVisibilityDistance < 70)
			{
				MinMaxVisibilityDistance = 70.0001f;
				TreeMinMaxVisibilityDistance = MinMaxVisibilityDistance - 20;
			}
			MinHighQualityDistance = 38;
			// With iLighting above 2 and extra effects enabled, tier 0 widens the tree maximum
			// from 50.0001 to 65.0001.
			bool richLighting = iLighting > 2 && iExtraEffects > 0;
			if (richLighting)
			{
				MaxMaxVisibilityDistance = 90.0001f;
				TreeMaxMaxVisibilityDistance = 65.0001f;
			}
			else
			{
				MaxMaxVisibilityDistance = 80.0001f;
				TreeMaxMaxVisibilityDistance = 50.0001f;
			}
		}
		else if (iQuality <= 2)
		{
			MaxTotalActiveParticles = 20;
			MaxActiveFirePrefabs = 5;
			MinMaxVisibilityDistance = 60.0001f;
			// The tree minimum trails the main minimum by 20, so 60.0001 gives 40.0001.
			TreeMinMaxVisibilityDistance = MinMaxVisibilityDistance - 20;
			MinHighQualityDistance = 35;
			MaxMaxVisibilityDistance = 90.0001f;
			TreeMaxMaxVisibilityDistance = 50.0001f;
		}
		else if (iQuality <= 3)
		{
			MaxTotalActiveParticles = 20;
			MaxActiveFirePrefabs = 5;
			MinMaxVisibilityDistance = 70.0001f;
			TreeMinMaxVisibilityDistance = MinMaxVisibilityDistance - 20;
			MinHighQualityDistance = 35;
			MaxMaxVisibilityDistance = 90.0001f;
			TreeMaxMaxVisibilityDistance = 50.0001f;
		}
		else if (iQuality <= 4)
		{
			MaxTotalActiveParticles = 30;
			MaxActiveFirePrefabs = 5;
			MinMaxVisibilityDistance = 80.0001f;
			TreeMinMaxVisibilityDistance = MinMaxVisibilityDistance - 20;
			MinHighQualityDistance = 38;
			MaxMaxVisibilityDistance = 90.0001f;
			TreeMaxMaxVisibilityDistance = 60.0001f;
		}
		else
		{
			MaxTotalActiveParticles = 30;
			MaxActiveFirePrefabs = 5;
			MinMaxVisibilityDistance = 89.0001f;
			TreeMinMaxVisibilityDistance = MinMaxVisibilityDistance - 20;
			MinHighQualityDistance = 38;
			MaxMaxVisibilityDistance = 90.0001f;
			TreeMaxMaxVisibilityDistance = 65.0001f;
		}
	}
}
