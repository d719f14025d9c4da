/*
 * Overrides WriteLog with another empty body, so messages are dropped.
 */
namespace tabtoy
{
	public class DebuggerTarget : LogTarget
	{
		public override void WriteLog(LogLevel level, string msg)
		{
		}
	}
}
