using UnityEngine;

/// <summary>
/// Holds no behaviour; the halo field is never assigned.
/// </summary>
public class TunnelLightPositioner : MonoBehaviour {

	private Behaviour haloComponent;

	void Start () {
	}

	// Update is called once per frame
	void Update () {
	
	}
}
