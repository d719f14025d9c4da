// Test helpers: start the game as the example does, capture what it prints, and play a run by
// tapping the buttons that follow the path of tiles.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    public static StringWriter Output;

    /// <summary>Starts the player at a scene with fresh or the given saved data.</summary>
    public static string Start(string scene = "Splash", string saved = null)
    {
        StandIn.Reset();
        saved = saved ?? Path.Combine(Path.GetTempPath(), "jump-tests", Guid.NewGuid().ToString("N"));
        Output = new StringWriter();
        Console.SetOut(Output);
        GameStart.Setup(saved);
        StandIn.StartScene(scene);
        return saved;
    }

    /// <summary>Starts at the splash and runs until the main menu is up.</summary>
    public static string ToMenu(string saved = null)
    {
        saved = Start("Splash", saved);
        StandIn.RunSeconds(4.5f);
        Assert.NotNull(GameObject.Find("ModeSelection"));
        return saved;
    }

    public static T Find<T>(string name)
    {
        GameObject go = GameObject.Find(name);
        Assert.True(go != null, name + " not found");
        return go.GetComponent<T>();
    }

    public static string Text(string name)
    {
        return Find<UnityEngine.UI.Text>(name).text;
    }

    public static void Tap(string name, float wait = 0.2f)
    {
        Assert.True(StandIn.Tap(name), name + " not found");
        StandIn.RunSeconds(wait);
    }

    /// <summary>The side of the next jump that keeps a path open for the rows shown.</summary>
    public static bool? NextJump()
    {
        MapManager map = GameManager.Instance.m_MapManager;
        Dictionary<long, Tile> tiles = new Dictionary<long, Tile>();
        for (int i = 0; i < map.transform.childCount; i++)
        {
            Tile tile = map.transform.GetChild(i).GetComponent<Tile>();
            if (tile != null && tile.gameObject.activeSelf && tile.tileType != TileType.decoration)
            {
                tiles[(long)tile.m_Row * 10000 + tile.m_Colum] = tile;
            }
        }
        foreach (bool right in new[] { true, false })
        {
            if (Depth(tiles, map.currentRow + 1, map.m_CurrentColumn + (right ? 1 : -1)) >= Math.Min(4, MaxRow(tiles) - map.currentRow))
            {
                return right;
            }
        }
        return null;
    }

    private static int MaxRow(Dictionary<long, Tile> tiles)
    {
        int max = 0;
        foreach (Tile t in tiles.Values)
        {
            max = Math.Max(max, t.m_Row);
        }
        return max;
    }

    private static int Depth(Dictionary<long, Tile> tiles, int row, int column)
    {
        if (!tiles.ContainsKey((long)row * 10000 + column))
        {
            return 0;
        }
        return 1 + Math.Max(Depth(tiles, row + 1, column + 1), Depth(tiles, row + 1, column - 1));
    }

    /// <summary>Follows the path for a number of steps, one tap each 0.2 s.</summary>
    public static void Jumps(int steps)
    {
        for (int i = 0; i < steps; i++)
        {
            bool? right = NextJump();
            Assert.True(right.HasValue, "no path at row " + GameManager.Instance.m_MapManager.currentRow);
            Tap(right.Value ? "m_RightButton" : "m_LeftButton");
        }
    }

    /// <summary>A jump off the path.</summary>
    public static void Fall()
    {
        MapManager map = GameManager.Instance.m_MapManager;
        bool? right = NextJump();
        Tap(right == true ? "m_LeftButton" : "m_RightButton", 3f);
    }
}
