using System.IO;

namespace SLF
{
	/// <summary>
	/// The log file EvenLogger writes to; appends and flushes every write.
	/// </summary>
	public class LogTextWriter : StreamWriter
	{
		public LogTextWriter( string fileName )
			: base( fileName, true )
		{
			AutoFlush = true;
		}
	}
}
