/*
 * Drives one item row. The row shows the assigned asset's name and icon, a needed count that the
 * minus and plus buttons keep between 0 and 500, and a star that toggles the favorite flag. Awake
 * only wires the buttons. Start runs after the spawning list has set tarkovLootableObjectSO, then
 * loads the saved count and draws the star. Each change is written both to PlayerPrefs, under keys
 * built from the item name, and to the shared asset that the list scripts filter on.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ListItemTemplateGenerateList : MonoBehaviour
{
    [SerializeField] private GameObject listItemTemplate;
    [SerializeField] private Image listItemSprite;
    [SerializeField] private TextMeshProUGUI listItemNameText;
    [SerializeField] private Button subtractCountButton;
    [SerializeField] private Button addCountButton;
    [SerializeField] private TextMeshProUGUI currentCountText;
    [SerializeField] public TarkovLootableObjectSO tarkovLootableObjectSO;
    [SerializeField] public Button starFavoriteImageButton;
    [SerializeField] public Image starFavoriteImageHolder;
    [SerializeField] public Sprite starFavoriteImageBlack;
    [SerializeField] public Sprite starFavoriteImageGold;
    public static ListItemTemplateGenerateList Instance 
    {
        get; private set;
    }
    public int currentCount;

    /// <summary>
    /// Each count click saves the count, redraws it and copies it into the asset's
    /// lootableItemsNeeded, in that order.
    /// </summary>
    private void Awake()
    {
        subtractCountButton.onClick.AddListener(() =>
        {
            SubtractCount();
            UpdateCurrentCountVisual();
            tarkovLootableObjectSO.lootableItemsNeeded = currentCount;
        });
        addCountButton.onClick.AddListener(() =>
        {
            AddCount();
            UpdateCurrentCountVisual();
            tarkovLootableObjectSO.lootableItemsNeeded = currentCount;
        });
        // ItemStarred flips the asset's flag first, so ChangeStarColour and SaveLootableFavorite
        // both see the new value.
        starFavoriteImageButton.onClick.AddListener(() =>
        {
            ItemStarred();
            ChangeStarColour();
            SaveLootableFavorite();
        });
    }

    /// <summary>
    /// The saved count is added to currentCount. A missing key reads as 0, so a never-saved item
    /// keeps its inspector value. For example, 0 plus a saved 3 shows 3.
    /// </summary>
    private void Start()
    {
        SetDefaults();
        currentCount += GetLootablesAmountFromSave();
        tarkovLootableObjectSO.lootableItemsNeeded = currentCount;
        UpdateCurrentCountVisual();
        GetLootablesFavoriteFromSave();
        SetFavorite(tarkovLootableObjectSO);
    }
    private void UpdateCurrentCountVisual()
    {
        currentCountText.text = currentCount.ToString();
    }
    /// <summary>
    /// Caps the count at 500, and at the cap nothing is changed or saved. For example, 499 becomes
    /// 500 and is saved, and a further click stays at 500.
    /// </summary>
    private int AddCount()
    {
        if (currentCount == 500)
        {
            return 500;
        }
        currentCount += 1;
        SaveLootablesAmount();
        return currentCount;
    }
    /// <summary>
    /// Floors the count at 0, so only a real change is written to PlayerPrefs.
    /// </summary>
    private int SubtractCount()
    {
        if (currentCount == 0)
        {
            return 0;
        }
        currentCount -= 1;
        SaveLootablesAmount();
        return currentCount;
    }
    public void SetLootableObject(TarkovLootableObjectSO lootableObject)
    {
        this.tarkovLootableObjectSO = lootableObject;
    }

    /// <summary>
    /// The key is the item name followed by CurrentCount, so items sharing a lootableItemName share
    /// one saved count. Save flushes to disk at once.
    /// </summary>
    private void SaveLootablesAmount()
    {
        PlayerPrefs.SetInt((tarkovLootableObjectSO.lootableItemName.ToString() + "CurrentCount"), currentCount);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Stores 1 or 0 under the item name followed by Favorite, the same key that LoadPlayerPrefs
    /// reads.
    /// </summary>
    private void SaveLootableFavorite()
    {
        var lootableItemNameAndFavorite = (tarkovLootableObjectSO.lootableItemName.ToString() + "Favorite");
        if (tarkovLootableObjectSO.lootableItemFavorite == true)
        {
            PlayerPrefs.SetInt(lootableItemNameAndFavorite, 1);
            PlayerPrefs.Save();
        }
        else
        {
            PlayerPrefs.SetInt(lootableItemNameAndFavorite, 0);
            PlayerPrefs.Save();
        }
    }
    private int GetLootablesAmountFromSave()
    {
        return PlayerPrefs.GetInt(tarkovLootableObjectSO.lootableItemName.ToString() + "CurrentCount");
    }
    /// <summary>
    /// Any nonzero stored value means favorite. A missing key reads as 0, which gives false.
    /// </summary>
    private bool GetLootablesFavoriteFromSave()
    {
        if (PlayerPrefs.GetInt(tarkovLootableObjectSO.lootableItemName.ToString() + "Favorite") == 0)
        {
            return false;
        }
        return true;
    }

    private void SetDefaults()
    {
        if (tarkovLootableObjectSO != null)
        {
            listItemNameText.text = tarkovLootableObjectSO.lootableItemName.ToString();
            listItemSprite.sprite = tarkovLootableObjectSO.lootableItemIcon;
        }
    }

    private void ItemStarred()
    {
        tarkovLootableObjectSO.lootableItemFavorite = !tarkovLootableObjectSO.lootableItemFavorite;
    }
    private void ChangeStarColour()
    {
        if (tarkovLootableObjectSO.lootableItemFavorite)
        {
            starFavoriteImageHolder.sprite = starFavoriteImageGold;
        }
        else
        {
            starFavoriteImageHolder.sprite = starFavoriteImageBlack;
        }
    }
    /// <summary>
    /// Makes the same gold or black choice as ChangeStarColour, but for a passed asset. Start uses
    /// it to draw the star from the asset's current flag.
    /// </summary>
    private void SetFavorite(TarkovLootableObjectSO tarkovLootableObject)
    {
        if (tarkovLootableObject.lootableItemFavorite)
        {
            starFavoriteImageHolder.sprite = starFavoriteImageGold;
        }
        else
        {
            starFavoriteImageHolder.sprite = starFavoriteImageBlack;
        }
    }
}
