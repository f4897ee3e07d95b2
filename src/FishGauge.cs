/*
 * Shows the player's fish count from PlayerDataManager in a child Text, refreshed every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class FishGauge : MonoBehaviour {

    private Text text;//参照
    public const int FISHGAUGE_MAX = 9999999;

    void Awake() {
        text = GetComponentInChildren<Text>();
    }

    void Update() {
        int num = PlayerDataManager.instance.fishNum;
        // Caps only the shown value at seven nines; the stored count is not changed.
        if (num > FISHGAUGE_MAX) {
            num = FISHGAUGE_MAX;
        }
        text.text = string.Empty + num;
    }
}
