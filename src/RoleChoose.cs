/*
 * Role picker panel that builds one RoleItem per configured role inside a horizontal scroll view
 * and treats the role under the scroll position as the current role. Scrolling updates the current
 * role. Update snaps the view onto that role after the pointer is released and movement settles.
 * The lock state decides whether the unlock button and price show, and the role can be unlocked
 * with saved points. Back and Play save the role only if it is unlocked, and panels are switched
 * through UIManager.
 */
using UnityEngine;
using UnityEngine.UI;
using Zalvora.XlsxReader;
using System.Collections.Generic;
using Zalvora.Common;
using DG.Tweening;

public class RoleChoose : UIBase {

    public Text m_TotalPoint;

    public Button m_BackButton;

    public ScrollRect m_ScrollView;

    public Button m_PlayButton;

    public Button m_UnlockButton;

    public RectTransform m_PlayImage;

    public RectTransform m_PointImage;

    public Text m_PointText;

    public RectTransform m_RoleParent;

    /// <summary>
    /// Both an index into the role config and the key of m_RoleItem; scroll changes go through
    /// UpdateRoleShow so the old item shrinks and the new one grows.
    /// </summary>
    public int m_CurrentRoleID;

    /// <summary>
    /// Set by every scroll change and cleared once Update has snapped the view.
    /// </summary>
    private bool m_HasScrollViewChange = false;

    private float lastScrollValue;

    /// <summary>
    /// Keyed by role index from 0 to Count-1 in config order.
    /// </summary>
    public Dictionary<int, RoleItem> m_RoleItem = new Dictionary<int, RoleItem>();

    void Start () {

        m_CurrentRoleID = SaveData.GetRoleID();

        for(int i = 0; i < TSingleton<ConfigManager>.S.GetConfig<TDRole>().Role.Count; i++)
        {
            RoleItem item = AssetsBundleManager.instance.GetGameObject("RoleItem", "Uiprefab", false).GetComponent<RoleItem>();
            item.transform.SetParent(m_RoleParent);
            item.transform.localScale = Vector3.one;
            item.Init(i, TSingleton<ConfigManager>.S.GetConfig<TDRole>().Role[i].PrefabName);

            item.UpdateChooseShow(m_CurrentRoleID == i);

            m_RoleItem.Add(i, item);
        }

        m_ScrollView.onValueChanged.AddListener(onValueChanged);
        // Position i/(Count-1) centers role i; for example, with 5 roles, role 2 sits at 0.5.
        m_ScrollView.horizontalNormalizedPosition = (float)m_CurrentRoleID / (TSingleton<ConfigManager>.S.GetConfig<TDRole>().Role.Count - 1);

        m_BackButton.onClick.AddListener(ClickBackButton);
        m_PlayButton.onClick.AddListener(ClickPlay);
        m_UnlockButton.onClick.AddListener(ClickUnlock);

        m_TotalPoint.text = SaveData.GetPoints().ToString();

        // CanPlay reads m_CurrentRoleID for the price, so the id has to be set before this call.
        CanPlay(SaveData.GetRoleIDUnlock(m_CurrentRoleID));
    }

    void Update()
    {
        // Snapping waits until the mouse or touch is released and the view moves less than 0.03
        // between frames; until then lastScrollValue follows the position each frame.
        if(!Input.GetMouseButton(0) && m_HasScrollViewChange)
        {
            if(Mathf.Abs(lastScrollValue - m_ScrollView.horizontalNormalizedPosition) < 0.03f)
            {
                m_HasScrollViewChange = false;
                // Uses the same i/(Count-1) mapping as Start, so the view settles exactly on the
                // current role.
                m_ScrollView.horizontalNormalizedPosition = (float)m_CurrentRoleID / (TSingleton<ConfigManager>.S.GetConfig<TDRole>().Role.Count - 1);
            }
            else
            {
                lastScrollValue = m_ScrollView.horizontalNormalizedPosition;
            }

        }
    }

    public void onValueChanged(Vector2 v)
    {
        int selectRoleID = m_CurrentRoleID;

        for(int i = 0; i < TSingleton<ConfigManager>.S.GetConfig<TDRole>().Role.Count; i++)
        {

            // The first role whose threshold (i+0.5)/(Count-1) is not below x is chosen. For
            // example, with 5 roles, x=0.3 is above 0.125 for role 0 but within 0.375 for role 1,
            // so role 1 is chosen. If x exceeds every threshold, the current role is kept.
            if (v.x <= (i + 0.5f) / (TSingleton<ConfigManager>.S.GetConfig<TDRole>().Role.Count - 1))
            {
                selectRoleID = i;
                break;
            }
        }
       
        Debug.Log(selectRoleID);

        UpdateRoleShow(selectRoleID);

        m_HasScrollViewChange = true;
    }

    public void UpdateRoleShow(int selectID)
    {
        // A repeated id does nothing, so scroll events within one role do not restart the scale
        // tweens.
        if (m_CurrentRoleID != selectID)
        {
            m_RoleItem[m_CurrentRoleID].UpdateChooseShow(false);

            m_CurrentRoleID = selectID;

            m_RoleItem[m_CurrentRoleID].UpdateChooseShow(true);

            CanPlay(SaveData.GetRoleIDUnlock(m_CurrentRoleID));
            // The price text is updated only here, when the current role changes.
            m_PointText.text = TSingleton<ConfigManager>.S.GetConfig<TDRole>().Role[m_CurrentRoleID].CostCount.ToString();
        }
    }

    public void CanPlay(bool unlocked)
    {
        if(unlocked)
        {
            m_UnlockButton.gameObject.SetActive(false);
            m_PointImage.gameObject.SetActive(false);
        }
        else
        {
            m_UnlockButton.gameObject.SetActive(true);
            m_PointImage.gameObject.SetActive(true);
            // A locked role always shows the unlock button, but the button is clickable only when
            // saved points reach the price.
            if(SaveData.GetPoints() >= TSingleton<ConfigManager>.S.GetConfig<TDRole>().Role[m_CurrentRoleID].CostCount)
            {
                m_UnlockButton.interactable = true;
            }
            else
            {
                m_UnlockButton.interactable = false;
            }
        }
    }

    public override void ReceiveMessage(object[] messages)
    {
        base.ReceiveMessage(messages);

        // Only the field is set; item scales, scroll position and buttons are not refreshed here.
        m_CurrentRoleID = (int)messages[0];
    }

    public void ClickBackButton()
    {
        AudioManager.instance.PlayAudio("button");

        // A locked role is not saved as the chosen one, so going back keeps the last saved choice.
        if(SaveData.GetRoleIDUnlock(m_CurrentRoleID))
        {
            SaveData.SetRoleID(m_CurrentRoleID);
        }
        UIManager.Instance.SendMessage(UIMessage.RoleChoose, false);
        UIManager.Instance.SendMessage(UIMessage.ModeSelection, true);
    }

    public void ClickUnlock()
    {
        AudioManager.instance.PlayAudio("button");

        UnlockCurrentRole();
    }

    // Unlocks and chooses the shown role when the saved coins cover its price.
    private void UnlockCurrentRole()
    {
        // The price is checked again here so the fallback from ClickPlay cannot unlock without
        // enough points; for example, 120 points and a price of 100 leave 20.
        if(SaveData.GetPoints() >= TSingleton<ConfigManager>.S.GetConfig<TDRole>().Role[m_CurrentRoleID].CostCount)
        {
            SaveData.SetRoleID(m_CurrentRoleID);

            Debug.Log(m_CurrentRoleID);

            SaveData.UnlockRoleID(m_CurrentRoleID);
            SaveData.SetPoints(SaveData.GetPoints() - TSingleton<ConfigManager>.S.GetConfig<TDRole>().Role[m_CurrentRoleID].CostCount);
            m_TotalPoint.text = SaveData.GetPoints().ToString();

            // Init is run again so the item rereads the unlock state and hides its lock image.
            m_RoleItem[m_CurrentRoleID].Init(m_CurrentRoleID, TSingleton<ConfigManager>.S.GetConfig<TDRole>().Role[m_CurrentRoleID].PrefabName);

            CanPlay(true);
        }
    }

    public void ClickPlay()
    {
        if (SaveData.GetRoleIDUnlock(m_CurrentRoleID))
        {
            SaveData.SetRoleID(m_CurrentRoleID);
            UIManager.Instance.SendMessage(UIMessage.RoleChoose, false);
            GameManager.Instance.StartGame((GameType)SaveData.GetLastChooseMode(), GameConfigData.EndPoint, GameConfigData.TimeLimit);
        }
        else
        {
            // Play on a locked role attempts an unlock instead of starting the game, so Play must
            // be pressed again afterward.
            UnlockCurrentRole();
        }
    }
}
