// Stand-in for Unity's UI (not Unity): the graphics keep their colour and text; nothing is drawn.
namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text;
	}

	public class Image : Graphic { }

	public class Slider : MonoBehaviour { }
}
