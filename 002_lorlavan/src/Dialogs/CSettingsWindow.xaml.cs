/*
 * Settings dialog in which each combo box and check box fills itself from CSettings in its
 * Initialized handler, and OK writes the choices back under the same keys. The progress type and
 * the check boxes are keyed by their control names, and zoom is keyed by ZOOM_NAME. The combo
 * boxes hold small item objects that pair a display name with the value to store. After a save the
 * window is hidden rather than closed.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using lorlavan.src.Controls;
using lorlavan.src.Engine;
using lorlavan.src.XmlComm;

namespace lorlavan.src.Dialogs {
    /// <summary>
    /// Interaction logic for CSettingsWindow.xaml
    /// </summary>
    public partial class CSettingsWindow : Window {
        public CSettingsWindow() {
            InitializeComponent();
        }

        /// <summary>
        /// Filling progress bar type combo box
        /// </summary>
        private void mComboBoxProgressType_Initialized(object sender, EventArgs e) {
            // The stored number is used directly as an index into the three entries below, so it
            // must be 0, 1 or 2; any other value throws.
            int storedType = CSettings.GetIntValue(mComboBoxProgressType.Name);
            CsLib.Assert(storedType != int.MinValue);
            var arr = new CItemProgress[3];
            arr[0] = new CItemProgress("__SETTINGS_WINDOW__PROGRESSBAR_LINE", CImageProgressbar.EType.LINE);
            arr[1] = new CItemProgress("__SETTINGS_WINDOW__PROGRESSBAR_COLUMN", CImageProgressbar.EType.COLUMN);
            arr[2] = new CItemProgress("__SETTINGS_WINDOW__PROGRESSBAR_HAND", CImageProgressbar.EType.HAND);
            mComboBoxProgressType.ItemsSource = arr;
            mComboBoxProgressType.SelectedItem = arr[storedType];
        }

        /// <summary>
        /// Filling Zoom combo box
        /// </summary>
        private void mComboBoxZoom_Initialized(object sender, EventArgs e) {
            CItemZoom[] arr = new CItemZoom[12];
            arr[0] = new CItemZoom("10%", 10);
            arr[1] = new CItemZoom("25%", 25);
            arr[2] = new CItemZoom("50%", 50);
            arr[3] = new CItemZoom("75%", 75);
            arr[4] = new CItemZoom("100%", 100);
            arr[5] = new CItemZoom("150%", 150);
            arr[6] = new CItemZoom("200%", 200);
            arr[7] = new CItemZoom("300%", 300);
            arr[8] = new CItemZoom("400%", 400);
            arr[9] = new CItemZoom("600%", 600);
            arr[10] = new CItemZoom("800%", 800);
            arr[11] = new CItemZoom("1200%", 1200);

            // The stored zoom selects the entry with the same value, so 150 selects 150%. A value
            // that is not in the list, such as 120, falls through to the 100% entry.
            int storedZoom = CSettings.GetIntValue(CSettings.ZOOM_NAME);

            (sender as ComboBox).ItemsSource = arr;
            for (int i = 0; i < arr.Length; i++) {
                if (arr[i].pVal == storedZoom) {
                    (sender as ComboBox).SelectedItem = arr[i];
                    return;
                }
            }

            (sender as ComboBox).SelectedItem = arr[4];
        }

        /// <summary>
        /// If nothing is selected, just close,
        /// otherwise sets related values and hide this window.
        /// </summary>
        private void mButtonOK_Click(object sender, RoutedEventArgs e) {
            // A missing selection in either combo box discards every change, including the check
            // boxes, because nothing is written before the window closes.
            if (mComboBoxProgressType.SelectedItem == null ||
                mComboBoxZoom.SelectedItem == null) {
                // something strange 
                this.Close();
            }
            else {
                // save changes
                CSettings.SetIntValue(mComboBoxProgressType.Name, (int)((CItemProgress)mComboBoxProgressType.SelectedItem).pType);
                CSettings.SetIntValue(CSettings.ZOOM_NAME, ((CItemZoom)mComboBoxZoom.SelectedItem).pVal);
                // The check boxes are stored as 1 or 0, which GetBoolValue reads back.
                CSettings.SetIntValue(mCheckBoxAnim.Name, mCheckBoxAnim.IsChecked == true ? 1 : 0);
                CSettings.SetIntValue(mCheckBoxShadows.Name, mCheckBoxShadows.IsChecked == true ? 1 : 0);

                // Hiding keeps the window and its controls alive, so if the same instance is shown
                // again its controls keep their current state and the Initialized handlers do not
                // run again.
                this.Hide();
            }
        }

        /// <summary>
        /// Reads the setting stored under this check box's name, which is the same key
        /// mButtonOK_Click writes with 1 or 0.
        /// </summary>
        private void mCheckBoxAnim_Initialized(object sender, EventArgs e) {
            CheckBox cb = (CheckBox)sender;
            this.mCheckBoxAnim.IsChecked = CSettings.GetBoolValue(cb.Name);
        }

        /// <summary>
        /// Follows the same pattern as the animation check box, keyed by the shadows check box's
        /// name.
        /// </summary>
        private void mCheckBoxShadows_Initialized(object sender, EventArgs e) {
            CheckBox cb = (CheckBox)sender;
            this.mCheckBoxShadows.IsChecked = CSettings.GetBoolValue(cb.Name);
        }
        #region helpful class for progress types
        /// <summary>
        /// contains name of string constant and enum value for progressbar combo box
        /// <see cref="CSettingsWindow.mComboBoxProgressType_Initialized"/>
        /// </summary>
        private class CItemProgress {
            /// <summary>
            /// Key of the text constant for this entry; pType is the value saved when the entry is
            /// chosen.
            /// </summary>
            private string mName;
            private CImageProgressbar.EType mType;

            public CItemProgress(string name, CImageProgressbar.EType type) {
                mName = name;
                mType = type;
            }

            public string pName {
                get { return mName; }
            }
            public CImageProgressbar.EType pType {
                get { return mType; }
            }
        } // CItemProgress
        #endregion

        #region helpful class for Zoom combo box
        /// <summary>
        /// contains name and value of item in ComboBox for zoom
        /// </summary>
        private class CItemZoom {
            /// <summary>
            /// Label such as 150%; pVal is the percentage that is stored and matched on reload.
            /// </summary>
            private string mName;
            private int mVal;

            public CItemZoom(string name, int value) {
                mName = name;
                mVal = value;
            }

            public string pName {
                get { return mName; }
            }
            public int pVal {
                get { return mVal; }
            }
        } // CItemZoom
        #endregion
    } // CSettingsWindow
} // namespace lorlavan.src.Dialogs
