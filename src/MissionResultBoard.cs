using UnityEngine;

/// <summary>
/// Mission part of the result screen.
/// </summary>
public class MissionResultBoard : MonoBehaviour {

	public void SetUp() {
		throw new System.NotImplementedException();
	}

	public void MissionResultBaordUpdate() {
		throw new System.NotImplementedException();
	}
}
