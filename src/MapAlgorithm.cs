using System;using System.Collections;using UnityEngine;using System.Collections.Generic;

/// <summary>
/// 主要是决定每1行怎么走
/// 
/// </summary>
public class MapAlgorithm
{
    private static MapAlgorithm m_Instance;

    public List<List<RowData>> dataType = new List<List<RowData>>();

    public MapAlgorithm()
    {
        MapTypeInit();
    }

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
    public int GetRandomDateType()
    {
        return UnityEngine.Random.Range(0, dataType.Count);
    }


    public int GetRandomDatteTypeNoBifurcation()
    {
        return 1;
    }

    /// <summary>
    /// 获取当行的数据
    /// </summary>
    /// <param name="typeNumber"></param>
    /// <returns></returns>
    public List<RowData> GetRowData(int typeNumber)
    {
        if (typeNumber >= dataType.Count)
        {
            typeNumber = 0;
        }
        return dataType[typeNumber];
    }

    public void MapTypeInit()
    {
        List<RowData> dateList = new List<RowData>()
        {//0
            new RowData(0,TileType.none,1,TileType.path,false,true),
        };
        dataType.Add(dateList);

        dateList = new List<RowData>()
            {//1
            new RowData(-1,TileType.path,0,TileType.none,true,false),
        };
        dataType.Add(dateList);

        dateList = new List<RowData>()
        {//2
            new RowData(-1,TileType.path,1,TileType.path,true,false),
        };
        dataType.Add(dateList);

        //---------------------------------------------------------------
        dateList = new List<RowData>()
        { //3
            new RowData(-1,TileType.none,1,TileType.path,false,true),
        };
        dataType.Add(dateList);


        dateList = new List<RowData>()
        {//4
            new RowData(-1,TileType.path,1,TileType.path,true,true),
            new RowData(-1,TileType.path,1,TileType.path,true,false),
        };
        dataType.Add(dateList);


        dateList = new List<RowData>()
        {//5
            new RowData(-1,TileType.path,1,TileType.path,true,true),
            new RowData(-1,TileType.path,1,TileType.path,false,true)
        };
        dataType.Add(dateList);


        dateList = new List<RowData>()
        {//6
            new RowData(-1,TileType.path,1,TileType.path,true,true),
            new RowData( 1,TileType.path,-1,TileType.path,true,false),
        };
        dataType.Add(dateList);



        dateList = new List<RowData>()
        {//7
            new RowData(-1,TileType.path,1,TileType.path,true,true),
            new RowData(-1,TileType.path,1,TileType.path,true,true),
            new RowData( 1,TileType.path,-1,TileType.path,true,true),
            new RowData( 1,TileType.path,-1,TileType.path,true,false),
        };
        dataType.Add(dateList);

        dateList = new List<RowData>()
        {//8
            new RowData(-1,TileType.path,1,TileType.path,true,true),
            new RowData(-1,TileType.path,1,TileType.path,true,true),
            new RowData( 1,TileType.path,-1,TileType.path,true,true),
            new RowData( 1,TileType.path,-1,TileType.path,false,true),
        };
        dataType.Add(dateList);
    }

    /// <summary>
    /// 把该行类型的数据加入Map里面
    /// </summary>
    /// <param name="typeNumber"></param>
    public void AddMapData(List<RowData> m_MapData, int typeNumber)
    {
        List<RowData> dateList = GetRowData(typeNumber);

        if (m_MapData == null)
        {
            m_MapData = new List<RowData>();
        }

        int lastLeft = 0;
        TileType lastLeftTyle = TileType.path;
        int lastRight = 0;
        TileType lastRightTyle = TileType.none;

        bool lastCanBeLeftConnect = true;
        bool lastCanBeRightConnect = false;

        if (m_MapData.Count > 0)
        {
            lastLeft = m_MapData[m_MapData.Count - 1].left;
            lastLeftTyle = m_MapData[m_MapData.Count - 1].leftTileType;
            lastRight = m_MapData[m_MapData.Count - 1].right;
            lastRightTyle = m_MapData[m_MapData.Count - 1].rightTileType;

            lastCanBeLeftConnect = m_MapData[m_MapData.Count - 1].leftCanBeConnect;
            lastCanBeRightConnect = m_MapData[m_MapData.Count - 1].rightCanBeConnect;
        }

        for (int i = 0; i < dateList.Count; i++)
        {
            if (!lastCanBeLeftConnect && lastCanBeRightConnect)
            {
                lastLeft = lastRight;
            }
            else if (!lastCanBeRightConnect && lastCanBeLeftConnect)
            {
                lastRight = lastLeft;
            }

            lastLeft = lastLeft + dateList[i].left;
            lastLeftTyle = dateList[i].leftTileType;

            lastCanBeLeftConnect = dateList[i].leftCanBeConnect;
            lastRight = lastRight + dateList[i].right;
            lastRightTyle = dateList[i].rightTileType;
            lastCanBeRightConnect = dateList[i].rightCanBeConnect;


            if (lastLeftTyle == TileType.none)
            {

                if (UnityEngine.Random.Range(0, 100) < GameConfigData.DecorationRate)
                {
                    lastLeftTyle = TileType.decoration;
                    lastLeft = lastRight - 2;
                }
            }
            else if (lastLeftTyle == TileType.path)
            {
                lastLeftTyle = GetTileType(m_MapData.Count, dateList[dateList.Count - 1].leftCanBeConnect);
            }

            if (lastRightTyle == TileType.none)
            {
                if (UnityEngine.Random.Range(0, 100) < GameConfigData.DecorationRate)
                {
                    lastRightTyle = TileType.decoration;
                    lastRight = lastLeft + 2;
                }
            }
            else if (lastRightTyle == TileType.path )
            {
                lastRightTyle = GetTileType(m_MapData.Count, dateList[dateList.Count - 1].rightCanBeConnect);
            }

            m_MapData.Add(new RowData(lastLeft, lastLeftTyle, lastRight, lastRightTyle, lastCanBeLeftConnect, lastCanBeRightConnect));
        }
    }


    /// <summary>
    /// 随机获取Cub的类型
    /// </summary>
    /// <returns></returns>
    public TileType GetTileType(int row, bool canMove)
    {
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
