using UnityEngine;

/// <summary>
/// Cipher component of the SaveData object.
/// </summary>
public class Rijndael : MonoBehaviour {
}
