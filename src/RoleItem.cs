/*
 * One entry in the role picker. Init shows the role's sprite, its localized name and a lock image
 * while the role is locked. UpdateChooseShow tweens the entry to full size when chosen and to half
 * size otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Zalvora.XlsxReader;
using Zalvora.Common;

public class RoleItem : MonoBehaviour {

    public RectTransform m_RectTransform;

    public Image m_RoleImage;

    public Image m_LockImage;

    public Text m_name;

    public int m_RoleID;

    public string m_prefabName;

    public void Init(int roleID, string prefabName)
    {
        m_RoleID = roleID;
        m_prefabName = prefabName;
        // The lock state is read only here, so Init has to run again after an unlock.
        m_LockImage.gameObject.SetActive(!SaveData.GetRoleIDUnlock(roleID));
        m_RoleImage.sprite = AssetsBundleManager.instance.GetSprite("uirole"+ m_prefabName, "Uisprite");

        m_name.text = TDLanguage.GetText(TSingleton<ConfigManager>.S.GetConfig<TDRole>().Role[roleID].Name);
    }

    public void UpdateChooseShow(bool chosen)
    {
        // Running tweens are killed first so a quick change of choice does not leave two scale
        // tweens on the same transform.
        m_RectTransform.DOKill();

        if (chosen)
        {
            m_RectTransform.DOScale(Vector3.one, 0.25f);
        }
        else
        {
            m_RectTransform.DOScale(Vector3.one*0.5f, 0.25f);
        }
    }
    void Start () {
	
	}
	
	void Update () {
	
	}
}
