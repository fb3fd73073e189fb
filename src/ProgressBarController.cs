/*
 * Holds a reference to a UI slider set in the inspector.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProgressBarController : MonoBehaviour {

    public Slider slider;
}
