/*
 * A user control that holds a result kind and an image kind. Both fields start at the first member
 * of their enum, best and thumb. SetValue has an empty body, so it changes neither field.
 */
using System.Windows;
using System.Windows.Controls;

namespace lorlavan.src.Controls
{
    /// <summary>
    /// Interaction logic for ResultImage.xaml
    /// </summary>
    public partial class CResultImage : UserControl
    {
        EResultType mResult;
        EType mType;
        public EType pType { get { return mType; } set { } }

        public enum EType
        {
            thumb,
            dog
        }

        public enum EResultType
        {
            best,
            worst,
            average
        }

        public CResultImage()
        {
            InitializeComponent();
        }

        public void SetValue(EResultType result)
        {
        }
    }
}
