/*
 * Hides the kirakira object group when CloseKiraKira is called.
 */
using UnityEngine;

public class MissionGroupResult : MonoBehaviour {

	[SerializeField]
	private GameObject kirakiraGroup;

	public void CloseKiraKira(){
		kirakiraGroup.SetActive (false);
	}
}
