/*
 * Draws a 200-pixel button whose press calls Init on the GameCenterHelper singleton instance.
 */
using UnityEngine;
public class test : MonoBehaviour
{
	private void Start()
	{
	}
	private void Update()
	{
	}
	private void OnGUI()
	{
		if (GUI.Button(new Rect(50f, 50f, 200f, 200f), "ad"))
		{
			Zalvora.Common.TMonoSingleton<GameCenterHelper>.S.Init();
		}
	}
}
