using System.Windows;
using System.Windows.Controls;

namespace lorlavan.src.Controls
{
    /// <summary>
    /// Interaction logic for ImageProgressbar.xaml
    /// </summary>
    public partial class CImageProgressbar : UserControl
    {
        int mValue;
        EType mType;
        public EType pType { get { return mType; } set { } }


        /// <summary>
        /// Progress picture kinds; a field of this type defaults to the first member, auto.
        /// </summary>
        public enum EType
        {
            auto,
            decent,
            jerab,
            jez,
            tetris,
            typo
        }

        public CImageProgressbar()
        {
            InitializeComponent();
        }

        public void SetValue(int value)
        {
        }
    }
}
