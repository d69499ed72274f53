// Stand-in for the Unity engine's UI and event system (Text, Image, Button, ExecuteEvents): plain,
// with only the members that the game's scripts and the scenes call.
using System.Linq;

namespace UnityEngine.Events {

	public delegate void UnityAction ();

	public class UnityEvent {
		UnityAction listeners;

		public void AddListener (UnityAction call) {
			listeners += call;
		}

		public void Invoke () {
			listeners?.Invoke ();
		}
	}
}

namespace UnityEngine.UI {

	public class Text : Behaviour {
		public string text = "";
	}

	public class Image : Behaviour {
		public Sprite sprite;
	}

	public class Button : Behaviour {
		public Events.UnityEvent onClick = new Events.UnityEvent ();
	}
}

namespace UnityEngine.EventSystems {

	public interface IEventSystemHandler { }

	public class BaseEventData { }

	public static class ExecuteEvents {
		public delegate void EventFunction<T> (T handler, BaseEventData eventData);

		// target の T を実装したコンポーネントすべてに送る
		public static bool Execute<T> (GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler {
			T[] handlers = target.GetComponents<T> ();
			foreach (var h in handlers) functor (h, eventData);
			return handlers.Any ();
		}
	}
}
