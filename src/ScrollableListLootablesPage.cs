/*
 * Lists only items with a needed count above zero, with favorites first and each group in name
 * order, and filters them by six category toggles. Start merges all the category lists, builds the
 * rows, and subscribes to each toggle's OnButtonClicked. On a click, the selected markers'
 * activeSelf decides which lists are merged, and the rows are rebuilt. Filtering reads the assets'
 * in-memory values, so a row whose count drops to 0 stays visible until the next rebuild.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

public class ScrollableListLootablesPage : MonoBehaviour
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
    /// <summary>
    /// Read through activeSelf as each category's on or off state. These must be the same objects
    /// that the matching CategorySelected shows and hides.
    /// </summary>
    [SerializeField] private GameObject barterCategorySelected;
    [SerializeField] private GameObject eyewearCategorySelected;
    [SerializeField] private GameObject faceCoverCategorySelected;
    [SerializeField] private GameObject headwearCategorySelected;
    [SerializeField] private GameObject medicalCategorySelected;
    [SerializeField] private GameObject provisionsCategorySelected;
    [SerializeField] private CategorySelected barterCategory;
    [SerializeField] private CategorySelected eyewearCategory;
    [SerializeField] private CategorySelected facecoverCategory;
    [SerializeField] private CategorySelected headwearCategory;
    [SerializeField] private CategorySelected medicalCategory;
    [SerializeField] private CategorySelected provisionsCategory;
    /// <summary>
    /// Rows currently spawned, kept so that a rebuild can destroy them first.
    /// </summary>
    private List<GameObject> listItemsList = new List<GameObject>();
    /// <summary>
    /// All categories merged without repeats. Reused whenever no category is selected.
    /// </summary>
    private List<TarkovLootableObjectSO> combinedAllItemsList;
    private void Start()
    {
        // Union yields each reference once, so the repeats that the first Concat keeps between
        // medical and headwear are dropped too.
        combinedAllItemsList = medicalItemsList
            .Concat(headwearItemsList)
            .Union(provisionsItemsList)
            .Union(eyewearItemsList)
            .Union(facewearItemsList)
            .Union(barterItemsList)
            .OrderBy(o => o.name)
            .ToList();
        GenerateListItems(combinedAllItemsList);

        // Subscribed after the first build. Every toggle click rebuilds from all currently
        // selected categories, whichever button fired.
        barterCategory.OnButtonClicked += GenerateItemListFromCategoriesSelected;
        eyewearCategory.OnButtonClicked += GenerateItemListFromCategoriesSelected;
        facecoverCategory.OnButtonClicked += GenerateItemListFromCategoriesSelected;
        headwearCategory.OnButtonClicked += GenerateItemListFromCategoriesSelected;
        medicalCategory.OnButtonClicked += GenerateItemListFromCategoriesSelected;
        provisionsCategory.OnButtonClicked += GenerateItemListFromCategoriesSelected;
    }

    /// <summary>
    /// Old rows are destroyed at the end of the frame, but they are removed from listItemsList
    /// right away. Two passes over the same sorted list place favorites first. For example, sorted
    /// A (favorite, 2), B (not favorite, 1) and C (favorite, 0) give rows A then B, and C is
    /// skipped because it needs 0.
    /// </summary>
    private void GenerateListItems(List<TarkovLootableObjectSO> allItemsList)
    {
        Debug.Log("listItemsCount" + listItemsList.Count);
        if (listItemsList.Count > 0)
        {
            foreach (GameObject listItem in listItemsList) 
            {
                Debug.Log("Removing Item");
                Destroy(listItem);
            }
            listItemsList.Clear();
            
        }
        foreach (TarkovLootableObjectSO lootableItem in allItemsList)
        {
            if (lootableItem.lootableItemFavorite == true && lootableItem.lootableItemsNeeded > 0)
            {
                GameObject listItem = Instantiate(listItemTemplate, listItemTemplateParent);
                listItem.SetActive(true);
                listItem.GetComponent<ListItemTemplateGenerateList>().tarkovLootableObjectSO = lootableItem;
                listItemsList.Add(listItem);
            }
        }
        foreach (TarkovLootableObjectSO lootableItem in allItemsList)
        {
            if (lootableItem.lootableItemFavorite == false && lootableItem.lootableItemsNeeded > 0)
            {
                GameObject listItem = Instantiate(listItemTemplate, listItemTemplateParent);
                listItem.SetActive(true);
                listItem.GetComponent<ListItemTemplateGenerateList>().tarkovLootableObjectSO = lootableItem;
                listItemsList.Add(listItem);
            }
        }
    }

    /// <summary>
    /// Runs after CategorySelected has toggled its marker, so activeSelf already reflects the
    /// click. Union drops assets repeated across the selected categories, and the result is
    /// re-sorted by name because Union keeps first-seen order. For example, barter and medical both
    /// on, sharing one asset, list that asset once.
    /// </summary>
    private void GenerateItemListFromCategoriesSelected(object sender, EventArgs e)
    {
        var barterCategoryIsActive = barterCategorySelected.activeSelf;
        var eyewearCategoryIsActive = eyewearCategorySelected.activeSelf;
        var facecoverCategoryIsActive = faceCoverCategorySelected.activeSelf;
        var headwearCategoryIsActive = headwearCategorySelected.activeSelf;
        var provisionsCategoryIsActive = provisionsCategorySelected.activeSelf;
        var medicalCategoryIsActive = medicalCategorySelected.activeSelf;


        List<TarkovLootableObjectSO> selectedCategoriesItemsList = new List<TarkovLootableObjectSO>();
        if (barterCategoryIsActive)
        {
            selectedCategoriesItemsList = selectedCategoriesItemsList
                .Union(barterItemsList)
                .ToList();
        }
        if (eyewearCategoryIsActive)
        {
            selectedCategoriesItemsList = selectedCategoriesItemsList
                .Union(eyewearItemsList)
                .ToList();
        }
        if (facecoverCategoryIsActive)
        {
            selectedCategoriesItemsList = selectedCategoriesItemsList
                .Union(facewearItemsList)
                .ToList();
        }
        if (headwearCategoryIsActive)
        {
            selectedCategoriesItemsList = selectedCategoriesItemsList
                .Union(headwearItemsList)
                .ToList();
        }
        if (medicalCategoryIsActive)
        {
            selectedCategoriesItemsList = selectedCategoriesItemsList
                .Union(medicalItemsList)
                .ToList();
        }
        if (provisionsCategoryIsActive)
        {
            selectedCategoriesItemsList = selectedCategoriesItemsList
                .Union(provisionsItemsList)
                .ToList();
        }
        

        // With every category off, the full list is shown instead of nothing, and the empty
        // selection is discarded.
        if (!barterCategoryIsActive && !eyewearCategoryIsActive && !facecoverCategoryIsActive 
            && !headwearCategoryIsActive && !medicalCategoryIsActive && !provisionsCategoryIsActive)
        {
            GenerateListItems(combinedAllItemsList);
            return;
        }
        selectedCategoriesItemsList = selectedCategoriesItemsList
            .OrderBy(o => o.name)
            .ToList();
        GenerateListItems(selectedCategoriesItemsList);
    }
}
