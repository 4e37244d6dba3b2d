/*
 * Each time the object is enabled, shows only the skin whose index matches the saved current car,
 * hides every other skin, and keeps the shown one in currentSkin.
 */
using UnityEngine;

public class PlayerCar : MonoBehaviour {

	public CarSkinElement[] cars;
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnEnable () {
		this.currentSkin = this.cars[DataManager.Instance.persistentObject.currentCar];

		int i = 0;
		foreach (CarSkinElement car in cars) {
			car.gameObject.SetActive(i == DataManager.Instance.persistentObject.currentCar);
			i++;
		}
	}

	internal CarSkinElement currentSkin;
}
