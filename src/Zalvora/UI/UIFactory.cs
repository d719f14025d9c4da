/*
 * Maps a panel's GameObject name to its behaviour object; only "UIHome" is known, and any other
 * name yields null.
 */
using Zalvora.Common;

namespace Zalvora.UI
{
    public class UIFactory : TSingleton<UIFactory>
    {
        public IUIBehavior CreateUIBehavior(string strUI)
        {
            IUIBehavior theUIBehavior = null;
            switch (strUI)
            {
                case "UIHome":
                    theUIBehavior = new UIHomeBehavior();
                    break;
                default:
                    break;
            }
            return theUIBehavior;
        }
    }
}
