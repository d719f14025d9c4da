/*
 * In-game HUD that turns taps into jump messages and shows the step count, timer bar, mode name
 * and score from events raised through MessageManager. Start subscribes to those events and calls
 * BeginGame once with the current game type, so the HUD is set up even without a begin event;
 * OnDestroy removes every subscription. The center line is shown when a game begins and hidden on
 * the first tap.
 */
using UnityEngine;
using Zalvora.XlsxReader;
using UnityEngine.UI;

public class PlayUI : UIBase
{
    public GameObject m_CenterLine;

    public Button m_LeftButton;

    public Button m_RightButton;

    public Text m_StepText;

    public Text m_ModeName;

    public Image m_Timer;

    public Text m_Score;

    public Animator m_ShowAddScore;

    void Start()
    {
        // onDown fires on press, so a jump is sent as soon as the button is touched.
        UUIEventListener.Get(m_LeftButton.gameObject).onDown += ClickLeft;
        UUIEventListener.Get(m_RightButton.gameObject).onDown += ClickRight;
        MessageManager.JumpOkMessage += JumpOkMessage;
        MessageManager.BeginGame += BeginGame;
        MessageManager.TimeChangeMessage += TimeChangeMessage;
        MessageManager.UpdateScore += UpdateScore;
        MessageManager.GameTime += UpdateGameTime;

        // BeginGame ignores its step and time limit arguments, so only the game type matters here.
        BeginGame(GameManager.Instance.gameType, 0, GameManager.Instance.m_TimeLimit);
    }

    void Update()
    {

    }

    void OnDestroy()
    {
        MessageManager.JumpOkMessage -= JumpOkMessage;
        MessageManager.BeginGame -= BeginGame;
        MessageManager.TimeChangeMessage -= TimeChangeMessage;
        MessageManager.UpdateScore -= UpdateScore;
        MessageManager.GameTime -= UpdateGameTime;
    }

    public void ClickLeft(GameObject go)
    {
        HideCenterLine();
        // false means the left side; ClickRight sends true.
        MessageManager.JumpMessage(false);
    }

    public void ClickRight(GameObject go)
    {
        HideCenterLine();
        MessageManager.JumpMessage(true);
    }


    void JumpOkMessage(int step)
    {
        if (GameManager.Instance.gameType != GameType.DesitinationMode)
        {
            // The shown step is two less than the reported one, and the leading spaces shrink as
            // digits grow. For example, step 12 shows "10" after four spaces and step 5 shows "3"
            // after five.
            if (step - 2 >= 100)
            {
                m_StepText.text = "   " + (step - 2).ToString();
            }
            else if (step - 2 >= 10)
            {
                m_StepText.text = "    " + (step - 2).ToString();
            }
            else
            {
                m_StepText.text = "     " + (step - 2).ToString();
            }

        }
        else if (GameManager.Instance.gameType == GameType.DesitinationMode)
        {
            // In DesitinationMode the bar fills with progress toward the end point; for example,
            // step 25 with an end point of 100 gives 0.25.
            m_Timer.fillAmount = (float)step / GameConfigData.EndPoint;
        }

    }

    void UpdateGameTime(float t)
    {
        // Only DesitinationMode shows time in the step text; the other modes use that text for
        // steps.
        if (GameManager.Instance.gameType == GameType.DesitinationMode)
        {
            Debug.Log(t);
            // Times under ten get a leading zero so the text keeps two integer digits; for
            // example, 7.5 shows as "07.50''" with the default fixed-point format.
            if (t < 10)
            {
                m_StepText.text = string.Format("0{0:F}''", t);
            }
            else
            {
                m_StepText.text = string.Format("{0:F}''", t);
            }
        }
    }

    void UpdateScore(int score)
    {
        m_Score.text = score.ToString();
        ShowAddScore();
    }

    void BeginGame(GameType gameType, int step, float timeLimit)
    {
        ShowCenterLine();
        switch (gameType)
        {
            case GameType.EndlessMode:
                // Endless mode hides the bar. Racing starts it full, and DesitinationMode starts
                // it empty so JumpOkMessage can fill it.
                m_Timer.gameObject.SetActive(false);
                m_ModeName.text = GameConfigData.GameTypeName[(int)gameType];
                break;
            case GameType.RacingMode:
                m_Timer.gameObject.SetActive(true);
                m_Timer.fillAmount = 1;
                m_ModeName.text = GameConfigData.GameTypeName[(int)gameType];
                break;
            case GameType.DesitinationMode:
                m_Timer.gameObject.SetActive(true);
                m_Timer.fillAmount = 0;
                m_ModeName.text = GameConfigData.GameTypeName[(int)gameType];
                break;
        }
    }

    void TimeChangeMessage(float t)
    {
        m_Timer.fillAmount = t;
    }

    void ShowCenterLine()
    {
        // The activeSelf checks skip redundant SetActive calls.
        if (!m_CenterLine.gameObject.activeSelf)
        {
            m_CenterLine.gameObject.SetActive(true);
        }
    }

    void HideCenterLine()
    {
        if (m_CenterLine.gameObject.activeSelf)
        {
            m_CenterLine.gameObject.SetActive(false);
        }
    }

    void ShowAddScore()
    {
        // Restarts the "show" state on layer 0 from time 0, so back-to-back score changes replay
        // it from the start.
        m_ShowAddScore.Play("show", 0, 0);
    }
}
