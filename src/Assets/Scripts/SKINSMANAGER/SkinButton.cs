/*
 * Drives one entry in the skin list. SetData fills the price and stat text and picks which button,
 * sprites and selection marker to show. Buy and Equip make this skin current. Both pause the
 * SinScaler under this button and start the one under SkinsController.skins[skinID]. They also set
 * currSkinID and refresh all buttons through UpdateButtons. Once Save is loaded, they store 2 for
 * this skin in skinsStatus and reset any other 2 to 1.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class SkinButton : MonoBehaviour
{
    [Header("UI")]
    public TextMeshProUGUI statText;
    public TextMeshProUGUI priceText;
    public Image icoImage;
    [Space(5)]
    public Image bgImage;
    public Sprite bgImageActiveSprite;
    public Sprite bgImageDActiveSprite;
    [Space(5)]
    public GameObject selectedObj;
    [Space(5)]
    public GameObject equipButtonObj;
    public GameObject upgradeButtonObj;
    public Button upgradeButton;
    public Image buttonImage;
    public Sprite buttonImageActiveSprite;
    public Sprite buttonImageDActiveSprite;
    [Space(15)]
    public int skinID;

    public void SetData(ulong price, bool canbuy, bool bought, bool equiped, string statText)
    {
        priceText.text = IDGenerator.ParseResources(price.ToString());
        this.statText.text = statText;
        // Interactable follows canbuy alone. The upgrade object is hidden anyway when bought.
        upgradeButton.interactable = canbuy;
        SetActiveButton(canbuy, bought, equiped);
    }

    private void SetActiveButton(bool canBuy, bool bought, bool equiped)
    {
        // For a bought skin the equip button shows. The equipped one gets the inactive button
        // sprite, the active background and the selection marker, and the others get the reverse.
        if (bought)
        {
            upgradeButtonObj.SetActive(false);
            equipButtonObj.SetActive(true);

            if (equiped)
            {
                buttonImage.sprite = buttonImageDActiveSprite;

                bgImage.sprite = bgImageActiveSprite;

                selectedObj.SetActive(true);
            }
            else
            {
                buttonImage.sprite = buttonImageActiveSprite;

                bgImage.sprite = bgImageDActiveSprite;

                selectedObj.SetActive(false);
            }
        }
        else
        {
            // For a skin not bought, the upgrade button's sprite and price colour show whether it
            // can be afforded. The background and marker always show it as not selected.
            upgradeButtonObj.SetActive(true);
            equipButtonObj.SetActive(false);

            if (canBuy)
            {
                upgradeButton.image.sprite = buttonImageActiveSprite;
                priceText.color = Color.white;
            }
            else
            {
                upgradeButton.image.sprite = buttonImageDActiveSprite;
                priceText.color = Color.grey;
            }

            bgImage.sprite = bgImageDActiveSprite;

            buttonImage.sprite = buttonImageDActiveSprite;

            selectedObj.SetActive(false);
        }
    }

    public void Buy()
    {
        SinScaler scaler = GetComponentInChildren<SinScaler>();
        if (scaler != null)
        {
            scaler.SetActiveScaler(false);
        }

        GameObject skin = SkinsController.instance.skins[skinID];
        scaler = skin.GetComponentInChildren<SinScaler>();
        if (scaler != null)
        {
            scaler.SetActiveScaler(true);
        }

        SkinsController.instance.currSkinID = skinID;

        SkinsController.instance.UpdateButtons();

        // The loop demotes every 2 among the first skins.Count entries to 1. The last assignment
        // then leaves this skin as the only 2 in that range.
        if (Save.isLoaded)
        {
            Save.data.skinsStatus[skinID] = 1;

            for (int i = 0; i < SkinsController.instance.skins.Count; i++)
            {
                if(Save.data.skinsStatus[i] == 2)
                {
                    Save.data.skinsStatus[i] = 1;
                }
            }

            Save.data.skinsStatus[skinID] = 2;

            Save.Write();
        }
    }

    public void Equip()
    {
        ulong thisPrice = SkinsController.instance.prices[skinID];
        ulong money = Save.data.skins;
        // Example: with price 500 and 300 in Save.data.skins, it returns before any visual or
        // saved change.
        if (money < thisPrice)
        {
            return;
        }

        SinScaler scaler = GetComponentInChildren<SinScaler>();
        if (scaler != null)
        {
            scaler.SetActiveScaler(false);
        }

        GameObject skin = SkinsController.instance.skins[skinID];
        scaler = skin.GetComponentInChildren<SinScaler>();
        if (scaler != null)
        {
            scaler.SetActiveScaler(true);
        }

        SkinsController.instance.currSkinID = skinID;

        // This write to skinsStatus happens before the Save.isLoaded check, unlike the later ones.
        Save.data.skinsStatus[skinID] = 1;

        SkinsController.instance.UpdateButtons();

        if (Save.isLoaded)
        {
            for (int i = 0; i < SkinsController.instance.skins.Count; i++)
            {
                if (Save.data.skinsStatus[i] == 2)
                {
                    Save.data.skinsStatus[i] = 1;
                }
            }

            Save.data.skinsStatus[skinID] = 2;

            Save.Write();
        }
    }
}
