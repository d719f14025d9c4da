/*
 * UI behaviour contract exposing InitField and Clear, both without arguments or results.
 */
namespace Zalvora.UI
{
	public interface IUIBehavior
	{
		void InitField();
		void Clear();
	}
}
