/*
 * Runs one play session. StartGame resets the timers, picks a scene, creates or reuses the
 * MapManager, role and camera, and sets the state to Begin; MapManager moves it to Play on the
 * first jump. While in Play, Update checks the mode's win condition each frame. Wins and losses
 * come back from MapManager through WinOver, DropDead and ColliderDecoration. These clear queued
 * jumps, stop the music and, after a delay via Invoke, reach ToOverPanel. ToOverPanel either
 * offers a one-time continue, which GoOnGame handles, or sends the game-over UI message with the
 * result.
 */
using Zalvora.Common;
using Zalvora.XlsxReader;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Singleton backing field; OnDestroy clears it so the next Instance access loads a fresh
    /// prefab.
    /// </summary>
    private static GameManager m_Instance;
    public MapManager m_MapManager;
    public CameraManager m_CameraManager;
    /// <summary>
    /// Session state: Begin after StartGame or GoOnGame, Play after the first jump, Pause during
    /// the win or drop delay, Stop after a collision or fall, and Over once ToOverPanel runs.
    /// </summary>
    private GameState m_GameState;
    public float m_TimeLimit;
    public int m_EndPoint;
    /// <summary>
    /// Seconds spent in Play state; sent in the game-over message and, in destination mode, to
    /// MessageManager.GameTime each frame.
    /// </summary>
    public float m_PlayGameTime;
    /// <summary>
    /// Seconds in Play counted only for racing mode's time limit.
    /// </summary>
    private float m_CurrentTime;
    public SceneDefine m_SceneDefine;
    private TDScene m_TDScene;
    private GameType m_gameType;
    public int m_RoleID;
    /// <summary>
    /// Set once a continue is used; endless mode allows a single continue per StartGame.
    /// </summary>
    public bool m_HasUseGoOnGame;

    /// <summary>
    /// Scene IDs still to be used before the order is rebuilt; see GetSceneDefine.
    /// </summary>
    private Stack<int> m_SceneIDStack = new Stack<int>();

    public static GameManager Instance
    {
        get
        {
            // Loads the GameManager prefab from the Game bundle on first access and resets its
            // local scale and position.
            if (m_Instance == null)
            {
                m_Instance = AssetsBundleManager.instance.GetGameObject("GameManager", "Game", false).GetComponent<GameManager>();
                m_Instance.GetComponent<Transform>().localScale = Vector3.one;
                m_Instance.GetComponent<Transform>().localPosition = Vector3.zero;
            }

            return m_Instance;
        }
    }

    public GameState gameState
    {
        get { return m_GameState; }
        set
        {
            m_GameState = value;
        }
    }

    public GameType gameType
    {
        get { return m_gameType; }
        set { m_gameType = value; }
    }

    void Start()
    {
    }
    void OnEnable()
    {

    }

    void OnDisable()
    {

    }

    //--------------------------游戏开始流程-------------------------------
    public void StartGame(GameType gameType, int endPoint, float timeLimit)
    {

        m_HasUseGoOnGame = false;

        Instance.m_RoleID = SaveData.GetRoleID();

        Debug.Log(Instance.m_RoleID);

        Instance.gameType = gameType;
        Instance.m_EndPoint = endPoint;
        Instance.m_TimeLimit = timeLimit;

        UIManager.Instance.SendMessage(UIMessage.PlayGameUI, true, null);

        if (MessageManager.BeginGame != null)
        {
            MessageManager.BeginGame(Instance.gameType, endPoint, timeLimit);
        }

        AudioManager.instance.PlayAudio("bgm", false);

        if (MapAlgorithm.Instance == null)
        {
            MapAlgorithm.Instance.Init();
        }

        // The scene is chosen before the map is built because MapManager.GetCubObject loads cubes
        // from the bundle named by this scene.
        m_SceneDefine = GetSceneDefine();
        gameState = GameState.Begin;
        m_CurrentTime = 0;
        m_PlayGameTime = 0;



        // The map and role are created once and parented here; later runs reuse them and only call
        // Init.
        if (m_MapManager == null)
        {
            m_MapManager = AssetsBundleManager.instance.GetGameObject("MapManager", "Game", false).GetComponent<MapManager>();
            m_MapManager.gameObject.transform.SetParent(this.transform);
            m_MapManager.gameObject.transform.localScale = Vector3.one;

            if (m_MapManager.role == null)
            {
                m_MapManager.role = AssetsBundleManager.instance.GetGameObject("Role", "Game", false).GetComponent<Role>();
            }
            m_MapManager.role.transform.SetParent(this.transform);
            m_MapManager.role.transform.localScale = Vector3.one;


        }
        m_MapManager.Init(Instance.m_RoleID);


        if (m_CameraManager == null)
        {
            m_CameraManager = AssetsBundleManager.instance.GetGameObject("CameraManager", "Game", false).GetComponent<CameraManager>();
            m_CameraManager.gameObject.transform.SetParent(this.transform);
            m_CameraManager.gameObject.transform.localScale = Vector3.one;
        }
        m_CameraManager.Init();
        // The camera starts 3 units below the role and is then given the role's position as its
        // target.
        m_CameraManager.m_Transform.transform.localPosition = m_MapManager.role.transform.localPosition - new Vector3(0, 3, 0);
        m_CameraManager.SetTargetPosition(m_MapManager.role.transform.localPosition);

    }

    /// <summary>
    /// A continue is allowed only in endless mode, once per run, and only when m_CurrentRow minus 3
    /// reaches GoOnGameStep. When ads can't be used, the saved points must also cover
    /// NeedPointToGoOn for that count. For example, m_CurrentRow 13 gives 10 to compare.
    /// </summary>
    public bool CanGoOnGame()
    {
        if (m_MapManager.m_CurrentRow - 3 < GameConfigData.GoOnGameStep)
        {
            return false;
        }
        if (!UnityAdsHelper.CanUse())
        {
            if (SaveData.GetPoints() < GameConfigData.NeedPointToGoOn(Instance.m_MapManager.m_CurrentRow - 3))
            {
                return false;
            }
        }
        if (gameType == GameType.EndlessMode)
        {
            return !m_HasUseGoOnGame;
        }
        return false;
    }
    /// <summary>
    /// Resumes after a loss: restarts the music and lets MapManager skip BOTTOM_MAX rows ahead and
    /// re-place the role. It then returns to Begin, so bottom rows don't fall until the next jump
    /// switches to Play.
    /// </summary>
    public void GoOnGame()
    {
        AudioManager.instance.PlayAudio("bgm", false);
        m_HasUseGoOnGame = true;
        m_MapManager.GoOnGame();

        m_CameraManager.SetTargetPosition(m_MapManager.role.transform.localPosition);
        gameState = GameState.Begin;

    }

    public void EndGame()
    {
        this.gameObject.SetActive(false);
    }

    void Update()
    {
        JudgeGameIsOver();
    }

    private void OnDestroy()
    {
        m_Instance = null;
    }

    /// <summary>
    /// Called every frame and does nothing outside Play. Racing mode wins once elapsed time reaches
    /// m_TimeLimit. Until then it reports the remaining fraction; for example, a limit of 60 with
    /// 15 s elapsed sends 0.75.
    /// </summary>
    public void JudgeGameIsOver()
    {
        if (m_GameState == GameState.Play)
        {
            m_PlayGameTime += Time.deltaTime;

            // Endless mode has no win condition here.
            if (gameType == GameType.EndlessMode)
            {

            }
            else if (gameType == GameType.RacingMode)
            {

                m_CurrentTime += Time.deltaTime;
                if (m_CurrentTime >= m_TimeLimit)
                {
                    m_MapManager.role.GoSuccess();
                    WinOver();
                }
                else
                {
                    MessageManager.TimeChangeMessage((m_TimeLimit - m_CurrentTime) / m_TimeLimit);
                }
            }
            else if (gameType == GameType.DesitinationMode)
            {
                if (MessageManager.GameTime != null)
                {
                    MessageManager.GameTime(m_PlayGameTime);
                }

                // Destination mode wins when the role is at or past m_EndPoint, its last jump is
                // older than twice JUMP_DELAY_TIME and its tile passes the position check. That
                // check comes last, so its scoring and collision side effects run only after the
                // other two conditions hold.
                if (m_MapManager.currentRow >= m_EndPoint && Time.time - m_MapManager.m_LastJumpTime > MapManager.JUMP_DELAY_TIME * 2 && m_MapManager.JudgeCommandPositionIsOK())
                {
                    m_MapManager.role.GoSuccess();
                    WinOver();
                }
            }
        }
    }

    /// <summary>
    /// 机体碰撞
    /// </summary>
    public void ColliderDecoration()
    {
        // Hitting a decoration clears queued jumps, plays the collision, shakes the camera for
        // 0.25 s and opens the end panel after 0.6 s.
        m_MapManager.m_Command.Clear();
        Debug.Log("ColliderDecoration");
        AudioManager.instance.StopAudio("bgm");
        m_MapManager.role.GoCollision();
        m_GameState = GameState.Stop;
        m_CameraManager.m_Transform.DOShakePosition(0.25f, 1f, 50, 90, false, true);
        // Invoke finds the method by its name string, so renaming ToOverPanel breaks this call.
        Invoke("ToOverPanel", 0.6f);
    }

    #region Drop
    /// <summary>
    /// Falling off the path sets Pause at once, which halts jumps and map updates in
    /// MapManager.Update; the fall animation starts after 0.8 s.
    /// </summary>
    public void DropDead()
    {
        m_MapManager.m_Command.Clear();
        AudioManager.instance.StopAudio("bgm");
        m_GameState = GameState.Pause;
        Invoke("Drop", 0.8f);
    }

    private void Drop()
    {
        
        m_GameState = GameState.Stop;
        m_MapManager.role.GoDrop();
        // Stops any tween running on the role before it is moved.
        m_MapManager.role.transform.DOKill();
        // Pushes the role 5 units along z, then slides it 10 units down over 0.8 s; the end panel
        // opens when that tween completes.
        m_MapManager.role.transform.localPosition = new Vector3(m_MapManager.role.transform.localPosition.x, m_MapManager.role.transform.localPosition.y, m_MapManager.role.transform.localPosition.z + 5);
        m_MapManager.role.transform.DOLocalMoveY(m_MapManager.role.transform.localPosition.y - 10, 0.8f, false).SetEase(Ease.Linear).onComplete += ToOverPanel;
    }
    #endregion

    /// <summary>
    /// Mirrors DropDead: Pause halts map updates and the end panel opens after 0.5 s.
    /// </summary>
    public void WinOver()
    {
        m_MapManager.m_Command.Clear();
        Debug.Log("WinOver");
        AudioManager.instance.StopAudio("bgm");
        m_MapManager.role.GoSuccess();
        m_GameState = GameState.Pause;
        Invoke("ToOverPanel", 0.5f);
    }

    /// <summary>
    /// Sets Over. If a continue is possible, the continue prompt is shown. Otherwise the play UI is
    /// hidden and GameOver receives the victory flag, m_CurrentRow minus 2, the score and the play
    /// time.
    /// </summary>
    private void ToOverPanel()
    {
        m_GameState = GameState.Over;
        Debug.Log("ToOverPanel");
        if (CanGoOnGame())
        {
            UIManager.Instance.SendMessage(UIMessage.GoOnGameJudge, true, null);
        }
        else
        {
            UIManager.Instance.SendMessage(UIMessage.PlayGameUI, false, null);
            UIManager.Instance.SendMessage(UIMessage.GameOver, true, new object[] { VictoryGame(), m_MapManager.m_CurrentRow - 2, m_MapManager.m_CurrentScore, m_PlayGameTime });
        }
    }

    /// <summary>
    /// Scenes are used without repeats. When the stack is empty it is filled with every ID from 1
    /// to Count, rotated from a random start, and one is popped. With 3 scenes and begin 2, it
    /// pushes 3, 1, 2, so pops give 2, 1, 3 before a refill.
    /// </summary>
    public SceneDefine GetSceneDefine()
    {
        if (m_TDScene == null)
        {
            m_TDScene = TSingleton<ConfigManager>.S.GetConfig<TDScene>();
        }
        if (m_SceneIDStack == null)
        {
            m_SceneIDStack = new Stack<int>();
        }
        if(m_SceneIDStack.Count == 0)
        {
            int begin = Random.Range(1, m_TDScene.Scene.Count + 1);

            int iterator = begin;

            do
            {
                iterator++;
                if (iterator > m_TDScene.Scene.Count)
                {
                    iterator = 1;
                }
                m_SceneIDStack.Push(iterator);
            } while (iterator != begin);
        }
        int index = m_SceneIDStack.Pop();
        return m_TDScene.GetSceneByID(index, null);
    }

    /// <summary>
    /// Result flag for the game-over message: endless always counts as a win, destination needs the
    /// end point reached, racing needs the time limit reached, and any other type counts as a win.
    /// </summary>
    public bool VictoryGame()
    {
        if (gameType == GameType.EndlessMode)
        {
            return true;
        }
        else if (gameType == GameType.DesitinationMode)
        {
            if (m_MapManager.currentRow >= m_EndPoint)
            {
                return true;
            }
            return false;
        }
        else if (gameType == GameType.RacingMode)
        {
            if (m_CurrentTime >= m_TimeLimit)
            {
                return true;
            }
            return false;
        }
        return true;
    }

}
