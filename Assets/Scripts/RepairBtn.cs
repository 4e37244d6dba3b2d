/*
 * Repair button adding no behaviour beyond its base button script.
 */
using UnityEngine;

public class RepairBtn : BaseUIButtonScript {

}
