/*
 * Shows and buys engine, brake and tow upgrades stored in PlayerData. Each upgrade list holds
 * prices indexed by the current level, so the price shown is the cost of the next level. Buying
 * checks that the level is below the list length and that the price fits within Gold, then pays,
 * raises the level, refreshes the panel and saves. The panel also refreshes each time it is
 * enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeController : MonoBehaviour
{
    public Text moneyText;
    public Text engineText, breaksText, towText;
    public Text engineLevelText, breaksLevelText, towLevelText;
    public Button engineButton, breaksButton, towButton;

    void OnEnable()
    {
        UpdateValues();
    }

    private void UpdateValues()
    {
        moneyText.text = PlayerData.Gold.ToString();
        engineText.text = PlayerData.EngineUpgrade[PlayerData.engineLevel].ToString();
        breaksText.text = PlayerData.BreaksUpgrade[PlayerData.breaksLevel].ToString();
        towText.text = PlayerData.TowUpgrade[PlayerData.towLevel].ToString();
        engineLevelText.text = "LEVEL " + PlayerData.engineLevel;
        breaksLevelText.text = "LEVEL " + PlayerData.breaksLevel;
        towLevelText.text = "LEVEL " + PlayerData.towLevel;

        // A level equal to the list length means every upgrade has been bought, so the button is
        // disabled.
        if(PlayerData.engineLevel == PlayerData.EngineUpgrade.Count)
        {
            engineButton.interactable = false;
        }
        else
        {
            engineButton.interactable = true;
        }

        if (PlayerData.breaksLevel == PlayerData.BreaksUpgrade.Count)
        {
            breaksButton.interactable = false;
        }
        else
        {
            breaksButton.interactable = true;
        }

        if (PlayerData.towLevel == PlayerData.TowUpgrade.Count)
        {
            towButton.interactable = false;
        }
        else
        {
            towButton.interactable = true;
        }
    }

    public void UpgradeEngine()
    {
        // Example: with 500 gold and a level-1 price of 300, gold drops to 200 and the level
        // becomes 2; with too little gold, nothing changes and nothing is saved.
        if(PlayerData.engineLevel < PlayerData.EngineUpgrade.Count && PlayerData.EngineUpgrade[PlayerData.engineLevel] <= PlayerData.Gold)
        {
            PlayerData.Gold -= PlayerData.EngineUpgrade[PlayerData.engineLevel];
            PlayerData.engineLevel++;
            UpdateValues();
            PlayerData.instance.SaveData();
        }
    }

    public void UpgradeBreaks()
    {
        // This follows the same rule as UpgradeEngine, using the brake price list.
        if (PlayerData.breaksLevel < PlayerData.BreaksUpgrade.Count && PlayerData.BreaksUpgrade[PlayerData.breaksLevel] <= PlayerData.Gold)
        {
            PlayerData.Gold -= PlayerData.BreaksUpgrade[PlayerData.breaksLevel];
            PlayerData.breaksLevel++;
            UpdateValues();
            PlayerData.instance.SaveData();
        }
    }

    public void UpgradeTow()
    {
        // This follows the same rule as UpgradeEngine, using the tow price list.
        if (PlayerData.towLevel < PlayerData.TowUpgrade.Count && PlayerData.TowUpgrade[PlayerData.towLevel] <= PlayerData.Gold)
        {
            PlayerData.Gold -= PlayerData.TowUpgrade[PlayerData.towLevel];
            PlayerData.towLevel++;
            UpdateValues();
            PlayerData.instance.SaveData();
        }
    }
}
