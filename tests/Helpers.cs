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
        UnityEngine.Random.InitState(1);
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

    private static Dictionary<long, Tile> Tiles()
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
        return tiles;
    }

    /// <summary>The side of the next jump that keeps a path open for the rows shown, coins first.</summary>
    public static bool? NextJump()
    {
        MapManager map = GameManager.Instance.m_MapManager;
        Dictionary<long, Tile> tiles = Tiles();
        bool? next = null;
        foreach (bool right in new[] { true, false })
        {
            Tile tile;
            int column = map.m_CurrentColumn + (right ? 1 : -1);
            if (Depth(tiles, map.currentRow + 1, column) >= MaxRow(tiles) - map.currentRow
                && (next == null || (tiles.TryGetValue((long)(map.currentRow + 1) * 10000 + column, out tile) && tile.tileType == TileType.point)))
            {
                next = right;
            }
        }
        return next;
    }

    /// <summary>A jump to a side with no tile to stand on, which ends the run; gives the step shown before it.</summary>
    public static string Fall()
    {
        MapManager map = GameManager.Instance.m_MapManager;
        while (Tiles().ContainsKey((long)(map.currentRow + 1) * 10000 + map.m_CurrentColumn + 1) && Tiles().ContainsKey((long)(map.currentRow + 1) * 10000 + map.m_CurrentColumn - 1))
        {
            Jumps(1);
        }
        string step = Text("m_StepText").Trim();
        Tap(Tiles().ContainsKey((long)(map.currentRow + 1) * 10000 + map.m_CurrentColumn + 1) ? "m_LeftButton" : "m_RightButton", 3f);
        return step;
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
}
