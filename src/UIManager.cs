/*
 * Owns the UI panels, keyed by UIMessage. Opening a panel loads the prefab of the same name from
 * the "Uiprefab" bundle, parents it here stretched to fill, and brings it to the front; closing
 * destroys it. Awake loads the config before any panel's Start reads it. Start fills the localized
 * mode names and then opens the mode selection panel.
 */
using UnityEngine;
using System.Collections.Generic;
using Zalvora.XlsxReader;
using Zalvora.Common;

public class UIManager : MonoBehaviour {
    private static UIManager m_Instance;

    public static UIManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                // Found by the object name "UIManager" on first use and cached after that.
                m_Instance = GameObject.Find("UIManager").GetComponent<UIManager>();
            }
            return m_Instance;
        }
    }

    private Dictionary<UIMessage, GameObject> m_UIObject = new Dictionary<UIMessage, GameObject>();

    void Awake()
    {
        TSingleton<ConfigManager>.S.Load();
        Application.targetFrameRate = 60;
    }

    void Start () {
        // Filled before ModeSelection opens, because its Start indexes these names.
        GameConfigData.GameTypeName[(int)GameType.EndlessMode] = TDLanguage.GetText("em");
        GameConfigData.GameTypeName[(int)GameType.RacingMode] = TDLanguage.GetText("rm");
        GameConfigData.GameTypeName[(int)GameType.DesitinationMode] = TDLanguage.GetText("tm");
        SendMessage(UIMessage.ModeSelection,true);

        // Builds with any other bundle identifier have their points set to 10000 on every start.
        if(!Application.bundleIdentifier.Equals("com.zalvora.game.jump"))
        {
            SaveData.SetPoints(10000);
        }

        TMonoSingleton<ShareSDKHelper>.S.Init();
    }

    void Update () {
	
	}

    public void SendMessage(UIMessage uiMessage, bool open, object[] messages = null)
    {
        if (open)
        {
            // A panel is created only if none is stored for that message; opening one that already
            // exists just reactivates it and brings it to the front.
            if (!m_UIObject.ContainsKey(uiMessage))
            {
                GameObject go = AssetsBundleManager.instance.GetGameObject(uiMessage.ToString(), "Uiprefab",true);

                m_UIObject.Add(uiMessage, go);

                go.transform.SetParent(transform);
                go.transform.localScale = Vector3.one;

                // Zero offsets stretch the panel to its parent's rect.
                go.GetComponent<RectTransform>().offsetMin = Vector2.zero;
                go.GetComponent<RectTransform>().offsetMax = Vector2.zero;
            }
            // As last sibling the panel draws over the others.
            m_UIObject[uiMessage].transform.SetAsLastSibling();
            m_UIObject[uiMessage].SetActive(true);
            if (messages != null)
            {
                // The array goes to the UIBase on the panel root; RoleChoose, for example, reads
                // element 0 as a role id.
                m_UIObject[uiMessage].GetComponent<UIBase>().ReceiveMessage(messages);
            }
        }
        else
        {
            if (m_UIObject.ContainsKey(uiMessage))
            {
                // Closing destroys the panel rather than hiding it, so reopening builds a fresh
                // one and its Start runs again.
                Destroy(m_UIObject[uiMessage]);
                m_UIObject.Remove(uiMessage);
            }
        }
    }
}
