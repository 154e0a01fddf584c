// Stand-in for the Unity engine's UI module (UnityEngine.UI): the Image fields that the scripts set.
namespace UnityEngine.UI
{
	public class Image : Component
	{
		public Sprite sprite;
		public Color color = new Color(1, 1, 1);
		public float fillAmount = 1;
	}
}
