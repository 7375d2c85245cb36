using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using CytaRen.RTB;
using System.Windows.Forms;
using SLF;

namespace lorlavan.src.Controls
{
    /// <summary>
    /// Interaction logic for WinFormsRTB.xaml
    /// </summary>
    public partial class CWinFormsRTB : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// State used to prepare the hosted rich text box.
        /// </summary>
        protected string mText;
        protected bool mIsLoaded;
        /// <summary>
        /// Keyboard processor available to code in the same assembly.
        /// </summary>
        internal IKeyboardProcessor mKeyboardProcessor;

        /// <summary>
        /// InitializeComponent creates mWinHost and the hosted CMyRTB from the XAML, so it must run
        /// before either is used.
        /// </summary>
        public CWinFormsRTB()
        {
            InitializeComponent();
        }

        //prepare for play
        public void Init(string text)
        {
        }



        //fortest problem with focus and keycodes
        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
        }



        //to turn on after the lesson is recalculatede
        //auto scroll did not work without this.
        public void RunAutoScroll()
        {
        }

        //recalc real linecount every tic
        //called at the very begining of the timer
        private void AutoTimer_Tick(object sender, EventArgs e)
        {
        }

        internal string Init(List<string> patterns)
        {
            return "___";
        }


        //for endgame when losing focus
        public void RefreshUI()
        {
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
        }
    }
}
