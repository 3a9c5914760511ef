using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UpgradeButton : MonoBehaviour
{
    public TextMeshProUGUI priceText;
    public TextMeshProUGUI levelText;
    public Button button;
    public HelpArrows helpArrows;

    public void SetData(ulong price, int level, bool canBuy, bool isLast)
    {
        priceText.text = isLast ? "MAX" : IDGenerator.ParseResources(price.ToString());
        levelText.text = (level + 1).ToString();
        button.interactable = canBuy;
    }
}
