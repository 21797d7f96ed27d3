// The item assets, made once and shared by every scene, each with a blank placeholder Sprite.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Static readonly fields are set once, in the order written, when Items is first touched, so All
/// is built after the six lists and holds the very same asset objects: a count or favourite changed
/// on Items.Barter[0] shows through Items.All as well.
/// </summary>
public static class Items
{
    public static readonly List<TarkovLootableObjectSO> Barter = Make("Bolts", "Duct tape", "Screw nut");
    public static readonly List<TarkovLootableObjectSO> Eyewear = Make("Crossbow tactical glasses", "Dundukk sport sunglasses", "Round frame sunglasses");
    public static readonly List<TarkovLootableObjectSO> Facecover = Make("Balaclava", "Shemagh", "Smoke balaclava");
    public static readonly List<TarkovLootableObjectSO> Headwear = Make("Kinda cowboy hat", "Police cap", "Ski hat");
    public static readonly List<TarkovLootableObjectSO> Medical = Make("AI-2 medkit", "Esmarch", "Salewa");
    public static readonly List<TarkovLootableObjectSO> Provisions = Make("Condensed milk", "Tushonka", "Water");
    public static readonly List<TarkovLootableObjectSO> All = Barter.Concat(Eyewear).Concat(Facecover).Concat(Headwear).Concat(Medical).Concat(Provisions).ToList();
    /// <summary>
    /// The star sprites carry only a name, and Player.Show prints an Image's sprite name, which is
    /// how a printed row reads StarBlack or StarGold.
    /// </summary>
    public static readonly Sprite StarBlack = new Sprite { name = "StarBlack" };
    public static readonly Sprite StarGold = new Sprite { name = "StarGold" };

    /// <summary>
    /// Each name becomes the asset's name, its lootableItemName and its icon's name, so a printed
    /// row shows, for example, "Icon AI-2 medkit"; a repeated name would give two separate assets.
    /// </summary>
    private static List<TarkovLootableObjectSO> Make(params string[] names) => names.Select(name =>
    {
        var item = ScriptableObject.CreateInstance<TarkovLootableObjectSO>();
        item.name = name;
        item.lootableItemName = name;
        item.lootableItemIcon = new Sprite { name = name };
        return item;
    }).ToList();
}
