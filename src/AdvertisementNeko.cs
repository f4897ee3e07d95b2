using UnityEngine;

/// <summary>
/// Neither Start nor Update does anything yet.
/// </summary>
public class AdvertisementNeko : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
