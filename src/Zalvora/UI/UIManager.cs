/*
 * Routes panel messages through one MsgCenter by the message id as a ushort, and drops the
 * handlers that still belong to a panel when that panel is destroyed.
 */
using System;
using System.Collections.Generic;
using Zalvora.Common;
using Zalvora.Event;

namespace Zalvora.UI
{
    /// <summary>
    /// Each id becomes a ushort before it reaches the MsgCenter, so members of two different enum
    /// types that share a number also share handlers.
    /// </summary>
    public class UIManager : TSingleton<UIManager>
    {
        private MsgCenter m_MsgCenter = new MsgCenter();
        /// <summary>
        /// Keeps every registration as an id and handler pair, so InternalRemoveMenu can find a
        /// panel's handlers by their delegate target.
        /// </summary>
        private List<KeyValuePair<ushort, MsgEventHandler>> m_Registered = new List<KeyValuePair<ushort, MsgEventHandler>>();

        public void RegisterMsg<T>(T msgId, MsgEventHandler handler) where T : IConvertible
        {
            // An id outside 0 to 65535 makes ToUInt16 throw OverflowException.
            ushort id = msgId.ToUInt16(null);
            m_MsgCenter.RegisterMsg(id, handler);
            m_Registered.Add(new KeyValuePair<ushort, MsgEventHandler>(id, handler));
        }

        public void UnRegisterMsg<T>(T msgId, MsgEventHandler handler) where T : IConvertible
        {
            ushort id = msgId.ToUInt16(null);
            m_MsgCenter.UnRegisterMsg(id, handler);
            m_Registered.Remove(new KeyValuePair<ushort, MsgEventHandler>(id, handler));
        }

        public void SendMsg<T>(T msgId, MsgEventArgs args) where T : IConvertible
        {
            args.MsgId = msgId.ToUInt16(null);
            m_MsgCenter.SendMsg(args);
        }

        public void InternalRemoveMenu(UIBase panel)
        {
            // Iterates a copy because matching pairs are removed from m_Registered inside the
            // loop.
            foreach (KeyValuePair<ushort, MsgEventHandler> registered in m_Registered.ToArray())
            {
                // A handler matches only when its delegate Target is the panel itself; a static
                // handler has a null Target, so it stays registered.
                if (ReferenceEquals(registered.Value.Target, panel))
                {
                    m_MsgCenter.UnRegisterMsg(registered.Key, registered.Value);
                    m_Registered.Remove(registered);
                }
            }
        }
    }
}
