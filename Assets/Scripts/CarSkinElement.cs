using UnityEngine;

// Marks one car body of PlayerCar.cars.
public class CarSkinElement : MonoBehaviour {
}
