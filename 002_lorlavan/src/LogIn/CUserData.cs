using System.Collections.Generic;
using lorlavan.src.XmlComm;

namespace lorlavan.src.LogIn
{
    /// <summary>
    /// The logged-in user (CUserController.Login fills it) and the stack of the requests handled
    /// for the user.
    /// </summary>
    public class CUserData
    {
        private static CUserData mInstance = new CUserData();
        private Stack<CXmlMessage> mStack = new Stack<CXmlMessage>();

        public int UserId { get; set; }
        public string UserName { get; set; }
        public string UserFirstName { get; set; }
        public string UserLastName { get; set; }

        internal Stack<CXmlMessage> pStack
        {
            get { return mStack; }
        }

        public static CUserData Instance()
        {
            return mInstance;
        }

        public void ClearStack()
        {
            mStack.Clear();
        }
    }
}
