/*
 * Objects that can put themselves back into a cache through Recycle2Cache.
 */
namespace Zalvora.Common
{
	public interface ICacheType
	{
		void Recycle2Cache();
	}
}
