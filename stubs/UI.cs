// Stand-in for Unity's UI, event-system and in-app-purchase types, and for TextMesh Pro's text.
using UnityEngine;

namespace UnityEngine.UI {
	/// <summary>
	/// A plain Component here, while Unity's Image, Text and Button are MonoBehaviours.
	/// </summary>
	public class Image : Component {
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Text : Component {
		public string text = "";
	}

	public class Button : Component {
		public bool interactable = true;
	}
}

namespace UnityEngine.EventSystems {
	public class PointerEventData { }

	public interface IBeginDragHandler {
		void OnBeginDrag(PointerEventData eventData);
	}

	public interface IDragHandler {
		void OnDrag(PointerEventData eventData);
	}

	public interface IEndDragHandler {
		void OnEndDrag(PointerEventData eventData);
	}
}

namespace UnityEngine.Purchasing {
	public class Product { }

	public class PurchaseEventArgs { }

	public enum PurchaseFailureReason { Unknown }
}

namespace TMPro {
	public class TextMeshProUGUI : Component {
		public string text = "";
		public Color color = Color.white;
	}
}
