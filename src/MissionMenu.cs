using UnityEngine;

/// <summary>
/// Mission selection screen.
/// </summary>
public class MissionMenu : MonoBehaviour {

	public void SelectMission(GameObject button, int id) {
		throw new System.NotImplementedException();
	}
}
