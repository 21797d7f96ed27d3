/*
 * Builds one row per item from six category lists by cloning a template under a parent during
 * Awake. Concat keeps repeats, so an asset present in two lists gets two rows. Each clone receives
 * its asset before its own Start reads it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using TMPro;

public class ScrollableListAllItemsPage : MonoBehaviour
{
    [SerializeField] private GameObject listItemTemplate;
    [SerializeField] private Transform scrollableList;
    [SerializeField] private List<TarkovLootableObjectSO> lootItemsList;
    [SerializeField] private List<TarkovLootableObjectSO> headwearItemsList;
    [SerializeField] private List<TarkovLootableObjectSO> provisionsItemsList;
    [SerializeField] private List<TarkovLootableObjectSO> eyewearItemsList;
    [SerializeField] private List<TarkovLootableObjectSO> facewearItemsList;
    [SerializeField] private List<TarkovLootableObjectSO> barterItemsList;
    [SerializeField] private Transform listItemTemplateParent;
    [SerializeField] private TextMeshProUGUI searchTextField;

    private void Awake()
    {
        // Sorts by the asset object's name, not by lootableItemName, so the display order follows
        // asset names.
        List<TarkovLootableObjectSO> allItemsCombinedList = lootItemsList
            .Concat(headwearItemsList).Concat(provisionsItemsList).Concat(eyewearItemsList)
            .Concat(facewearItemsList)
            .Concat(barterItemsList)
            .OrderBy(o => o.name).ToList();
        GenerateAllListItems(allItemsCombinedList);
    }

    private void Start()
    {
    }

    private void GenerateAllListItems(List<TarkovLootableObjectSO> allItemsList)
    {
        foreach (TarkovLootableObjectSO lootableItem in allItemsList)
        {
            GameObject listItem = Instantiate(listItemTemplate, listItemTemplateParent);
            listItem.SetActive(true);
            // Assigned right after Instantiate. The row's Start then loads this asset's saved
            // count and star.
            listItem.GetComponent<ListItemTemplateGenerateList>().tarkovLootableObjectSO = lootableItem;
        }
    }
}
