/*
 * Plain singleton base: S creates the instance on first use and, where T is an ISingleton, calls
 * its OnSingletonInit once.
 */
namespace Zalvora.Common
{
    public class TSingleton<T> where T : class, new()
    {
        private static T m_Instance;

        public static T S
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = new T();
                    ISingleton singleton = m_Instance as ISingleton;
                    if (singleton != null)
                    {
                        singleton.OnSingletonInit();
                    }
                }
                return m_Instance;
            }
        }
    }
}
