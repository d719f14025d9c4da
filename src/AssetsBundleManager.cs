/*
 * Loads the game's asset bundles and hands out their assets. LoadAllAssetsBundle reads the
 * AssetBundleManifest from the "assets" bundle under StreamingAssets and then loads every bundle it
 * lists, one a frame, before it calls back; a bundle asked for earlier is loaded when asked for.
 * Bundle names are matched lowercased. GetGameObject returns a new instance of a prefab; a whole
 * screen (isUI) keeps the prefab's own name, which the UI code matches on, instead of Unity's
 * "(Clone)" suffix.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AssetsBundleManager : MonoBehaviour
{
    private static AssetsBundleManager m_Instance;

    public static AssetsBundleManager instance
    {
        get
        {
            if (m_Instance == null)
            {
                GameObject theObj = new GameObject("AssetsBundleManager");
                DontDestroyOnLoad(theObj);
                m_Instance = theObj.AddComponent<AssetsBundleManager>();
            }
            return m_Instance;
        }
    }

    private Dictionary<string, AssetBundle> m_AssetBundles = new Dictionary<string, AssetBundle>();

    private int m_TotalCount;

    public void LoadAllAssetsBundle(Action callBack)
    {
        StartCoroutine(LoadAll(callBack));
    }

    IEnumerator LoadAll(Action callBack)
    {
        string path = BundlePath();
        AssetBundle manifestBundle = AssetBundle.LoadFromFile(path + AssetsBundlePath.AssetsBundleStreamPath);
        AssetBundleManifest manifest = manifestBundle.LoadAsset<AssetBundleManifest>("AssetBundleManifest");
        string[] bundles = manifest.GetAllAssetBundles();
        m_TotalCount = bundles.Length;

        for (int i = 0; i < bundles.Length; i++)
        {
            if (!m_AssetBundles.ContainsKey(bundles[i]))
            {
                m_AssetBundles.Add(bundles[i], AssetBundle.LoadFromFile(path + bundles[i]));
            }
            yield return null;
        }

        callBack();
    }

    public float GetLoadAllAssetsBundleProgress()
    {
        if (m_TotalCount == 0)
        {
            return 0;
        }
        return (float)m_AssetBundles.Count / m_TotalCount;
    }

    public GameObject GetGameObject(string name, string assetsBundleName, bool isUI)
    {
        GameObject go = Instantiate(GetAssetsBundle(assetsBundleName).LoadAsset<GameObject>(name));
        if (isUI)
        {
            go.name = name;
        }
        return go;
    }

    public Sprite GetSprite(string name, string assetsBundleName)
    {
        return GetAssetsBundle(assetsBundleName).LoadAsset<Sprite>(name);
    }

    public AudioClip GetAudioClip(string name, string assetsBundleName, bool isUI)
    {
        return GetAssetsBundle(assetsBundleName).LoadAsset<AudioClip>(name);
    }

    // A bundle asked for before LoadAllAssetsBundle has reached it is loaded at once.
    private AssetBundle GetAssetsBundle(string assetsBundleName)
    {
        string name = assetsBundleName.ToLower();
        if (!m_AssetBundles.ContainsKey(name))
        {
            m_AssetBundles.Add(name, AssetBundle.LoadFromFile(BundlePath() + name));
        }
        return m_AssetBundles[name];
    }

    private static string BundlePath()
    {
        return Application.streamingAssetsPath + "/" + AssetsBundlePath.AssetsBundleStreamPath + "/";
    }
}
