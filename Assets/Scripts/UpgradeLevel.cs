/*
 * Applies the current car's chosen colour material when enabled, reading the colour index and
 * upgrade level from DataManager's persistent object.
 */
using UnityEngine;

public class UpgradeLevel : MonoBehaviour {


	public GameObject[] upgradeLevels;
	public Material[] colorMaterial;
	public Renderer[] carMesh;
	public GameObject extraColliders;

	void OnEnable()
	{
		// When there are several meshes, the current upgrade chooses which one is recoloured.
		if(carMesh.Length > 1)
			carMesh[DataManager.Instance.persistentObject.currentUpgrade].sharedMaterial = colorMaterial[DataManager.Instance.persistentObject.carColor[DataManager.Instance.persistentObject.currentCar]];
		else
			carMesh[0].sharedMaterial = colorMaterial[DataManager.Instance.persistentObject.carColor[DataManager.Instance.persistentObject.currentCar]];
	}
}
