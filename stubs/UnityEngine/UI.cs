// Stand-in for the Unity engine: UnityEngine.UI, Events and EventSystems, keeping state only.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events {
    public delegate void UnityAction();
    public class UnityEvent {
        readonly List<UnityAction> calls = new();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void RemoveListener(UnityAction call) => calls.Remove(call);
        public void RemoveAllListeners() => calls.Clear();
        public void Invoke() { foreach (var c in calls.ToArray()) c(); }
    }
}

namespace UnityEngine.EventSystems {
    public abstract class UIBehaviour : MonoBehaviour { }
    public class EventSystem : UIBehaviour { }
}

namespace UnityEngine.UI {
    using UnityEngine.EventSystems;

    public class Graphic : UIBehaviour { public Color color = Color.white; }
    public class Image : Graphic {
        public Sprite sprite;
        public float fillAmount = 1f;
        public bool preserveAspect;
        public void SetNativeSize() { }
    }
    public class Text : Graphic {
        public string text = "";
        public int fontSize = 14;
    }
    public class Selectable : UIBehaviour { public bool interactable = true; }
    public class Button : Selectable {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
    public class Scrollbar : Selectable { public float value; }
}
