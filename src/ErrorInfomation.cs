/*
 * Only quits the application, through Application.Quit, when Quit is called.
 */
using UnityEngine;

public class ErrorInfomation : MonoBehaviour {
    public void Quit() {
        Application.Quit();
    }

}
