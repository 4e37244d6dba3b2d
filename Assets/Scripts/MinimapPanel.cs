using UnityEngine;
/// <summary>
/// Minimap panel class.
/// </summary>
public class MinimapPanel : MonoBehaviour 
{
}
