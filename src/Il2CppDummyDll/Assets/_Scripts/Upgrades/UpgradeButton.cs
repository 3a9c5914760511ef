/*
 * Shows MAX for the last level, otherwise the shortened price (1500 as "1.5K"), and enables the
 * button only when it can be bought.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UpgradeButton : MonoBehaviour
{
    public TextMeshProUGUI priceText;
    public Button button;
    public HelpArrows helpArrows;

    public void SetData(ulong price, bool canBuy, bool isLast)
    {
        priceText.text = isLast ? "MAX" : IDGenerator.ParseResources(price.ToString());
        button.interactable = canBuy;
    }
}
