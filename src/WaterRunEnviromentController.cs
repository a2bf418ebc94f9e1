using UnityEngine;

/// <summary>
/// The water-run tunnel. It ends where the environment's own renderer bounds end along z.
/// </summary>
public class WaterRunEnviromentController : MonoBehaviour {

	public float getTunnelLength()
	{
		return renderer.bounds.max.z;
	}
}
