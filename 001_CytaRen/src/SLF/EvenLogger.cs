using System;

namespace SLF
{
	/// <summary>
	/// Process-wide event log, written to the LogTextWriter that InitializeLog opened.
	/// </summary>
	public static class EvenLogger
	{
		/// <summary>
		/// The value is the verbose level an event of this type needs to be written.
		/// </summary>
		public enum EVEN_TYPE { ERROR = 1, INFORMATION = 2 }
		public enum EVEN_CLASS { OS }
		public enum EVEN_ID { VAL }
		public enum EVEN_INFO_SUBJECT { OPERATING_SYSTEM_VERSION, TOTALMEMORY }

		public const int TYPE_VALUE_INT = 1;
		public const int TYPE_VALUE_LONG = 2;

		static LogTextWriter mWriter;
		static readonly object mLock = new object();

		public static int VerboseLevel = 2;

		/// <summary>
		/// Per-user directory for the log file.
		/// </summary>
		public static string GetUserDirectory()
		{
			return Environment.GetFolderPath( Environment.SpecialFolder.LocalApplicationData );
		}

		public static void InitializeLog( LogTextWriter writer )
		{
			lock ( mLock )
				mWriter = writer;
			LogText( EVEN_TYPE.INFORMATION, "Log started" );
		}

		/// <summary>
		/// Logs one value; valueType selects the field of value that is written.
		/// </summary>
		public static void LogEvent( EVEN_TYPE type, EVEN_CLASS cls, EVEN_ID id, EVEN_INFO_SUBJECT subject, int valueType, CXValue value )
		{
			object val = valueType == TYPE_VALUE_INT ? value.intValue : valueType == TYPE_VALUE_LONG ? (object)value.longValue : value.doubleValue;
			LogText( type, cls + " " + id + " " + subject + " " + val );
		}

		/// <summary>
		/// Writes one line into the open log when its type passes VerboseLevel; false when no log is open.
		/// </summary>
		public static bool LogText( EVEN_TYPE type, string text )
		{
			lock ( mLock )
			{
				if ( mWriter == null )
					return false;
				if ( (int)type <= VerboseLevel )
					mWriter.WriteLine( "{0:yyyy-MM-dd HH:mm:ss.fff} {1} {2}", DateTime.Now, type, text );
				return true;
			}
		}
	}
}
