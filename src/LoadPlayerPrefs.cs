/*
 * Copies saved state from PlayerPrefs into every listed item asset during Awake. This way, Start
 * methods in the same scene, such as the lootables list's filter, see the saved needed count and
 * favorite flag. The keys are the item name followed by CurrentCount or Favorite, matching what
 * the item rows write.
 */
using System.Collections.Generic;
using UnityEngine;

public class LoadPlayerPrefs : MonoBehaviour
{
    [SerializeField] public List<TarkovLootableObjectSO> allTarkovItems;
    private void Awake()
    {
        LoadPreferencesForAllItems();
    }
    private void LoadPreferencesForAllItems()
    {
        foreach (TarkovLootableObjectSO tarkovLootableObject in allTarkovItems)
        {
            var lootableCurrentCountString = tarkovLootableObject.lootableItemName.ToString() + "CurrentCount";
            // A missing key reads as 0, so an item that was never saved gets zero needed and is
            // not a favorite.
            tarkovLootableObject.lootableItemsNeeded = PlayerPrefs.GetInt(lootableCurrentCountString);
            if (PlayerPrefs.GetInt(tarkovLootableObject.lootableItemName.ToString() + "Favorite") == 0)
            {
                tarkovLootableObject.lootableItemFavorite = false;
            }
            else
            {
                tarkovLootableObject.lootableItemFavorite = true;
            }
        }
    }
    /// <summary>
    /// Performs the same two reads as the loop body, but for a single asset.
    /// </summary>
    private void LoadPreferenceForOne(TarkovLootableObjectSO tarkovLootableObjectSO)
    {
        var lootableCurrentCountString = tarkovLootableObjectSO.lootableItemName.ToString() + "CurrentCount";
        tarkovLootableObjectSO.lootableItemsNeeded = PlayerPrefs.GetInt(lootableCurrentCountString);

        if (PlayerPrefs.GetInt(tarkovLootableObjectSO.lootableItemName.ToString() + "Favorite") == 0)
        {
            tarkovLootableObjectSO.lootableItemFavorite = false;
        }
        else
        {
            tarkovLootableObjectSO.lootableItemFavorite = true;
        }
    }
}
