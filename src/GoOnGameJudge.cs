/*
 * Continue prompt shown when a run is lost. It counts down four seconds while filling a mask, then
 * ends the run unless the player first pays coins or watches an ad. The continue is priced from
 * the map manager's current row minus 3; the result screen gets the current row minus 2, the step
 * that the in-game counter shows, as GameManager.ToOverPanel sends it.
 */
using Zalvora.XlsxReader;
using UnityEngine;
using UnityEngine.UI;

public class GoOnGameJudge : UIBase {

    public Image m_ReturnImage;
    public Image m_ReturnMask;
    public Button m_WachAdForGon;

    public Button m_UsePointsForGon;

    public Text m_NeedPoints;

    private float m_TimeShow;

    private bool m_CanOperate;

    // Use this for initialization
    void Start () {
        m_CanOperate = true;
        m_WachAdForGon.onClick.AddListener(ClickWachAdForGon);
        m_UsePointsForGon.onClick.AddListener(ClickUsePointsForGon);
        m_ReturnImage.GetComponent<Button>().onClick.AddListener(GameOver);
	    // The cost grows with the step reached, so row 43 gives step 40 and a cost of 9 coins; the
	    // coin button is enabled only when saved coins cover that cost.
	    m_NeedPoints.text = GameConfigData.NeedPointToGoOn(GameManager.Instance.m_MapManager.m_CurrentRow -3) + TDLanguage.GetText("cpr");
	    if (SaveData.GetPoints() < GameConfigData.NeedPointToGoOn(GameManager.Instance.m_MapManager.m_CurrentRow - 3))
	    {
	        m_UsePointsForGon.interactable = false;
	    }
	    else
	    {
	        m_UsePointsForGon.interactable = true;
	    }
	    m_TimeShow = 0;
	    m_WachAdForGon.gameObject.SetActive(UnityAdsHelper.CanUse());
    }
	
	// Update is called once per frame
	void Update () {
	    if (m_CanOperate)
	    {
	        // The fill goes from 0 to 1 over four seconds, so 2 s gives 0.5; setting m_CanOperate
	        // to false stops the countdown, so GameOver runs only once from here.
	        if (m_TimeShow >= 4)
	        {
	            m_CanOperate = false;
                GameOver();
	        }
	        else
	        {
                m_TimeShow += Time.deltaTime;
                m_ReturnMask.fillAmount = m_TimeShow/4.0f;
	        }
	    }
	}


    /// <summary>
    /// 点击观看广告获取继续游戏
    /// </summary>
    public void ClickWachAdForGon()
    {
        AudioManager.instance.PlayAudio("button", false);
        if (UnityAdsHelper.CanUse())
        {
            UnityAdsHelper.ShowAd(string.Empty, GoOnGame, GoOnGame, GoOnGame);
            // Stops the countdown while the ad plays; every ad outcome continues the run.
            this.m_CanOperate = false;
        }
    }

    public void ClickUsePointsForGon()
    {
         // Deducts the price computed from the current row before resuming.
         SaveData.SetPoints(SaveData.GetPoints() - GameConfigData.NeedPointToGoOn(GameManager.Instance.m_MapManager.m_CurrentRow-3));
        AudioManager.instance.PlayAudio("button", false);
        GoOnGame();
    }

    //继续游戏
    public void GoOnGame()
    {
        UIManager.Instance.SendMessage(UIMessage.GoOnGameJudge, false, null);
        GameManager.Instance.GoOnGame();
    }

    public void GameOver()
    {
        AudioManager.instance.PlayAudio("button", false);
        UIManager.Instance.SendMessage(UIMessage.GoOnGameJudge, false, null);
        UIManager.Instance.SendMessage(UIMessage.PlayGameUI, false, null);
        UIManager.Instance.SendMessage(UIMessage.GameOver, GameManager.Instance.VictoryGame(), new object[]{true, GameManager.Instance.m_MapManager.m_CurrentRow-2, GameManager.Instance.m_MapManager.m_CurrentScore, GameManager.Instance.m_PlayGameTime });

    }
}
