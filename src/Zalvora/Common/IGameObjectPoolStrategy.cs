/*
 * Pool hooks for preparing the container and reacting when a GameObject is handed out or returned.
 */
namespace Zalvora.Common
{
	public interface IGameObjectPoolStrategy
	{
		void ProcessContainer(UnityEngine.GameObject container);
		void OnAllocate(UnityEngine.GameObject result);
		void OnRecycle(UnityEngine.GameObject result);
	}
}
