// Stand-in for Unity's UI (Text, Slider) and for TextMesh Pro, whose namespace the level script
// names but does not use.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = string.Empty;
		public Color color = Color.white;
		public int fontSize = 14;
	}

	public class Slider : Behaviour
	{
		public float value;
	}
}

namespace TMPro
{
}
