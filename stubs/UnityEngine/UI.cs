// Stand-in for Unity's UI (UnityEngine.UI): the Text and Image that the scripts write to.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
	}
}
