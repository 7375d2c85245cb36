/*
 * A dialog that checks an entered old password against the stored one, decrypted through
 * CSecurity, and can store a new one. Loaded fills in localized texts and puts focus in the
 * old-password box. The change button saves the new password, encrypted, only when the old one
 * matches and both new entries are equal; otherwise it shows a message.
 */
using System.Text;
using System.Windows;
using System.Windows.Controls;

using lorlavan.language;
using lorlavan.src.Engine;

namespace lorlavan.src.Dialogs
{
    /// <summary>
    /// Interaction logic for CPasswordWindow.xaml
    /// </summary>
    public partial class CPasswordWindow : Window
    {
        public CPasswordWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// With the change button enabled, the dialog closes only when the old password
        /// matches.
        /// </summary>
        private void mButtonOk_Click(object sender, RoutedEventArgs e)
        {
            if (this.mButtonChangePassword.IsEnabled) {
                if (this.mPasswordBoxOld.Password == CSecurity.get().Decrypt(LorlaVan.mSettings.GetSetting("Password"))) {
                    this.Close();
                }
            }
            else {
                this.Close();
            }


        }

        /// <summary>
        /// Each label and button text is looked up in CLanguage by key; the change button's key
        /// goes through the same lookup as the others.
        /// </summary>
        public void SetTexts() {
            this.mLabelPassNew.Content = lorlavan.language.CLanguage.Get().GetString("password_new");
            this.mLabelPassNew2.Content = lorlavan.language.CLanguage.Get().GetString("password_new_again");
            this.mLabelPassOld.Content = lorlavan.language.CLanguage.Get().GetString("password_old_required");
            this.mButtonOk.Content = lorlavan.language.CLanguage.Get().GetString("ok");

            this.mButtonChangePassword.Content = lorlavan.language.CLanguage.Get().GetString("Zmen heslo");
        }

        private void mButtonChangePassword_Click(object sender, RoutedEventArgs e)
        {
            // Both checks must pass. A wrong old password and a mismatch between the two new
            // entries both lead to the same password_distinct message.
            if (this.mPasswordBoxOld.Password == CSecurity.get().Decrypt(LorlaVan.mSettings.GetSetting("Password"))
                && this.mPasswordBoxNew.Password == this.mPasswordBoxNew2.Password) {
                // The new password is stored encrypted under the Password setting, and Save is
                // called before the success message is shown.
                LorlaVan.mSettings.SetSetting("Password", CSecurity.get().Encrypt(this.mPasswordBoxNew.Password),true);
                LorlaVan.mSettings.Save();
                this.mLabelMsg.Content = lorlavan.language.CLanguage.Get().GetString("password_changed");
            }
            else {
                this.mLabelMsg.Content = lorlavan.language.CLanguage.Get().GetString("password_distinct");
            }
        }

        /// <summary>
        /// Texts are set each time Loaded fires, and then keyboard focus goes to the old-password
        /// box.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            SetTexts();
            this.mPasswordBoxOld.Focus();
        }
    }
}
