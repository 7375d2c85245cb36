/*
 * Defines the XML message model for the web-service exchange. An Action carries a Type attribute,
 * a Data element and a Params element. Params holds repeated Param and ParamList elements, and a
 * ParamList holds its own Params plus plain Data strings. Each Param is written as a name
 * attribute with its value as element text. Fields marked XmlIgnore travel only in memory.
 */
#pragma warning disable 1591

namespace lorlavan.src.XmlComm
{
    using System;
    using System.Collections.Generic;
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>
    /// Serialized by XmlSerializer through its public properties. mResult and mTmpl are excluded.
    /// </summary>
    public class Action
    {
        private string mData;
        private EActionType mType;
        private CXmlActionActionParams mParams;    

        /// <summary>
        /// Result of the action as a lesson action, and the key presses of its template; not sent.
        /// </summary>
        [XmlIgnore]
        public int mResult;

        /// <summary>
        /// Holds the template's key-press count. It is in-memory only, like mResult.
        /// </summary>
        [XmlIgnore]
        public CActionTemplate mTmpl;

        public string Data
        {
            get
            {
                return mData;
            }
            set
            {
                mData = value;
            }
        }

        [XmlAttribute]
        public EActionType Type
        {
            get
            {
                return mType;
            }
            set
            {
                mType = value;
            }
        }

        [XmlElement("Params")]
        public CXmlActionActionParams ActionParams
        {
            get
            {
                return mParams;
            }
            set
            {
                mParams = value;
            }
        }
    }

    public class CActionTemplate
    {
        public int mKeyPress;
    }

    public class CXmlActionActionParams
    {
        /// <summary>
        /// Both lists start empty, so Add works on a new object and serialization writes no
        /// elements until something is added.
        /// </summary>
        private List<CXmlActionParam> mListOfParams = new List<CXmlActionParam>();
        private List<CXmlActionParamList> mListOfParamLists = new List<CXmlActionParamList>();

        public void Add(CXmlActionParam param)
        {
            mListOfParams.Add(param);
        }

        public void Add(CXmlActionParamList paramList)
        {
            mListOfParamLists.Add(paramList);
        }

        /// <summary>
        /// Without a wrapper element, each parameter appears as its own Param child of Params.
        /// </summary>
        [XmlElement("Param")]
        public List<CXmlActionParam> ListOfParams
        {
            get
            {
                return mListOfParams;
            }
            set
            {
                mListOfParams = value;
            }
        }

        [XmlElement("ParamList")]
        public List<CXmlActionParamList> ListOfParamLists
        {
            get
            {
                return mListOfParamLists;
            }
            set
            {
                mListOfParamLists = value;
            }
        }
    }

    public class CXmlActionParam
    {
        private string mName;
        private string mValue;

        /// <summary>
        /// XmlSerializer needs this parameterless constructor to rebuild parameters.
        /// </summary>
        public CXmlActionParam()
        {
        }

        public CXmlActionParam(string name, string value)
        {
            mName = name;
            mValue = value;
        }

        [XmlAttribute("name")]
        public string Name
        {
            get
            {
                return mName;
            }
            set
            {
                mName = value;
            }
        }

        /// <summary>
        /// The value is the element's text, for example a param named content with text help.
        /// </summary>
        [XmlText]
        public string Value
        {
            get
            {
                return mValue;
            }
            set
            {
                mValue = value;
            }
        }
    }

    /// <summary>
    /// A named group of parameters and raw data strings within a Params element.
    /// </summary>
    public class CXmlActionParamList
    {
        private List<CXmlActionParam> mListOfParams = new List<CXmlActionParam>();
        private List<string> mListOfData = new List<string>();
        private string mName;

        public CXmlActionParamList()
        {
        }

        public CXmlActionParamList(string name)
        {
            mName = name;
        }

        public void Add(CXmlActionParam param)
        {
            mListOfParams.Add(param);
        }

        public void Add(string data)
        {
            mListOfData.Add(data);
        }

        /// <summary>
        /// Linear search that returns the first match, so with duplicate names the earlier one
        /// wins. Returns null if none matches.
        /// </summary>
        public CXmlActionParam GetParamByName(string name)
        {
            foreach (CXmlActionParam param in mListOfParams)
            {
                if (param.Name == name)
                    return param;
            }

            return null;
        }

        /// <summary>
        /// Also returns null when the matching parameter's value is null. GetParamByName tells the
        /// two cases apart.
        /// </summary>
        public string GetValueByName(string name)
        {
            foreach (CXmlActionParam param in mListOfParams)
            {
                if (param.Name == name)
                    return param.Value;
            }

            return null;
        }

        [XmlElement("Param")]
        public List<CXmlActionParam> ListOfParams
        {
            get
            {
                return mListOfParams;
            }
            set
            {
                mListOfParams = value;
            }
        }

        /// <summary>
        /// Each string is written as its own Data element.
        /// </summary>
        [XmlElement("Data")]
        public List<string> ListOfData
        {
            get
            {
                return mListOfData;
            }
            set
            {
                mListOfData = value;
            }
        }

        [XmlAttribute]
        public string Name
        {
            get
            {
                return mName;
            }
            set
            {
                mName = value;
            }
        }
    }
}

#pragma warning restore 1591
