/*
 * Pressing Escape shows the assigned endApp object; OffBoard hides it again and AppEnd quits the
 * application.
 */
using UnityEngine;

public class EndApp : MonoBehaviour {
    [SerializeField] GameObject endApp;
    void Update() {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            endApp.SetActive(true);
        }
    }

    public void OffBoard() {
        endApp.SetActive(false);
    }

    public void AppEnd() {
        Application.Quit();
    }
}
