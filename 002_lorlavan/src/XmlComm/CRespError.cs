/*
 * Shows the error message inherited from CResponseObject in a message box.
 */
using System.Windows;

namespace lorlavan.src.XmlComm {
    class CRespError : CResponseObject {
        public void Show() {
            MessageBox.Show(this.mErrorMsg);
        }

        public CRespError() {
        }
    }
}
