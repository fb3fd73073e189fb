/*
 * Empty serializable type that Unity can show and store as a field.
 */
using System;
using UnityEngine;

namespace Assets.Scripts {
	[Serializable]
	public class AudioFx {
	}
}
