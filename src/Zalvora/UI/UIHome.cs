/*
 * Home screen panel: InitUI keeps the behaviour that UIBase got from UIFactory as a
 * UIHomeBehavior. Its message, event, show and close hooks do nothing, and ShowLog prefixes log
 * lines with the panel name.
 */
using Zalvora.Common;
using Zalvora.Event;

namespace Zalvora.UI
{
    public class UIHome : UIBase
    {
        private UIHomeBehavior mUIBehavior;

        protected override void InitUI()
        {
            mUIBehavior = m_uiBehavior as UIHomeBehavior;
        }

        protected override void ProcessMsg(MsgEventArgs args) { }

        protected override void RegisterUIEvent() { }

        protected override void OnShow() { }

        protected override void OnClose() { }

        private void ShowLog(string content)
        {
            Log.i("[" + name + ":]" + content);
        }
    }
}
