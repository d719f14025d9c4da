/*
 * Main menu panel where the player cycles through the game modes, sees the chosen role and starts
 * play. Start fills both role images from the saved role id, wires the buttons, hides the listed
 * objects on Android, restores the last chosen mode and shows the banner. OnDestroy hides the
 * banner and drops the exit subscription. Pressing Play saves the mode and closes this panel
 * through UIManager before starting the game, and the purchase callbacks record a purchase and
 * hide the banner.
 */
using UnityEngine;
using UnityEngine.UI;
using Zalvora.Common;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using Zalvora.XlsxReader;

public class ModeSelection : UIBase {

    public Text m_Version;

    public Image m_RoleImage;

    public Image m_PlayButtonRoleImage;

    public Text m_ModeText;

    public Button m_LeftButton;

    public Button m_RightButton;

    public Button m_PlayGameButton;

    public Button m_ChooseRoleButton;

    public Button m_GameCenterBoardButton;
    
    /// <summary>
    /// The mode currently on screen; it is saved as the last chosen mode only when Play is pressed.
    /// </summary>
    private GameType m_GameType;

    /// <summary>
    /// Hidden only when running on Android; on other platforms they stay as the prefab sets them.
    /// </summary>
    public GameObject[] m_NeedHideObjs;

    void Start () {
        int roleID = SaveData.GetRoleID();
        // The role config is indexed by the saved role id, so that id must fall inside the Role
        // list; the sprite is "uirole" plus the role's prefab name from the "Uisprite" bundle.
        m_RoleImage.sprite = AssetsBundleManager.instance.GetSprite("uirole"+ TSingleton<ConfigManager>.S.GetConfig<TDRole>().Role[roleID].PrefabName, "Uisprite");
        m_PlayButtonRoleImage.sprite = AssetsBundleManager.instance.GetSprite("uirole" + TSingleton<ConfigManager>.S.GetConfig<TDRole>().Role[roleID].PrefabName, "Uisprite");

        m_LeftButton.onClick.AddListener(ClickLeftButton);
        m_RightButton.onClick.AddListener(ClickRightButton);
        m_PlayGameButton.onClick.AddListener(ClickPlayGameButton);
        m_ChooseRoleButton.onClick.AddListener(ClickChooseRoleButton);
        m_GameCenterBoardButton.onClick.AddListener(ClickGameCenterLeader);

        if (Application.platform == RuntimePlatform.Android)
        {
            for (int i = 0; i < m_NeedHideObjs.Length; i++)
            {
                m_NeedHideObjs[i].SetActive(false);
            }
        }

        // Removed again in OnDestroy so the event does not call back into a destroyed panel.
        MessageManager.ExitGame += ExitGame;
        // The stored int is cast straight to GameType, so it must be a defined mode value for
        // ShowGameType to index GameTypeName.
        ShowGameType((GameType)SaveData.GetLastChooseMode());

        TMonoSingleton<GoogleAdsHelper>.S.ShowGoogleAD();
        m_Version.text = Application.version;
    }

    void Update () {
        
    }

    void OnDestroy()
    {
        TMonoSingleton<GoogleAdsHelper>.S.HideGoogleAD();
        MessageManager.ExitGame -= ExitGame;
    }

    void ShowGameType(GameType gameType)
    {
        Debug.Log(gameType.ToString());
        m_GameType = gameType;
        // GameTypeName is indexed by the enum's integer value and filled with localized texts in
        // UIManager.Start.
        m_ModeText.text = GameConfigData.GameTypeName[(int)gameType];
    }

    public void ExitGame()
    {
        gameObject.SetActive(true);
    }

    public void ClickGameCenterLeader()
    {
        TMonoSingleton<GameCenterHelper>.S.OpenLeaderBoard();

        AudioManager.instance.PlayAudio("button");
    }

    public void ClickPlayGameButton()
    {
        SaveData.SetLastChooseMode((int)m_GameType);
        // UIManager destroys the panel on close, so OnDestroy runs and hides the banner as the
        // game starts.
        UIManager.Instance.SendMessage(UIMessage.ModeSelection, false);
		GameManager.Instance.StartGame (m_GameType, GameConfigData.EndPoint, GameConfigData.TimeLimit);

        AudioManager.instance.PlayAudio("button");
    }

    public void ClickLeftButton()
    {
        AudioManager.instance.PlayAudio("button");
        // Left steps the mode value up and wraps from DesitinationMode to EndlessMode; for
        // example, from EndlessMode it shows EndlessMode + 1. The wrap lands on a defined mode
        // only if DesitinationMode is the highest value and EndlessMode the lowest.
        if (m_GameType == GameType.DesitinationMode)
        {
            ShowGameType(GameType.EndlessMode);
            return;
        }
        ShowGameType(m_GameType + 1);
    }

    public void ClickRightButton()
    {
        AudioManager.instance.PlayAudio("button");
        // Right mirrors left: it steps the value down and wraps from EndlessMode back to
        // DesitinationMode.
        if (m_GameType == GameType.EndlessMode)
        {
            ShowGameType(GameType.DesitinationMode);
            return;
        }
        ShowGameType(m_GameType - 1);
    }

    public void ClickChooseRoleButton()
    {
        AudioManager.instance.PlayAudio("button");
        // This panel is destroyed before the role panel is opened on top.
        UIManager.Instance.SendMessage(UIMessage.ModeSelection, false);
        UIManager.Instance.SendMessage(UIMessage.RoleChoose, true);
    }

    public void OnPurchaseFailed(Product item, PurchaseFailureReason r)
    {
        Log.e("OnPurchaseFailed:" + r);
    }

    public void OnPurchaseCompleted(Product pt)
    {
        Log.i("OnPurchaseCompleted");

        TSingleton<DataRecord>.S.SetPurchaseState();

        TMonoSingleton<GoogleAdsHelper>.S.HideGoogleAD();
    }

    public void OnTransactionsRestored(bool success)
    {
        Log.i("OnTransactionsRestored: " + success);
        // Only a successful restore marks the purchase; a failed one is only logged.
        if (success)
        {
            TSingleton<DataRecord>.S.SetPurchaseState();

            TMonoSingleton<GoogleAdsHelper>.S.HideGoogleAD();
        }
    }
}
