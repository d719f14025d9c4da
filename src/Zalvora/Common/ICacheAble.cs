/*
 * Cacheable objects carry a cacheFlag and reset their state through OnCacheReset.
 */
namespace Zalvora.Common
{
	public interface ICacheAble
	{
		bool cacheFlag
		{
			get;
			set;
		}
		void OnCacheReset();
	}
}
