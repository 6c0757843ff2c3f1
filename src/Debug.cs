/*
 * Cycles debug render settings on key release: 0 switches the primary light between forced pixel
 * and vertex lighting, 9 rotates which of three water children is active, and 8 switches terrain
 * detail distance between 90 and 0.
 */
using UnityEngine;

[System.Serializable]
public class Debug : MonoBehaviour
{
	public Transform PrimaryLight;
	public Transform WaterNode;
	
	int iDebbugSettings1 = 0;
	int iDebbugSettings2 = 0;
	int iDebbugSettings3 = 0;

	public void Update()
	{
		if(Input.GetKeyUp("0"))
		{
			iDebbugSettings1++;
			// Wraps to 1, not 0, so after the first press the counter alternates 1 and 2 (pixel,
			// then vertex).
			if(iDebbugSettings1 > 2) iDebbugSettings1 = 1;
			if(iDebbugSettings1 == 1) PrimaryLight.light.renderMode = LightRenderMode.ForcePixel;
			else PrimaryLight.light.renderMode = LightRenderMode.ForceVertex;
		}
		
		if(Input.GetKeyUp("9"))
		{
			iDebbugSettings2++;
			if(iDebbugSettings2 > 3) iDebbugSettings2 = 0;
	
			// All three children are hidden first; state 0 leaves them off, and states 1, 2, 3
			// show child 1, 2, 0.
			WaterNode.GetChild(0).gameObject.SetActiveRecursively(false);
			WaterNode.GetChild(1).gameObject.SetActiveRecursively(false);
			WaterNode.GetChild(2).gameObject.SetActiveRecursively(false);
			if(iDebbugSettings2 == 1) WaterNode.GetChild(1).gameObject.SetActiveRecursively(true);
			else if(iDebbugSettings2 == 2) WaterNode.GetChild(2).gameObject.SetActiveRecursively(true);
			else if(iDebbugSettings2 == 3) WaterNode.GetChild(0).gameObject.SetActiveRecursively(true);
		}
		
		if(Input.GetKeyUp("8"))
		{
			iDebbugSettings3++;
			if(iDebbugSettings3 > 2) iDebbugSettings3 = 1;
			if(iDebbugSettings3 == 1)
			{
				Terrain.activeTerrain.detailObjectDistance = 90;
				Terrain.activeTerrain.treeDistance = 0;
			}
			else
			{
				Terrain.activeTerrain.detailObjectDistance = 0;
				Terrain.activeTerrain.treeDistance = 0;
			}
		}
	}
}
