/*
 * Generates the map's row layout. Each row has a left and a right tile column, a tile type for
 * each, and flags saying which side the next row continues from. dataType holds fixed patterns of
 * one to four rows whose columns are offsets. AddMapData turns a chosen pattern into absolute rows
 * appended to the caller's list. GetTileType decides whether a path tile becomes a point, flag or
 * destination, and MapManager picks patterns through GetRandomDataType or
 * GetRandomDataTypeNoBifurcation.
 */
using System;using System.Collections;using UnityEngine;using System.Collections.Generic;

/// <summary>
/// 主要是决定每1行怎么走
/// 
/// </summary>
public class MapAlgorithm
{
    private static MapAlgorithm m_Instance;

    /// <summary>
    /// Pattern table filled once by the constructor; the index is the pattern number used by
    /// GetRowData.
    /// </summary>
    public List<List<RowData>> dataType = new List<List<RowData>>();

    public MapAlgorithm()
    {
        MapTypeInit();
    }

    /// <summary>
    /// Lazily created singleton; creating it builds the pattern table.
    /// </summary>
    public static MapAlgorithm Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new MapAlgorithm();
            }
            return m_Instance;
        }
    }

    public void Init()
    {
    }

    /// <summary>
    /// 获取随机行类型
    /// </summary>
    /// <returns></returns>
    public int GetRandomDataType()
    {
        // Any pattern index from 0 to Count-1, since Unity's int Range excludes the upper bound.
        return UnityEngine.Random.Range(0, dataType.Count);
    }


    public int GetRandomDataTypeNoBifurcation()
    {
        // Always pattern 1: a single row whose left side is a path one column to the left and
        // whose right side is empty.
        return 1;
    }

    /// <summary>
    /// 获取当行的数据
    /// </summary>
    /// <param name="typeNumber"></param>
    /// <returns></returns>
    public List<RowData> GetRowData(int typeNumber)
    {
        // Indexes past the end of the table fall back to pattern 0.
        if (typeNumber >= dataType.Count)
        {
            typeNumber = 0;
        }
        return dataType[typeNumber];
    }

    /// <summary>
    /// Each RowData reads (left offset, left type, right offset, right type, left continues, right
    /// continues). An offset of -1 or 1 moves that side one column, and a side typed none has no
    /// tile.
    /// </summary>
    public void MapTypeInit()
    {
        List<RowData> dataList = new List<RowData>()
        {//0
            new RowData(0,TileType.none,1,TileType.path,false,true),
        };
        dataType.Add(dataList);

        dataList = new List<RowData>()
            {//1
            new RowData(-1,TileType.path,0,TileType.none,true,false),
        };
        dataType.Add(dataList);

        dataList = new List<RowData>()
        {//2
            new RowData(-1,TileType.path,1,TileType.path,true,false),
        };
        dataType.Add(dataList);

        //---------------------------------------------------------------
        dataList = new List<RowData>()
        { //3
            new RowData(-1,TileType.none,1,TileType.path,false,true),
        };
        dataType.Add(dataList);


        // Patterns 4 to 8 keep both sides as paths, giving two branches that each step one column;
        // the flags on the last row choose which branch the map continues from.
        dataList = new List<RowData>()
        {//4
            new RowData(-1,TileType.path,1,TileType.path,true,true),
            new RowData(-1,TileType.path,1,TileType.path,true,false),
        };
        dataType.Add(dataList);


        dataList = new List<RowData>()
        {//5
            new RowData(-1,TileType.path,1,TileType.path,true,true),
            new RowData(-1,TileType.path,1,TileType.path,false,true)
        };
        dataType.Add(dataList);


        // The first row spreads the sides one column apart on each side and the second steps them
        // back, so both sides of the second row land on the same column.
        dataList = new List<RowData>()
        {//6
            new RowData(-1,TileType.path,1,TileType.path,true,true),
            new RowData( 1,TileType.path,-1,TileType.path,true,false),
        };
        dataType.Add(dataList);



        dataList = new List<RowData>()
        {//7
            new RowData(-1,TileType.path,1,TileType.path,true,true),
            new RowData(-1,TileType.path,1,TileType.path,true,true),
            new RowData( 1,TileType.path,-1,TileType.path,true,true),
            new RowData( 1,TileType.path,-1,TileType.path,true,false),
        };
        dataType.Add(dataList);

        dataList = new List<RowData>()
        {//8
            new RowData(-1,TileType.path,1,TileType.path,true,true),
            new RowData(-1,TileType.path,1,TileType.path,true,true),
            new RowData( 1,TileType.path,-1,TileType.path,true,true),
            new RowData( 1,TileType.path,-1,TileType.path,false,true),
        };
        dataType.Add(dataList);
    }

    /// <summary>
    /// 把该行类型的数据加入Map里面
    /// </summary>
    /// <param name="typeNumber"></param>
    public void AddMapData(List<RowData> m_MapData, int typeNumber)
    {
        List<RowData> dataList = GetRowData(typeNumber);

        if (m_MapData == null)
        {
            m_MapData = new List<RowData>();
        }

        // Defaults when the list is empty: a continuing left path at column 0 and no right tile.
        int lastLeft = 0;
        TileType lastLeftType = TileType.path;
        int lastRight = 0;
        TileType lastRightType = TileType.none;

        bool lastCanBeLeftConnect = true;
        bool lastCanBeRightConnect = false;

        if (m_MapData.Count > 0)
        {
            lastLeft = m_MapData[m_MapData.Count - 1].left;
            lastLeftType = m_MapData[m_MapData.Count - 1].leftTileType;
            lastRight = m_MapData[m_MapData.Count - 1].right;
            lastRightType = m_MapData[m_MapData.Count - 1].rightTileType;

            lastCanBeLeftConnect = m_MapData[m_MapData.Count - 1].leftCanBeConnect;
            lastCanBeRightConnect = m_MapData[m_MapData.Count - 1].rightCanBeConnect;
        }

        // A side that does not continue restarts from the side that does, so the path carries on
        // from the only valid column. For example, a right-only row at column 3 followed by
        // pattern 1 gives a left path at 3 - 1 = 2.
        for (int i = 0; i < dataList.Count; i++)
        {
            if (!lastCanBeLeftConnect && lastCanBeRightConnect)
            {
                lastLeft = lastRight;
            }
            else if (!lastCanBeRightConnect && lastCanBeLeftConnect)
            {
                lastRight = lastLeft;
            }

            lastLeft = lastLeft + dataList[i].left;
            lastLeftType = dataList[i].leftTileType;

            lastCanBeLeftConnect = dataList[i].leftCanBeConnect;
            lastRight = lastRight + dataList[i].right;
            lastRightType = dataList[i].rightTileType;
            lastCanBeRightConnect = dataList[i].rightCanBeConnect;


            // An empty side becomes a decoration with a DecorationRate percent chance, placed two
            // columns from the other side.
            if (lastLeftType == TileType.none)
            {

                if (UnityEngine.Random.Range(0, 100) < GameConfigData.DecorationRate)
                {
                    lastLeftType = TileType.decoration;
                    lastLeft = lastRight - 2;
                }
            }
            else if (lastLeftType == TileType.path)
            {
                // A path side gets its final type from GetTileType, using the new row's index (the
                // current list count) and the connect flag for that side from the pattern's last
                // entry.
                lastLeftType = GetTileType(m_MapData.Count, dataList[dataList.Count - 1].leftCanBeConnect);
            }

            if (lastRightType == TileType.none)
            {
                if (UnityEngine.Random.Range(0, 100) < GameConfigData.DecorationRate)
                {
                    lastRightType = TileType.decoration;
                    lastRight = lastLeft + 2;
                }
            }
            else if (lastRightType == TileType.path )
            {
                lastRightType = GetTileType(m_MapData.Count, dataList[dataList.Count - 1].rightCanBeConnect);
            }

            // The stored row keeps the pattern's connect flags, which the next call and
            // MapManager.LeftColumnCanBegin read.
            m_MapData.Add(new RowData(lastLeft, lastLeftType, lastRight, lastRightType, lastCanBeLeftConnect, lastCanBeRightConnect));
        }
    }


    /// <summary>
    /// 随机获取Cub的类型
    /// </summary>
    /// <returns></returns>
    public TileType GetTileType(int row, bool canMove)
    {
        // Destination mode marks a continuing tile as Destination from the end point onward;
        // endless mode flags the continuing tile on the saved best row. Other paths become points
        // when Range(0,100) is at most PointsRate, so a rate of 10 hits 11 of the 100 values.
        TileType tile = TileType.path;

        if (GameManager.Instance.gameType == GameType.DesitinationMode)
        {
            if (row >= GameManager.Instance.m_EndPoint && canMove)
            {
                tile = TileType.Destination;
            }
        }
        else if (GameManager.Instance.gameType == GameType.EndlessMode)
        {
            if (MapManager.LAST_RECORD == row && canMove)
            {
                tile = TileType.Flag;
            }
        }

        if (tile == TileType.path && UnityEngine.Random.Range(0, 100) <= GameConfigData.PointsRate)
        {
            tile = TileType.point;
        }

        return tile;
    }

}
