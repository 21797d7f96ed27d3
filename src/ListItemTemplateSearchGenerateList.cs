/*
 * Drives one item row with a name, an icon, a count from 0 to 500 and a favorite star. Awake wires
 * the three buttons, and Start loads the saved count and draws the star once
 * tarkovLootableObjectSO is set. Count and favorite changes go both into the shared asset and into
 * PlayerPrefs, keyed by the item name plus CurrentCount or Favorite.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ListItemTemplateSearchGenerateList : MonoBehaviour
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
    public static ListItemTemplateSearchGenerateList Instance
    {
        get; private set;
    }
    public int currentCount;

    /// <summary>
    /// Registered before Start. A count click saves the count, redraws the text and copies the
    /// count into lootableItemsNeeded.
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
        // The favorite flag is toggled before the star is redrawn and saved, so both of those
        // steps use the new value.
        starFavoriteImageButton.onClick.AddListener(() =>
        {
            ItemStarred();
            ChangeStarColour();
            SaveLootableFavorite();
        });
    }

    /// <summary>
    /// The saved count is added to whatever currentCount holds. PlayerPrefs.GetInt returns 0 for an
    /// unknown key, so an unsaved item keeps its starting value.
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
    /// Stops at exactly 500 without saving, so 500 is the highest count a click can reach. For
    /// example, 499 becomes 500 and the next click leaves it there.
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
    /// Stops at 0 without saving, so the count never goes negative through this button.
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
    /// Items with the same lootableItemName write to the same CurrentCount key, so they share one
    /// saved amount.
    /// </summary>
    private void SaveLootablesAmount()
    {
        PlayerPrefs.SetInt((tarkovLootableObjectSO.lootableItemName.ToString() + "CurrentCount"), currentCount);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// The flag is saved as 1 for true and 0 for false.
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
    /// A missing key reads as 0, so an item never starred loads as not favorite.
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
    /// Picks the gold sprite for a favorite and the black one otherwise, based on the passed asset
    /// rather than the field.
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
