/*
 * Keeps one scene-level instance, reachable through instance, whose two helpers toggle a
 * GameObject's active state: ButtonActive hides the given object and ButtonNotActive shows it.
 */
using UnityEngine;


public class ButtonManager : MonoBehaviour {
    private static ButtonManager _instance = null;
    public static ButtonManager instance {
        get {
            return _instance;
        }
    }

    public GameObject basePrefab;

    void Awake()
    {
        // A second copy destroys its own GameObject, so instance keeps the first one; this manager
        // is not marked to survive scene loads.
        if (_instance == null)
        {
            _instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void ButtonActive(GameObject button)
    {
        button.SetActive(false);
    }
    public void ButtonNotActive(GameObject button)
    {
        button.SetActive(true);
    }


}
