using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using lorlavan.src.XmlComm;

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
        /// Progress picture kinds; a field of this type defaults to the first member, LINE. The
        /// settings window stores LINE, COLUMN and HAND as 0, 1 and 2.
        /// </summary>
        public enum EType
        {
            LINE,
            COLUMN,
            HAND,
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

        private double mMinimum, mMaximum;

        /// <summary>
        /// A bar of the progress type set by the user, growing from minimum to maximum.
        /// </summary>
        public void InitProgressbar(double minimum, double maximum)
        {
            mMinimum = minimum;
            mMaximum = maximum;
            mType = CSettings.GetCurrentProgressType();
            image1.Stretch = Stretch.Fill;
            image1.RenderTransformOrigin = new Point(0, 1);
            image1.Source = new DrawingImage(new GeometryDrawing(Brushes.SteelBlue, null, new RectangleGeometry(new Rect(0, 0, 1, 1))));
            SetProgress(minimum);
        }

        /// <summary>
        /// Fills the share of the range reached, upwards for COLUMN, else to the right.
        /// </summary>
        public void SetProgress(double progress)
        {
            double share = mMaximum > mMinimum ? Math.Max(0, Math.Min(1, (progress - mMinimum) / (mMaximum - mMinimum))) : 1;
            image1.RenderTransform = mType == EType.COLUMN ? new ScaleTransform(1, share) : new ScaleTransform(share, 1);
        }
    }
}
