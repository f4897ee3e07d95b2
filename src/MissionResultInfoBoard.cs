using UnityEngine;

/// <summary>
/// Receives the end of the mission result stamp effect.
/// </summary>
public class MissionResultInfoBoard : MonoBehaviour {

	public void ResultEffectEnd() {
		throw new System.NotImplementedException();
	}
}
