// A plain stand-in for the Unity engine: the UI components and pointer events the scripts use.
namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
		public Color color;
	}

	public class Image : Component
	{
		public Color color;
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
	}

	public interface IPointerClickHandler
	{
		void OnPointerClick(PointerEventData eventData);
	}

	public interface IPointerEnterHandler
	{
		void OnPointerEnter(PointerEventData eventData);
	}
}
