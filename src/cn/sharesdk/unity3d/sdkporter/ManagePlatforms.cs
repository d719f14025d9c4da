/*
 * A MonoBehaviour whose Start is empty, so attaching it does nothing.
 */
using UnityEngine;
namespace cn.sharesdk.unity3d.sdkporter
{
	public class ManagePlatforms : MonoBehaviour
	{
		private void Start()
		{
		}
	}
}
