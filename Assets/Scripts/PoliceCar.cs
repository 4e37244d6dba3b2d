/*
 * Empty marker component; PoliceCarContainer checks for it to pick out police cars among its
 * children.
 */
using UnityEngine;

public class PoliceCar : MonoBehaviour {
}
