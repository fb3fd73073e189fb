// Stand-in for the Unity engine: the UI components the scripts use.
namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
		public Color color = Color.black;
	}

	public class Button : Behaviour {
	}

	public class Slider : Behaviour {
		public float value;
	}
}
