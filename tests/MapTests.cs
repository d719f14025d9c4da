using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MapTests
{
    /// <summary>
    /// Reaches the menu and taps play, then waits 0.5 s of simulated time before handing back the
    /// run's map manager.
    /// </summary>
    private static MapManager StartRun()
    {
        Play.ToMenu();
        Play.Tap("m_PlayGameButton", 0.5f);
        return GameManager.Instance.m_MapManager;
    }

    [Fact]
    public void RowsFollowTheirTypeFromTheLastConnectedTile()
    {
        Play.ToMenu();
        int decorationRate = GameConfigData.DecorationRate;
        int pointsRate = GameConfigData.PointsRate;
        try
        {
            // Decoration rate 0 and points rate -1 keep decorations and coins out of the rows, and
            // LAST_RECORD -1 keeps any row from being the flag row, so the asserts below expect
            // only path and none.
            GameConfigData.DecorationRate = 0;
            GameConfigData.PointsRate = -1;
            MapManager.LAST_RECORD = -1;
            List<RowData> rows = new List<RowData>();
            // Each call appends one row, so the asserted arrays are indexed in call order: the
            // first entry belongs to the call with 0 and the last to the call with 99.
            MapAlgorithm.Instance.AddMapData(rows, 0);
            MapAlgorithm.Instance.AddMapData(rows, 2);
            MapAlgorithm.Instance.AddMapData(rows, 1);
            MapAlgorithm.Instance.AddMapData(rows, 99);
            Assert.Equal(new[] { 0, 0, -1, -1 }, rows.ConvertAll(r => r.left).ToArray());
            Assert.Equal(new[] { 1, 2, 0, 0 }, rows.ConvertAll(r => r.right).ToArray());
            Assert.Equal(new[] { TileType.none, TileType.path, TileType.path, TileType.none }, rows.ConvertAll(r => r.leftTileType).ToArray());
            Assert.Equal(new[] { TileType.path, TileType.path, TileType.none, TileType.path }, rows.ConvertAll(r => r.rightTileType).ToArray());

            // With the rate at 100, the fifth row's left tile becomes a decoration placed two
            // columns left of its right tile, not next to it.
            GameConfigData.DecorationRate = 100;
            MapAlgorithm.Instance.AddMapData(rows, 0);
            Assert.Equal(TileType.decoration, rows[4].leftTileType);
            Assert.Equal(rows[4].right - 2, rows[4].left);
        }
        finally
        {
            // Restoring the statics keeps later tests on the configured rates.
            GameConfigData.DecorationRate = decorationRate;
            GameConfigData.PointsRate = pointsRate;
        }
    }

    [Fact]
    public void TileTypesMarkCoinsTheLastRecordAndTheDestination()
    {
        Play.ToMenu();
        int pointsRate = GameConfigData.PointsRate;
        try
        {
            // Coins are off, so only the flag can differ from path. At the record row 12, only the
            // call with true gives Flag; the same row with false, or row 11 with true, stays path.
            GameConfigData.PointsRate = -1;
            GameManager.Instance.gameType = GameType.EndlessMode;
            MapManager.LAST_RECORD = 12;
            Assert.Equal(TileType.Flag, MapAlgorithm.Instance.GetTileType(12, true));
            Assert.Equal(TileType.path, MapAlgorithm.Instance.GetTileType(12, false));
            Assert.Equal(TileType.path, MapAlgorithm.Instance.GetTileType(11, true));
            // In destination mode the end-point row gives Destination, and the record row no
            // longer gives a flag.
            GameManager.Instance.gameType = GameType.DesitinationMode;
            GameManager.Instance.m_EndPoint = 100;
            Assert.Equal(TileType.Destination, MapAlgorithm.Instance.GetTileType(100, true));
            Assert.Equal(TileType.path, MapAlgorithm.Instance.GetTileType(12, true));
            // With points rate 100, row 99 becomes a coin because it is not the end point.
            GameConfigData.PointsRate = 100;
            Assert.Equal(TileType.point, MapAlgorithm.Instance.GetTileType(99, true));
        }
        finally
        {
            GameConfigData.PointsRate = pointsRate;
        }
    }

    [Fact]
    public void AnEndlessRunShowsTheFlagAtTheRowOfTheLastRecord()
    {
        Play.ToMenu();
        // A best step of 6 is saved before an endless run starts, so every flag tile must sit on
        // row 6 and the Flag prefab clone must exist in the scene.
        SaveData.SetBestStep(6);
        Play.Tap("m_PlayGameButton", 0.5f);
        MapManager map = GameManager.Instance.m_MapManager;
        List<int> rows = new List<int>();
        // Checks every child of the map, active or not, for the flag type.
        for (int i = 0; i < map.transform.childCount; i++)
        {
            Tile tile = map.transform.GetChild(i).GetComponent<Tile>();
            if (tile != null && tile.tileType == TileType.Flag)
            {
                rows.Add(tile.m_Row);
            }
        }
        Assert.NotEmpty(rows);
        Assert.All(rows, row => Assert.Equal(6, row));
        Assert.NotNull(GameObject.Find("Flag(Clone)"));
    }

    [Fact]
    public void AJumpMovesOneRowUpAndOneColumnAsideAndPlaysTheJump()
    {
        MapManager map = StartRun();
        int row = map.currentRow;
        int column = map.m_CurrentColumn;
        // NextJump chooses a side that keeps a path open, so the tap lands on a tile and the run
        // goes on.
        bool right = Play.NextJump().Value;
        Play.Tap(right ? "m_RightButton" : "m_LeftButton");
        Assert.Equal(row + 1, map.currentRow);
        Assert.Equal(column + (right ? 1 : -1), map.m_CurrentColumn);
        // Exact equality after the 0.2 s tap wait means the role has reached the tile position
        // within that time.
        Assert.Equal(map.CalculatePosition(map.currentRow, map.m_CurrentColumn), map.role.transform.position);
        Assert.Equal(GameState.Play, GameManager.Instance.gameState);
        Assert.True(AudioManager.instance.m_AudioSource["bgm"].isPlaying);
    }

    [Fact]
    public void JumpingOntoADecorationEndsTheRunWithAHit()
    {
        MapManager map = StartRun();
        Tile decoration = null;
        // Takes the first active decoration above the player's row and stops the loop once one is
        // found.
        for (int i = 0; i < map.transform.childCount && decoration == null; i++)
        {
            Tile tile = map.transform.GetChild(i).GetComponent<Tile>();
            if (tile != null && tile.gameObject.activeSelf && tile.tileType == TileType.decoration && tile.m_Row > map.currentRow)
            {
                decoration = tile;
            }
        }
        Assert.NotNull(decoration);
        // The player is set one row below and one column left of the decoration, so a right jump
        // lands on it. For example, a decoration at row 8, column 3 puts the player at 7, 2, and
        // the jump goes to 8, 3.
        map.currentRow = decoration.m_Row - 1;
        map.m_CurrentColumn = decoration.m_Colum - 1;
        Play.Tap("m_RightButton", 2f);
        // The hit is detected through the ColliderDecoration line the game writes to the captured
        // console.
        Assert.Contains("ColliderDecoration", Play.Output.ToString());
        Assert.True(AudioManager.instance.m_AudioSource["hit"].isPlaying);
        Assert.False(AudioManager.instance.m_AudioSource["bgm"].isPlaying);
        Assert.NotNull(GameObject.Find("GameOver"));
    }

    [Fact]
    public void RowsFallAwayFromBelowAndTakeAStandingPlayerWithThem()
    {
        MapManager map = StartRun();
        // Three seconds with no tap leave the state at Begin, so no row falls before the first
        // jump.
        StandIn.RunSeconds(3);
        Assert.Equal(GameState.Begin, GameManager.Instance.gameState);
        Play.Jumps(1);
        StandIn.RunSeconds(1);
        Assert.Equal(GameState.Play, GameManager.Instance.gameState);
        // Four seconds after the single jump, the falling rows have reached the standing player
        // and the result shows step 1.
        StandIn.RunSeconds(4);
        Assert.True(AudioManager.instance.m_AudioSource["fall"].isPlaying);
        Assert.NotNull(GameObject.Find("GameOver"));
        Assert.Equal("1", Play.Text("m_Step"));
    }

    [Fact]
    public void TheFallDelayShrinksEveryThirtyRowsDownToItsFloor()
    {
        MapManager map = StartRun();
        // The delay starts at MIN_SPEED. Row 31 is not a multiple of 30 and leaves it unchanged,
        // while row 30 lowers it to 0.375.
        Assert.Equal(GameConfigData.MIN_SPEED, map.m_CurrentSpeed);
        map.ChangeSpeed(31);
        Assert.Equal(GameConfigData.MIN_SPEED, map.m_CurrentSpeed);
        map.ChangeSpeed(30);
        Assert.Equal(0.375f, map.m_CurrentSpeed, 3);
        // Every multiple of 30 up to 600 lowers the delay further, but it never goes past
        // MAX_SPEED.
        for (int row = 60; row <= 600; row += 30)
        {
            map.ChangeSpeed(row);
        }
        Assert.Equal(GameConfigData.MAX_SPEED, map.m_CurrentSpeed);
        // A delay of 0.1 is reset to MAX_SPEED by the next call, even for row 1, which is not a
        // multiple of 30.
        map.m_CurrentSpeed = 0.1f;
        map.ChangeSpeed(1);
        Assert.Equal(GameConfigData.MAX_SPEED, map.m_CurrentSpeed);
    }

    [Fact]
    public void TheRoleStartsOnItsRowsTileEvenWhenItHoldsACoin()
    {
        int pointsRate = GameConfigData.PointsRate;
        try
        {
            // The rate is raised before StartRun so the starting map is built with coins. TileAt
            // must then find an active tile under the player, and that tile must still be a coin.
            GameConfigData.PointsRate = 100;
            MapManager map = StartRun();
            Assert.Equal(TileType.point, TileAt(map, map.currentRow, map.m_CurrentColumn).tileType);
        }
        finally
        {
            GameConfigData.PointsRate = pointsRate;
        }
    }

    /// <summary>
    /// Linear scan of the map's children for an active tile at the given row and column, of any
    /// type. Returns null when none matches.
    /// </summary>
    private static Tile TileAt(MapManager map, int row, int column)
    {
        for (int i = 0; i < map.transform.childCount; i++)
        {
            Tile tile = map.transform.GetChild(i).GetComponent<Tile>();
            if (tile != null && tile.gameObject.activeSelf && tile.m_Row == row && tile.m_Colum == column)
            {
                return tile;
            }
        }
        return null;
    }
}
