/*
 * Serializable group of effect prefabs for dust, sparkle and explosion.
 */
using UnityEngine;

[System.Serializable]
public class SFX {
	public GameObject sfx_player_dust;
	public GameObject sfx_sparkle_effect;
	public GameObject sfx_explode;
}
