/*
 * Runs a tool window that shows a sprite viewer region, lets the user pick a sprite and edit its
 * animation settings, and reports each change to the App object stored in
 * Application.Current.Properties["APP_INSTANCE"] through its Send__ methods. Requests from
 * elsewhere arrive through N2SPPEventProc, which runs each request on the window's dispatcher to
 * refill the sprite list, mirror animation state, lock or unlock the window, or follow the main
 * window when it moves. Most handlers share the integer ChangeFlag as a guard: each takes it with
 * Interlocked.CompareExchange from 0 to 1, returns at once if it is already held, and sets it back
 * to 0 when done. Window position and viewer size are kept in Application.Current.Properties under
 * the SPP_WINDOW_* keys, so they can be restored the next time the window is built. A native
 * message hook holds back WM_SIZE while the user drags the frame and replays one size message when
 * the drag ends.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Interop;

namespace RENMETEC
{
    /// <summary>
    /// SpritePalette.xaml の相互作用ロジック
    /// </summary>
    public partial class SpritePalette : System.Windows.Window
    {
        
        /// <summary>
        /// Set while SPP_SizeChanged or SPPImageViewSizeRestore is resizing the viewer, and cleared
        /// when they finish.
        /// </summary>
        bool bSepaIVNsize;
        /// <summary>
        /// Static so that the static hook can read it; true between WM_ENTERSIZEMOVE and
        /// WM_EXITSIZEMOVE.
        /// </summary>
        static bool LBPressFlag;
        /// <summary>
        /// wParam and lParam of the last WM_SIZE that arrived during a drag, replayed by the hook
        /// when the drag ends.
        /// </summary>
        static IntPtr MW_X;
        static IntPtr MW_Y;
        /// <summary>
        /// Shared guard taken through Interlocked.CompareExchange; 0 means free and 1 means a
        /// guarded step is running.
        /// </summary>
        int ChangeFlag;
        IntPtr hHWND;
        /// <summary>
        /// Width and height of the window that is not viewer area, measured once at start-up; for
        /// example a 500-wide window around a 460-wide panel gives 40.
        /// </summary>
        double LW_SPINV_w;
        double LW_SPINV_h;
        /// <summary>
        /// Size of the current sprite in pixels, set by INFORM_CURRENT_SPRITE_SIZE and used by
        /// SPPImageViewSizeRestore; both stay 0 until that event arrives.
        /// </summary>
        uint IV_w;
        uint IV_h;
        /// <summary>
        /// Start position passed to the constructor and applied when the window initialises.
        /// </summary>
        double presize_x;
        double presize_y;
        /// <summary>
        /// Last known viewer size, stored by resizes and by a close attempt while locked, and saved
        /// by SPP_Closed when the window is not visible.
        /// </summary>
        double SPPS_ivw;
        double SPPS_ivh;
        /// <summary>
        /// When false, a user close only hides the window and tells the main window.
        /// </summary>
        public bool bAppClosing;
        /// <summary>
        /// Set only by SPPClose, so that SPP_Closing lets the close go ahead.
        /// </summary>
        bool bForceClose;
        SPPStatus CurrentSPP;
        public MainWindow refMainWindow;
        /// <summary>
        /// While true, SPP_LocationChanged does not overwrite the saved offset, because the move
        /// comes from following the main window.
        /// </summary>
        bool bWindowMove;//メインウィンドウ移動フラグ

  
        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]//C#メソッドのDLL宣言
        public static extern bool PostMessage(IntPtr hWnd, Int32 Msg, IntPtr wParam, IntPtr lParam);
        /// <summary>
        /// Window message hook: WM_ENTERSIZEMOVE (0x231) starts a drag, WM_SIZE (0x0005) during a
        /// drag is marked handled so WPF does not resize yet, and WM_EXITSIZEMOVE (0x232) posts one
        /// WM_SIZE with the last stored parameters; these are zero if no size arrived during any
        /// drag.
        /// </summary>
        private static IntPtr SPPSubClassProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == 0x231) { LBPressFlag = true; }//ENTERSIZEMOVE
            if (msg == 0x232) { LBPressFlag = false; ; PostMessage(hwnd, 0x0005, MW_X, MW_Y); }//EXITSIZEMOVE
            if (msg == 0x0005) { if (LBPressFlag) { handled = true; MW_Y = lParam; MW_X = wParam; } }//SIZE
            return IntPtr.Zero;
        }

       

        /// <summary>
        /// Only stores the main window reference and the start position; measuring, hooking and
        /// positioning wait for SPP_Initialization.
        /// </summary>
        public SpritePalette(MainWindow m,double x,double y)
        {
            refMainWindow = m;
            InitializeComponent();
           
            
            presize_x = x;
            presize_y = y;
            bForceClose = false;
            SPPS_ivw = 0;
            SPPS_ivh = 0;
            bWindowMove = false;
        }


        //*****************************************************************************
        /*      FUNCTION IMPLEMENTATIONS                                               */
        //*****************************************************************************

        /// <summary>
        /// スプライトパレット初期化
        /// </summary>
        void SPP_Initialization(object sender, RoutedEventArgs e)
        {
            
            // presize_x and presize_y are applied here rather than in the constructor.
            this.Left = presize_x;
            this.Top = presize_y;
            
            // These differences are taken after layout and stay fixed; SPP_SizeChanged subtracts
            // them from the new window size to get the viewer size.
            LW_SPINV_w = this.ActualWidth - iVWStackPanel.ActualWidth;
            LW_SPINV_h = this.ActualHeight - SPPImageViewer.ActualHeight;
            SPPS_ivw = SPPImageViewer.ActualWidth;
            SPPS_ivh = SPPImageViewer.ActualHeight;

            // Starts with animation off, so every animation control is disabled and the matrix row
            // controls follow MM_MatrixAnimation's own check.
            this.MM_AnimationSetting.IsChecked = false;
            bool b = this.MM_AnimationSetting.IsChecked ?? false;
            this.MM_MatrixAnimation.IsEnabled = b;
           
            this.TB_MA_StartRow.IsEnabled = (this.MM_MatrixAnimation.IsChecked) ?? false;
           
            this.BTN_MA_RowUp.IsEnabled = (this.MM_MatrixAnimation.IsChecked) ?? false;
            this.BTN_MA_RowDown.IsEnabled = (this.MM_MatrixAnimation.IsChecked) ?? false;
            
            
           
            this.TB_AF_FrameCount.IsEnabled = b;
            this.TB_AF_XStep.IsEnabled = b;
            this.TB_AF_YStep.IsEnabled = b;
            this.TB_AF_FrameSpeed.IsEnabled = b;
            this.TL_AS_FrameCount.IsEnabled = b;
            this.TL_AS_Step.IsEnabled = b;
            this.TL_SpriteStrip_x.IsEnabled = b;
            this.TL_SpriteStrip_y.IsEnabled = b;

            // Clears the drag state before the hook is installed, so the first WM_SIZE is not
            // swallowed.
            LBPressFlag = false;

            MW_X = System.IntPtr.Zero;
            MW_Y = System.IntPtr.Zero;

            //受け取ったメッセージの処理
            System.Windows.Interop.WindowInteropHelper wih = new System.Windows.Interop.WindowInteropHelper(this);
            // The hook needs the window's native handle, so it is added here after the window
            // exists.
            System.Windows.Interop.HwndSource MSource = System.Windows.Interop.HwndSource.FromHwnd(wih.Handle);
            MSource.AddHook(SPPSubClassProc);
        }

        /// <summary>
        /// Locks input and drag-and-drop; SPP_Open reverses this and also resets the progress bar
        /// to 0.
        /// </summary>
        private void SPP_Close()
        {
            this.IsEnabled = false;
            this.AllowDrop = false;
        }

        private void SPP_Open()
        {
            this.AllowDrop = true;
            this.IsEnabled = true;
            CB_SelectSprite_Progressbar.Value = 0;
        }

        /// <summary>
        /// Runs in this order: a forced close always proceeds; a locked window refuses and records
        /// the viewer size; otherwise, unless the app is shutting down, the close becomes a hide
        /// plus a notice to the main window.
        /// </summary>
        private void SPP_Closing(object sender, CancelEventArgs e)
        {
            if (bForceClose) { return; }
            if (!this.IsEnabled) 
            {
                e.Cancel = true;
                this.SPPS_ivw = this.SPPImageViewer.ActualWidth;
                this.SPPS_ivh = this.SPPImageViewer.ActualHeight;
                return; 
            }
            // If another guarded step holds the flag, this returns without cancelling, so the
            // close goes ahead.
            if (Interlocked.CompareExchange(ref ChangeFlag, 1, 0) == 1) { return; }
            {
                if (!bAppClosing)
                {
                    e.Cancel = true;
                    this.Visibility = System.Windows.Visibility.Hidden;
                    // A new notifier is created and wired to the main window's handler for each
                    // hide, then sends the hide notice.
                    NortifyToMainWindow n2m = new NortifyToMainWindow();
                    n2m._N2MEvent += new NortifyToMainWindow.N2M_Event(refMainWindow.N2MEventProc);
                    n2m.Send__Hide_SpritePalette();

                }
                ChangeFlag = 0;
            }
        }

        private void SPP_Closed(object sender, EventArgs e)
        {
            
            // These are the absolute Left and Top of this window, written to the same keys that
            // SPPWindowMoved fills with offsets from the main window.
            Application.Current.Properties["SPP_WINDOW_X"] = (int)(this.Left);
            Application.Current.Properties["SPP_WINDOW_Y"] = (int)(this.Top);
            // When hidden, the size recorded by the last resize or locked close is saved instead
            // of the live viewer size.
            if (this.Visibility == System.Windows.Visibility.Visible)
            {
                Application.Current.Properties["SPP_WINDOW_IVW"] = (int)(this.SPPImageViewer.ActualWidth);
                Application.Current.Properties["SPP_WINDOW_IVH"] = (int)(this.SPPImageViewer.ActualHeight);
            }
            else
            {
                Application.Current.Properties["SPP_WINDOW_IVW"] = (int)(this.SPPS_ivw);
                Application.Current.Properties["SPP_WINDOW_IVH"] = (int)(this.SPPS_ivh);
            }
            // Saves whether the window was visible, so the caller can reopen it in the same state.
            Application.Current.Properties["SPP_OPEN"] = (this.Visibility == System.Windows.Visibility.Visible);

        }
        /// <summary>
        /// SPPウィンドウが移動したとき メインウィンドウからの相対座標保存
        /// </summary>
        private void SPP_LocationChanged(object sender, EventArgs e)
        {
            // Skipped while bWindowMove is true, so that following the main window keeps the
            // user's chosen offset.
            if (!this.bWindowMove) { this.SPPWindowMoved(); }
        }
        /// <summary>
        /// Saves this window's offset from the main window; for example Left 720 with the main
        /// window at 100 stores 620.
        /// </summary>
        private void SPPWindowMoved()
        {
            float x = (float)this.Left;
            float y = (float)this.Top;
            float sx = x - (float)refMainWindow.Left;
            float sy = y - (float)refMainWindow.Top;
            Application.Current.Properties["SPP_WINDOW_X"] = (int)(sx);
            Application.Current.Properties["SPP_WINDOW_Y"] = (int)(sy);
        }
        


        /// <summary>
        /// スプライト画像ビュアー初期化
        /// </summary>
        private void SPPImageViewer_Loaded(object sender, RoutedEventArgs e)
        {

            // WPF elements share their window's native handle, so this gives the handle of the
            // whole window, which the App draws into.
            HwndSource source = (HwndSource)PresentationSource.FromVisual(SPPImageViewer);
            hHWND = source.Handle;
            App app = (App)(Application.Current.Properties["APP_INSTANCE"]);


            int sppw, spph;
            // The unboxing cast needs both keys to be set as int before load; a negative value
            // keeps the size from XAML.
            sppw = (int)Application.Current.Properties["SPP_WINDOW_IVW"];
            spph = (int)Application.Current.Properties["SPP_WINDOW_IVH"];
            if (sppw >= 0){SPPImageViewer.Width = sppw;}
            if (spph >= 0) { SPPImageViewer.Height = spph; }

            // The panel and the sprite combo box are kept as wide as the viewer.
            this.iVWStackPanel.Width = SPPImageViewer.Width;
            CB_SelectSprite.Width = SPPImageViewer.Width;

            
            uint x, y, w, h;
            x = (uint)SPPImageViewer.Margin.Left;
            // The viewer's offset inside the window: left margin across, and top margin plus combo
            // box height down, because the combo box sits above the viewer.
            y = (uint)(SPPImageViewer.Margin.Top + CB_SelectSprite.ActualHeight);
            w = (uint)SPPImageViewer.Width;
            h = (uint)SPPImageViewer.Height;
            // Gives the App the handle, the viewer size and its offset, so drawing can target that
            // region.
            app.Send__CreatedSPPWindow(this, hHWND, w, h, x, y);
            
        }

        /// <summary>
        /// ウィンドウのリサイズ
        /// </summary>
        private void SPP_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Skipped before load and while locked; the flag check then keeps this from running
            // during any other guarded step.
            if (!this.IsLoaded) { return; }
            if (!this.IsEnabled) { return; }
            if (Interlocked.CompareExchange(ref ChangeFlag, 1, 0) == 1) { return; }//すでにスレッド上で変更フラグがかかっている場合 何もせず 0に戻す
            {

                if (!bSepaIVNsize)
                {
                    bSepaIVNsize = true;
                    // Blocks the UI thread for 100 ms before the size is read.
                    Thread.Sleep(100);
                    double sw;
                    // New viewer width is window width minus the fixed chrome width; a window 640
                    // wide with LW_SPINV_w of 40 gives 600.
                    sw = this.ActualWidth - LW_SPINV_w;
                    if (this.iVWStackPanel.Width != sw)
                    {
                        this.iVWStackPanel.Width = sw;
                        this.SPPImageViewer.Width = sw;
                        this.CB_SelectSprite.Width = sw;
                    }
                    sw = this.ActualHeight - LW_SPINV_h;
                    if (this.SPPImageViewer.Height != sw)
                    {
                        this.SPPImageViewer.Height = sw;
                    }

                    App app = (App)(Application.Current.Properties["APP_INSTANCE"]);

                    uint x, y, w, h;
                    x = (uint)(SPPImageViewer.Margin.Left);
                    y = (uint)(SPPImageViewer.Margin.Top + CB_SelectSprite.ActualHeight);
                    w = (uint)SPPImageViewer.Width;
                    h = (uint)SPPImageViewer.Height;
                    // Clearing the fixed size and setting SizeToContent lets the window shrink or
                    // grow to fit the resized viewer.
                    this.Width = double.NaN;
                    this.Height = double.NaN;
                    this.SizeToContent = System.Windows.SizeToContent.WidthAndHeight;
                    // Reports the new viewer size and offset to the App.
                    app.Send__ResizedSSPWindow(w, h, x, y);
                    bSepaIVNsize = false;
                }
                // Recorded even when bSepaIVNsize blocked the resize, so SPP_Closed has a size
                // when the window is hidden.
                this.SPPS_ivw = this.SPPImageViewer.ActualWidth;
                this.SPPS_ivh = this.SPPImageViewer.ActualHeight;
                ChangeFlag = 0;
            }

            
        }

        /// <summary>
        /// Sets the viewer to the sprite's own size from IV_w and IV_h, then resizes the window to
        /// fit and tells the App, like SPP_SizeChanged.
        /// </summary>
        private void SPPImageViewSizeRestore(object sender, RoutedEventArgs e)
        {

            if (!this.IsEnabled) { return; }
            if (Interlocked.CompareExchange(ref ChangeFlag, 1, 0) == 1) { return; }//すでにスレッド上で変更フラグがかかっている場合 何もせず 0に戻す
            {
                bSepaIVNsize = true;
                SPPImageViewer.Width = this.IV_w;
                SPPImageViewer.Height = this.IV_h;
                this.iVWStackPanel.Width = SPPImageViewer.Width;
                CB_SelectSprite.Width = SPPImageViewer.Width;
                App app = (App)(Application.Current.Properties["APP_INSTANCE"]);

                uint x, y, w, h;
                x = (uint)(SPPImageViewer.Margin.Left);
                y = (uint)(SPPImageViewer.Margin.Top + CB_SelectSprite.ActualHeight);
                w = (uint)SPPImageViewer.Width;
                h = (uint)SPPImageViewer.Height;
                this.Width = double.NaN;
                this.Height = double.NaN;
                this.SizeToContent = System.Windows.SizeToContent.WidthAndHeight;
                app.Send__ResizedSSPWindow(w, h, x, y);
                bSepaIVNsize = false;
                
                ChangeFlag = 0;
            }    
        }

        /// <summary>
        /// ............ N2M Eventの受信 SPPEventDispatcher
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void N2SPPEventProc(Object sender, N2SPP_EventArgs e)
        {

            // Every case that touches controls runs through Dispatcher.Invoke, which waits until
            // the UI thread has run the action.
            switch (e.Type)
            {
                case N2SPP_EventArgs.EVENT_TYPE.UPDATE_SPRITE_LIST:
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        // The flag stays held while the list is rebuilt, so the SelectionChanged
                        // events raised by Clear, Add and SelectedIndex return early and send
                        // nothing back to the App.
                        if (Interlocked.CompareExchange(ref this.ChangeFlag, 1, 0) == 1) { return; }


                        CB_SelectSprite.Items.Clear();
                        // Stays -1 if CurrentSprite is not in the list, leaving nothing selected;
                        // if the name occurs more than once, the last match wins.
                        int CI = -1;
                        int num = e.SpriteList.Length;
                        for (int i = 0; i < num; i++)
                        {
                            if (e.SpriteList[i] == e.CurrentSprite) { CI = i; }
                            CB_SelectSprite.Items.Add(e.SpriteList[i]);
                        }
                        CB_SelectSprite.SelectedIndex = CI;
                        ChangeFlag = 0;
                        if (CI >= 0) { CurrentSPP.Name = e.SpriteList[CI]; }

                    }));
                    break;
               
                case N2SPP_EventArgs.EVENT_TYPE.INFORM_CURRENT_SPRITE_SIZE:
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        if (Interlocked.CompareExchange(ref this.ChangeFlag, 1, 0) == 1) { return; }
                        this.IV_w = e.Width;
                        this.IV_h = e.Height;
                        LB_SelectSprite_Size.Content = e.Width.ToString() + " x " + e.Height.ToString();
                        ChangeFlag = 0;
                    }));
                    break;

                case N2SPP_EventArgs.EVENT_TYPE.INFORM_PROC:
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        if (Interlocked.CompareExchange(ref this.ChangeFlag, 1, 0) == 1) { return; }
                        // Only values below 100 reach the progress bar.
                        if (e.Value >= 100) { e.Value = 100; }
                        else { this.CB_SelectSprite_Progressbar.Value = e.Value; }
                        ChangeFlag = 0;
                        
                    }));
                    break;
                case N2SPP_EventArgs.EVENT_TYPE.REQUEST_LOCKCONTROL:
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                       
                        // A true parameter also removes the title bar; disabling the window makes
                        // most handlers here return early until UnlockControl.
                        if((bool)e.obj_param){this.WindowStyle = System.Windows.WindowStyle.None;}
                        IsEnabled = false;
                    }));
                    
                    break;
                case N2SPP_EventArgs.EVENT_TYPE.REQUEST_UNLOCKCONTROL:
                    this.Dispatcher.Invoke(new Action(UnlockControl));
                    
                    break;
                case N2SPP_EventArgs.EVENT_TYPE.UPDATE_ANIMATION_STATE:
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        // Mirrors the App's animation state into the controls, using the same
                        // enable rules as MM_ChangeAnimationSetting_Click.
                        this.MM_AnimationSetting.IsChecked = e.bAnimation;
                        bool b = (e.bAnimation);
                        MM_MatrixAnimation.IsEnabled = (b);
                        MM_MatrixAnimation.IsChecked = (e.bMatrixAnimation);
                        this.TB_MA_StartRow.IsEnabled = (this.MM_MatrixAnimation.IsChecked) ?? false;

                        this.BTN_MA_RowUp.IsEnabled = (this.MM_MatrixAnimation.IsChecked) ?? false;
                        this.BTN_MA_RowDown.IsEnabled = (this.MM_MatrixAnimation.IsChecked) ?? false;
                        // The start row is shown only when matrix animation is on; otherwise the
                        // box reads "0".
                        if (this.TB_MA_StartRow.IsEnabled) { this.TB_MA_StartRow.Text = e.MatrixAnimationRow.ToString(); }
                        else { this.TB_MA_StartRow.Text = "0"; }
                        this.TB_AF_FrameCount.IsEnabled = (b);
                        this.TB_AF_XStep.IsEnabled = (b);
                        this.TB_AF_YStep.IsEnabled = (b);
                        this.TB_AF_FrameSpeed.IsEnabled = (b);
                        this.TL_AS_FrameCount.IsEnabled = (b);
                        this.TL_AS_Step.IsEnabled = (b);
                        this.TL_SpriteStrip_x.IsEnabled = (b);
                        this.TL_SpriteStrip_y.IsEnabled = (b);

                        TB_AF_FrameCount.Text = e.FrameCT.ToString();
                        TB_AF_XStep.Text = e.XStep.ToString();
                        TB_AF_YStep.Text = e.YStep.ToString();
                        MM_Sat.IsChecked = (e.bSat);
                        MM_AA.IsChecked = (e.bAA);
                        MM_ReverseH.IsChecked = (e.bReverseH);
                        MM_ReverseV.IsChecked = (e.bReverseV);
                        
                        TB_AF_FrameSpeed.Text = e.fFrameTime.ToString();

                        // CurrentSPP keeps the flags as 0 or 1 integers rather than bools.
                        CurrentSPP.bSat = (uint)(e.bSat?1:0);
                        CurrentSPP.bAA = (uint)(e.bAA ? 1 : 0);
                        CurrentSPP.bReverseH = (uint)(e.bReverseH ? 1 : 0);
                        CurrentSPP.bReverseV = (uint)(e.bReverseV ? 1 : 0);
                        CurrentSPP.bAnimation = (uint)(e.bAnimation ? 1 : 0);
                        CurrentSPP.AnimationCount = e.FrameCT;
                        CurrentSPP.fTimePerFrame = (float)e.fFrameTime;
                        CurrentSPP.XStep = e.XStep;
                        CurrentSPP.YStep = e.YStep;
                    }));
                    break;
                case N2SPP_EventArgs.EVENT_TYPE.RequestClose:
                    this.Dispatcher.Invoke(new Action(SPPClose));
                    
                    break;
                case N2SPP_EventArgs.EVENT_TYPE.InformChangeMotionSelection:
                    bool b_sel = (bool)e.obj_param;
                    this.Dispatcher.Invoke(new Action(() => { }));
                    break;
                case N2SPP_EventArgs.EVENT_TYPE.RequestCreanupControl:
                    this.Dispatcher.Invoke(new Action(CleanupControl));
                    break;
                case N2SPP_EventArgs.EVENT_TYPE.ClickIcon:
                    this.Dispatcher.Invoke(new Action(() => 
                        {
                        App.SHORT_CUT_TYPE t = (App.SHORT_CUT_TYPE)e.obj_param;
                        switch (t)
                        {
                            // Both shortcuts move the sprite selection one step with no
                            // wrap-around; with 3 items and index 2, Next stays at 2, and Prev
                            // from index -1 gives 0.
                            case App.SHORT_CUT_TYPE.SPP_NEXT_IMAGE:
                            case App.SHORT_CUT_TYPE.SPP_PREV_IMAGE:
                                {
                                    if (Interlocked.CompareExchange(ref this.ChangeFlag, 1, 0) == 1) { return; }//すでにスレッド上で変更フラグがかかっている場合 何もせず 0に戻す
                                    {
                                        if (CB_SelectSprite.IsEnabled == true)
                                        {
                                            int num = CB_SelectSprite.Items.Count;
                                            int current = CB_SelectSprite.SelectedIndex;

                                            if (num > 0)
                                            {
                                                if (t == App.SHORT_CUT_TYPE.SPP_NEXT_IMAGE )
                                                {
                                                    if (current < num - 1) { current++; }
                                                }
                                                else
                                                {
                                                    if (current > 0) { current--; } else { current = 0; }
                                                }
                                                // The flag is released before SelectedIndex changes,
                                                // so CB_SelectSprite_SelectionChanged runs and sends
                                                // the new selection to the App.
                                                this.ChangeFlag = 0;
                                                CB_SelectSprite.SelectedIndex = current;
                                                CurrentSPP.Name = (string)CB_SelectSprite.Items[current];
                                            }
                                            
                                        }
                                        ChangeFlag = 0;
                                    }
                                }
                                break;
                        }
                    }));//Invoke
                    break;
                case N2SPP_EventArgs.EVENT_TYPE.MainWindowMoved :
                    {
                        
                        this.Dispatcher.Invoke(new Action(() => 
                        {
                            // The saved offsets are added to the main window's new Left and Top,
                            // which arrive boxed as doubles; for example 100 plus 620 gives 720.
                            int MB_X = (int)(Application.Current.Properties["SPP_WINDOW_X"]);
                            int MB_Y = (int)(Application.Current.Properties["SPP_WINDOW_Y"]);
                            bWindowMove = true;
                            this.Left = (double)(e.obj_param) + MB_X;
                            this.Top = (double)(e.obj_param2) + MB_Y;
                            bWindowMove = false;
                        }));
                    }
                    break;
            }

            
        }  
      //------------- N2SPP_Event

        private void SPPClose()
        {
            // Without this flag, SPP_Closing would cancel the close and only hide the window.
            bForceClose = true;
            Close();
        }

        private void UnlockControl()
        {
            // Restores the tool window style that REQUEST_LOCKCONTROL may have removed, then
            // re-enables input.
            this.WindowStyle = System.Windows.WindowStyle.ToolWindow;
            IsEnabled = true;
            
             
        }

        /// <summary>
        /// Resets the animation fields and flags to defaults; enabled states and the matrix
        /// animation check are left as they are.
        /// </summary>
        private void CleanupControl()
        {
            

            
            this.MM_AnimationSetting.IsChecked = false;
            this.TB_AF_FrameCount.Text = "0";
            this.TB_AF_XStep.Text = "0";
            this.TB_AF_YStep.Text = "0";
            
            MM_Sat.IsChecked = false;
            MM_AA.IsChecked = false;
            MM_ReverseH.IsChecked = false;
            MM_ReverseV.IsChecked = false;
            TB_AF_FrameSpeed.Text = "0.0";

        }

        /// <summary>
        /// セレクタ インデックス 変更イベント
        /// </summary>
        
        private void CB_SelectSprite_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Selections made while locked or during a guarded step, such as a list refill, are
            // not sent.
            if (!this.IsEnabled) { return; }
            if (Interlocked.CompareExchange(ref this.ChangeFlag, 1, 0) == 1) { return; }//すでにスレッド上で変更フラグがかかっている場合 何もせず 0に戻す
            
            {
                int index = CB_SelectSprite.SelectedIndex;
                if (index >= 0)
                {
                    // Only the selected name goes to the App; CurrentSPP.Name is set elsewhere.
                    String name = CB_SelectSprite.Items[index].ToString();
                    App app = (App)Application.Current.Properties["APP_INSTANCE"];
                    app.Send__ChangeSSPSpriteSelection(name);
                }

                ChangeFlag = 0;
            }
            
        }

        private void CB_MouseEnter(object sender, RoutedEventArgs e)
        {
            if (!this.IsEnabled) { return; }
            if (Interlocked.CompareExchange(ref this.ChangeFlag, 1, 0) == 1) { return; }
            {
                ChangeFlag = 0;
            }
            
        }

        /// <summary>
        /// ストリップ画像の指定やり直し
        /// </summary>
        private void BTN_ResetStrip(object sender, RoutedEventArgs e)
        {
            if (!this.IsEnabled) { return; }
            if (Interlocked.CompareExchange(ref this.ChangeFlag, 1, 0) == 1) { return; }//すでにスレッド上で変更フラグがかかっている場合 何もせず 0に戻す
            {
                
                //いまのスプライトをもう一度読み込む
                App app = (App)Application.Current.Properties["APP_INSTANCE"];
                // Asks the App to reload the current sprite image.
                app.Send__ReloadSpriteImage();
                ChangeFlag = 0;
            }
        }
        /// <summary>
        /// Editor Mode Change
        /// </summary>
        private void MM_ChangeAnimationSetting_Click(object sender, RoutedEventArgs e)
        {
            if (!this.IsEnabled) { return; }
            // Turning animation on or off enables or disables the animation fields, while the
            // matrix row controls follow MatrixAnimation's own check.
            bool b = this.MM_AnimationSetting.IsChecked ?? false;

            this.MM_MatrixAnimation.IsEnabled = b;
            this.TB_MA_StartRow.IsEnabled = (this.MM_MatrixAnimation.IsChecked) ?? false;

            this.BTN_MA_RowUp.IsEnabled = (this.MM_MatrixAnimation.IsChecked) ?? false;
            this.BTN_MA_RowDown.IsEnabled = (this.MM_MatrixAnimation.IsChecked) ?? false;

            this.TB_AF_FrameCount.IsEnabled = b;
            this.TB_AF_XStep.IsEnabled = b;
            this.TB_AF_YStep.IsEnabled = b;
            this.TB_AF_FrameSpeed.IsEnabled = b;
            this.TL_AS_FrameCount.IsEnabled = b;
            this.TL_AS_Step.IsEnabled = b;
            this.TL_SpriteStrip_x.IsEnabled = b;
            this.TL_SpriteStrip_y.IsEnabled = b;

            
        }
        

        /// <summary>
        /// The start row box and its up and down buttons are enabled only while matrix animation is
        /// checked.
        /// </summary>
        private void MM_MatrixAnimation_Click(object sender, RoutedEventArgs e)
        {
            if (!this.IsEnabled) { return; }
            
            this.TB_MA_StartRow.IsEnabled = (this.MM_MatrixAnimation.IsChecked) ?? false;

            this.BTN_MA_RowUp.IsEnabled = (this.MM_MatrixAnimation.IsChecked) ?? false;
            this.BTN_MA_RowDown.IsEnabled = (this.MM_MatrixAnimation.IsChecked) ?? false;
        }
        //-----------スプライト設定注入----------
        private void Set_Injection()
        {
            // Reads every animation field and sends them to the App in one call; nothing is sent
            // while locked.
            if (!this.IsEnabled) { return; }

            bool bAnim;
            uint selframect, seloffx, seloffy;
            bool bSat, bAA, bRevH, bRevV;
            bool MatrixAnimation;
            double spd;
           

            // The casts unbox the nullable IsChecked values of the menu items.
            bAnim = (bool)MM_AnimationSetting.IsChecked;
            selframect = seloffx = seloffy = 0;
            
            bSat = (bool)this.MM_Sat.IsChecked;
            bAA = (bool)this.MM_AA.IsChecked;
            spd = 0;
            bRevH = (bool)this.MM_ReverseH.IsChecked;
            bRevV = (bool)this.MM_ReverseV.IsChecked;
            MatrixAnimation = (bool)this.MM_MatrixAnimation.IsChecked;
            uint currentrow=0;
            // A field that cannot be parsed falls back to 0, or to 0.1 for frame speed, and does
            // not stop the send.
            try { selframect = uint.Parse(TB_AF_FrameCount.Text); }
            catch { selframect = 0; }
            try { seloffx = uint.Parse(TB_AF_XStep.Text); }
            catch { seloffx = 0; }
            try { seloffy = uint.Parse(TB_AF_YStep.Text); }
            catch { seloffy = 0; }
            try { spd = double.Parse(TB_AF_FrameSpeed.Text); }
            catch { spd = 0.1; }
            try { spd = double.Parse(TB_AF_FrameSpeed.Text); }
            catch { spd = 0.1; }
            try { spd = double.Parse(TB_AF_FrameSpeed.Text); }
            catch { spd = 0.1; }
            try { currentrow = uint.Parse(TB_MA_StartRow.Text); }
            catch { currentrow = 0; }

            App app = (App)Application.Current.Properties["APP_INSTANCE"];
            // The fifth argument is always true.
            app.Send__SSPCurrentSpriteAnimationSetting( bAnim,
                                                        selframect, seloffx, seloffy, true,
                                                        bSat, bAA, bRevH, bRevV, spd, MatrixAnimation, currentrow);
        }

        private void SPPWindow_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            Key k = e.Key;
            // Enter sends the edited settings from anywhere in the window, and Escape asks the App
            // for its data with both flags false.
            if (k == Key.Enter)
            {
                Set_Injection();return;
            }
            else if (k == Key.Escape)
            {
                App mainApp = (App)Application.Current.Properties["APP_INSTANCE"];
                mainApp.Send__RequestInformAppDAta(false, false);
                return;
            }
            bool b_shift = false;
            bool b_ctrl = false;
            bool b_alt = false;
            // Alt is never read here and is always passed as false.
            ModifierKeys mk = Keyboard.Modifiers;
            b_shift = ((mk & ModifierKeys.Shift) != 0);
            b_ctrl = ((mk & ModifierKeys.Control) != 0);
            App app = (App)Application.Current.Properties["APP_INSTANCE"];
            // Keys typed into a TextBox are not passed on, so typing is not taken as an app
            // shortcut; other keys are marked handled only when AppKeydown reports it used them.
            if (e.OriginalSource.GetType() != typeof(TextBox))
            {
                if (app.AppKeydown(k, b_alt, b_ctrl, b_shift, false)) { e.Handled = true; }
            }
            


        }

        /// <summary>
        /// Reads keyboard focus through the dispatcher, so other threads can call it; it returns
        /// only after the UI thread has read the value.
        /// </summary>
        public bool Check_KBFocus()
        {
            bool b = false;
            Dispatcher.Invoke(new Action(() =>
                {
                    b = this.IsKeyboardFocused;
                }));
            return b;
        }

        /// <summary>
        /// Sends the current settings under the shared guard.
        /// </summary>
        private void BTN_MagRow_Reset(object sender, RoutedEventArgs e)
        {
            if (!this.IsEnabled) { return; }
            if (Interlocked.CompareExchange(ref this.ChangeFlag, 1, 0) == 1) { return; }//すでにスレッド上で変更フラグがかかっている場合 何もせず 0に戻す
            {
                Set_Injection();
                ChangeFlag = 0;
            }
        }

        /// <summary>
        /// Moving up lowers the row number and stops at 0; text that cannot be parsed gives 0, so
        /// nothing changes.
        /// </summary>
        private void BTN_RowUp(object sender, RoutedEventArgs e)
        {
            uint x;
            uint.TryParse(TB_MA_StartRow.Text, out x);
            if (x > 0)
            {
                x-=1;
                TB_MA_StartRow.Text = x.ToString();
            }
        }

        /// <summary>
        /// Moving down raises the row by one; text that cannot be parsed becomes 1; the row is sent
        /// only on the next injection.
        /// </summary>
        private void BTN_RowDown(object sender, RoutedEventArgs e)
        {
            uint x;
            uint.TryParse(TB_MA_StartRow.Text, out x);
            x += 1;
            TB_MA_StartRow.Text = x.ToString();
        }

        private void TB_MA_StartRow_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            Key k = e.Key;
            if (k == Key.Enter)
            {
                // Marks Enter handled so the TextBox does no further work on it, then sends the
                // settings.
                e.Handled = true;
                Set_Injection();
            }
        }

        /// <summary>
        /// Enter in the frame count box is marked handled and sends the settings.
        /// </summary>
        private void TB_FrameCount_KeyDown(object sender, KeyEventArgs e)
        {
            Key k = e.Key;
            if (k == Key.Enter)
            {
                e.Handled = true;
                Set_Injection();
            }
        }

        private void BTN_Help_Click(object sender, RoutedEventArgs e)
        {
            if (!this.IsEnabled) { return; }
            // Shows the sprite palette help in a modal dialog, blocking this window until it
            // closes.
            HelpDialog m = new HelpDialog();
            m.SetType(this, HelpDialog.HELP_TYPE.SPP);
            m.ShowDialog();
            
        }
    }
}
