/*
 * Reads the mission number from the child Text named "num" and, in MAIN mode, passes this button
 * and that id to MissionMenu.SelectMission.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionButton : MonoBehaviour {

	public enum Mode
	{
		MAIN,
		RESULT,
	}

	public Mode mode;

	/// <summary>
	/// ミッションボタンを押した際の処理
	/// </summary>
	public void PushMissionButton() 
	{
			string s_num = gameObject.transform.Find("num").GetComponent<Text>().text;
			// int.Parse throws if the label is not a whole number, so the "num" text must hold
			// only digits.
			int id = int.Parse(s_num);
			switch (mode) {
			case Mode.MAIN:
				FindObjectOfType<MissionMenu> ().SelectMission (gameObject,id);
				break;
			case Mode.RESULT:
				// RESULT mode ignores presses.
				break;
			}
	}
}
