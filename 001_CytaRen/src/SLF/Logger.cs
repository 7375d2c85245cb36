using System.Diagnostics;

namespace SLF
{
	/// <summary>
	/// Text logger: writes into the log EvenLogger opened, or to the trace listeners when none is open.
	/// </summary>
	public class Logger
	{
		static Logger mInstance;

		public static Logger pInstance
		{
			get { return mInstance ?? ( mInstance = new Logger() ); }
		}

		public void Info( string message ) { Write( EvenLogger.EVEN_TYPE.INFORMATION, message ); }

		public void Error( string message ) { Write( EvenLogger.EVEN_TYPE.ERROR, message ); }

		static void Write( EvenLogger.EVEN_TYPE type, string message )
		{
			if ( !EvenLogger.LogText( type, message ) )
				Trace.WriteLine( type + " " + message );
		}
	}
}
