/*
 * Receiver contract that registers handlers per ushort id, can route a registration to the super
 * center set by SetSuperReceiver, and sends MsgEventArgs.
 */
namespace Zalvora.Event
{
	public interface IMsgReceiver
	{
		void SetSuperReceiver(MsgCenter msg);
		void RegisterMsg(ushort msgId, MsgEventHandler handler, bool toSuperMsgCenter = false);
		void SendMsg(MsgEventArgs args);
		void UnRegisterMsg(ushort msgId, MsgEventHandler handler);
	}
	public delegate void MsgEventHandler(MsgEventArgs msgArgs);
}
