/*
 * Once, in Start, puts each listed particle system's renderer on the "Player" sorting layer at
 * order 4.
 */
using UnityEngine;
using System.Collections.Generic;

public class ParticlePositioner : MonoBehaviour {

	public List<ParticleSystem> systems;

	void Start () {
		foreach(ParticleSystem system in systems)
		{
			system.renderer.sortingLayerName = "Player";
			system.renderer.sortingOrder = 4;
		}
	}

	// Update is called once per frame
	void Update () {
	
	}


}
