/*
 * Builds a random tile level for a world and sub-world. SetupScene sizes the map, picks
 * spawn-count ranges and the world's terrain and enemy sets, fills the integer tiles grid, creates
 * one terrain prefab per cell, and then places enemies, items, traps and the exit button. Each
 * entity takes its cell from walkableGridCoords and removes it, so no two entities share a cell.
 * Tile values index the terrain TileType array in terrainDesc order, so each terrain array needs
 * nine entries. InstantiateExitPortal is a separate public step that spawns the exit under the
 * same holder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

public class BoardManager : MonoBehaviour {
    /// <summary>
    /// Values 0 to 2 are walkable, 3 to 6 block movement, 7 is an edge cap drawn under open air,
    /// and 8 is air.
    /// </summary>
    private enum terrainDesc { Plain = 0, WalkableOne = 1, WalkableTwo = 2, BlockingOne = 3, BlockingTwo = 4, 
    BlockingThree = 5, BlockingFour = 6, Endcap = 7, Air = 8 }

    private Transform boardHolder;

    private int currentWorld;
    public int mapSizeX;
    public int mapSizeY;
    /// <summary>
    /// Indexed [x, y], with each cell's value matching the cell's world position.
    /// </summary>
    public int[,] tiles;

    public GameObject exitButton;
    public GameObject exit;

    /// <summary>
    /// Counts are drawn with maximum+1, so both bounds are inclusive.
    /// </summary>
    private RangeCount trapCount;
    public TrapType[] traps;

    private RangeCount itemConsumablesCount;
    public ItemType[] itemConsumables;

    private RangeCount itemBuffsCount;
    public ItemType[] itemBuffs;

    private RangeCount itemUppersCount;
    public ItemType[] itemUppers;

    private RangeCount itemRaresCount;
    public ItemType[] itemRare;

    public TileType[] terrainForest, terrainCave, terrainSnow, terrainSpace, terrainFire;
    public EnemyType[] enemiesForest, enemiesCave, enemiesSnow, enemiesFire, enemiesSpace;

    public TileType[] terrain;
    private EnemyType[] enemies;

    private RangeCount enemyCount;
    /// <summary>
    /// Used at the enemy choice with an exclusive maximum: (0,1) always picks enemies[0], and (1,3)
    /// picks index 1 or 2.
    /// </summary>
    private RangeCount enemyType;

    /// <summary>
    /// A grid cell linked to up to four orthogonal neighbours.
    /// </summary>
    private class Node {

        public List<Node> neighbours;
        public int x;
        public int y;

        public Node() {
            neighbours = new List<Node>();
        }
    }
    private Node[,] graph;

    /// <summary>
    /// Interior walkable cells that are still free; spawning removes entries from it.
    /// </summary>
    private List<Vector2> walkableGridCoords = new List<Vector2>();

    public void SetupScene(int world, int subWorld) {
        // The steps must run in this order: DefineWorldSetting sets the sizes and ranges,
        // GenerateMapArray fills tiles and the spawn list, and the two instantiate steps consume
        // them.
        boardHolder = new GameObject("BoardManager").transform;
        // The list is cleared so coordinates from the previous level cannot be reused.
        walkableGridCoords.Clear();

        DefineWorldSetting(world, subWorld);
        GenerateMapArray();
        InstantiateTerrain();
        InstantiateEntities();
    }

    private int RandomizedWalkable() {
        // Plain, WalkableOne and WalkableTwo each come up with one-in-three odds.
        switch(Random.Range(0, 3)) {
            case 0:
                return (int)terrainDesc.Plain;
            case 1:
                return (int)terrainDesc.WalkableOne;
            default:
                return (int)terrainDesc.WalkableTwo;
        }
    }

    /// <summary>
    /// The list must not be empty. Every placed entity removes one cell, so the total spawned must
    /// stay below the walkable interior count. For a 12x12 map there are 64 interior cells, about
    /// three quarters of them walkable.
    /// </summary>
    public Vector3 SelectRandomGridPosition(bool removeFromList) {
        int randomIndex = Random.Range(0, walkableGridCoords.Count);
        Vector3 returnPosition = walkableGridCoords[randomIndex];
        if (removeFromList) {
            walkableGridCoords.RemoveAt(randomIndex);
        }
        return returnPosition;
    }
    
    private void DefineWorldSetting(int world, int subWorld) {
        currentWorld = world;
        // Example: subWorld 1 gives a 12x12 map and subWorld 3 a 20x20 map; the map is always
        // square.
        var multiplier = subWorld * 4;

        mapSizeX = 8 + multiplier;
        mapSizeY = 8 + multiplier;
        tiles = new int[mapSizeX, mapSizeY];

        // Sub-worlds 1 to 4 have their own ranges; any other value, including 0 or 5, uses the
        // hardest set.
        switch(subWorld) {
            case 1:
                trapCount = new RangeCount(1, 2);
                enemyCount = new RangeCount(1, 3);
                enemyType = new RangeCount(0, 1);
                itemConsumablesCount = new RangeCount(3, 4);
                itemBuffsCount = new RangeCount(0, 1);
                itemUppersCount = new RangeCount(0, 0);
                itemRaresCount = new RangeCount(0, 0);
                break;
            case 2:
                trapCount = new RangeCount(3, 5);
                enemyCount = new RangeCount(5, 10);
                enemyType = new RangeCount(0, 1);
                itemConsumablesCount = new RangeCount(4, 6);
                itemBuffsCount = new RangeCount(0, 1);
                itemUppersCount = new RangeCount(0, 0);
                itemRaresCount = new RangeCount(0, 0);
                break;
            case 3:
                trapCount = new RangeCount(5, 7);
                enemyCount = new RangeCount(10, 12);
                enemyType = new RangeCount(0, 2);
                itemConsumablesCount = new RangeCount(6, 8);
                itemBuffsCount = new RangeCount(0, 2);
                itemUppersCount = new RangeCount(0, 1);
                itemRaresCount = new RangeCount(0, 0);
                break;
            case 4:
                trapCount = new RangeCount(7, 9);
                enemyCount = new RangeCount(14, 18);
                enemyType = new RangeCount(0, 2);
                itemConsumablesCount = new RangeCount(8, 10);
                itemBuffsCount = new RangeCount(1, 3);
                itemUppersCount = new RangeCount(0, 2);
                itemRaresCount = new RangeCount(0, 1);
                break;
            default:
                trapCount = new RangeCount(8, 10);
                enemyCount = new RangeCount(18, 20);
                enemyType = new RangeCount(1, 3);
                itemConsumablesCount = new RangeCount(10, 12);
                itemBuffsCount = new RangeCount(1, 3);
                itemUppersCount = new RangeCount(1, 2);
                itemRaresCount = new RangeCount(1, 2);
                break;
        }

        // Worlds 1 to 4 map to forest, cave, snow and space; any other value uses fire.
        switch(world) {
            case 1:
                terrain = this.terrainForest;
                enemies = this.enemiesForest;
                break;
            case 2:
                terrain = this.terrainCave;
                enemies = this.enemiesCave;
                break;
            case 3:
                terrain = this.terrainSnow;
                enemies = this.enemiesSnow;
                break;
            case 4:
                terrain = this.terrainSpace;
                enemies = this.enemiesSpace;
                break;
            default:
                terrain = this.terrainFire;
                enemies = this.enemiesFire;
                break;
        }
    }

    private void GenerateMapArray() {
        for (int x = 0; x < mapSizeX; x++) {
            for (int y = 0; y < mapSizeY; y++) {
                // Every cell first rolls a walkable type; the border and the deep interior are
                // then overwritten. The ring one cell inside the border keeps this roll and stays
                // walkable.
                tiles[x,y] = RandomizedWalkable();

                // border block
                if (x == 0 || x == mapSizeX - 1 || y == 0 || y == mapSizeY - 1) {
                    // On the outer border, air comes up 2 times in 6 and each blocking type 1 time
                    // in 6.
                    switch(Random.Range(0, 6)) {
                        case 0:
                            tiles[x,y] = (int)terrainDesc.BlockingOne;
                            break;
                        case 1:
                            tiles[x,y] = (int)terrainDesc.BlockingTwo;
                            break;
                        case 2:
                            tiles[x,y] = (int)terrainDesc.BlockingThree;
                            break;
                        case 3:
                            tiles[x,y] = (int)terrainDesc.BlockingFour;
                            break;
                        default:
                            tiles[x,y] = (int)terrainDesc.Air;
                            break;
                    }
                }

                // set other blocking sprites
                if (x > 1 && x < mapSizeX - 2 && y > 1 && y < mapSizeY - 2) {
                    // Cells at least two from the edge have a 1 in 16 chance for each blocking
                    // type, so 4 in 16 block, and the rest reroll a walkable type.
                    switch(Random.Range(0, 16)) {
                        case 0:
                            tiles[x,y] = (int)terrainDesc.BlockingOne;
                            break;
                        case 1:
                            tiles[x,y] = (int)terrainDesc.BlockingTwo;
                            break;
                        case 2:
                            tiles[x,y] = (int)terrainDesc.BlockingThree;
                            break;
                        case 3:
                            tiles[x,y] = (int)terrainDesc.BlockingFour;
                            break;
                        default:
                            tiles[x,y] = this.RandomizedWalkable();
                            break;
                    }
                }

                // add valid spawn points
                if (x > 1 && x < mapSizeX - 2 && y > 1 && y < mapSizeY - 2) {
                    if (tiles[x,y] == (int)terrainDesc.Plain || tiles[x,y] == (int)terrainDesc.WalkableOne || tiles[x,y] == (int)terrainDesc.WalkableTwo) {
                        walkableGridCoords.Add(new Vector2(x,y));
                    }
                }
            }
        }

        // set endcaps for lower border
        for (int x = 0; x < mapSizeX; x++) {
            for (int y = 0; y < mapSizeY; y++) {
                    // Skipping the top row keeps y+1 inside the array. On the left, right and
                    // bottom edges, an air cell with a non-air cell directly above becomes an
                    // Endcap.
                    if (y != mapSizeY - 1) {
                        if (x == 0 || x == mapSizeX - 1 || y == 0) {
                            if (tiles[x,y] == (int)terrainDesc.Air && tiles[x,y+1] != (int)terrainDesc.Air) {
                                tiles[x,y] = (int)terrainDesc.Endcap;
                            }  
                        }
                    }
            }
        }
    }

    /// <summary>
    /// The position is rounded to the nearest cell, and it must lie inside the map.
    /// </summary>
    private bool CheckPositionWalkable(Vector3 targetPosition) {
        int tempX = Mathf.RoundToInt(targetPosition.x);
        int tempY = Mathf.RoundToInt(targetPosition.y);
        if (tiles[tempX, tempY] == (int)terrainDesc.Plain || tiles[tempX, tempY] == (int)terrainDesc.WalkableOne || tiles[tempX, tempY] == (int)terrainDesc.WalkableTwo) {
                return true;
        }
        return false;
    }

    /// <summary>
    /// Links each cell to its left, right, down and up cells without regard to whether they are
    /// walkable. Edge cells get three links and corners get two.
    /// </summary>
    private void GeneratePathFindingGraph() {
        graph = new Node[mapSizeX, mapSizeY];

        // Every node exists before any neighbour is linked.
        for (int x = 0; x < mapSizeX; x++) {
            for (int y = 0; y < mapSizeY; y++) {
                graph[x, y] = new Node();
            }
        }

        for (int x = 0; x < mapSizeX; x++) {
            for (int y = 0; y < mapSizeY; y++) {
                graph[x, y].x = x;
                graph[x, y].y = y;

                // set left neighbour
                if (x > 0) {
                    graph[x, y].neighbours.Add(graph[x - 1, y]);
                }

                // set right neighbour
                if (x < mapSizeX - 1) {
                    graph[x, y].neighbours.Add(graph[x + 1, y]);
                }

                // set down neighbour
                if (y > 0) {
                    graph[x, y].neighbours.Add(graph[x, y - 1]);
                }

                // set up neighbour
                if (y < mapSizeY - 1) {
                    graph[x, y].neighbours.Add(graph[x, y + 1]);
                }
            }
        }
    }

    private void InstantiateTerrain(){
        for (int x = 0; x < mapSizeX; x++) {
            for (int y = 0; y < mapSizeX; y++) {
                // The stored terrainDesc value selects the prefab from the current world's terrain
                // array.
                TileType tile = terrain[tiles[x, y]];
                GameObject instance = Instantiate(tile.tilePrefab, new Vector3(x, y, 0f), Quaternion.identity) as GameObject;
                instance.transform.SetParent(boardHolder);
            }
        }
    }

    private void InstantiateEntities() {
        // spawn enemies
        var spawnCount = Random.Range(enemyCount.minimum, enemyCount.maximum + 1);

        for (int k = 0; k < spawnCount; k++) {
            var spawnPosition = SelectRandomGridPosition(true);
            var enemyPrefab = enemies[Random.Range(enemyType.minimum, enemyType.maximum)].enemyPrefab;
            var spawnInstance = Instantiate(enemyPrefab, spawnPosition, Quaternion.identity) as GameObject;
            spawnInstance.transform.SetParent(boardHolder);
        }
        //spawn items
        this.PlaceItems(this.itemConsumablesCount, this.itemConsumables);
        this.PlaceItems(this.itemBuffsCount, this.itemBuffs);
        this.PlaceItems(this.itemUppersCount, this.itemUppers);
        this.PlaceItems(this.itemRaresCount, this.itemRare);

        // spawn traps
        var trapSpawnCount = Random.Range(this.trapCount.minimum, this.trapCount.maximum + 1);
        for (int m = 0; m < trapSpawnCount; m++) {
            var trapSpawnPosition = SelectRandomGridPosition(true);
            GameObject trapPrefab;
            // Traps are chosen by world, and world 5 or above uses traps[4], so the traps array
            // needs five entries.
            switch(this.currentWorld) {
                case 1:
                    trapPrefab = this.traps[0].trapPrefab;
                    break;
                case 2:
                    trapPrefab = this.traps[1].trapPrefab;
                    break;
                case 3:
                    trapPrefab = this.traps[2].trapPrefab;
                    break;
                case 4:
                    trapPrefab = this.traps[3].trapPrefab;
                    break;
                default:
                    trapPrefab = this.traps[4].trapPrefab;
                    break;
            }
            var trapInstance = Instantiate(trapPrefab, trapSpawnPosition, trapPrefab.transform.rotation) as GameObject;
            trapInstance.transform.SetParent(boardHolder);
        }

        // The exit button sits on the inner ring next to the top-right corner, for example at
        // (10,10) on a 12x12 map. That cell is never in the spawn list.
        var exitInstance = Instantiate(exitButton, new Vector3(mapSizeX - 2, mapSizeY - 2, 0f), Quaternion.identity) as GameObject;
        exitInstance.transform.SetParent(boardHolder);
    }

    public void InstantiateExitPortal() {
        Vector3 spawnPosition;
        // One of the four inner-ring sides is picked at random, and the integer Range maxima are
        // exclusive. On a 12x12 map, case 0 gives x from 1 to 9 with y = 1, and case 2 gives x =
        // 10 with y from 1 to 8.
        switch(Random.Range(0, 4)) {
            case 0:
                spawnPosition = new Vector3(Random.Range(1, this.mapSizeX - 2), 1f, 0f);
                break;
            case 1:
                spawnPosition = new Vector3(1f, Random.Range(1, this.mapSizeY - 2), 0f);
                break;
            case 2:
                spawnPosition = new Vector3(this.mapSizeX - 2, Random.Range(1, this.mapSizeY - 3), 0f);
                break;
            default:
                spawnPosition = new Vector3(Random.Range(1, this.mapSizeX - 3), this.mapSizeY - 2, 0f);
                break;
        }

        var exitInstance = Instantiate(exit, spawnPosition, Quaternion.identity) as GameObject;
        exitInstance.transform.SetParent(boardHolder);
    }

    public void PlaceItems(RangeCount itemCount, ItemType[] items) {
        // A zero range places nothing, so an empty array is allowed there; any positive count
        // needs a non-empty items array.
        var itemSpawnCount = Random.Range(itemCount.minimum, itemCount.maximum + 1);
        for (int m = 0; m < itemSpawnCount; m++) {
            var itemSpawnPosition = SelectRandomGridPosition(true);
            var item = items[Random.Range(0, items.Length)].itemPrefab;
            var itemInstance = Instantiate(item, itemSpawnPosition, Quaternion.identity) as GameObject;
            itemInstance.transform.SetParent(boardHolder);
        }
    }
}
