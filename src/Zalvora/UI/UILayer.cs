/*
 * Two UI layers, Normal = 0 and Top = 1.
 */
using UnityEngine;
namespace Zalvora.UI
{
	public enum UILayer
	{
		Normal,
		Top
	}
}
