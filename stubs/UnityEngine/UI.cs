// Stand-in for the Unity engine: UnityEngine.UI and EventSystems, keeping state only.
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
    }
    public class Text : Graphic {
        public string text = "";
    }
    public class Selectable : UIBehaviour { public bool interactable = true; }
    /// <summary>
    /// Button has no onClick event in this stub, unlike Unity's Button.
    /// </summary>
    public class Button : Selectable { }
    /// <summary>
    /// value is a plain field in this stub, so it is not clamped to 0..1 and raises no
    /// onValueChanged, unlike Unity's Scrollbar.
    /// </summary>
    public class Scrollbar : Selectable { public float value; }
}
