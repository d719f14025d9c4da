/*
 * Builds, scrolls and plays the tile map. m_MapData holds every generated row, m_CubList queues
 * each visible row's spawned tiles from bottom to top, and pools recycle tiles and decorations.
 * Jumps arrive through MessageManager.JumpMessage and wait in m_Command; Update runs one every
 * EXECT_COMMAND_DELAY_TIME, moving the role up a row and one column sideways and checking the
 * landing tile. Each executed jump flags a new top row to spawn, while in Play the bottom row
 * falls on a countdown set by m_CurrentSpeed. A wrong column, a decoration or losing the role's
 * own row ends the run through GameManager.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Layout of one map row: two tile columns, their types, and whether the path continues upward from
/// each side. In MapAlgorithm's patterns the columns are offsets; in m_MapData they are absolute.
/// </summary>
public class RowData
{
    public int left;
    public int right;

    public TileType leftTileType;
    public TileType rightTileType;

    public bool leftCanBeConnect;
    public bool rightCanBeConnect;

    public RowData(int left, TileType leftTileType, int right, TileType rightTileType, bool leftCanBeConnect, bool rightCanBeConnect)
    {
        this.left = left;
        this.leftTileType = leftTileType;
        this.right = right;
        this.rightTileType = rightTileType;
        this.leftCanBeConnect = leftCanBeConnect;
        this.rightCanBeConnect = rightCanBeConnect;
    }
}

public class MapManager : MonoBehaviour
{

    /// <summary>
    /// 初始化单个cub 对象池线程数量
    /// </summary>
    private static int CUBPOOL_MAX_NUMBER = 50;
    /// <summary>
    /// XZ轴距离
    /// </summary>
    private static float CUB_X_DIS = 0.68f;
    /// <summary>
    /// Vertical spacing between rows; CalculatePosition uses it for y and CUB_X_DIS for x.
    /// </summary>
    private static float CUB_Y_DIS = 0.84f;

    /// <summary>
    /// Z轴距离
    /// </summary>
    private static float CUB_Z_DIS = 0.68f;


    /// <summary>
    /// 最上方留多少数量的行，和最下方留多少数量的行
    /// </summary>
    private static int TOP_MAX = 6;
    /// <summary>
    /// Rows kept below the role at start and rows skipped by a continue; together with TOP_MAX,
    /// more than 9 queued rows force the bottom one off.
    /// </summary>
    private static int BOTTOM_MAX = 3;

    /// <summary>
    /// Also used as Point's hide delay and, doubled, in GameManager's destination win check.
    /// </summary>
    public static float JUMP_DELAY_TIME = 0.1f;
    /// <summary>
    /// Minimum gap in seconds between two queued jumps being run.
    /// </summary>
    public static float EXECT_COMMAND_DELAY_TIME = 0.05f;

    public static int POINT_ID = 100;
    public static int CHANGE_SPEED_MARK_ID = 200;
    public static int DESTINATION_ID = 300;
    public static int FLAG_ID = 400;

    public static string StyleDirectory = string.Empty;

    private bool m_NeedUpdateMap;
    /// <summary>
    /// Saved best step, loaded in Init; in endless mode GetTileType puts a flag on that row.
    /// </summary>
    public static int LAST_RECORD = -1;


    /// <summary>
    /// Spawned tiles per row, lowest first: UpdateBottomMap dequeues the bottom row and AddTopMap
    /// enqueues a new top row.
    /// </summary>
    private Queue<List<Tile>> m_CubList = new Queue<List<Tile>>();
    /// <summary>
    /// Tiles ready for reuse; GetCubObject takes the top one only when it is inactive.
    /// </summary>
    private Stack<Tile> m_CubObjectPool = new Stack<Tile>();
    private List<RowData> m_MapData = new List<RowData>();

    /// <summary>
    /// 对象池集合
    /// </summary>
    private Dictionary<int, Stack<TileBase>> m_Decoration = new Dictionary<int, Stack<TileBase>>();

    private Transform m_CoinEffect;

    /// <summary>
    /// Queued jumps: true steps up and right, false steps up and left.
    /// </summary>
    public Queue<bool> m_Command = new Queue<bool>();
    /// <summary>
    /// Rows subtracted from currentRow when it is reported; set to BOTTOM_MAX after a continue.
    /// </summary>
    public int m_NeedMinusRowValue;
    public int m_CurrentBottom;
    public int currentRow;
    public int m_CurrentColumn;
    public bool m_IsEven;

    /// <summary>
    /// Countdown in seconds before the next bottom row is removed.
    /// </summary>
    public float m_LostMapDelayTime = 1f;
    public float m_ExectCommandDelayTime;

    /// <summary>
    /// Seconds between bottom-row removals, so a smaller value makes the map fall away faster.
    /// </summary>
    public float m_CurrentSpeed;

    public int m_CurrentScore;

    /// <summary>
    /// 用户操作，当前距离终点多少行
    /// </summary>
    public int m_CurrentRow
    {
        // The getter subtracts m_NeedMinusRowValue; the setter writes currentRow without that
        // offset.
        get { return currentRow - m_NeedMinusRowValue; }
        set { currentRow = value; }
    }
    public float m_LastJumpTime;

    public Role role;
    public Transform m_LeftPointMark;
    public Transform m_RightPointMark;
    void Start()
    {
        MessageManager.JumpMessage += JumpMessage;
    }

    void OnDestroy()
    {
        MessageManager.JumpMessage -= JumpMessage;
    }

    /// <summary>
    /// Resets for a new run. Live tiles go back to the pool, then every pooled tile and decoration
    /// is destroyed, so the next tiles load from the current scene's bundle.
    /// </summary>
    public void Init(int roleID)
    {
        m_NeedMinusRowValue = 0;

        LAST_RECORD = SaveData.GetBestStep();

        while (m_CubList.Count > 0)
        {
            List<Tile> list = m_CubList.Dequeue();
            for (int i = 0; i < list.Count; i++)
            {
                AddToPool(list[i]);
            }
        }
        m_CubList.Clear();
        while (m_CubObjectPool.Count > 0)
        {
            Destroy(m_CubObjectPool.Pop().gameObject);
        }
        m_CubObjectPool.Clear();
        foreach (int i in m_Decoration.Keys)
        {
            while (m_Decoration[i].Count > 0)
            {
                Destroy(m_Decoration[i].Pop().gameObject);
            }
            m_Decoration[i].Clear();
        }
        m_Decoration.Clear();
        // The bottom countdown starts from MIN_SPEED.
        m_CurrentSpeed = GameConfigData.MIN_SPEED;
        m_IsEven = false;
        m_Command.Clear();
        m_ExectCommandDelayTime = 0;
        m_LostMapDelayTime = m_CurrentSpeed;
        m_MapData.Clear();
        m_NeedUpdateMap = false;
        m_CurrentScore = 0;

        // Generates 9 rows and spawns them all at once. Rows 0 to 2 use pattern 0, which steps one
        // column right per row; rows 3 to 8 use pattern 1, which steps one column left per row.
        for (int i = 0; i < TOP_MAX + BOTTOM_MAX; i++)
        {
            if (m_MapData.Count == 0)
            {
                MapAlgorithm.Instance.AddMapData(m_MapData, 0);
            }
            else
            {
                if (i < BOTTOM_MAX)
                {
                    MapAlgorithm.Instance.AddMapData(m_MapData, 0);
                }
                else
                {
                    MapAlgorithm.Instance.AddMapData(m_MapData, 1);
                }
            }
        }

        for (int i = 0; i < m_MapData.Count; i++)
        {
            AddTopMap(m_MapData[i], i);
        }

        // The role starts on row 2 at its non-empty side. Given the rows above, that is column 3,
        // and row 3's path is at column 2, so the first correct jump is to the left.
        currentRow = BOTTOM_MAX - 1;
        m_CurrentColumn = BOTTOM_MAX - 1;

        if (m_MapData[currentRow].leftTileType != TileType.none && m_MapData[currentRow].leftTileType != TileType.decoration)
        {
            m_CurrentColumn = m_MapData[currentRow].left;
        }
        else if (m_MapData[currentRow].rightTileType != TileType.none && m_MapData[currentRow].rightTileType != TileType.decoration)
        {
            m_CurrentColumn = m_MapData[currentRow].right;
        }

        role.InitRole(roleID);

        role.transform.localPosition = CalculatePosition(currentRow, m_CurrentColumn);
    }

    /// <summary>
    /// Advances currentRow by BOTTOM_MAX, spawning one top row per step, and places the role on the
    /// side LeftColumnCanBegin picks. Setting m_NeedMinusRowValue last keeps the reported row at
    /// its value from before the skip.
    /// </summary>
    public void GoOnGame()
    {
        m_Command.Clear();
        for (int i = 0; i < BOTTOM_MAX; i++)
        {
            m_NeedUpdateMap = true;
            currentRow++;
            UpdateTopMap();
        }

        if (LeftColumnCanBegin(currentRow))
        {
            m_CurrentColumn = m_MapData[currentRow].left;

        }
        else
        {
            m_CurrentColumn = m_MapData[currentRow].right;
        }
        role.transform.localPosition = CalculatePosition(currentRow, m_CurrentColumn);
        m_NeedMinusRowValue = BOTTOM_MAX;
    }

    /// <summary>
    /// Walks up past rows where both sides continue. At the first other row it returns true if the
    /// left side continues and false if it does not; it also returns true when it runs past the
    /// generated data.
    /// </summary>
    private bool LeftColumnCanBegin(int row)
    {
        int temp = row;

        while (temp < m_MapData.Count)
        {
            if (m_MapData[temp].leftCanBeConnect)
            {
                if (m_MapData[temp].rightCanBeConnect)
                {
                    temp++;
                    continue;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return false;
            }
        }
        return true;
    }

    void Update()
    {
        // Nothing moves before StartGame sets Begin or after a loss; bottom rows only fall once
        // the first jump has switched the state to Play.
        if (GameManager.Instance.gameState == GameState.Begin || GameManager.Instance.gameState == GameState.Play)
        {

            ExectCommand();
            UpdateTopMap();

            if (GameManager.Instance.gameState == GameState.Play)
            {
                UpdateBottomMap();
            }
        }
    }

    #region 更新Map
    public void UpdateTopMap()
    {
        if (m_NeedUpdateMap)
        {
            m_NeedUpdateMap = false;
            // Appends a pattern when the data ends within one row of the spawn row currentRow +
            // TOP_MAX; in destination mode near GameConfigData.EndPoint only the one-row pattern
            // is used.
            if (currentRow + TOP_MAX >= m_MapData.Count - 1)
            {
                if (GameManager.Instance.gameType == GameType.DesitinationMode && currentRow + TOP_MAX + 3 >= GameConfigData.EndPoint)
                {
                    MapAlgorithm.Instance.AddMapData(m_MapData, MapAlgorithm.Instance.GetRandomDataTypeNoBifurcation());
                }
                else
                {
                    MapAlgorithm.Instance.AddMapData(m_MapData, MapAlgorithm.Instance.GetRandomDataType());
                }

            }

            // In destination mode, rows past the end point are not spawned.
            if (GameManager.Instance.gameType == GameType.DesitinationMode)
            {
                if (currentRow + TOP_MAX <= GameManager.Instance.m_EndPoint)
                {

                    AddTopMap(m_MapData[currentRow + TOP_MAX], currentRow + TOP_MAX);
                }
            }
            else
            {
                AddTopMap(m_MapData[currentRow + TOP_MAX], currentRow + TOP_MAX);
            }
        }
    }

    /// <summary>
    /// Spawns one tile per non-empty side at its grid position and enqueues the row's list even
    /// when it is empty, so m_CubList keeps one entry per spawned row.
    /// </summary>
    public void AddTopMap(RowData rowData, int row)
    {
        List<Tile> tileList = new List<Tile>();

        if (rowData.leftTileType != TileType.none)
        {
            Vector3 pos = CalculatePosition(row, rowData.left);
            Tile cube = GetCubObject();
            cube.Init(row, rowData.left, this, rowData.leftTileType);
            cube.SetPosition(pos);
            tileList.Add(cube);
        }

        if (rowData.rightTileType != TileType.none)
        {
            Vector3 pos = CalculatePosition(row, rowData.right);
            Tile cube = GetCubObject();
            cube.Init(row, rowData.right, this, rowData.rightTileType);
            cube.SetPosition(pos);
            tileList.Add(cube);
        }

        m_CubList.Enqueue(tileList);
    }

    public void UpdateBottomMap()
    {
        // Removes the bottom row when the countdown expires or when more than 9 rows are queued,
        // then restarts the countdown from m_CurrentSpeed.
        if (m_LostMapDelayTime <= 0 || m_CubList.Count > TOP_MAX + BOTTOM_MAX)
        {
            m_LostMapDelayTime = m_CurrentSpeed;
            List<Tile> list = m_CubList.Dequeue();
            if (list != null)
            {
                HideCubObject(list);

            }
        }
        else
        {
            m_LostMapDelayTime -= Time.deltaTime;
        }
    }
    #endregion

    #region 操作处理

    /// <summary>
    /// 判断TileType 和 计分
    /// </summary>
    /// <returns></returns>
    public bool JudgeCommandPositionIsOK()
    {
        // Tests the role's column against the current row's left column first, then the right. A
        // match plays the tile's hit effect and scores any point. A decoration then ends the run
        // as a collision, and any other blocking type or a column matching neither side ends it as
        // a fall.
        if (m_CurrentColumn == m_MapData[currentRow].left)
        {
            ColliderTile();

            JudgeMapDataIsScore(m_MapData[currentRow].leftTileType);

            if (JudgeMapDataCanMove(m_MapData[currentRow].leftTileType))
            {
                return true;
            }
            else
            {
                if (m_MapData[currentRow].leftTileType == TileType.decoration)
                {
                    GameManager.Instance.ColliderDecoration();
                }

                else
                {
                    GameManager.Instance.DropDead();
                }
                return false;
            }
        }
        else if (m_CurrentColumn == m_MapData[currentRow].right)
        {
            ColliderTile();

            JudgeMapDataIsScore(m_MapData[currentRow].rightTileType);

            if (JudgeMapDataCanMove(m_MapData[currentRow].rightTileType))
            {
                return true;
            }
            else
            {
                if (m_MapData[currentRow].rightTileType == TileType.decoration)
                {
                    GameManager.Instance.ColliderDecoration();
                }
                else
                {
                    GameManager.Instance.DropDead();
                }
                return false;
            }
        }
        else
        {
            GameManager.Instance.DropDead();

            return false;
        }
    }
    /// <summary>
    /// Decorations and any unlisted type block movement; every other listed type can be stood on.
    /// </summary>
    private bool JudgeMapDataCanMove(TileType tileType)
    {
        switch (tileType)
        {
            case TileType.none:
                return true;
            case TileType.path:
                return true;
            case TileType.point:
                return true;
            case TileType.Destination:
                return true;
            case TileType.decoration:
                return false;
            case TileType.changespeedmark:
                return true;
            case TileType.Flag:
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Each point tile landed on adds one to the score and broadcasts the new total.
    /// </summary>
    private void JudgeMapDataIsScore(TileType tileType)
    {
        if (tileType == TileType.point)
        {

            AudioManager.instance.PlayAudio("eat", false);
            m_CurrentScore++;
            MessageManager.UpdateScore(m_CurrentScore);
        }
    }

    /// <summary>
    /// Finds the current row's tiles by counting back TOP_MAX from the newest queued row. This runs
    /// after currentRow is raised but before the new top row spawns, so that entry is row
    /// currentRow. For example, right after Init there are 9 lists, currentRow becomes 3, and index
    /// 3 is used.
    /// </summary>
    private void ColliderTile()
    {
        List<Tile>[] listArray = m_CubList.ToArray();

        if (listArray.Length >= TOP_MAX)
        {
            List<Tile> list = listArray[listArray.Length - TOP_MAX];

            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].m_Row == currentRow && list[i].m_Colum == m_CurrentColumn)
                {
                    list[i].ColliderTile();
                }
            }
        }
    }
    #endregion
    /// <summary>
    /// Runs at most one queued jump per EXECT_COMMAND_DELAY_TIME; the timer restarts even when the
    /// queue is empty.
    /// </summary>
    public void ExectCommand()
    {
        if (m_ExectCommandDelayTime <= 0)
        {
            m_LastJumpTime = Time.deltaTime;
            m_ExectCommandDelayTime = EXECT_COMMAND_DELAY_TIME;
            if (m_Command.Count > 0)
            {
                if (m_Command.Dequeue())
                {
                    currentRow++;
                    m_CurrentColumn++;

                    role.ChangeRoleDirection(true);
                }
                else
                {
                    currentRow++;
                    m_CurrentColumn--;

                    role.ChangeRoleDirection(false);
                }
                // On a bad landing the remaining jumps are dropped, the role is still shown at the
                // failed spot, and currentRow steps back to the last valid row.
                if (!JudgeCommandPositionIsOK())
                {
                    m_Command.Clear();
                    role.ChangeRolePosition(CalculatePosition(currentRow, m_CurrentColumn));
                    currentRow--;
                }
                else
                {
                    MessageManager.JumpOkMessage(this.m_CurrentRow);
                    role.ChangeRolePosition(CalculatePosition(currentRow, m_CurrentColumn));
                    // Destination mode also wins here once the role passes the end point.
                    if (GameManager.Instance.gameType == GameType.DesitinationMode && currentRow > GameManager.Instance.m_EndPoint)
                    {
                        role.GoSuccess();
                        GameManager.Instance.WinOver();
                    }
                }

                // Speed and the top-map flag update after every executed jump, including failed
                // ones.
                ChangeSpeed(currentRow);
                m_NeedUpdateMap = true;
            }
        }
        else
        {
            m_ExectCommandDelayTime -= Time.deltaTime;
        }
    }

    /// <summary>
    /// 改变速度
    /// </summary>
    public void ChangeSpeed(int row)
    {
        // Keeps m_CurrentSpeed at or above MAX_SPEED. A value below is raised to it; a value above
        // changes by ADD_SPEED on every AddSpeedStep-th row and is clamped to MAX_SPEED.
        if (m_CurrentSpeed < GameConfigData.MAX_SPEED)
        {
            m_CurrentSpeed = GameConfigData.MAX_SPEED;
        }
        else if (m_CurrentSpeed > GameConfigData.MAX_SPEED)
        {
            if (row % GameConfigData.AddSpeedStep == 0)
            {
                m_CurrentSpeed += GameConfigData.ADD_SPEED;
                if (m_CurrentSpeed < GameConfigData.MAX_SPEED)
                {
                    m_CurrentSpeed = GameConfigData.MAX_SPEED;
                }
                Debug.Log("speed:" + m_CurrentSpeed);
            }
        }
    }

    /// <summary>
    /// The first jump switches Begin to Play, which starts the bottom countdown and the mode
    /// timers.
    /// </summary>
    public void JumpMessage(bool toRight)
    {
        if (GameManager.Instance.gameState == GameState.Begin)
        {
            GameManager.Instance.gameState = GameState.Play;
        }
        m_Command.Enqueue(toRight);
    }

    /// <summary>
    /// Reuses the top pooled tile only when it is inactive; otherwise it loads a new Cube from the
    /// current scene's bundle and parents it here.
    /// </summary>
    public Tile GetCubObject()
    {
        if (m_CubObjectPool.Count > 0 && m_CubObjectPool.Peek().gameObject.activeSelf == false)
        {
            Tile temp = m_CubObjectPool.Pop();
            temp.gameObject.SetActive(true);
            return temp;
        }
        else
        {
            Tile temp = AssetsBundleManager.instance.GetGameObject("Cube", GameManager.Instance.m_SceneDefine.Name, false).GetComponent<Tile>();

            temp.gameObject.SetActive(true);
            temp.transform.SetParent(this.transform);
            temp.transform.localScale = Vector3.one;

            return temp;
        }
    }
    private void HideCubObject(List<Tile> tileList)
    {
        for (int i = 0; i < tileList.Count; i++)
        {
            m_CubObjectPool.Push(tileList[i]);
            tileList[i].HideSelf();
            // A removed tile on or above the role's row means its ground is gone, so the run ends
            // as a fall.
            if (tileList[i].m_Row >= currentRow)
            {
                GameManager.Instance.DropDead();
            }
        }
    }

    public void AddToPool(Tile cub)
    {
        // Calls StopAll on the tile before pooling it; Init uses this to return live tiles.
        cub.StopAll();
        m_CubObjectPool.Push(cub);
    }

    /// <summary>
    /// Decorations are pooled per id. A stacked one is reused; otherwise a new prefab is loaded and
    /// initialised with the id, and the id's stack is created so HideDecoration can return it
    /// later.
    /// </summary>
    public TileBase GetTileBase(int id, string prefabName, string assetBundleName)
    {
        if (m_Decoration.ContainsKey(id) && m_Decoration[id].Count > 0)
        {
            return m_Decoration[id].Pop();
        }
        else
        {
            TileBase deco = AssetsBundleManager.instance.GetGameObject(prefabName, assetBundleName, false).GetComponent<TileBase>();

            deco.Init(id);


            if (m_Decoration.ContainsKey(id) == false)
            {
                m_Decoration.Add(id, new Stack<TileBase>());
            }

            return deco;
        }
    }

    public void HideDecoration(TileBase tileBase)
    {
        // Relies on the stack GetTileBase created for this id; an unknown id throws
        // KeyNotFoundException.
        m_Decoration[tileBase.m_id].Push(tileBase);
    }

    /// <summary>
    /// One shared effect object, created on first use; toggling it off and on re-enables it at the
    /// new position even if it was already active.
    /// </summary>
    public void ShowCoinEffect(Vector3 pos)
    {
        if (m_CoinEffect == null)
        {
            m_CoinEffect = AssetsBundleManager.instance.GetGameObject("CoinEffect", "Coin", false).GetComponent<Transform>();
            m_CoinEffect.SetParent(this.transform);
            m_CoinEffect.localScale = Vector3.one;
        }

        m_CoinEffect.localPosition = pos;
        m_CoinEffect.gameObject.SetActive(false);
        m_CoinEffect.gameObject.SetActive(true);
    }

    /// <summary>
    /// Maps grid to local space as x = column * 0.68, y = row * 0.84, z = 0; for example, row 3,
    /// column 2 gives (1.36, 2.52, 0).
    /// </summary>
    public Vector3 CalculatePosition(int row, int column)
    {
        return new Vector3(column * CUB_X_DIS, row * CUB_Y_DIS, 0);
    }
}
