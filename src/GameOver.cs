/*
 * Result screen shown after a run ends. ReceiveMessage unpacks a win flag, a step count, the coins
 * earned and the play time, then hands them to Init. Init compares these with the saved record for
 * the current mode, saves a new best when one is earned and fills the text fields. It then adds
 * the coins to the saved total and pushes the stored bests to the leaderboards. The buttons
 * restart the same mode, return to mode selection, share, open the store rating page, or play an
 * ad for bonus coins.
 */
using Zalvora.Common;
using Zalvora.XlsxReader;
using UnityEngine;
using UnityEngine.UI;

public class GameOver :UIBase {


    //重新开始
    public Button m_AgainButton;
    //返回按钮
    public Button m_BackButton;
    //分享按钮
    public Button m_ShareButton;
    //评分按钮
    public Button m_RaiseButton;
    //历史分数纪录
    public Text m_BestStep;

    public Text m_Step;

    public Text m_Point;
    //玩广告得奖章
    public Button m_PlayAdGotPoints;
    private int points;
	// Use this for initialization
	void Start () {
		this.m_AgainButton.onClick.AddListener (ClickAgainButton);
		this.m_BackButton.onClick.AddListener (ClickBackButton);
		this.m_ShareButton.onClick.AddListener (ClickShareButton);
		this.m_RaiseButton.onClick.AddListener (ClickRaiseButton);
	    this.m_PlayAdGotPoints.onClick.AddListener(ClickPlayAdGotPoints);
        // The ad reward button is disabled when no ad can be shown.
        m_PlayAdGotPoints.interactable = UnityAdsHelper.CanUse();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Expects the messages ordered bool, int, int, float, as GoOnGameJudge builds them; any other
	/// types make the casts throw.
	/// </summary>
	public override void ReceiveMessage (object[] messages)
	{
		base.ReceiveMessage (messages);
		Init ((bool)messages[0],(int)messages[1],(int)messages[2],(float)messages[3]);
	}


	//初始化数值
	public void Init(bool victory,int step,int points,float playTime){
		int bestStep = SaveData.GetBestStep();
        float endPointTime = SaveData.GetEndPointTime();
        int racingStep = SaveData.GetRacingStep();
        // A stored time of 1 or less, including the default of 0, is replaced by 1000, which the
        // branches below read as no record.
        if (endPointTime <= 1.0f)
        {
            endPointTime = 10000 * 0.1f;
        }
        this.points = points;
		if (GameManager.Instance.gameType == GameType.DesitinationMode)
		{
            // Destination mode keeps the lowest time: a win under the stored time saves it as the
            // new record, so a stored 1000 and a playTime of 42.5 saves 42.5.
            if (endPointTime > playTime)
            {
                if(victory) {
                    SaveData.SetEndPointTime(playTime);
                    this.m_BestStep.text = TDLanguage.GetText ("btr");
                    this.m_Step.text = string.Format ("{0:00.##}''", playTime);
                }
                else
                {
                    // A value still at 1000 means no win has been recorded yet.
                    if (endPointTime >= 10000 * 0.1f)
                    {
                        m_BestStep.text = TDLanguage.GetText("nr");
                    }
                    else
                    {
                        m_BestStep.text = string.Format(TDLanguage.GetText("br") + "{0:00.##}''", endPointTime);
                    }
                    
                    this.m_Step.text = TDLanguage.GetText("defeat");
                }
            }
            else
            {

                if (victory)
                {
                    m_BestStep.text = string.Format(TDLanguage.GetText("br") + "{0:00.##}''", endPointTime);
                    m_Step.text = string.Format("{0:00.##}''", playTime);
                }
                else
                {
                    if (endPointTime >= 10000 * 0.1f)
                    {
                        m_BestStep.text = TDLanguage.GetText("nr");
                    }
                    else
                    {
                        m_BestStep.text = string.Format(TDLanguage.GetText("br") + "{0:00.##}''", endPointTime);
                    }
                    
                    this.m_Step.text = TDLanguage.GetText("defeat");
                }
            }

		}
		else if (GameManager.Instance.gameType == GameType.RacingMode)
		{
            if (victory)
            {
                // Racing mode keeps the highest step count from a won run; a tie is also saved and
                // shown as a new best.
                if (racingStep > step)
                {
                    this.m_BestStep.text = TDLanguage.GetText("br") + racingStep;
                    this.m_Step.text = step.ToString();
                }
                else
                {
                    SaveData.SetRacingStep(step);
                    this.m_BestStep.text = TDLanguage.GetText("btr");
                    this.m_Step.text = step.ToString();
                }
            }
            else
            {
                this.m_BestStep.text = TDLanguage.GetText("defeat");
                this.m_Step.text = string.Empty;
            }

        }
        else if(step >= bestStep)
        {
            SaveData.SetBestStep(step);
            this.m_BestStep.text = TDLanguage.GetText("btr");
            this.m_Step.text = step.ToString();
        }
        else
        {
            this.m_BestStep.text = TDLanguage.GetText("br") + bestStep;
            this.m_Step.text = step.ToString();
        }
        
        //每次存储总积分
        this.m_Point.text = TDLanguage.GetText ("ep")+ SaveData.GetPoints()+"(<color=#EEEE00FF>+" + points + "</color>)";
		SaveData.SetPoints (SaveData.GetPoints()+points);

	    // Resubmits every stored best; the destination time is sent in hundredths of a second, so
	    // 42.5 s becomes 4250.
	    if (SaveData.GetEndPointTime() > 1.0f)
	    {
	        TMonoSingleton<GameCenterHelper>.S.SetLeaderboardScore("TerminalPoint", (int)(SaveData.GetEndPointTime()*100));
	    }
        if (SaveData.GetRacingStep() > 0)
        {
            TMonoSingleton<GameCenterHelper>.S.SetLeaderboardScore("LimitTime", SaveData.GetRacingStep());
        }
        if (SaveData.GetBestStep() > 0)
        {
            TMonoSingleton<GameCenterHelper>.S.SetLeaderboardScore("Endless", SaveData.GetBestStep());
        }
    }

	public void ClickAgainButton(){
        AudioManager.instance.PlayAudio("button", false);
        UIManager.Instance.SendMessage(UIMessage.GameOver, false, null);
		// Restarts with the current mode and its stored end point and time limit.
		GameManager.Instance.StartGame(GameManager.Instance.gameType, GameManager.Instance.m_EndPoint, GameManager.Instance.m_TimeLimit);

	}

	public void ClickBackButton(){
        AudioManager.instance.PlayAudio("button", false);
        UIManager.Instance.SendMessage(UIMessage.GameOver, false, null);
		UIManager.Instance.SendMessage (UIMessage.ModeSelection,true,null);
	}

    //点击分享
	public void ClickShareButton(){
         ShareSDKHelper.S.ShareToFriend();
	}

    //点击评分
    public void ClickRaiseButton()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Application.OpenURL("itms-apps://ax.itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?type=Purple+Software&id=YOUR_APP_STORE_ID");
        }
        else
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_PACKAGE_NAME");
        }
    }

    public void ClickPlayAdGotPoints()
    {
        AudioManager.instance.PlayAudio("button", false);
        if (UnityAdsHelper.CanUse())
        {
            // The same handler is passed for all three ad outcomes, so the reward is granted
            // however the ad ends.
            UnityAdsHelper.ShowAd(string.Empty, BackFromAds, BackFromAds, BackFromAds);
        }
    }

    /// <summary>
    /// Adds 30 coins and hides the ad button so it cannot be pressed again while this screen is
    /// open; the label still shows this run's earned amount.
    /// </summary>
    private void BackFromAds()
    {
        SaveData.SetPoints(SaveData.GetPoints() + 30);
        m_PlayAdGotPoints.gameObject.SetActive(false);
        m_Point.text = TDLanguage.GetText("ep") + SaveData.GetPoints() + "(<color=#EEEE00FF>+" + points + "</color>)";
    }

}
