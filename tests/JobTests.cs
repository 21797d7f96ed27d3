/*
 * Drives the example through Player.Do just as typed input would, captures console output, and
 * reads each printed page back into rows to check counts, favourites, ordering, category filters,
 * search, loading and tab changes. Before each test, the constructor points PlayerPrefs at a
 * per-process temp file, clears its values, deletes the file and redirects Console.Out. Do clears
 * that capture before every line, so a call returns only the page printed for the last one.
 * ARestartShowsSavedCountsAndFavourites runs the built program twice as separate processes, to
 * show that saved state survives a restart.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The jobs of DESIGN.md, through the example's pages as the player uses them.</summary>
public class JobTests
{
    /// <summary>
    /// The process id keeps test runs in different processes off each other's file.
    /// </summary>
    private static readonly string Prefs = Path.Combine(Path.GetTempPath(), "program-tests-" + Environment.ProcessId + ".txt");
    private readonly StringWriter output = new StringWriter();

    /// <summary>Each test starts from empty prefs.</summary>
    public JobTests()
    {
        // PlayerPrefs reads PLAYERPREFS only on its first use, so it has to be set before
        // DeleteAll below triggers that read; the path is the same for every test in the process.
        Environment.SetEnvironmentVariable("PLAYERPREFS", Prefs);
        // DeleteAll comes before the file delete: if it triggers the first read, it loads the old
        // file and then clears it.
        PlayerPrefs.DeleteAll();
        // Deleting the file lets tests assert that nothing was saved.
        File.Delete(Prefs);
        // xUnit builds a new instance for each test, so every test gets its own StringWriter.
        Console.SetOut(output);
    }

    /// <summary>Follows the lines and returns what was printed for the last one.</summary>
    private string Do(params string[] lines)
    {
        foreach (var line in lines)
        {
            output.GetStringBuilder().Clear();
            Player.Do(line);
        }
        return output.ToString();
    }

    /// <summary>The rows a page shows, each as "name count star".</summary>
    private static List<string> Rows(string page)
    {
        var rows = new List<string>();
        var row = "";
        // Trim removes the indent and any trailing carriage return.
        foreach (var line in page.Split('\n').Select(line => line.Trim()))
        {
            // A row is built from three printed lines in child order; for example, "Name Bolts",
            // "Count 1" and "Star [button] StarGold" become "Bolts 1 StarGold". The prefix lengths
            // 5, 6 and 14 match "Name ", "Count " and "Star [button] ".
            if (line.StartsWith("Name "))
            {
                row = line.Substring(5);
            }
            else if (line.StartsWith("Count "))
            {
                row += " " + line.Substring(6);
            }
            else if (line.StartsWith("Star [button] "))
            {
                // A row is recorded only when its Star line arrives, so partial rows are never
                // added.
                rows.Add(row + " " + line.Substring(14));
            }
        }
        return rows;
    }

    [Fact]
    public void StartOpensWelcomeAt514AndCopiesSavedStateIntoTheItems()
    {
        PlayerPrefs.SetInt("BoltsCurrentCount", 4);
        PlayerPrefs.SetInt("BoltsFavorite", 1);
        Player.Start();
        // The screen starts at 1024x768, so seeing 514x514 shows that something on the welcome
        // page has set the resolution.
        Assert.StartsWith("== WelcomePage 514x514 ==", output.ToString());
        // Barter[0] is Bolts, the first name given to Make.
        Assert.Equal(4, Items.Barter[0].lootableItemsNeeded);
        Assert.True(Items.Barter[0].lootableItemFavorite);
    }

    [Fact]
    public void EachTabOpensItsPage()
    {
        Player.Start();
        // The six clicks cover every tab-to-tab move in both directions.
        Assert.Contains("== LootablesPage ", Do("click LootablesTab"));
        Assert.Contains("== AllItemsPage ", Do("click AllItemsTab"));
        Assert.Contains("== WelcomePage ", Do("click WelcomeTab"));
        Assert.Contains("== AllItemsPage ", Do("click AllItemsTab"));
        Assert.Contains("== LootablesPage ", Do("click LootablesTab"));
        Assert.Contains("== WelcomePage ", Do("click WelcomeTab"));
    }

    [Fact]
    public void AllItemsPageListsEveryItemByAssetName()
    {
        Player.Start();
        var page = Do("click AllItemsTab");
        var names = new[]
        {
            "AI-2 medkit", "Balaclava", "Bolts", "Condensed milk", "Crossbow tactical glasses", "Duct tape", "Dundukk sport sunglasses",
            "Esmarch", "Kinda cowboy hat", "Police cap", "Round frame sunglasses", "Salewa", "Screw nut", "Shemagh", "Ski hat",
            "Smoke balaclava", "Tushonka", "Water",
        };
        // The expected rows are in name order, not Items.All order; with empty prefs each one
        // reads 0 and StarBlack.
        Assert.Equal(names.Select(name => name + " 0 StarBlack"), Rows(page));
        Assert.Contains("Icon AI-2 medkit\n", page);
    }

    [Fact]
    public void AddAndSubtractChangeTheNeededCountAndSaveIt()
    {
        Player.Start();
        // In name order the third row is Bolts (after AI-2 medkit and Balaclava), so its count
        // goes 0, 1, 2, 1. The file then holds only that key.
        var page = Do("click AllItemsTab", "click Add 3", "click Add 3", "click Subtract 3");
        Assert.Contains("Bolts 1 StarBlack", Rows(page));
        Assert.Equal(1, Items.Barter[0].lootableItemsNeeded);
        Assert.Equal("BoltsCurrentCount=1", File.ReadAllText(Prefs).Trim());
    }

    [Fact]
    public void TheCountStaysWithin0And500AndNothingIsSavedAtALimit()
    {
        // At 500, Add leaves Bolts at 500, and "Subtract 2" hits Balaclava at 0, which stays at 0;
        // since neither limit saves, no file exists until Bolts drops to 499.
        PlayerPrefs.SetInt("BoltsCurrentCount", 500);
        Player.Start();
        var page = Do("click AllItemsTab", "click Add 3", "click Subtract 2");
        // Skip(1).Take(2) picks the second and third rows, Balaclava and Bolts.
        Assert.Equal(new[] { "Balaclava 0 StarBlack", "Bolts 500 StarBlack" }, Rows(page).Skip(1).Take(2));
        Assert.False(File.Exists(Prefs));
        Assert.Contains("Bolts 499 StarBlack", Rows(Do("click Subtract 3")));
        Assert.Equal(499, PlayerPrefs.GetInt("BoltsCurrentCount"));
    }

    [Fact]
    public void TheStarTogglesTheFavouriteAndSavesIt()
    {
        Player.Start();
        Assert.Contains("Bolts 0 StarGold", Rows(Do("click AllItemsTab", "click Star 3")));
        Assert.Equal(1, PlayerPrefs.GetInt("BoltsFavorite"));
        Assert.Contains("Bolts 0 StarBlack", Rows(Do("click Star 3")));
        Assert.Equal("BoltsFavorite=0", File.ReadAllText(Prefs).Trim());
    }

    [Fact]
    public void LootablesPageListsNeededItemsFavouritesFirstEachGroupByName()
    {
        // Salewa has count 0, so it is left out despite being a favourite; the favourites Esmarch
        // and Tushonka come first by name, then Balaclava and Water.
        foreach (var (name, count, favourite) in new[] { ("Water", 1, 0), ("Tushonka", 2, 1), ("Balaclava", 3, 0), ("Esmarch", 1, 1), ("Salewa", 0, 1) })
        {
            PlayerPrefs.SetInt(name + "CurrentCount", count);
            PlayerPrefs.SetInt(name + "Favorite", favourite);
        }
        Player.Start();
        var page = Do("click LootablesTab");
        Assert.Equal(new[] { "Esmarch 1 StarGold", "Tushonka 2 StarGold", "Balaclava 3 StarBlack", "Water 1 StarBlack" }, Rows(page));
    }

    [Fact]
    public void CategoriesShowTheUnionOfTheSelectedOnesAndAllWhenNoneIsSelected()
    {
        foreach (var name in new[] { "Bolts", "AI-2 medkit", "Water" })
        {
            PlayerPrefs.SetInt(name + "CurrentCount", 1);
        }
        Player.Start();
        Do("click LootablesTab");
        // Choosing Medical alone shows AI-2 medkit, adding Barter gives the union of both, and
        // clicking both again clears the choice, which lists all three needed items again.
        Assert.Equal(new[] { "AI-2 medkit 1 StarBlack" }, Rows(Do("click Medical")));
        var page = Do("click Barter");
        Assert.Equal(new[] { "AI-2 medkit 1 StarBlack", "Bolts 1 StarBlack" }, Rows(page));
        // Six spaces is depth 3: Canvas, then Categories, then Barter, then Selected.
        Assert.Contains("Barter [button]\n      Selected\n", page);
        Assert.Contains("Medical [button]\n      Selected\n", page);
        page = Do("click Medical", "click Barter");
        Assert.Equal(new[] { "AI-2 medkit 1 StarBlack", "Bolts 1 StarBlack", "Water 1 StarBlack" }, Rows(page));
        Assert.DoesNotContain("Selected", page);
    }

    [Fact]
    public void SearchListsNamesHoldingTheTextIgnoringCaseAndAllForEmptyText()
    {
        Player.Start();
        // Player.Do takes the text after "type Search ", 12 characters in; "type Search" alone has
        // no text after it, so the text becomes empty and all 18 rows show.
        Assert.Equal(new[] { "Salewa 0 StarBlack" }, Rows(Do("type Search sal")));
        Assert.Equal(new[] { "Balaclava 0 StarBlack", "Smoke balaclava 0 StarBlack" }, Rows(Do("type Search BALA")));
        Assert.Equal(18, Rows(Do("type Search")).Count);
    }

    [Fact]
    public void LoaderOpensTheTargetThroughTheLoadingScreen()
    {
        Player.Start();
        // Load switches straight to LoadingScreen; only Player.Show's frame loop then moves on to
        // the target page.
        Loader.Load(Loader.Scene.AllItemsPage);
        Assert.Equal("LoadingScreen", SceneManager.GetActiveScene().name);
        output.GetStringBuilder().Clear();
        Player.Show();
        Assert.Contains("== AllItemsPage ", output.ToString());
        Assert.Equal(18, Rows(output.ToString()).Count);
    }

    [Fact]
    public void SaveAndLoadButtonsOnlyLog()
    {
        Player.Start();
        // Debug.Log writes to the console, so "Save" and "Load" are printed ahead of the page, and
        // no prefs file appears.
        Assert.StartsWith("Save\n", Do("click Save"));
        Assert.StartsWith("Load\n", Do("click Load"));
        Assert.False(File.Exists(Prefs));
    }

    [Fact]
    public void ARestartShowsSavedCountsAndFavourites()
    {
        // The first run adds one Bolts, stars it and adds one AI-2 medkit (row 1); the second run
        // prints both pages, split on "== ".
        Launch("click AllItemsTab\nclick Add 3\nclick Star 3\nclick Add 1\n");
        var pages = Launch("click AllItemsTab\nclick LootablesTab\n").Split("== ");
        // pages[^2] is the all-items page; pages[^1] is the lootables page, where the favourite
        // Bolts comes before AI-2 medkit.
        Assert.Contains("Bolts 1 StarGold", Rows(pages[^2]));
        Assert.Contains("AI-2 medkit 1 StarBlack", Rows(pages[^2]));
        Assert.Equal(new[] { "Bolts 1 StarGold", "AI-2 medkit 1 StarBlack" }, Rows(pages[^1]));
    }

    /// <summary>Runs the built program on the test's prefs file with the given input.</summary>
    private static string Launch(string input)
    {
        // Runs Player.Main from the built assembly, which reads lines until standard input closes.
        var start = new ProcessStartInfo("dotnet", new[] { typeof(Player).Assembly.Location })
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        // The child uses the same prefs file as the test, so both runs and the assertions share
        // saved state.
        start.Environment["PLAYERPREFS"] = Prefs;
        using var process = Process.Start(start);
        process.StandardInput.Write(input);
        process.StandardInput.Close();
        // Output is read to the end before WaitForExit, so a full output pipe cannot block the
        // child.
        var printed = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        return printed;
    }
}
