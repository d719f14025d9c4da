/*
 * Read-only currentCount contract for objects whose count is observed.
 */
namespace Zalvora.Common
{
	public interface CountObserverAble
	{
		int currentCount
		{
			get;
		}
	}
}
