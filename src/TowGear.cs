/*
 * Drives the player's gearbox from a two-position scrollbar. The value is rounded, so 0 selects
 * automatic forward gears and any other result selects reverse; for example, 0.4 means automatic
 * and 0.6 means reverse. The button flips the value between 0 and 1, which raises onValueChanged
 * and takes the same path.
 */
using UnityEngine.UI;
using UnityEngine;

public class TowGear : MonoBehaviour
{
    public Scrollbar gearBoxScrollbar;
    public Button gearBoxButton;

    RCCCarControllerV2 rcc;

    void Start()
    {
        rcc = GameManager.instance.player.GetComponent<RCCCarControllerV2>();
        gearBoxScrollbar.onValueChanged.RemoveAllListeners();
        gearBoxScrollbar.onValueChanged.AddListener((value) =>
        {
            ChangeGear(value);
        });

        gearBoxButton.onClick.RemoveAllListeners();
        gearBoxButton.onClick.AddListener(() =>
        {
            gearBoxScrollbar.value = (gearBoxScrollbar.value == 0) ? 1 : 0;
        });
    }

    private void ChangeGear(float val)
    {
        // Mathf.RoundToInt rounds halves to even, so exactly 0.5 gives 0 and selects automatic.
        int val_int = Mathf.RoundToInt(val);

        switch (val_int)
        {
            case 0:
                {
                    rcc.changingGear = false;
                    rcc.automaticGear = true;
                    rcc.reverseGear = false;
                    break;
                }
            default:
                {
                    rcc.changingGear = false;
                    rcc.automaticGear = false;
                    rcc.reverseGear = true;
                    break;
                }
        }
    }
}
