using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using lorlavan.src.Engine;
using lorlavan.src.XmlComm;
using SLF;


namespace lorlavan.src.Controls {
    public partial class CCharacterInputControl : UserControl {
        private int mFontSize;
        private String mFontFamilyName;
        private Transform mTransform;
        private Storyboard mStoryboard;
        private BitmapImage mImageEnter;  
        private BitmapImage mImageSpace;  
        private CKbControl mKBControl;
        public Logger mLog;

        /// <summary>
        /// Keys of each finger: left little to index finger, the thumbs, right index to little finger.
        /// </summary>
        private static readonly string[] FINGER_KEYS = { "`1qaz", "2wsx", "3edc", "45rtfgvb", " ", "67yuhjnm", "8ik,", "9ol.", "0-=p[]\\;'/" };

        public CCharacterInputControl() {
            InitializeComponent();
            this.BorderBrush = System.Windows.Media.Brushes.Transparent;
            // UserControl_Loaded is attached by InitializeComponent first, so this handler runs
            // after it on each load.
            this.Loaded += new RoutedEventHandler(this.OnLoadedShowFingers);
        }

        #region public methods
        /// <summary>
        /// Starting only resets the animations to their idle state.
        /// </summary>
        public void Run() {
            StopAnimation();
        }

        /// <summary>
        /// Takes the keyboard focus, so the typed characters reach the lesson.
        /// </summary>
        public void SetFocus() {
            this.Focusable = true;
            this.Focus();
        }


        ///<summary> 
        /// returns finger position needed to press key; -1 for no single key of the fingers
        ///</summary>
        public int GetFingerIndex(String key) {
            return key.Length == 1 ? Array.FindIndex(FINGER_KEYS, keys => keys.IndexOf(Char.ToLower(key[0])) >= 0) : -1;
        }
        
        /// <summary> 
        /// returns keys needed to press by finger at position
        /// </summary>
        public String GetFingerKeys(int finger) {
            return FINGER_KEYS[finger];
        }


        /// <summary>
        /// Shows a picture with fingers keys and finger with highlited
        /// position needed to press key.
        /// </summary>
        public void ShowFingerImage(int finger, bool oneHanded = false) {
            mTextBlock.Text = finger < 0 ? "" : GetFingerKeys(finger);
            ShowFingerImage("pack://application:,,,/resources/" + (finger < 0 ? "keyboard" : "finger" + finger) + ".png");
        }

        private void ShowFingerImage(String uriStr) {
            KB.Source = new BitmapImage(new Uri(uriStr));
        }

        private void SetCharacterLabel(String character) {
            // The caller passes the ASCII form; the label shows the converted local character.
            mLabelExpectedChar.Content = CEncodings.ASCIICharToLocal(character);
            mLabelExpectedChar.BorderThickness = new Thickness(1, 1, 1, 1);
        }

        /// <summary>
        /// this method can make the control visible or hide.
        /// </summary>
        public void SetCanvasVisisbility(Visibility visibility) {
            this.mCanvas1.Visibility = visibility;
        }

        public void ChangeCharacter(Char ch) {
            SetCharacterLabel(new String(ch, 1));
            ShowFingerImage(this.GetFingerIndex(ch.ToString()));
        }

        public void SetProgress(double progress) {
            // HAND uses the second bar, every other type the first. Both sit at the same spot on
            // the canvas. The type must not change between InitProgressBars and SetProgress, or
            // the bar that was set up is not the one updated.
            if (GetProgressBarType() == CImageProgressbar.EType.HAND) {
                cImageProgressbar2.SetProgress(progress);
            }
            else {
                cImageProgressbar1.SetProgress(progress);
            }
        }


        public void InitProgressBars(double minimum, double maximum) {
            if (GetProgressBarType() == CImageProgressbar.EType.HAND) {
                cImageProgressbar2.InitProgressbar(minimum, maximum);
            }
            else {
                cImageProgressbar1.InitProgressbar(minimum, maximum);
            }
        }

        protected override void OnPreviewKeyDown(System.Windows.Input.KeyEventArgs e) {
        }

        private CImageProgressbar.EType GetProgressBarType() {
            try {
                // Any failure while reading the setting falls back to LINE after the assertion.
                return CSettings.GetCurrentProgressType();
            }
            catch (Exception) {
            }
            CsLib.Assert(false);
            return CImageProgressbar.EType.LINE;
        }



        /// <summary>
        /// Animation of opacity.
        /// </summary>
        private void OpacityAnimation(int milisec)
        {
            // Fades the written character from fully opaque to transparent over milisec
            // milliseconds.
            Duration duration = new Duration(TimeSpan.FromMilliseconds(milisec));
            DoubleAnimation fadeOut = new DoubleAnimation(1.0, 0.0, duration);
            mLabelWrittenChar.BeginAnimation(OpacityProperty, fadeOut);
        }

        private void OpacityAnimation2(int milisec) {
            DoubleAnimation fadeIn = new DoubleAnimation(0.0, 1.0, new Duration(TimeSpan.FromMilliseconds(milisec)));
            mCanvas1.BeginAnimation(OpacityProperty, fadeIn);
        }

        /// <summary>
        /// Animation rotate.
        /// </summary>
        private void RotateAnimation()
        {
            // Begin(this) resolves the target name in this control's name scope, where the XAML
            // registers mLabelExpectedChar.
            mTransform = new RotateTransform(0, 0, 0);        
            mLabelExpectedChar.RenderTransform = mTransform;
            mStoryboard = new Storyboard(); 
            Duration duration = new Duration(TimeSpan.FromMilliseconds(CSettings.SHOW_RESULT_LABEL_TIMEOUT));

            DoubleAnimation doubleanimation = new DoubleAnimation(0, 360, duration);
            Storyboard.SetTargetName(doubleanimation, mLabelExpectedChar.Name);
            Storyboard.SetTargetProperty(doubleanimation, new PropertyPath(LabelResultChar.Rotate));
            mStoryboard.Children.Add(doubleanimation);
            mStoryboard.Begin(this);
        }

        /// <summary>
        /// Animation scale.
        /// </summary>
        private void ScaleAnimation()
        {
            mStoryboard = new Storyboard();
            // Assigning RenderTransform replaces whatever transform an earlier rotate or scale
            // left on the label.
            mTransform = new ScaleTransform(0, 0, 0, 0);         
            mLabelExpectedChar.RenderTransform = mTransform;
            Duration duration = new Duration(TimeSpan.FromMilliseconds(CSettings.SHOW_RESULT_LABEL_TIMEOUT));

            DoubleAnimation doubleanimation = new DoubleAnimation(0.5, 1.9, duration);
            Storyboard.SetTargetName(doubleanimation, mLabelExpectedChar.Name);
            Storyboard.SetTargetProperty(doubleanimation, new PropertyPath(LabelResultChar.ScaleX));
            mStoryboard.Children.Add(doubleanimation);
            mStoryboard.Begin(this);
        }

        /// <summary>
        /// Stop all animations
        /// </summary>
        public void StopAnimation() {
            // A null animation removes the running one, so opacity returns to its non-animated
            // value.
            mLabelWrittenChar.BeginAnimation(OpacityProperty, null);

            TransformGroup identity = new TransformGroup();
            // Identity scale and rotation centred on the label. With the XAML size of 98 the
            // centre is 49, 49.
            identity.Children.Add(new ScaleTransform(1.0, 1.0, this.mLabelExpectedChar.Width/2, this.mLabelExpectedChar.Height/2));
            identity.Children.Add(new RotateTransform(0.0, mLabelExpectedChar.Width/2, this.mLabelExpectedChar.Height/2)); 

            this.mLabelExpectedChar.RenderTransform = identity;
            mLabelExpectedChar.BeginAnimation(OpacityProperty, null);
        }

        /// <summary>
        /// Set label of expected character and its visibility
        /// </summary>
        /// <param name="visibility"></param>
        /// <param name="text"></param>
        public void SetLabelExpected(Visibility visibility, String text) {
            mLabelExpectedChar.Visibility = visibility;
            mLabelExpectedChar.Content = text;
        }

       
        /// <summary>
        /// set label for written character and its visibility
        /// </summary>
        /// <param name="visibility"></param>
        /// <param name="text"></param>
        public void SetLabelWrittenChar(Visibility visibility, String text) {
            mLabelWrittenChar.Visibility = visibility;
            mLabelWrittenChar.Content = text;
        }
        #endregion

        #region private methods
        /// <summary>
        /// Animation change of the begin to the end position of the label.
        /// </summary>
        private void ChangeWidthAnimation() {
            Duration duration = new Duration(TimeSpan.FromSeconds(1));
            // Only a target value is given, so Width animates from its current value (110 in the
            // XAML) down to 0.99 over one second.
            DoubleAnimation doubleanimation = new DoubleAnimation(0.99, duration);
            cImageProgressbar1.BeginAnimation(WidthProperty, doubleanimation);
        }
        #endregion
        #region simple events

        private void UserControl_Loaded(object sender, RoutedEventArgs e) {
            mKBControl = this.FindName("KB") as CKbControl;
            mTextBlock = this.FindName("mTextBlock") as TextBlock;

            DependencyObject parent = mTextBlock.Parent;

            // according to structure trying to find grid
            while (parent != null && !(parent is Grid)) {
                parent = ((FrameworkElement)parent).Parent;
            }


            if (parent is Grid) {
                ((Grid)parent).Width = this.ActualWidth;
            } else {
                // according to structure trying to find stack panel and main window(dirty tree)
                var newPanel = new StackPanel();
                newPanel.Width = this.ActualWidth;

                // The tab item is found from this control, before the elements leave their old
                // parents: an element can have only one logical parent.
                TabItem item = CsLib.FindItemOnPath(this, typeof(TabItem)) as TabItem;
                CsLib.Assert(item != null);
                (mTextBlock.Parent as Panel)?.Children.Remove(mTextBlock);
                (mKBControl.Parent as Panel)?.Children.Remove(mKBControl);
                (this.Parent as Panel)?.Children.Remove(this);
                if (item.Content == this)
                    item.Content = null;

                newPanel.Children.Add(mTextBlock);
                newPanel.Children.Add(mKBControl);
                newPanel.Children.Add(this);

                item.Content = newPanel;
            }
            // The font size is truncated to an int, e.g. 14.67 becomes 14.
            this.mFontSize = (int)this.mTextBlock.FontSize;
            this.mFontFamilyName = this.mTextBlock.FontFamily.Source;

            // Pictures built into the program as resources.
            this.mImageEnter = new BitmapImage(new Uri("pack://application:,,,/resources/enter.png"));
            this.mImageSpace = new BitmapImage(new Uri("pack://application:,,,/resources/space.png"));

        }
        #endregion

        private void OnLoadedShowFingers(object sender, System.Windows.RoutedEventArgs e) {
            this.ShowFingerImage(this.GetFingerIndex("ZXCVBNM,.ASDFGHJKLjklqwertyuiop[]1234567890-=\\; '`/"));
        }
    }
}
