#pragma warning disable 1591

namespace lorlavan.src.XmlComm
{
    using System.Windows;
    using helpers;
    using lorlavan.src.Engine;
	using lorlavan.src.Log;


	/// <summary>
	/// Init app settings
	/// </summary> 
    public class CSettings
    {
        // Fields

        private int  mKeyStrokeLimit;

        private string mLogDir;
        
        private bool mForceSWRendering;

        private bool mLogDebug;

        private bool mLogNet;


        // Properties

        public string pLogDir
        {
            get
            {
                return mLogDir;
            }
            set
            {
                mLogDir = value;
            }  
        }

        public bool pLogNet
        {
            get
            {
                return mLogNet;
            }
            set
            {
                mLogNet = value;
            }
        }

        public int pKeyStrokeLimit
        {
            get
            {
                // Always 30: the getter overwrites the field on every read, so no other value
                // reaches callers.
                return mKeyStrokeLimit = 30;
            }
        }

        public bool pForceSWRendering
        {
            get
            {
                return mForceSWRendering;
            }
            set
            {
                mForceSWRendering = value;
            }
        }

        public bool pLogDebug
        {
            get
            {
                return mLogDebug;
            }

            set
            {
                mLogDebug = value;
            }
        }


		
		/// <summary>
		/// Internal, so only code in this assembly can create it. Until set, the log directory is
		/// null and every flag is false.
		/// </summary>
		internal CSettings() 
        {
		}					
			   
	}
}

#pragma warning restore 1591
