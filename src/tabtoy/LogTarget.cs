/*
 * Maps tabtoy log levels to prefix strings; the base WriteLog discards every message.
 */
namespace tabtoy
{
	public enum LogLevel
	{
		Debug,
		Info,
		Warnning,
		Error
	}
	public class LogTarget
	{
		public virtual void WriteLog(LogLevel level, string msg)
		{
		}
		public static string LevelToString(LogLevel level)
		{
			switch (level)
			{
			case LogLevel.Debug:
				return "tabtoy [Debug] ";
			case LogLevel.Info:
				return "tabtoy [Info] ";
			case LogLevel.Warnning:
				return "tabtoy [Warn] ";
			case LogLevel.Error:
				return "tabtoy [Error] ";
			}
			// Reached for any value cast outside the four declared levels.
			return "tabtoy [Unknown] ";
		}
	}
}
