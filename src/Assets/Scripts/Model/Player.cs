/*
 * Serializable movement and ground-check settings for the player, edited in the inspector.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Model {
	[Serializable]
	public class Player {
		public float jumpPower;
		public LayerMask groundLayer;
		public Transform playerFoot;
		public float movementSpeed;
	}
}
