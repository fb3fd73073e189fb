/*
 * Serializable holder for the pickup sound clips assigned in the inspector.
 */
using System;
using UnityEngine;

namespace Assets.Scripts {
	[Serializable]
	public class PlayerAudio {

		public AudioClip coinPickUp;
		public AudioClip fruitPickup;
	}
}
