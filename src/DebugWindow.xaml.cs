/*
 * Runs a secondary tool window that shows history lines and clipboard text and follows the main
 * window as it moves. A user close only hides the window and tells the main window. The window
 * really closes only when bAppClosing or bForceClose is set, and it then saves its position, size
 * and open state to App.Current.Properties. Other code drives it through N2DBEventProc, which
 * moves each request onto the UI thread with Dispatcher.Invoke. The stored X/Y offset ties its
 * position to the main window.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace RENMETEC
{
    /// <summary>
    /// DebugWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class DebugWindow : Window
    {
        /// <summary>
        /// Public flag read by Window_Closing. When true, the close goes ahead and is not turned
        /// into a hide.
        /// </summary>
        public bool bAppClosing;
        public MainWindow refMainWindow;

        /// <summary>
        /// Initial position from the constructor, applied in Window_Loaded.
        /// </summary>
        double vx;
        double vy;

        /// <summary>
        /// Last known size. The close path uses it when the window is not visible.
        /// </summary>
        double vw;
        double vh;
        /// <summary>
        /// Set only by RequestClose so that Window_Closing lets the close through.
        /// </summary>
        bool bForceClose;
        /// <summary>
        /// True while MainWindowMoved sets Left/Top, so Window_LocationChanged does not overwrite
        /// the stored offset.
        /// </summary>
        bool bProgOpr;

   
        public DebugWindow(MainWindow m,double x,double y)
        {
            refMainWindow = m;
            InitializeComponent();
            vx = x;
            vy = y;
            bForceClose = false;
            vw = 0;
            vh = 0;
            bProgOpr = false;

        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Left = vx;
            Top = vy;
            // A negative stored width or height keeps the size from the XAML. The cast requires
            // the property to hold a boxed int.
            int w = (int)App.Current.Properties["DB_WINDOW_W"];
            int h = (int)App.Current.Properties["DB_WINDOW_H"];
            if (w >= 0) Width = (double)w;
            if (h >= 0) Height = (double)h;
            vw = Width;
            vh = Height;
            App app = (App)App.Current.Properties["APP_INSTANCE"];
            app.Send__CreatedDBWindow(this);
  
        }


        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // A user close is cancelled and the window is collapsed. A new notifier wired to
            // MainWindow.N2MEventProc then reports the hide.
            if (!bAppClosing && !bForceClose)
            {
                vw = ActualWidth;
                vh = ActualHeight;
                e.Cancel = true;
                this.Visibility = Visibility.Collapsed;
                NortifyToMainWindow n = new NortifyToMainWindow();
                n._N2MEvent += refMainWindow.N2MEventProc;
                n.Send__Hide_Debug();
                return;
            }
            App.Current.Properties["DB_WINDOW_X"] = (int)Left;
            App.Current.Properties["DB_WINDOW_Y"] = (int)Top;
            // A visible window saves its actual size; a hidden one saves the vw/vh kept while it
            // was shown.
            if(this.Visibility == Visibility.Visible)
            {
                App.Current.Properties["DB_WINDOW_W"] = (int)ActualWidth;
                App.Current.Properties["DB_WINDOW_H"] = (int)ActualHeight;
            }
            else
            {
                App.Current.Properties["DB_WINDOW_W"] = (int)vw;
                App.Current.Properties["DB_WINDOW_H"] = (int)vh;
            }
            // Records whether the window was showing when it closed.
            App.Current.Properties["DB_OPEN"] = this.Visibility == Visibility.Visible;


        }

        private void Window_LocationChanged(object sender, EventArgs e)
        {
            
            if (!bProgOpr)
            {
                Window_LocationChanged2();
            }
        }
        
        private  void Window_LocationChanged2()
        {
            float x = (float)Left;
            float y = (float)Top;
            // The position is kept as an offset from the main window. With this window at Left 900
            // and the main window at 600, X becomes 300. The int cast drops fractions.
            float xx = x - (float)refMainWindow.Left;
            float yy = y - (float)refMainWindow.Top;
            App.Current.Properties["DB_WINDOW_X"] = (int)xx;
            App.Current.Properties["DB_WINDOW_Y"] = (int)yy;

        }
    

        public void N2DBEventProc(object sender, N2DB_EventArgs e)
        {
            switch (e.Type)
            {
                case N2DB_EventArgs.EVENT_TYPE.REQUEST_LOCKCONTROL:
                    // Dispatcher.Invoke runs the action on the UI thread and blocks the caller
                    // until it finishes.
                    Dispatcher.Invoke(() =>
                    {
                        // A true Params0 also removes the window chrome. REQUEST_UNLOCKCONTROL
                        // restores ToolWindow style.
                        if ((bool)e.Params0) this.WindowStyle = WindowStyle.None;
                        IsEnabled = false;
                    }
                    );
                    break;
                case N2DB_EventArgs.EVENT_TYPE.REQUEST_UNLOCKCONTROL:
                    Dispatcher.Invoke(REQUEST_UNLOCKCONTROL);
                    break;

                case N2DB_EventArgs.EVENT_TYPE.UPDATE_HISTORY_LABELS:
                    Dispatcher.Invoke(() =>
                    {
                        sHispryView.Text = "";
                        // Params0 must be a List<string>. The text is rebuilt from it with one
                        // entry per line, replacing the old content, and then the history tab is
                        // brought forward.
                        List<string> h = (List<string>)e.Params0;

                        foreach (var crt2 in h)
                        {
                            sHispryView.Text += crt2;
                            sHispryView.Text += "\n";
                        }
                        sHistoryTab.IsSelected = true;


                    }
                    );
                    break;

                case N2DB_EventArgs.EVENT_TYPE.UPDATE_CLIPBOARD_LABEL:
                    Dispatcher.Invoke(() =>
                    {
                        string s = (string)e.Params0;
                        TextBlockForClipboard.Text = s;
                        sClipboardTab.IsSelected = true;
                    }
                    );
                    break;

                case N2DB_EventArgs.EVENT_TYPE.RequestClose:
                    Dispatcher.Invoke(RequestClose);
                    break;
                case N2DB_EventArgs.EVENT_TYPE.RequestCreanupControl:
                    Dispatcher.Invoke(RequestCreanupControl);
                    break;

                case N2DB_EventArgs.EVENT_TYPE.MainWindowMoved:
                    Dispatcher.Invoke(() =>
                    {
                        // Params0/Params1 are the main window's new Left/Top as doubles. The
                        // stored offset is added, so with an offset of 300 and a new main Left of
                        // 650 this window moves to 950.
                        int x = (int)App.Current.Properties["DB_WINDOW_X"];
                        int y = (int)App.Current.Properties["DB_WINDOW_Y"];
                        bProgOpr = true;
                        Left = (double)e.Params0 + x;
                        Top = (double)e.Params1 + y;
                        bProgOpr = false;
                    });
                    break;

                default:
                    break;
            }
            return;
        }

        private void REQUEST_UNLOCKCONTROL()
        {
            WindowStyle = WindowStyle.ToolWindow;
            IsEnabled = true;
        }

        private void RequestClose()
        {
            bForceClose = true;
            Close();
        }
        private void RequestCreanupControl()
        {
            sHispryView.Text = "";
            TextBlockForClipboard.Text = "";
        }
 

        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            vw = ActualWidth;
            vh = ActualHeight;
        }


        private void Window_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // On becoming visible, vw/vh are reset from Width/Height.
            if(IsVisible)
            {
                vw = Width;
                vh = Height;
            }
        }

 
        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            Key key = e.Key;
            bool shift = false;
            bool alt = false;
            bool ctrl = false;
            ModifierKeys modifier = Keyboard.Modifiers;
            shift = (modifier & ModifierKeys.Shift) != 0x0;
            ctrl = (modifier & ModifierKeys.Control) != 0x0;
            App app = (App)App.Current.Properties["APP_INSTANCE"];

            // Keys from a TextBox are left alone so typing works. Other keys go to App.AppKeydown
            // with alt always false. When the app reports the key as used, an app-data update is
            // requested and the key is marked handled.
            if (e.OriginalSource.GetType() != typeof(TextBox))
            {
                if (app.AppKeydown(key, alt, ctrl, shift, false))
                {
                    app.Send__RequestInformAppDAta(true, false);
                    e.Handled = true;
                }
            }
        }
        public bool Check_KBFocus()
        {
            bool bKeybad = false;
            // Reads focus on the UI thread, so this can be called from other threads.
            Dispatcher.Invoke(() =>
            {
                bKeybad = IsKeyboardFocused;
            });
            return bKeybad;
        }
    }
}
