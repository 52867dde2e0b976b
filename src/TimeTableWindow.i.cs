/*
 * Runs the timeline window for motion editing: a motion combo box, a frame slider with a
 * "current/cursor/max" readout, and a grid area whose native handle and on-window rectangle are
 * handed to the App for drawing. User input is forwarded as Send__ calls on the App instance kept
 * in Application.Current.Properties["APP_INSTANCE"]: grid mouse and wheel events, keys, buttons
 * and context-menu commands. State flows back through N2TTEventProc, which marshals each event
 * type onto the UI thread. The frame numbers, clipboard and selection flags and menu blocks cached
 * in fields are replayed into the readout, the context menu and the edit dialog. A user close only
 * hides the window; an app close or RequestClose lets it close and persist its geometry, and a
 * static Win32 hook defers WM_SIZE during interactive resizing.
 */
namespace RENMETEC
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Runtime.InteropServices;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Documents;
    using System.Windows.Ink;
    using System.Windows.Input;
    using System.Windows.Interop;
    using System.Windows.Markup;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Effects;
    using System.Windows.Media.Media3D;
    using System.Windows.Media.TextFormatting;


    /// <summary>
    /// TimeTableWindow
    /// </summary>
    public partial class TimeTableWindow : System.Windows.Window {
        /// <summary>
        /// Set from outside the window. When true, Window_Closing lets the close go ahead instead
        /// of cancelling it and hiding the window.
        /// </summary>
        public bool bAppClosing;
        
        /// <summary>
        /// Owner window. Its Left/Top are the origin for the saved offset in SaveRelativePosition,
        /// and its N2MEventProc receives the hide notification.
        /// </summary>
        public MainWindow refMainWindow;
        
        /// <summary>
        /// Copy of the latest motion name list in the order it arrived, taken before sorting. It is
        /// passed to MotionEditDlg.
        /// </summary>
        public List<string> aMotionNames;
        
        /// <summary>
        /// Name of the selected motion. An empty string means none, and the edit button then does
        /// nothing.
        /// </summary>
        private string m_selected_motion;
        
        private string m_focus_name;
        
        /// <summary>
        /// Frame count of the motion. The slider range is 0..m_max_frame-1, so the starting value
        /// of 1 gives a range of 0..0.
        /// </summary>
        private int m_max_frame;
        
        /// <summary>
        /// Playhead frame. It is the first number in the readout and the value pushed into the
        /// slider.
        /// </summary>
        private int m_current_frame;
        
        /// <summary>
        /// Frame under the grid cursor, taken from TimelyParamsUpdate. It is the middle number of
        /// the readout.
        /// </summary>
        private int m_cursor_frame;
        
        /// <summary>
        /// Scale factor shown as a percentage label. For example, 1.25 is shown as "125%".
        /// </summary>
        private float m_over_scale;
        
        /// <summary>
        /// True while a copy rectangle exists. It enables the clipboard focus button and adds the
        /// paste and clear entries to the context menu.
        /// </summary>
        private bool m_has_clipboard_rect;
        
        /// <summary>
        /// Chooses which set of context-menu entries is built: the rectangle commands when true,
        /// the single-frame commands when false.
        /// </summary>
        private bool m_has_select_rect;
        
        /// <summary>
        /// If any of the three block flags is true, the context menu is cancelled when it starts to
        /// open.
        /// </summary>
        private bool m_menu_block_1;
        
        private bool m_menu_block_2;
        
        private bool m_menu_block_3;
        
        /// <summary>
        /// True between the grid's MouseEnter and PreviewMouseLeave. The tooltip is shown only
        /// while this is set and event mode is active.
        /// </summary>
        private bool m_mouse_inside;
        
        private string m_tooltip_text;
        
        /// <summary>
        /// Position passed to the constructor and applied in Window_Loaded.
        /// </summary>
        private double m_initial_left;
        
        private double m_initial_top;
        
        /// <summary>
        /// Size captured when a user close hides the window. On final close it is written in place
        /// of ActualWidth/ActualHeight if the window is not visible.
        /// </summary>
        private double m_saved_width;
        
        private double m_saved_height;
        
        /// <summary>
        /// Set by RequestClose so that Window_Closing does not turn the close into a hide.
        /// </summary>
        private bool m_close_requested;
        
        /// <summary>
        /// The drag flags are sent with every grid mouse move so the App knows which drag is in
        /// progress.
        /// </summary>
        private bool m_left_dragging;
        
        private bool m_middle_dragging;
        
        /// <summary>
        /// Grid point where the last middle-button drag began. It is sent as the origin with each
        /// mouse move.
        /// </summary>
        private Point m_middle_down_point;
        
        /// <summary>
        /// Index into the nine-entry grid step table in m_gmcmt_coarce_button_Click. It wraps from
        /// 8 back to 0.
        /// </summary>
        private uint m_grid_step_index;
        
        /// <summary>
        /// Created in Window_Loaded. UpdateTimelyParams and PreviewMouseLeave open and close it
        /// directly through IsOpen.
        /// </summary>
        private ToolTip m_tooltip;
        
        /// <summary>
        /// True means keyframe (KF) editing and false means event (EV) editing. It is set from
        /// ChangeModeButton and drives UpdateEditModeButton.
        /// </summary>
        private bool m_keyframe_mode;
        
        /// <summary>
        /// Guard that keeps LocationChanged from re-saving the offset while FollowMainWindow is
        /// moving the window.
        /// </summary>
        private bool m_moving_with_main;
        
        /// <summary>
        /// Serializes the programmatic slider update in UpdateFrameDisplay with the slider's
        /// ValueChanged handler.
        /// </summary>
        private object m_lock = new object();
        
        /// <summary>
        /// True while UpdateFrameDisplay assigns the slider value. The ValueChanged handler then
        /// skips sending the frame back to the App.
        /// </summary>
        private bool m_updating_slider;
        
        /// <summary>
        /// Snapshot of m_focus_name taken on right-button down. Every context-menu command sends
        /// this snapshot rather than the live field.
        /// </summary>
        private string m_menu_focus_name = "";
        
        /// <summary>
        /// Snapshot of m_max_frame taken together with m_menu_focus_name and sent with each
        /// context-menu command.
        /// </summary>
        private int m_menu_max_frame;
        
        /// <summary>
        /// Native handle of the HwndSource hosting the grid, filled in by m_timetable_grid_Loaded.
        /// </summary>
        private IntPtr m_handle;
        
        /// <summary>
        /// Static because WindowProc is static; it is shared by every instance. True between
        /// WM_ENTERSIZEMOVE and WM_EXITSIZEMOVE.
        /// </summary>
        private static bool s_in_size_move = false;
        
        /// <summary>
        /// The wParam/lParam of the last WM_SIZE swallowed during a size-move. It is reposted when
        /// the size-move ends.
        /// </summary>
        private static IntPtr s_pending_wparam = IntPtr.Zero;
        
        private static IntPtr s_pending_lparam = IntPtr.Zero;
        
        /// <summary>
        /// Win32 message identifiers handled by WindowProc.
        /// </summary>
        private const int WM_SIZE = 0x0005;
        
        private const int WM_ENTERSIZEMOVE = 0x0231;
        
        private const int WM_EXITSIZEMOVE = 0x0232;

        /// <summary>
        /// Used by WindowProc to requeue the deferred WM_SIZE once interactive resizing ends.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "PostMessage", CharSet = CharSet.Unicode)]
        public static extern bool PostMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Native handle of the grid host. It is set in m_timetable_grid_Loaded and passed to the
        /// App in Send__CreatedTimeTable.
        /// </summary>
        public IntPtr Handle {
            get {
                return m_handle;
            }
            protected set {
                m_handle = value;
            }
        }

        /// <summary>
        /// Stores the owner and the starting position, then resets all view state. Keyframe mode is
        /// the default, and the maximum frame starts at 1 so the slider range is valid before any
        /// update arrives.
        /// </summary>
        public TimeTableWindow(MainWindow m, double x, double y) {
            refMainWindow = m;
            InitializeComponent();
            m_initial_left = x;
            m_initial_top = y;
            m_close_requested = false;
            m_saved_width = 0d;
            m_saved_height = 0d;
            m_selected_motion = "";
            m_focus_name = "";
            m_max_frame = 1;
            m_left_dragging = false;
            m_middle_dragging = false;
            m_middle_down_point = default(Point);
            m_grid_step_index = 0u;
            m_cursor_frame = 0;
            m_current_frame = 0;
            m_over_scale = 1f;
            m_has_clipboard_rect = false;
            m_has_select_rect = false;
            m_menu_block_2 = false;
            m_menu_block_3 = false;
            m_menu_block_1 = false;
            m_mouse_inside = false;
            m_tooltip_text = "";
            m_keyframe_mode = true;
            m_moving_with_main = false;
        }

        /// <summary>
        /// Applies the saved position and size, installs the message hook and sets the initial UI
        /// state. TT_WINDOW_W/H must already hold boxed ints or the casts throw.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e) {
            Left = m_initial_left;
            Top = m_initial_top;
            int width = (int)Application.Current.Properties["TT_WINDOW_W"];
            int height = (int)Application.Current.Properties["TT_WINDOW_H"];
            // A negative stored size means none was saved, so the size from the markup is kept.
            if (width >= 0) {
                this.Width = (double)width;
            }
            if (height >= 0) {
                this.Height = (double)height;
            }
            m_saved_width = this.Width;
            m_saved_height = this.Height;
            // Resets the shared static resize state, since it may be left over from another
            // instance.
            s_in_size_move = false;
            s_pending_wparam = IntPtr.Zero;
            s_pending_lparam = IntPtr.Zero;
            // The hook can only be added once the window has a native handle, which is why this
            // runs on Loaded rather than in the constructor.
            WindowInteropHelper helper = new WindowInteropHelper(this);
            HwndSource source = HwndSource.FromHwnd(helper.Handle);
            source.AddHook(new HwndSourceHook(WindowProc));
            // Stays disabled until UpdateTimelyParams reports that a copy rectangle exists.
            m_button_clipboard_focus.IsEnabled = false;
            m_tooltip = new ToolTip();
            m_keyframe_mode = true;
            // Sends the mode-button click to the App at startup. The button's look changes only
            // when a REQUEST_CHANGE_MODE_BUTTON event arrives.
            this.SendEditModeButtonClick();
        }

        /// <summary>
        /// Defers resizing during an interactive drag. Between enter and exit, each WM_SIZE is
        /// marked handled and only its parameters are kept; on exit the last one is posted, so the
        /// window processes one resize with the final size. Dragging through three sizes yields a
        /// single WM_SIZE after release. A plain move posts WM_SIZE with whatever parameters are
        /// stored, zero if none. The return value is always zero.
        /// </summary>
        private static IntPtr WindowProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled) {
            switch (msg) {
            case WM_ENTERSIZEMOVE:
                s_in_size_move = true;
                break;
            case WM_EXITSIZEMOVE:
                s_in_size_move = false;
                PostMessage(hwnd, WM_SIZE, s_pending_wparam, s_pending_lparam);
                break;
            case WM_SIZE:
                if (s_in_size_move) {
                    handled = true;
                    s_pending_lparam = lParam;
                    s_pending_wparam = wParam;
                }
                break;
            }
            return IntPtr.Zero;
        }

        private void Window_SizeChanged(object sender, SizeChangedEventArgs e) {
        }

        /// <summary>
        /// A user close is cancelled and turned into a hide plus a Hide_TimeTable notification to
        /// the main window. Otherwise it records geometry and visibility in application properties.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e) {
            // Captures the size before collapsing so it can be persisted later, when the window
            // may be hidden.
            if (!bAppClosing && !m_close_requested) {
                m_saved_width = this.ActualWidth;
                m_saved_height = this.ActualHeight;
                e.Cancel = true;
                this.Visibility = Visibility.Collapsed;
                NortifyToMainWindow notify = new NortifyToMainWindow();
                notify._N2MEvent += new NortifyToMainWindow.N2M_Event(refMainWindow.N2MEventProc);
                notify.Send__Hide_TimeTable();
                return;
            }
            Application.Current.Properties["TT_WINDOW_X"] = (int)Left;
            Application.Current.Properties["TT_WINDOW_Y"] = (int)Top;
            // A hidden window persists the size captured at hide time; a visible one persists its
            // current actual size.
            if (this.Visibility == Visibility.Visible) {
                Application.Current.Properties["TT_WINDOW_W"] = (int)this.ActualWidth;
                Application.Current.Properties["TT_WINDOW_H"] = (int)this.ActualHeight;
            } else {
                Application.Current.Properties["TT_WINDOW_W"] = (int)m_saved_width;
                Application.Current.Properties["TT_WINDOW_H"] = (int)m_saved_height;
            }
            // Records whether the window was showing when it closed.
            Application.Current.Properties["TT_OPEN"] = this.Visibility == Visibility.Visible;
        }

        /// <summary>
        /// Moves made by the user update the stored offset; moves made by FollowMainWindow are
        /// excluded by the guard flag.
        /// </summary>
        private void Window_LocationChanged(object sender, EventArgs e) {
            if (!m_moving_with_main) {
                this.SaveRelativePosition();
            }
        }

        /// <summary>
        /// Stores the position as an offset from the main window, truncated to int. Main at
        /// (100,50) and this window at (900,60) store X=800, Y=10, which FollowMainWindow later
        /// adds back.
        /// </summary>
        private void SaveRelativePosition() {
            float left = (float)Left;
            float top = (float)Top;
            float offsetX = left - (float)refMainWindow.Left;
            float offsetY = top - (float)refMainWindow.Top;
            Application.Current.Properties["TT_WINDOW_X"] = (int)offsetX;
            Application.Current.Properties["TT_WINDOW_Y"] = (int)offsetY;
        }

        /// <summary>
        /// Sets the slider range to 0..m_max_frame-1 and writes the readout as
        /// "current/cursor/max", for example "12/30/60". The slider value is then assigned under
        /// the lock with m_updating_slider raised, so ValueChanged does not echo the frame to the
        /// App.
        /// </summary>
        private void UpdateFrameDisplay(bool force = false) {
            m_updating_slider = false;
            m_slider_frame.Maximum = m_max_frame - 1d;
            m_slider_frame.Minimum = 0d;
            m_textblock_focus.Text = m_current_frame.ToString() + "/" + m_cursor_frame.ToString() + "/" + m_max_frame.ToString();
            lock (m_lock) {
                m_updating_slider = true;
                m_slider_frame.Value = (double)m_current_frame;
                m_updating_slider = false;
            }
        }

        /// <summary>
        /// User slider changes are handled here. The value is rounded to the nearest multiple of
        /// SmallChange counted from Minimum; with Minimum 0 and SmallChange 1, a value of 12.6
        /// snaps to 13. The integer frame is then sent to the App. Programmatic changes made by
        /// UpdateFrameDisplay are skipped through m_updating_slider.
        /// </summary>
        private void m_slider_frame_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e) {
            lock (m_lock) {
                if (!m_updating_slider) {
                    Slider slider = sender as Slider;
                    if (slider != null) {
                        double snapped = Math.Round((slider.Value - slider.Minimum) / slider.SmallChange) * slider.SmallChange;
                        if ((slider.Value - slider.Minimum) * slider.SmallChange != snapped) {
                            slider.Value = snapped;
                        }
                    }
                    App app = (App)Application.Current.Properties["APP_INSTANCE"];
                    app.Send__SelectMotionFrame((int)slider.Value);
                }
            }
        }

        /// <summary>
        /// Ignored while the window is locked (disabled). When no item is added, as when the
        /// selection is cleared, "Default" is sent and remembered instead.
        /// </summary>
        private void m_combo_box_motions_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            if (this.IsEnabled) {
                App app = (App)Application.Current.Properties["APP_INSTANCE"];
                if (e.AddedItems.Count >= 1) {
                    string name = ((MotionNameComboBoxItems)e.AddedItems[0]).LabelString;
                    app.Send__SelectMotion(name);
                    m_selected_motion = name;
                } else {
                    app.Send__SelectMotion("Default");
                    m_selected_motion = "Default";
                }
            }
        }

        /// <summary>
        /// May be called from any thread. Each event type is run on the UI thread with
        /// Dispatcher.Invoke, which blocks the caller until the handler finishes. Event types not
        /// listed are ignored.
        /// </summary>
        public void N2TTEventProc(object sender, N2TT_EventArgs e) {
            switch (e.Type) {
            default:
                return;
            case N2TT_EventArgs.EVENT_TYPE.REQUEST_LOCKCONTROL:
                this.Dispatcher.Invoke(new Action(() => this.LockControls(e)));
                return;
            case N2TT_EventArgs.EVENT_TYPE.REQUEST_UNLOCKCONTROL:
                this.Dispatcher.Invoke(new Action(this.UnlockControls));
                return;
            case N2TT_EventArgs.EVENT_TYPE.RequestClose:
                this.Dispatcher.Invoke(new Action(this.RequestClose));
                return;
            case N2TT_EventArgs.EVENT_TYPE.REQUEST_UPDATE_MOTION_LIST:
                this.Dispatcher.Invoke(new Action(() => this.UpdateMotionList(e)));
                return;
            case N2TT_EventArgs.EVENT_TYPE.REQUEST_UPDATE_PARTS_LIST:
                this.Dispatcher.Invoke(new Action(this.UpdatePartsList));
                return;
            case N2TT_EventArgs.EVENT_TYPE.REQUEST_UPDATE_TIME_TABLE:
                this.Dispatcher.Invoke(new Action(() => this.UpdateTimeTable(e)));
                return;
            case N2TT_EventArgs.EVENT_TYPE.UPDATE_FORUSINFO:
                this.Dispatcher.Invoke(new Action(() => this.UpdateFocusInfo(e)));
                return;
            case N2TT_EventArgs.EVENT_TYPE.REQUEST_UPDATE_MOTION_INFO:
                this.Dispatcher.Invoke(new Action(() => this.UpdateMotionInfo(e)));
                return;
            case N2TT_EventArgs.EVENT_TYPE.REQUEST_UPDATE_MOTION_FRAME:
                this.Dispatcher.Invoke(new Action(() => this.UpdateMotionFrame(e)));
                return;
            case N2TT_EventArgs.EVENT_TYPE.InformChangeMotionSelection:
                // Unboxed on the calling thread before dispatching. True means the default motion
                // is selected, and the duplicate, delete and edit buttons are then disabled and
                // dimmed to 0.3 opacity.
                bool b_default_motion = (bool)e.Params;
                this.Dispatcher.Invoke(new Action(() => {
                    m_button_motion_duplicate.IsEnabled = !b_default_motion;
                    m_button_motion_duplicate.Opacity = (double)(b_default_motion ? 0.3f : 1f);
                    m_button_motion_delete.IsEnabled = !b_default_motion;
                    m_button_motion_delete.Opacity = (double)(b_default_motion ? 0.3f : 1f);
                    m_button_motion_edit.IsEnabled = !b_default_motion;
                    m_button_motion_edit.Opacity = (double)(b_default_motion ? 0.3f : 1f);
                }));
                return;
            case N2TT_EventArgs.EVENT_TYPE.RequestChangeMotionSelection:
                this.Dispatcher.Invoke(new Action(() => this.ChangeMotionSelection(e)));
                return;
            case N2TT_EventArgs.EVENT_TYPE.RequestCreanupControl:
                this.Dispatcher.Invoke(new Action(CleanupControls));
                return;
            case N2TT_EventArgs.EVENT_TYPE.RequestChangeCursor:
                this.Dispatcher.Invoke(new Action(() => ChangeCursor(e)));
                return;
            case N2TT_EventArgs.EVENT_TYPE.TimelyParamsUpdate:
                this.Dispatcher.Invoke(new Action(() => this.UpdateTimelyParams(e)));
                return;
            case N2TT_EventArgs.EVENT_TYPE.REQUEST_CHANGE_MODE_BUTTON:
                this.Dispatcher.Invoke(new Action(() => this.ChangeModeButton(e)));
                return;
            case N2TT_EventArgs.EVENT_TYPE.MainWindowMoved:
                this.Dispatcher.Invoke(new Action(() => this.FollowMainWindow(e)));
                return;
            }
        }

        /// <summary>
        /// Params is a bool; true also removes the window chrome. Disabling the window turns every
        /// handler guarded by IsEnabled into a no-op until UnlockControls runs.
        /// </summary>
        private void LockControls(N2TT_EventArgs e) {
            if ((bool)e.Params) {
                WindowStyle = WindowStyle.None;
            }
            this.IsEnabled = false;
        }

        /// <summary>
        /// Restores the ToolWindow style whether or not LockControls removed the chrome.
        /// </summary>
        private void UnlockControls() {
            WindowStyle = WindowStyle.ToolWindow;
            this.IsEnabled = true;
        }

        /// <summary>
        /// The flag must be set before Close() so that Window_Closing lets the close complete.
        /// </summary>
        private void RequestClose() {
            m_close_requested = true;
            Close();
        }

        /// <summary>
        /// Rebuilds the combo box from the incoming names. aMotionNames keeps the arrival order,
        /// then the incoming list itself is sorted case-insensitively and "Default" is moved to the
        /// top. For example, ["walk","Default","Attack"] becomes Default, Attack, walk. The entry
        /// equal to FocusName is flagged as focused.
        /// </summary>
        private void UpdateMotionList(N2TT_EventArgs e) {
            UPDATE_MOTION_NAMES names = (UPDATE_MOTION_NAMES)e.Params;
            string focusName = names.FocusName;
            m_combo_box_motions.Items.Clear();
            List<string> list = names.aMotionNames;
            aMotionNames = new List<string>(list);
            list.Sort(StringComparer.OrdinalIgnoreCase);
            foreach (string name in list) {
                bool isFocus = name == focusName;
                if (name == "Default") {
                    m_combo_box_motions.Items.Insert(0, new MotionNameComboBoxItems(name, isFocus));
                } else {
                    m_combo_box_motions.Items.Add(new MotionNameComboBoxItems(name, isFocus));
                }
            }
        }

        private void UpdatePartsList() {
            foreach (ComboBoxItem item in m_combo_box_motions.Items) {
            }
        }

        /// <summary>
        /// Takes the selected motion, frame count and current frame from the App in one update,
        /// then refreshes the slider and readout.
        /// </summary>
        private void UpdateTimeTable(N2TT_EventArgs e) {
            UpdateTimeTableParams p = (UpdateTimeTableParams)e.Params;
            m_selected_motion = p.SelectedMotionMenu;
            m_max_frame = p.MaxFrame;
            m_current_frame = p.CurrentFrame;
            this.UpdateFrameDisplay(false);
        }

        /// <summary>
        /// Clears m_focus_name, the value that a right-click snapshots for menu commands, and
        /// refreshes the display. The event parameters are not read.
        /// </summary>
        private void UpdateFocusInfo(N2TT_EventArgs e) {
            m_focus_name = "";
            this.UpdateFrameDisplay(false);
        }

        /// <summary>
        /// Only the frame count is taken from MOTION_INFO. It is narrowed to int before the slider
        /// range is rebuilt.
        /// </summary>
        private void UpdateMotionInfo(N2TT_EventArgs e) {
            MOTION_INFO info = (MOTION_INFO)e.Params;
            m_max_frame = (int)info.MaxFrame;
            this.UpdateFrameDisplay(false);
        }

        /// <summary>
        /// Params holds a boxed uint, so it is unboxed as uint before converting to int; unboxing
        /// it straight to int would throw.
        /// </summary>
        private void UpdateMotionFrame(N2TT_EventArgs e) {
            m_current_frame = (int)(uint)e.Params;
            bool force = (bool)e.Params2;
            this.UpdateFrameDisplay(force);
        }

        /// <summary>
        /// Selects each item whose Content string equals Params, so the last match wins. Changing
        /// SelectedItem raises SelectionChanged, which forwards the name to the App when the window
        /// is enabled.
        /// </summary>
        private void ChangeMotionSelection(N2TT_EventArgs e) {
            foreach (ComboBoxItem item in m_combo_box_motions.Items) {
                if (item.Content.ToString() == (string)e.Params) {
                    m_combo_box_motions.SelectedItem = item;
                }
            }
        }

        private static void CleanupControls() {
        }

        /// <summary>
        /// Sets the application-wide cursor override: 1 is Arrow, 2 is horizontal resize and 3 is
        /// Hand. Any other value leaves the current override in place.
        /// </summary>
        private static void ChangeCursor(N2TT_EventArgs e) {
            switch ((uint)e.Params) {
            default:
                return;
            case 1u:
                Mouse.OverrideCursor = Cursors.Arrow;
                return;
            case 2u:
                Mouse.OverrideCursor = Cursors.SizeWE;
                return;
            case 3u:
                Mouse.OverrideCursor = Cursors.Hand;
                return;
            }
        }

        /// <summary>
        /// Applies a batch of ten state values from the App. The readout, percentage label and
        /// clipboard button are touched only when their value changes. The selection, menu-block
        /// flags and tooltip are applied on every call.
        /// </summary>
        private void UpdateTimelyParams(N2TT_EventArgs e) {
            int cursorFrame = (int)(uint)e.Params;
            if (m_cursor_frame != cursorFrame) {
                m_cursor_frame = cursorFrame;
                m_textblock_focus.Text = m_current_frame.ToString() + "/" + m_cursor_frame.ToString() + "/" + m_max_frame.ToString();
            }
            float overScale = (float)e.Params2;
            if (m_over_scale != overScale) {
                m_over_scale = overScale;
                // "F0" rounds to a whole percent; a factor of 0.5 shows as "50%".
                m_overscale_percentage.Text = (m_over_scale * 100f).ToString("F0") + "%";
            }
            bool hasClipboardRect = (bool)e.Params3;
            if (hasClipboardRect != m_has_clipboard_rect) {
                m_has_clipboard_rect = hasClipboardRect;
                m_button_clipboard_focus.IsEnabled = m_has_clipboard_rect;
            }
            m_has_select_rect = (bool)e.Params4;
            bool selectMotion = (bool)e.Params5;
            // When asked to select a motion, an empty name means "Default". The first item with a
            // matching label is selected, and if none matches nothing changes.
            if (selectMotion) {
                string motionName = (string)e.Params6;
                if (motionName == "") {
                    motionName = "Default";
                }
                int count = m_combo_box_motions.Items.Count;
                for (int i = 0; i < count; i++) {
                    MotionNameComboBoxItems item = (MotionNameComboBoxItems)m_combo_box_motions.Items[i];
                    if (item.LabelString == motionName) {
                        item.IsSelected = true;
                        break;
                    }
                }
            }
            m_menu_block_1 = (bool)e.Params7;
            m_menu_block_2 = (bool)e.Params8;
            m_menu_block_3 = (bool)e.Params9;
            // In event mode with the mouse over the grid, the tooltip is reopened with new content
            // only when the text changes, and empty text leaves it closed. In any other state it
            // is closed.
            if (m_mouse_inside && !m_keyframe_mode) {
                if (m_tooltip_text != (string)e.Params10) {
                    m_tooltip_text = (string)e.Params10;
                    m_tooltip.IsOpen = false;
                    if (m_tooltip_text.Length > 0) {
                        m_tooltip.Content = m_tooltip_text;
                        m_tooltip.IsOpen = true;
                    }
                }
            } else {
                m_tooltip.IsOpen = false;
            }
        }

        /// <summary>
        /// Params is true for event mode, so keyframe mode is its inverse. The button, panels and
        /// title are then redrawn.
        /// </summary>
        private void ChangeModeButton(N2TT_EventArgs e) {
            bool eventMode = (bool)e.Params;
            m_keyframe_mode = !eventMode;
            this.UpdateEditModeButton();
        }

        /// <summary>
        /// Params/Params2 are the main window's new Left/Top as boxed doubles, and the stored
        /// offset is added to them. With an offset of (800,10) and the main window at (200,80),
        /// this window moves to (1000,90). The flag covers the LocationChanged raised while Left
        /// and Top are assigned.
        /// </summary>
        private void FollowMainWindow(N2TT_EventArgs e) {
            int offsetX = (int)Application.Current.Properties["TT_WINDOW_X"];
            int offsetY = (int)Application.Current.Properties["TT_WINDOW_Y"];
            m_moving_with_main = true;
            Left = (double)e.Params + offsetX;
            Top = (double)e.Params2 + offsetY;
            m_moving_with_main = false;
        }

        /// <summary>
        /// Forwards key presses to the App unless they come from a TextBox. Alt is always reported
        /// as false. If the App consumes the key, a data refresh is requested and the event is
        /// marked handled so WPF does not process it further.
        /// </summary>
        private void Window_PreviewKeyDown(object sender, KeyEventArgs e) {
            Key key = e.Key;
            bool shift = false;
            bool ctrl = false;
            bool alt = false;
            ModifierKeys modifiers = Keyboard.Modifiers;
            shift = (modifiers & ModifierKeys.Shift) != 0;
            ctrl = (modifiers & ModifierKeys.Control) != 0;
            App app = (App)Application.Current.Properties["APP_INSTANCE"];
            if (e.OriginalSource.GetType() != typeof(TextBox) && app.AppKeydown(key, alt, ctrl, shift, false)) {
                app.Send__RequestInformAppDAta(true, false);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Converts a horizontal ratio across the grid into a frame by truncation; 0.5 of 60 frames
        /// gives frame 30. Setting the slider raises ValueChanged, which sends that frame to the
        /// App. The part name is then selected.
        /// </summary>
        public void MouseDownAtCell(double f_x_ratio, string parts_name) {
            int frame = (int)(m_max_frame * f_x_ratio);
            m_slider_frame.Value = (double)frame;
            App app = (App)Application.Current.Properties["APP_INSTANCE"];
            app.Send__SelectMotionParts(parts_name);
        }

        private void m_button_motion_add_Click(object sender, RoutedEventArgs e) {
            App app = (App)Application.Current.Properties["APP_INSTANCE"];
            app.Send__AddMotion();
        }

        private void m_button_motion_duplicate_Click(object sender, RoutedEventArgs e) {
            App app = (App)Application.Current.Properties["APP_INSTANCE"];
            app.Send__CopyMotion();
        }

        private void m_button_motion_delete_Click(object sender, RoutedEventArgs e) {
            App app = (App)Application.Current.Properties["APP_INSTANCE"];
            app.Send__RemoveMotion();
        }

        /// <summary>
        /// Safe to call from a non-UI thread. Invoke runs synchronously, so the captured value is
        /// set before it is returned.
        /// </summary>
        public bool Check_KBFocus() {
            bool focused = false;
            this.Dispatcher.Invoke(new Action(() => {
                focused = this.IsKeyboardFocused;
            }));
            return focused;
        }

        /// <summary>
        /// Both right-button down and right-button up on the grid container ask the App to refresh
        /// its data.
        /// </summary>
        private void Grid_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e) {
            App app = (App)Application.Current.Properties["APP_INSTANCE"];
            app.Send__RequestInformAppDAta(true, false);
        }

        private void Grid_MouseEnter(object sender, MouseEventArgs e) {
        }

        private void Grid_PreviewMouseRightButtonUp(object sender, MouseButtonEventArgs e) {
            App app = (App)Application.Current.Properties["APP_INSTANCE"];
            app.Send__RequestInformAppDAta(true, false);
        }

        /// <summary>
        /// Opens the modal edit dialog with the current names, motion and frames. The edit is sent
        /// only if the dialog returns OK, but a data refresh is requested either way. Nothing
        /// happens when no motion is selected.
        /// </summary>
        private void m_button_motion_edit_Click(object sender, RoutedEventArgs e) {
            App app = (App)Application.Current.Properties["APP_INSTANCE"];
            if (m_selected_motion != "") {
                MotionEditDlg dlg = new MotionEditDlg();
                dlg.Initialize(aMotionNames, m_selected_motion, m_current_frame, m_max_frame);
                dlg.ShowDialog();
                if (dlg.DialogResult == true) {
                    app.Send__EditMotion(dlg.bUniting, dlg.UnitingMode, dlg.EditFrame, dlg.strSelectedMotionName, dlg.bDeleteDestMotion);
                }
                app.Send__RequestInformAppDAta(true, false);
            }
        }

        /// <summary>
        /// Does nothing while the window is locked; otherwise it shows the time-table help dialog
        /// modally.
        /// </summary>
        private void m_button_help_Click(object sender, RoutedEventArgs e) {
            if (!this.IsEnabled) {
                return;
            }
            HelpDialog dlg = new HelpDialog();
            dlg.SetType(this, HelpDialog.HELP_TYPE.TIME_TABLE);
            dlg.ShowDialog();
        }

        /// <summary>
        /// Registers the grid with the App once it is laid out. The host handle is stored, and the
        /// grid's top-left is converted to window coordinates by a round trip through screen space.
        /// Position and size are truncated to uint before being sent.
        /// </summary>
        private void m_timetable_grid_Loaded(object sender, RoutedEventArgs e) {
            HwndSource source = (HwndSource)PresentationSource.FromVisual(m_gmcmt_grid);
            Handle = source.Handle;
            App app = (App)Application.Current.Properties["APP_INSTANCE"];
            Point screen = m_gmcmt_grid.PointToScreen(new Point(0d, 0d));
            Point local = this.PointFromScreen(screen);
            uint x = (uint)local.X;
            uint y = (uint)local.Y;
            uint width = (uint)m_gmcmt_grid.ActualWidth;
            uint height = (uint)m_gmcmt_grid.ActualHeight;
            app.Send__CreatedTimeTable(this, Handle, width, height, x, y);
        }

        /// <summary>
        /// Sends the grid's new size and its offset within the window, computed the same way as on
        /// load, each time the grid is resized.
        /// </summary>
        private void m_timetable_grid_SizeChanged(object sender, SizeChangedEventArgs e) {
            Point screen = m_gmcmt_grid.PointToScreen(new Point(0d, 0d));
            Point local = this.PointFromScreen(screen);
            uint x = (uint)local.X;
            uint y = (uint)local.Y;
            uint width = (uint)m_gmcmt_grid.ActualWidth;
            uint height = (uint)m_gmcmt_grid.ActualHeight;
            App app = (App)Application.Current.Properties["APP_INSTANCE"];
            app.Send__ResizedTTWindow(width, height, x, y);
        }

        /// <summary>
        /// Sends one mouse-down per pressed button, so a single event can produce several calls. A
        /// right press snapshots the focus name and frame count used later by context-menu
        /// commands. A left press starts left dragging. The middle branch runs last, so when left
        /// and middle are both pressed, middle dragging wins, the origin is recorded and left
        /// dragging is cleared. A data refresh is requested at the end.
        /// </summary>
        private void m_timetable_grid_PreviewMouseDown(object sender, MouseButtonEventArgs e) {
            App app = (App)Application.Current.Properties["APP_INSTANCE"];
            if (!this.IsEnabled) {
                return;
            }
            ModifierKeys modifiers = Keyboard.Modifiers;
            bool shift = (modifiers & ModifierKeys.Shift) != 0;
            bool ctrl = (modifiers & ModifierKeys.Control) != 0;
            if (e.RightButton == MouseButtonState.Pressed) {
                Point pos = e.GetPosition(m_gmcmt_grid);
                m_menu_focus_name = m_focus_name;
                m_menu_max_frame = m_max_frame;
                app.Send__TTMouseDown((uint)pos.X, (uint)pos.Y, false, true, false, shift, ctrl);
            }
            if (e.LeftButton == MouseButtonState.Pressed) {
                Point pos = e.GetPosition(m_gmcmt_grid);
                app.Send__TTMouseDown((uint)pos.X, (uint)pos.Y, true, false, false, shift, ctrl);
                m_left_dragging = true;
                m_middle_dragging = false;
            } else {
                m_middle_dragging = false;
            }
            if (e.MiddleButton == MouseButtonState.Pressed && !m_middle_dragging) {
                m_middle_down_point = e.GetPosition(m_gmcmt_grid);
                m_middle_dragging = true;
                m_left_dragging = false;
                app.Send__TTMouseDown((uint)m_middle_down_point.X, (uint)m_middle_down_point.Y, false, false, true, shift, ctrl);
            }
            app.Send__RequestInformAppDAta(true, false);
        }

        /// <summary>
        /// Any button release ends both drags before the App is told.
        /// </summary>
        private void m_timetable_grid_PreviewMouseUp(object sender, MouseButtonEventArgs e) {
            App app = (App)Application.Current.Properties["APP_INSTANCE"];
            if (!this.IsEnabled) {
                return;
            }
            m_left_dragging = false;
            m_middle_dragging = false;
            app.Send__TTMouseUp();
        }

        /// <summary>
        /// Every move reports the position plus the stored middle-drag origin and both drag flags.
        /// The origin is sent even when no middle drag is active, and the flags tell the App how to
        /// read the move.
        /// </summary>
        private void m_timetable_grid_PreviewMouseMove(object sender, MouseEventArgs e) {
            App app = (App)Application.Current.Properties["APP_INSTANCE"];
            if (!this.IsEnabled) {
                return;
            }
            ModifierKeys modifiers = Keyboard.Modifiers;
            bool shift = (modifiers & ModifierKeys.Shift) != 0;
            bool ctrl = (modifiers & ModifierKeys.Control) != 0;
            Point pos = e.GetPosition(m_gmcmt_grid);
            app.Send__TTMouseMove((uint)pos.X, (uint)pos.Y, (uint)m_middle_down_point.X, (uint)m_middle_down_point.Y, m_middle_dragging, m_left_dragging, shift, ctrl);
        }

        /// <summary>
        /// Leaving the grid ends any drag, tells the App, and resets the tooltip state so it is not
        /// shown until the mouse re-enters.
        /// </summary>
        private void m_timetable_grid_PreviewMouseLeave(object sender, MouseEventArgs e) {
            App app = (App)Application.Current.Properties["APP_INSTANCE"];
            if (!this.IsEnabled) {
                return;
            }
            m_left_dragging = false;
            m_middle_dragging = false;
            app.Send__TTMouseOut();
            m_tooltip.IsOpen = false;
            m_tooltip_text = "";
            m_mouse_inside = false;
        }

        private void m_timetable_grid_MouseEnter(object sender, MouseEventArgs e) {
            m_mouse_inside = true;
        }

        /// <summary>
        /// Only the wheel direction is sent; the size of Delta is dropped.
        /// </summary>
        private void m_timetable_grid_PreviewMouseWheel(object sender, MouseWheelEventArgs e) {
            App app = (App)Application.Current.Properties["APP_INSTANCE"];
            if (!this.IsEnabled) {
                return;
            }
            ModifierKeys modifiers = Keyboard.Modifiers;
            bool shift = (modifiers & ModifierKeys.Shift) != 0;
            bool ctrl = (modifiers & ModifierKeys.Control) != 0;
            Point pos = e.GetPosition(m_gmcmt_grid);
            app.Send__TTMouseWheel(e.Delta > 0, pos, shift, ctrl);
        }

        /// <summary>
        /// Each click advances through the nine grid steps and wraps around. Starting at index 0,
        /// the first click gives step 1 and the click after step 32 gives step 0. The button label
        /// and the App are both updated.
        /// </summary>
        private void m_gmcmt_coarce_button_Click(object sender, RoutedEventArgs e) {
            App app = (App)Application.Current.Properties["APP_INSTANCE"];
            if (!this.IsEnabled) {
                return;
            }
            uint[] steps = new uint[] { 0u, 1u, 4u, 5u, 8u, 10u, 16u, 30u, 32u };
            m_grid_step_index++;
            if (m_grid_step_index >= 9u) {
                m_grid_step_index = 0u;
            }
            uint step = steps[m_grid_step_index];
            m_gmcmt_step_button.Content = "グリッド " + step.ToString();
            app.Send__TTGridStep(step);
        }

        /// <summary>
        /// Both scale buttons send only a direction: false here to shrink, true in the larger
        /// handler to grow.
        /// </summary>
        private void m_overscale_smaller_Click(object sender, RoutedEventArgs e) {
            App app = (App)Application.Current.Properties["APP_INSTANCE"];
            if (!this.IsEnabled) {
                return;
            }
            app.Send__TTSetVolume(false);
        }

        private void m_overscale_larger_Click(object sender, RoutedEventArgs e) {
            App app = (App)Application.Current.Properties["APP_INSTANCE"];
            if (!this.IsEnabled) {
                return;
            }
            app.Send__TTSetVolume(true);
        }

        /// <summary>
        /// Marking the event handled cancels the menu. This happens while the window is locked,
        /// when no project is open (PROJECT_OPENED must hold a boxed bool), or when any block flag
        /// reported by the App is set.
        /// </summary>
        private void m_timetable_context_menu_ContextMenuOpening(object sender, ContextMenuEventArgs e) {
            bool projectOpened = (bool)Application.Current.Properties["PROJECT_OPENED"];
            if (!this.IsEnabled || !projectOpened) {
                e.Handled = true;
                return;
            }
            if (m_menu_block_1 || m_menu_block_2 || m_menu_block_3) {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Rebuilds the menu each time it loads. A selection rectangle gives the five rectangle
        /// commands; otherwise the five single-position commands are shown. When a copy rectangle
        /// exists, paste and clear entries follow after a separator.
        /// </summary>
        private void m_timetable_context_menu_Loaded(object sender, RoutedEventArgs e) {
            m_gmcmt_context_menu.Items.Clear();
            if (m_has_select_rect) {
                MenuItem copyRect = new MenuItem();
                copyRect.Header = "選択矩形をコピー";
                copyRect.Click += new RoutedEventHandler(this.MenuCopySelectRect_Click);
                m_gmcmt_context_menu.Items.Add(copyRect);
                m_gmcmt_context_menu.Items.Add(new Separator());
                MenuItem clearRect = new MenuItem();
                clearRect.Header = "選択矩形内のキーフレームを全て消去";
                clearRect.Click += new RoutedEventHandler(this.MenuClearSelectRect_Click);
                m_gmcmt_context_menu.Items.Add(clearRect);
                MenuItem setKeyFrameRect = new MenuItem();
                setKeyFrameRect.Header = "選択矩形内のフレームを全てキーフレームにする";
                setKeyFrameRect.Click += new RoutedEventHandler(this.MenuSetKeyFrameSelectRect_Click);
                m_gmcmt_context_menu.Items.Add(setKeyFrameRect);
                MenuItem addEvents = new MenuItem();
                addEvents.Header = "選択矩形内にイベントを追加";
                addEvents.Click += new RoutedEventHandler(this.MenuAddMultiEvents_Click);
                m_gmcmt_context_menu.Items.Add(addEvents);
                MenuItem deleteEvents = new MenuItem();
                deleteEvents.Header = "選択矩形内のイベントを消去";
                deleteEvents.Click += new RoutedEventHandler(this.MenuDeleteMultiEvents_Click);
                m_gmcmt_context_menu.Items.Add(deleteEvents);
            } else {
                MenuItem copyFrame = new MenuItem();
                copyFrame.Header = "選択中のフレームをコピー";
                copyFrame.Click += new RoutedEventHandler(this.MenuCopyFrame_Click);
                m_gmcmt_context_menu.Items.Add(copyFrame);
                m_gmcmt_context_menu.Items.Add(new Separator());
                MenuItem makeKeyFrame = new MenuItem();
                makeKeyFrame.Header = "選択位置をキーフレームにする";
                makeKeyFrame.Click += new RoutedEventHandler(this.MenuMakeKeyFrame_Click);
                m_gmcmt_context_menu.Items.Add(makeKeyFrame);
                MenuItem clearKeyFrame = new MenuItem();
                clearKeyFrame.Header = "選択位置のキーフレームを消去";
                clearKeyFrame.Click += new RoutedEventHandler(this.MenuClearKeyFrame_Click);
                m_gmcmt_context_menu.Items.Add(clearKeyFrame);
                MenuItem editEvent = new MenuItem();
                editEvent.Header = "選択位置のイベントを編集";
                editEvent.Click += new RoutedEventHandler(this.MenuEditEvent_Click);
                m_gmcmt_context_menu.Items.Add(editEvent);
                MenuItem deleteEvent = new MenuItem();
                deleteEvent.Header = "選択位置のイベントを消去";
                deleteEvent.Click += new RoutedEventHandler(this.MenuDeleteEvent_Click);
                m_gmcmt_context_menu.Items.Add(deleteEvent);
            }
            if (m_has_clipboard_rect) {
                m_gmcmt_context_menu.Items.Add(new Separator());
                MenuItem paste = new MenuItem();
                paste.Header = "コピー矩形を貼り付け";
                paste.ToolTip = "選択位置へ現在のコピー矩形を上書きします。貼り付け先が最終フレームの場合はキーフレームになります";
                paste.Click += new RoutedEventHandler(this.MenuPasteClipBoard_Click);
                m_gmcmt_context_menu.Items.Add(paste);
                MenuItem clearClipboard = new MenuItem();
                clearClipboard.Header = "コピー矩形を解除";
                clearClipboard.ToolTip = "現在のコピー矩形を解除します";
                clearClipboard.Click += new RoutedEventHandler(this.MenuClearClipBoard_Click);
                m_gmcmt_context_menu.Items.Add(clearClipboard);
            }
        }

        /// <summary>
        /// Like every menu handler below, this sends its command with the focus name and frame
        /// count snapshotted at right-button down, and does nothing while the window is locked.
        /// </summary>
        private void MenuCopySelectRect_Click(object sender, RoutedEventArgs e) {
            App app = (App)Application.Current.Properties["APP_INSTANCE"];
            if (!this.IsEnabled) {
                return;
            }
            app.Send__TTContextMenu(CONTEXT_MENU_COMMAND.COPY_SELECT_RECT, m_menu_focus_name, m_menu_max_frame);
        }

        private void MenuClearSelectRect_Click(object sender, RoutedEventArgs e) {
            App app = (App)Application.Current.Properties["APP_INSTANCE"];
            if (!this.IsEnabled) {
                return;
            }
            app.Send__TTContextMenu(CONTEXT_MENU_COMMAND.CLEAR_SELECT_RECT, m_menu_focus_name, m_menu_max_frame);
        }

        private void MenuSetKeyFrameSelectRect_Click(object sender, RoutedEventArgs e) {
            App app = (App)Application.Current.Properties["APP_INSTANCE"];
            if (!this.IsEnabled) {
                return;
            }
            app.Send__TTContextMenu(CONTEXT_MENU_COMMAND.SET_KF_SELECT_RECT, m_menu_focus_name, m_menu_max_frame);
        }

        private void MenuCopyFrame_Click(object sender, RoutedEventArgs e) {
            App app = (App)Application.Current.Properties["APP_INSTANCE"];
            if (!this.IsEnabled) {
                return;
            }
            app.Send__TTContextMenu(CONTEXT_MENU_COMMAND.COPY_FRAME, m_menu_focus_name, m_menu_max_frame);
        }

        private void MenuMakeKeyFrame_Click(object sender, RoutedEventArgs e) {
            App app = (App)Application.Current.Properties["APP_INSTANCE"];
            if (!this.IsEnabled) {
                return;
            }
            app.Send__TTContextMenu(CONTEXT_MENU_COMMAND.MAKE_KEY_FRAME, m_menu_focus_name, m_menu_max_frame);
        }

        private void MenuClearKeyFrame_Click(object sender, RoutedEventArgs e) {
            App app = (App)Application.Current.Properties["APP_INSTANCE"];
            if (!this.IsEnabled) {
                return;
            }
            app.Send__TTContextMenu(CONTEXT_MENU_COMMAND.CLEAR_KEY_FRAME, m_menu_focus_name, m_menu_max_frame);
        }

        private void MenuPasteClipBoard_Click(object sender, RoutedEventArgs e) {
            App app = (App)Application.Current.Properties["APP_INSTANCE"];
            if (!this.IsEnabled) {
                return;
            }
            app.Send__TTContextMenu(CONTEXT_MENU_COMMAND.PASTE_CLIP_BOARD, m_menu_focus_name, m_menu_max_frame);
        }

        private void MenuClearClipBoard_Click(object sender, RoutedEventArgs e) {
            App app = (App)Application.Current.Properties["APP_INSTANCE"];
            if (!this.IsEnabled) {
                return;
            }
            app.Send__TTContextMenu(CONTEXT_MENU_COMMAND.CLEAR_CLIP_BOARD, m_menu_focus_name, m_menu_max_frame);
        }

        /// <summary>
        /// A toolbar button rather than a menu entry, but it still sends the snapshot from the most
        /// recent right-click.
        /// </summary>
        private void m_button_clipboard_focus_Click(object sender, RoutedEventArgs e) {
            App app = (App)Application.Current.Properties["APP_INSTANCE"];
            if (!this.IsEnabled) {
                return;
            }
            app.Send__TTContextMenu(CONTEXT_MENU_COMMAND.FOCUS_TO_CLIPBOARD_RECT, m_menu_focus_name, m_menu_max_frame);
        }

        private void MenuAddMultiEvents_Click(object sender, RoutedEventArgs e) {
            App app = (App)Application.Current.Properties["APP_INSTANCE"];
            if (!this.IsEnabled) {
                return;
            }
            app.Send__TTContextMenu(CONTEXT_MENU_COMMAND.ADD_MULTI_EVENTS, m_menu_focus_name, m_menu_max_frame);
        }

        private void MenuDeleteMultiEvents_Click(object sender, RoutedEventArgs e) {
            App app = (App)Application.Current.Properties["APP_INSTANCE"];
            if (!this.IsEnabled) {
                return;
            }
            app.Send__TTContextMenu(CONTEXT_MENU_COMMAND.DELETE_MULTI_EVENTS, m_menu_focus_name, m_menu_max_frame);
        }

        private void MenuEditEvent_Click(object sender, RoutedEventArgs e) {
            App app = (App)Application.Current.Properties["APP_INSTANCE"];
            if (!this.IsEnabled) {
                return;
            }
            app.Send__TTContextMenu(CONTEXT_MENU_COMMAND.EDIT_EVENT, m_menu_focus_name, m_menu_max_frame);
        }

        private void MenuDeleteEvent_Click(object sender, RoutedEventArgs e) {
            App app = (App)Application.Current.Properties["APP_INSTANCE"];
            if (!this.IsEnabled) {
                return;
            }
            app.Send__TTContextMenu(CONTEXT_MENU_COMMAND.DELETE_EVENT, m_menu_focus_name, m_menu_max_frame);
        }

        /// <summary>
        /// Manual mode toggle. The App answers with REQUEST_CHANGE_MODE_BUTTON, and only that event
        /// changes the button's look.
        /// </summary>
        private void m_button_tt_edit_Click(object sender, RoutedEventArgs e) {
            if (!this.IsEnabled) {
                return;
            }
            this.SendEditModeButtonClick();
        }

        /// <summary>
        /// Shared by the mode button and Window_Loaded. Nothing is sent while the window is
        /// disabled.
        /// </summary>
        private void SendEditModeButtonClick() {
            App app = (App)Application.Current.Properties["APP_INSTANCE"];
            if (!this.IsEnabled) {
                return;
            }
            app.Send__TTEditModeButtonClick();
        }

        /// <summary>
        /// Shows "KF" or "EV" with a matching background, tooltip and title. It makes the mode's
        /// own button panel visible and hides the other. Hidden keeps the hidden panel's layout
        /// space.
        /// </summary>
        private void UpdateEditModeButton() {
            if (m_keyframe_mode) {
                BrushConverter converter = new BrushConverter();
                m_button_tt_edit.Background = (Brush)converter.ConvertFrom("#c00000");
                m_button_tt_edit.Content = "KF";
                m_button_tt_edit.ToolTip = "編集対象をイベントへ切り替えます";
                m_stack_kf_menu.Visibility = Visibility.Visible;
                m_stack_ev_menu.Visibility = Visibility.Hidden;
                Title = "タイムテーブル";
                return;
            }
            BrushConverter eventConverter = new BrushConverter();
            m_button_tt_edit.Background = (Brush)eventConverter.ConvertFrom("#0000c0");
            m_button_tt_edit.Content = "EV";
            m_button_tt_edit.ToolTip = "編集対象をキーフレームへ切り替えます";
            m_stack_kf_menu.Visibility = Visibility.Hidden;
            m_stack_ev_menu.Visibility = Visibility.Visible;
            Title = "タイムテーブル（イベント編集モード）";
        }

        /// <summary>
        /// Commands passed to Send__TTContextMenu. Each member has an explicit int value, so the
        /// number sent for a command does not depend on member order.
        /// </summary>
        public enum CONTEXT_MENU_COMMAND : int {
            COPY_SELECT_RECT = 0,
            REMOVE_SELECT_RECT = 1,
            CLEAR_SELECT_RECT = 2,
            SET_KF_SELECT_RECT = 3,
            COPY_FRAME = 4,
            REMOVE_FRAME = 5,
            ADD_FRAME = 6,
            MAKE_KEY_FRAME = 7,
            CLEAR_KEY_FRAME = 8,
            PASTE_CLIP_BOARD = 9,
            INSERT_CLIP_BOARD = 10,
            CLEAR_CLIP_BOARD = 11,
            FOCUS_TO_CLIPBOARD_RECT = 12,
            EDIT_EVENT = 13,
            DELETE_EVENT = 14,
            ADD_MULTI_EVENTS = 15,
            DELETE_MULTI_EVENTS = 16,
        }
    }
}
