/*
 * Each frame, shows the icon while the saved "InfoIndex" value (0 if unset) is below
 * MainButtonManager.nowInfo; PushButton5 there saves nowInfo, which hides it.
 */
using UnityEngine;

public class CheckNewInfo : MonoBehaviour {
    [SerializeField]
    private MainButtonManager mainButtonManager;
    [SerializeField]
    private GameObject icon;
	// Update is called once per frame
	void Update () {
	int index = PlayerPrefs.GetInt ("InfoIndex",0);
        icon.SetActive (index < mainButtonManager.nowInfo);
	PlayerPrefs.SetInt("InfoIndex",index);
		PlayerPrefs.Save();
	}
}
