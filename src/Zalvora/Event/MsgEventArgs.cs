/*
 * A panel message: its id and the name of the panel that sent it.
 */
using System;

namespace Zalvora.Event
{
    public class MsgEventArgs : EventArgs
    {
        public ushort MsgId;
        public string Sender;
    }
}
