using System.IO;

namespace SLF
{
	/// <summary>
	/// The log file EvenLogger writes to; appends and flushes every write. Other writers (a second
	/// copy of the program) may open the same file and append to it too.
	/// </summary>
	public class LogTextWriter : StreamWriter
	{
		public LogTextWriter( string fileName )
			: base( new AppendStream( fileName ) )
		{
			AutoFlush = true;
		}

		/// <summary>
		/// Shared file that writes each block at the file's current end, after what other writers added.
		/// </summary>
		class AppendStream : FileStream
		{
			public AppendStream( string fileName )
				: base( fileName, FileMode.Append, FileAccess.Write, FileShare.ReadWrite )
			{
			}

			public override void Write( byte[] array, int offset, int count )
			{
				Seek( 0, SeekOrigin.End );
				base.Write( array, offset, count );
			}
		}
	}
}
