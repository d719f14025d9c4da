/*
 * The behaviour object UIFactory creates for "UIHome"; both IUIBehavior calls do nothing.
 */
using Zalvora.Common;
using UnityEngine;
using UnityEngine.UI;

namespace Zalvora.UI
{
    public class UIHomeBehavior : IUIBehavior
    {
        public void InitField() { }

        public void Clear() { }
    }
}
