// Stand-in for the standard water package's PlanarReflection and WaterBase: there is no renderer
// here, so a tile being drawn draws nothing.
using UnityEngine;

public class PlanarReflection : MonoBehaviour
{
	public void WaterTileBeingRendered(Transform tr, Camera currentCam) { }
}

public class WaterBase : MonoBehaviour
{
	public void WaterTileBeingRendered(Transform tr, Camera currentCam) { }
}
