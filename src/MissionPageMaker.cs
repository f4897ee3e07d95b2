using UnityEngine;

/// <summary>
/// Builds the mission pages as its children.
/// </summary>
public class MissionPageMaker : MonoBehaviour {

	[SerializeField]
	private int _rowCount;
	public int rowCount { get { return _rowCount; } }
}
