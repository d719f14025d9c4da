/*
 * Keeps message handlers by ushort id and calls those of a message's id when it is sent. A
 * registration made with toSuperMsgCenter goes to the centre that SetSuperReceiver gave.
 */
using System.Collections.Generic;

namespace Zalvora.Event
{
    public class MsgCenter : IMsgReceiver
    {
        private MsgCenter m_SuperReceiver;
        private Dictionary<ushort, MsgEventHandler> m_Handlers = new Dictionary<ushort, MsgEventHandler>();

        public void SetSuperReceiver(MsgCenter msg)
        {
            m_SuperReceiver = msg;
        }

        public void RegisterMsg(ushort msgId, MsgEventHandler handler, bool toSuperMsgCenter = false)
        {
            if (toSuperMsgCenter && m_SuperReceiver != null)
            {
                m_SuperReceiver.RegisterMsg(msgId, handler);
                return;
            }
            MsgEventHandler handlers;
            m_Handlers.TryGetValue(msgId, out handlers);
            m_Handlers[msgId] = handlers + handler;
        }

        public void SendMsg(MsgEventArgs args)
        {
            MsgEventHandler handlers;
            if (m_Handlers.TryGetValue(args.MsgId, out handlers) && handlers != null)
            {
                handlers(args);
            }
        }

        public void UnRegisterMsg(ushort msgId, MsgEventHandler handler)
        {
            MsgEventHandler handlers;
            if (m_Handlers.TryGetValue(msgId, out handlers))
            {
                m_Handlers[msgId] = handlers - handler;
            }
        }
    }
}
