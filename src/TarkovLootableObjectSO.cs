/*
 * A data asset for each item. Rows and loaders read and overwrite its needed count and favorite
 * flag at runtime.
 */
using UnityEngine;

[CreateAssetMenu()]
public class TarkovLootableObjectSO : ScriptableObject
{
    public string lootableItemName;
    public Sprite lootableItemIcon;
    public int lootableItemsNeeded;
    public bool lootableItemFavorite;
}
