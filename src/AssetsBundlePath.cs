/*
 * Builds jar:file URLs from Application.dataPath; on Android that path is the APK, where !/assets/
 * holds StreamingAssets.
 */
using UnityEngine;

public class AssetsBundlePath{
	//StreamingAssets path
	public static readonly string StreamingAssetsPath = "jar:file://" + Application.dataPath + "!/assets/";
	public static readonly string AssetDataPath = "jar:file://" + Application.dataPath + "/";
	public const string AssetsBundleStreamPath = "assets";
}
