/*
 * Loading screen that shows a percentage climbing toward the asset bundle loading progress and
 * loads MainScene once it reaches 100%. Start also initializes the Game Center and ad helpers, so
 * the banner request begins during loading.
 */
using UnityEngine;
using System;
using Zalvora.Common;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Progress : MonoBehaviour {
    public Text m_ProgressImage;

    private bool m_NeedProgress;

    private float CurrentProgress;

    private float m_MaxProgress = 0;

    private float m_ProgressSpeed = 0.5f;

    void Start () {
        m_NeedProgress = true;
        CurrentProgress = 0;
        AssetsBundleManager.instance.LoadAllAssetsBundle(AfterLoadAllAssetsBundle);

        TMonoSingleton<GameCenterHelper>.S.Init();
        TMonoSingleton<GoogleAdsHelper>.S.InitGoogleAD();
    }

    void Update()
    {
        if(m_NeedProgress)
        {
            // Kept as a running maximum so the target does not move backward if the reported
            // progress drops.
            if(AssetsBundleManager.instance.GetLoadAllAssetsBundleProgress() > m_MaxProgress)
            {
                m_MaxProgress = AssetsBundleManager.instance.GetLoadAllAssetsBundleProgress();
            }

            if(CurrentProgress < m_MaxProgress)
            {
                // The shown value rises by at most 0.5 per second, so it takes at least two
                // seconds to reach 100%; at 60 fps that is about 0.0083 per frame.
                CurrentProgress += m_ProgressSpeed * Time.deltaTime;

                if(CurrentProgress > 1)
                {
                    CurrentProgress = 1;
                }

                m_ProgressImage.text = (int)(CurrentProgress*100)+"%";
            }

            if(CurrentProgress >= 1)
            {
                // Cleared before the load so MainScene is requested only once.
                m_NeedProgress = false;
                SceneManager.LoadScene("MainScene");
            }
        }
    }

    public void AfterLoadAllAssetsBundle()
    {
        // Raising the target to 1 once every bundle has loaded lets the percentage finish even if
        // the reported progress stops short of 1.
        m_MaxProgress = 1;
    }
}
