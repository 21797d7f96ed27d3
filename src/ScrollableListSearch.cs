/*
 * Filters items live as text is typed. Each change of the input field destroys the previous result
 * rows and spawns one row for every item whose lootableItemName contains the input, ignoring case.
 * The six lists are merged once in Awake without repeats and sorted by asset name, and the
 * listener captures that local list. Empty input matches every item, since every string contains
 * the empty string.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using TMPro;

public class ScrollableListSearch : MonoBehaviour
{
    [SerializeField] private GameObject listItemTemplate;
    [SerializeField] private Transform scrollableList;
    [SerializeField] private List<TarkovLootableObjectSO> headwearItemsList;
    [SerializeField] private List<TarkovLootableObjectSO> provisionsItemsList;
    [SerializeField] private List<TarkovLootableObjectSO> eyewearItemsList;
    [SerializeField] private List<TarkovLootableObjectSO> facewearItemsList;
    [SerializeField] private List<TarkovLootableObjectSO> barterItemsList;
    [SerializeField] private List<TarkovLootableObjectSO> medicalItemsList;
    [SerializeField] private Transform listItemTemplateParent;
    [SerializeField] private TMP_InputField searchTextField;
    private List<GameObject> listItems = new List<GameObject>();
    private void Awake()
    {
        List<TarkovLootableObjectSO> combinedAllItemsList = medicalItemsList
            .Union(headwearItemsList)
            .Union(provisionsItemsList)
            .Union(eyewearItemsList)
            .Union(facewearItemsList)
            .Union(barterItemsList)
            .OrderBy(o => o.name)
            .ToList();
        searchTextField.onValueChanged.AddListener(delegate (string input)
        {
            Debug.Log(input);
            RemoveAllListItems();
            GenerateItemsFromInput(combinedAllItemsList, input);
        });
    }

    /// <summary>
    /// Destroyed objects vanish at the end of the frame, but the list is cleared now so that the
    /// next search's rows are the only ones tracked.
    /// </summary>
    private void RemoveAllListItems()
    {
        foreach (GameObject listItem in listItems)
        {
            Destroy(listItem);
        }
        listItems.Clear();
    }
    private void GenerateItemsFromInput(List<TarkovLootableObjectSO> allItemsList, string stringInput)
    {
        foreach (TarkovLootableObjectSO lootableItem in allItemsList)
        {
            // Both sides are upper-cased, so "ab" matches "xAbx". Matches keep the sorted order.
            if (lootableItem.lootableItemName.ToString().ToUpper().Contains(stringInput.ToUpper()))
            {
                GameObject listItem = Instantiate(listItemTemplate, listItemTemplateParent);
                listItem.SetActive(true);
                listItem.GetComponent<ListItemTemplateGenerateList>().tarkovLootableObjectSO = lootableItem;
                listItems.Add(listItem);
            }
        }
    }
}
