using UnityEngine;

/// <summary>
/// Receives the end of the mission result stamp effect.
/// </summary>
public class MissionResultInfoBoard : MonoBehaviour {

	[SerializeField]
	private GameObject next;    //タップで次へ

	public void ResultEffectEnd() {
		next.SetActive(true);
	}
}
