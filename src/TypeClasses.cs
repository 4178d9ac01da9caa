/*
 * Serializable name-and-prefab records for enemies, items, tiles and traps, editable in the Unity
 * inspector. Tiles default to walkable.
 */
using System;
using UnityEngine;

[Serializable]
public class EnemyType
{
    public string enemyName;
    public GameObject enemyPrefab;
    public bool isBoss;
}

[Serializable]
public class ItemType
{
    public string itemName;
    public GameObject itemPrefab;
    public bool canBeStored;
}

[Serializable]
public class TileType
{
    public string tileName;
    public GameObject tilePrefab;
    public bool isWalkable = true;
}

[Serializable]
public class TrapType
{
    public string trapName;
    public GameObject trapPrefab;
}
