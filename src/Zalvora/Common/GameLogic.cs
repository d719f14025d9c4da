/*
 * Common log levels, a singleton init hook and game state ids. This LogLevel differs from tabtoy's
 * in members and order, so the two need namespace-qualified names.
 */
using System;
namespace Zalvora.Common
{
	public enum LogLevel
	{
		None,
		Exception,
		Error,
		Warning,
		Normal,
		Max
	}
	public interface ISingleton
	{
		void OnSingletonInit();
	}
	public enum EnumGameState
	{
		eState_Update,
		eState_UpdateOtherRes,
		eState_Loading,
		eState_StartGame,
		eState_Login,
		eState_GameMain,
		eState_FocusFish,
		eState_Empty,
		eState_Max
	}
}
