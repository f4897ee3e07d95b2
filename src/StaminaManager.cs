using UnityEngine;

/// <summary>
/// Stamina.
/// </summary>
public class StaminaManager : MonoBehaviour
{
    private static StaminaManager _instance;
    public static StaminaManager instance { get { return _instance; } }

    private void Awake()
    {
        _instance = this;
    }

    public void AddStamina(int num)
    {
        throw new System.NotImplementedException();
    }
}
