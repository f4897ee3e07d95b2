/*
 * Keeps a stamina count that Awake loads from SaveData, defaulting to 0.
 */
using UnityEngine;

/// <summary>
/// Stamina.
/// </summary>
public class StaminaManager : MonoBehaviour
{
    private static StaminaManager _instance;
    public static StaminaManager instance { get { return _instance; } }

    private const string SAVE_KEY = "StaminaKey";
    private int stamina;    //力の数

    private void Awake()
    {
        _instance = this;
        stamina = SaveData.instance.LoadInt(SAVE_KEY, 0);
    }

    public void AddStamina(int num)
    {
        // A negative num lowers the count, and every change is saved and committed at once.
        stamina += num;
        SaveData.instance.Save(SAVE_KEY, stamina);
    }
}
