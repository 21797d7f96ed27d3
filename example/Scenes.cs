// The four scenes of the build list, built in code as the engine would load them from scene files:
// the objects, their components, and the serialized fields set by name.
using System;
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        // Filling the list only while it is empty keeps the build indexes fixed when Start runs
        // again in the same process, as every test does.
        if (SceneManager.buildList.Count == 0)
        {
            // The order of these adds is the build index, and Player.Start loads index 0, so
            // WelcomePage opens first.
            SceneManager.buildList.Add(("WelcomePage", WelcomePage));
            SceneManager.buildList.Add(("LootablesPage", LootablesPage));
            SceneManager.buildList.Add(("AllItemsPage", AllItemsPage));
            SceneManager.buildList.Add(("LoadingScreen", LoadingScreen));
        }
    }

    private static void WelcomePage()
    {
        var page = Page<TabListWelcomePage>();
        Add<SetResolution>(page.gameObject);
        // The start-up test expects saved counts and favourites to appear on these shared assets
        // once the page has started.
        Add<LoadPlayerPrefs>(page.gameObject, ("allTarkovItems", Items.All));
        var search = Make("Search", page).AddComponent<TMP_InputField>();
        var list = Make("List", page);
        // The row template sits under the page, not under List, and is inactive, so neither
        // Player.Show nor a click ever reaches it.
        Set(Add<ScrollableListSearch>(list, ("listItemTemplate", Row(page)), ("listItemTemplateParent", list.transform), ("searchTextField", search)),
            Categories("medicalItemsList"));
        Add<SaveToJson>(page.gameObject, ("saveButton", MakeButton("Save", page)));
        Add<LoadFromJson>(page.gameObject, ("loadButton", MakeButton("Load", page)));
    }

    private static void LootablesPage()
    {
        var page = Page<TabListLootablesPage>();
        var categories = Make("Categories", page);
        var fields = new List<(string, object)>(Categories("medicalItemsList"));
        // Each category needs two spellings because the field names differ; for example,
        // ("Facecover", "faceCover") gives faceCoverCategorySelected and facecoverCategory, while
        // the button is named Facecover for `click Facecover`.
        foreach (var (name, marker) in new[] { ("Barter", "barter"), ("Eyewear", "eyewear"), ("Facecover", "faceCover"), ("Headwear", "headwear"), ("Medical", "medical"), ("Provisions", "provisions") })
        {
            var button = MakeButton(name, categories.transform);
            // The tests read this Selected child, shown under its button, to tell which categories
            // are chosen.
            var selected = Make("Selected", button.gameObject.transform);
            fields.Add((marker + "CategorySelected", selected));
            fields.Add((name.ToLower() + "Category", Add<CategorySelected>(button.gameObject, ("button", button), ("selected", selected))));
        }
        var list = Make("List", page);
        fields.Add(("listItemTemplate", Row(page)));
        fields.Add(("listItemTemplateParent", list.transform));
        // All twenty fields (six lists, two per category, the template and its parent) go on the
        // list component, so each name must exist on ScrollableListLootablesPage or Set throws.
        Set(list.AddComponent<ScrollableListLootablesPage>(), fields.ToArray());
    }

    private static void AllItemsPage()
    {
        var page = Page<TabListAllItemsPage>();
        var list = Make("List", page);
        // Its lootItemsList holds the Medical items, the one category it has no other list for.
        Set(Add<ScrollableListAllItemsPage>(list, ("listItemTemplate", Row(page)), ("listItemTemplateParent", list.transform)),
            Categories("lootItemsList"));
    }

    /// <summary>
    /// The loading scene is one root holding LoaderCallback; the loader test expects it to be
    /// active right after Loader.Load and to give way to the target once frames run.
    /// </summary>
    private static void LoadingScreen() => Add<LoaderCallback>(Make("LoaderCallback", null));

    /// <summary>The page's root with its three tab buttons, held by the page's TabList script.</summary>
    private static Transform Page<TTabList>() where TTabList : MonoBehaviour, new()
    {
        // Every page gets the same three tab buttons, named WelcomeTab, LootablesTab and
        // AllItemsTab, which is what `click` looks up by name.
        var page = Make("Canvas", null).transform;
        var tabs = Make("Tabs", page);
        Add<TTabList>(tabs, ("welcomeTabButton", MakeButton("WelcomeTab", tabs.transform)),
            ("lootablesTabButton", MakeButton("LootablesTab", tabs.transform)), ("allItemsTabButton", MakeButton("AllItemsTab", tabs.transform)));
        return page;
    }

    /// <summary>A list's row template, inactive under the page.</summary>
    private static GameObject Row(Transform page)
    {
        var row = Make("ListItem", page);
        // Once loading ends, Wake skips inactive objects, so the template's behaviour is never
        // woken while it stays inactive.
        row.SetActive(false);
        var icon = Make("Icon", row.transform).AddComponent<Image>();
        var name = Make("Name", row.transform).AddComponent<TextMeshProUGUI>();
        var subtract = MakeButton("Subtract", row.transform);
        var count = Make("Count", row.transform).AddComponent<TextMeshProUGUI>();
        var add = MakeButton("Add", row.transform);
        var star = MakeButton("Star", row.transform);
        // listItemTemplate points at the row itself: when Instantiate copies the row, a reference
        // into the copied tree is redirected to the copy's own object, so each clone's fields
        // point at its own icon, texts and buttons, while the star sprites lie outside the tree
        // and stay shared.
        Add<ListItemTemplateGenerateList>(row, ("listItemTemplate", row), ("listItemSprite", icon), ("listItemNameText", name),
            ("subtractCountButton", subtract), ("currentCountText", count), ("addCountButton", add),
            ("starFavoriteImageButton", star), ("starFavoriteImageHolder", star.gameObject.AddComponent<Image>()),
            ("starFavoriteImageBlack", Items.StarBlack), ("starFavoriteImageGold", Items.StarGold));
        return row;
    }

    /// <summary>
    /// Five field names are fixed and only the medical one varies: the all-items page takes
    /// lootItemsList, the other pages medicalItemsList; facewearItemsList receives the Facecover
    /// list.
    /// </summary>
    private static (string, object)[] Categories(string medicalField) => new (string, object)[]
    {
        ("headwearItemsList", Items.Headwear), ("provisionsItemsList", Items.Provisions), ("eyewearItemsList", Items.Eyewear),
        ("facewearItemsList", Items.Facecover), ("barterItemsList", Items.Barter), (medicalField, Items.Medical),
    };

    private static GameObject Make(string name, Transform parent)
    {
        var gameObject = new GameObject(name);
        // For a root, parent is null; the constructor has already listed it as a root, but
        // SetParent detaches it first, so it is not listed twice.
        gameObject.transform.SetParent(parent);
        return gameObject;
    }

    private static Button MakeButton(string name, Transform parent) => Make(name, parent).AddComponent<Button>();

    /// <summary>
    /// The component is added before its fields are set, which works here because Awake waits until
    /// the whole scene stands during a load.
    /// </summary>
    private static T Add<T>(GameObject gameObject, params (string, object)[] fields) where T : MonoBehaviour, new() =>
        Set(gameObject.AddComponent<T>(), fields);

    /// <summary>Sets serialized fields by name, as the engine does; a name that is not there fails at once.</summary>
    private static T Set<T>(T component, params (string name, object value)[] fields)
    {
        foreach (var (name, value) in fields)
        {
            // The lookup is on the static type T with instance, public and non-public flags; a
            // private field declared only in a base class is not found, and a value of the wrong
            // type makes SetValue throw.
            var field = typeof(T).GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?? throw new MissingFieldException(typeof(T).Name, name);
            field.SetValue(component, value);
        }
        return component;
    }
}
