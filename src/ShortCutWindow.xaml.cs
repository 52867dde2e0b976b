/*
 * Shows every editor shortcut as a caption plus a button carrying its current binding, and rebinds
 * one when its button is clicked. A click becomes one index, the action plus SHORT_CUT_MAX times a
 * mode (COMN or TAS). ChangeShortCut then runs a modal dialog, saves the accepted key through the
 * App instance, clears any binding the dialog reports as a duplicate and redraws the labels. A
 * user close only hides the window; a real close saves position, size and open state in
 * Application.Current.Properties. N2SCEventProc runs requests from elsewhere on the UI thread,
 * including GUI locking and following main window moves.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using System.Windows.Interop;
using System.Windows.Media.Media3D;

// 追加分
using System.Xml.Serialization;
using Microsoft.Win32;

namespace RENMETEC {
    /// <summary>
    /// ShortCutWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class ShortCutWindow : Window {
        /// <summary>
        /// Public flag read only by Window_Closing. While it is false, and b_force_close is also
        /// false, a close request is cancelled and the window just hides. Once it is true, the
        /// close goes ahead and the window's position, size and open state are written to the
        /// application properties.
        /// </summary>
        public Boolean bAppClosing;

        // 0020 ショートカット定義ウィンドウをキー入力を受ける様に修正
        public MainWindow refMainWindow;

        // 開始位置
        double posX;
        /// <summary>
        /// posX and posY are the start coordinates handed to the constructor. They are kept until
        /// Window_Loaded, which copies them into Left and Top unchanged.
        /// </summary>
        double posY;

        // 0016 自分で閉じる時はキャンセルしない
        bool b_force_close;

        // 0032　サイズ変更
        double pre_Width;
        /// <summary>
        /// pre_Width and pre_Height hold the last size seen while the window was shown. They are
        /// refreshed on load, on every resize, on becoming visible and on a cancelled close.
        /// Window_Closing saves them instead of ActualWidth/ActualHeight when the window is hidden
        /// at the moment it really closes.
        /// </summary>
        double pre_Height;

        // 0040原因不明のバグが起きる
        bool b_loacation_changed;

        // DX->WPF 復活
        public ShortCutWindow(MainWindow m, double x, double y) {
            // The main window reference is needed for two things later. Its Left/Top are the
            // origin for the offset saved in LocationChanged_Core, and its N2MEventProc receives
            // the hide notice sent from Window_Closing.
            refMainWindow = m;

            // The start position is only stored here; Window_Loaded assigns it to Left and Top
            // once the window is loaded.
            posX = x;
            posY = y;

            // InitializeComponent builds the XAML tree and sets the named controls (t_*, b_*,
            // tab_main, scroll_main) that every later method uses, so no control may be touched
            // before this call.
            InitializeComponent();

            //
            b_force_close = false;

            // object init
            pre_Width = 0;
            // Zero is a placeholder until Window_Loaded copies in the real Width and Height.
            // b_force_close starts false, so a close by the user becomes a hide.
            // b_loacation_changed starts false, so moves made by the user are recorded.
            pre_Height = 0;

            // 0040
            b_loacation_changed = false;
        }

        /// <summary>
        /// Empty Initialized handler; the setup that needs the laid-out window is done in
        /// Window_Loaded.
        /// </summary>
        private void WindowBase_Initialized(object sender, EventArgs e) {
        }

        /// <summary>
        /// Runs once the window is loaded and does its work in this order: place the window,
        /// restore the saved size, record that size, fill every caption from the App instance, fit
        /// the tab control to the scroll viewer, and finally announce the window to the App through
        /// Send__CreatedSCWindow.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e) {
            // 開始位置を決定
            this.Left = posX;
            // Left and Top take the constructor values as given; no main window offset is added at
            // this point.
            this.Top = posY;

            // SC_WINDOW_W and SC_WINDOW_H must hold boxed ints. The unboxing cast throws
            // NullReferenceException if a key is missing and InvalidCastException if it holds
            // another type, such as a boxed double.
            int w = (int)Application.Current.Properties["SC_WINDOW_W"];
            // Both values are read before either is applied, so a failing cast on the height key
            // stops the load with the width still unchanged.
            int h = (int)Application.Current.Properties["SC_WINDOW_H"];

            // A negative stored size leaves the XAML Width in place, so a value such as -1 acts as
            // "no saved size". For example, w = -1 keeps the designed width while w = 420 sets
            // Width to 420. Zero passes the test and is applied as a width of zero.
            if (w >= 0) {
                // Width is a double, so the stored int widens without loss.
                this.Width = w;
            }
            // The height follows the same rule: only a value of zero or more replaces the designed
            // Height.
            if (h >= 0) {
                this.Height = h;
            }

            // The size now in force is recorded here. Otherwise a close while hidden, before any
            // resize, would save the zero set in the constructor instead of a real size.
            pre_Width = this.Width;
            pre_Height = this.Height;

            // テキスト内容を設定する
            App tApp = (App)Application.Current.Properties["APP_INSTANCE"];

            // aCaptions is read by fixed position: indexes 0 through 97 go to the caption blocks
            // in the order listed. Indexing past the end of the collection throws, which stops the
            // load before the tab width is fitted and before the App is notified. Inserting an
            // entry in the middle shifts every caption after it by one.
            t_file_new.Text = tApp.aCaptions[0];
            t_file_open.Text = tApp.aCaptions[1];
            t_file_save.Text = tApp.aCaptions[2];
            t_file_save_as.Text = tApp.aCaptions[3];
            t_file_close.Text = tApp.aCaptions[4];
            t_change_parts_next.Text = tApp.aCaptions[5];
            t_change_parts_prev.Text = tApp.aCaptions[6];
            t_change_item_next.Text = tApp.aCaptions[7];
            t_change_item_prev.Text = tApp.aCaptions[8];
            t_select_bone.Text = tApp.aCaptions[9];
            t_select_image.Text = tApp.aCaptions[10];
            t_select_collision.Text = tApp.aCaptions[11];
            t_focus_on_current_selection.Text = tApp.aCaptions[12];
            t_change_axis_move_mode.Text = tApp.aCaptions[13];
            t_change_parts_move_mode.Text = tApp.aCaptions[14];
            t_mirror_mode_h.Text = tApp.aCaptions[15];
            t_mirror_mode_v.Text = tApp.aCaptions[16];
            // Captions 17 to 20 label the parts tree group, and 21 to 37 the view group; their
            // buttons all register through the COMN helpers.
            t_ptree_expand.Text = tApp.aCaptions[17];
            t_ptree_close.Text = tApp.aCaptions[18];
            t_ptree_focus.Text = tApp.aCaptions[19];
            t_ptree_auto_spead.Text = tApp.aCaptions[20];
            t_view_hide_bone.Text = tApp.aCaptions[21];
            t_view_hide_bone_link.Text = tApp.aCaptions[22];
            t_view_hide_grid.Text = tApp.aCaptions[23];
            t_show_parts_us.Text = tApp.aCaptions[24];
            t_hide_parts_us.Text = tApp.aCaptions[25];
            t_show_parts_children.Text = tApp.aCaptions[26];
            t_hide_parts_children.Text = tApp.aCaptions[27];
            t_show_parts_unsel.Text = tApp.aCaptions[28];
            t_hide_parts_unsel.Text = tApp.aCaptions[29];
            t_view_spp.Text = tApp.aCaptions[30];
            t_view_tt.Text = tApp.aCaptions[31];
            t_view_ptree.Text = tApp.aCaptions[32];
            t_view_bg.Text = tApp.aCaptions[33];
            t_view_sc.Text = tApp.aCaptions[34];
            t_view_pinfo.Text = tApp.aCaptions[35];
            t_view_debug.Text = tApp.aCaptions[36];
            t_view_uve.Text = tApp.aCaptions[37];
            // Captions 38 to 80 are the edit group. Their buttons register through the COMN
            // helpers, with index 78 (delete) shown on the REMOVE_ITEM button.
            t_edit_undo.Text = tApp.aCaptions[38];
            t_edit_redo.Text = tApp.aCaptions[39];
            t_edit_reset_move.Text = tApp.aCaptions[40];
            t_edit_reset_scale.Text = tApp.aCaptions[41];
            t_edit_reset_rot.Text = tApp.aCaptions[42];
            t_edit_copy.Text = tApp.aCaptions[43];
            t_edit_paste_all.Text = tApp.aCaptions[44];
            t_edit_paste_bone.Text = tApp.aCaptions[45];
            t_edit_paste_image.Text = tApp.aCaptions[46];
            t_edit_paste_collision.Text = tApp.aCaptions[47];
            t_edit_select_all.Text = tApp.aCaptions[48];
            t_edit_lock_b.Text = tApp.aCaptions[49];
            t_edit_lock_i.Text = tApp.aCaptions[50];
            t_edit_lock_c.Text = tApp.aCaptions[51];
            t_edit_move_xp.Text = tApp.aCaptions[52];
            t_edit_move_xm.Text = tApp.aCaptions[53];
            t_edit_move_yp.Text = tApp.aCaptions[54];
            t_edit_move_ym.Text = tApp.aCaptions[55];
            t_edit_move_s_xp.Text = tApp.aCaptions[56];
            t_edit_move_s_xm.Text = tApp.aCaptions[57];
            t_edit_move_s_yp.Text = tApp.aCaptions[58];
            t_edit_move_s_ym.Text = tApp.aCaptions[59];
            t_edit_rot_p.Text = tApp.aCaptions[60];
            t_edit_rot_m.Text = tApp.aCaptions[61];
            t_edit_rot_s_p.Text = tApp.aCaptions[62];
            t_edit_rot_s_m.Text = tApp.aCaptions[63];
            t_edit_bonelen_p.Text = tApp.aCaptions[64];
            t_edit_bonelen_m.Text = tApp.aCaptions[65];
            t_edit_bonelen_s_p.Text = tApp.aCaptions[66];
            t_edit_bonelen_s_m.Text = tApp.aCaptions[67];
            t_edit_move_mode.Text = tApp.aCaptions[68];
            // Captions 69 to 73 are the SPP group. Only 69 to 71 have matching button cases in
            // ButtonTextUpdate; the APPLY_SPP_NEXT_IMAGE and APPLY_SPP_PREV_IMAGE types fall
            // through without updating a button.
            t_spp_next.Text = tApp.aCaptions[69];
            t_spp_prev.Text = tApp.aCaptions[70];
            t_spp_apply.Text = tApp.aCaptions[71];
            t_spp_apply_next.Text = tApp.aCaptions[72];
            t_spp_apply_prev.Text = tApp.aCaptions[73];
            t_edit_add_parts_region.Text = tApp.aCaptions[74];
            t_edit_add_parts_null.Text = tApp.aCaptions[75];
            t_edit_add_parts_rect.Text = tApp.aCaptions[76];
            t_edit_add_parts_circle.Text = tApp.aCaptions[77];
            t_edit_delete.Text = tApp.aCaptions[78];
            t_edit_remove_parts.Text = tApp.aCaptions[79];
            t_edit_change_parent.Text = tApp.aCaptions[80];
            // From index 81 the captions belong to the time-table buttons, whose bindings are
            // stored in the TAS block rather than the COMN block.
            t_tt_nextmotion.Text = tApp.aCaptions[81];
            t_tt_prevmotion.Text = tApp.aCaptions[82];
            t_tt_exchg_basic.Text = tApp.aCaptions[83];
            t_tt_nextframe.Text = tApp.aCaptions[84];
            t_tt_prevframe.Text = tApp.aCaptions[85];
            t_tt_nextkeyframe.Text = tApp.aCaptions[86];
            t_tt_prevkeyframe.Text = tApp.aCaptions[87];
            t_tt_next_mkeyframe.Text = tApp.aCaptions[88];
            t_tt_prev_mkeyframe.Text = tApp.aCaptions[89];
            t_tt_move_keyframe_next.Text = tApp.aCaptions[90];
            t_tt_move_keyframe_prev.Text = tApp.aCaptions[91];
            t_tt_startstop.Text = tApp.aCaptions[92];
            t_tt_pause.Text = tApp.aCaptions[93];
            t_tt_addkey.Text = tApp.aCaptions[94];
            t_tt_delkey.Text = tApp.aCaptions[95];
            // Index 96 (IK mode) follows the time-table captions but is registered in the COMN
            // block. Index 97 (texture or color mode) goes through the TAS helper.
            t_edit_ik_mode.Text = tApp.aCaptions[96];
            t_tt_changeTextureMode.Text = tApp.aCaptions[97];

            // 0032
            tab_main.Width = scroll_main.ViewportWidth;

            // ウィンドウ生成通知
            tApp.Send__CreatedSCWindow(this);
        }

        // ウインドウが閉じられた時
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
            // There are two paths. A close by the user while the application keeps running is
            // cancelled and turned into a hide. An application shutdown (bAppClosing) or a close
            // started by CloseProgress (b_force_close) lets the window close and saves its state.
            if (false == bAppClosing && false == b_force_close) {
                // 0032
                pre_Width = this.ActualWidth;
                // The size is captured before hiding, because the save at real close reads
                // pre_Width/pre_Height whenever the window is no longer Visible.
                pre_Height = this.ActualHeight;

                // Cancelling keeps the Window object alive so it can be shown again. A WPF window
                // that has actually closed cannot be shown again; Show throws
                // InvalidOperationException.
                e.Cancel = true;

                // Once hidden, Visibility is no longer Visible. The save branch relies on this to
                // pick the recorded size and to record SC_OPEN as false.
                Visibility = Visibility.Hidden;

                // A new notifier is created for each hide and wired to the main window's
                // N2MEventProc, so the hide notice reaches the main window through its ordinary
                // event handler.
                NortifyToMainWindow Notify = new NortifyToMainWindow();

                Notify._N2MEvent += new NortifyToMainWindow.N2M_Event(refMainWindow.N2MEventProc);

                // 隠れた通知
                Notify.Send__Hide_ShortCut();
            } else {
                // ウィンドウ位置を保存
                Application.Current.Properties["SC_WINDOW_X"] = (int)(this.Left);
                // The int casts truncate toward zero, so a Left of 123.9 is saved as 123 and one
                // of -4.7 as -4.
                Application.Current.Properties["SC_WINDOW_Y"] = (int)(this.Top);

                // 0045
                if (Visibility.Visible == this.Visibility) {
                    // A visible window reports its current size. For a hidden one,
                    // ActualWidth/ActualHeight are not used; the size recorded while it was last
                    // shown is used instead.
                    Application.Current.Properties["SC_WINDOW_W"] = (int)this.ActualWidth;
                    Application.Current.Properties["SC_WINDOW_H"] = (int)this.ActualHeight;
                } else {
                    // Example: the user resizes to 500 by 300 and closes it, which hides it and
                    // stores 500 and 300; the application then exits. This branch saves 500 and
                    // 300 from pre_Width/pre_Height.
                    Application.Current.Properties["SC_WINDOW_W"] = (int)pre_Width;
                    Application.Current.Properties["SC_WINDOW_H"] = (int)pre_Height;
                }

                // 開閉状態を保存
                Application.Current.Properties["SC_OPEN"] = (Visibility == Visibility.Visible) ? true : false;
            }
        }

        /// <summary>
        /// Moves by the user are recorded as an offset from the main window. The MainWindowMoved
        /// handler sets b_loacation_changed first, so its own moves skip the recording and the
        /// stored offset stays as it was.
        /// </summary>
        private void Window_LocationChanged(object sender, EventArgs e) {
            if (false == b_loacation_changed) {
                LocationChanged_Core();
            }
        }

        /// <summary>
        /// Stores this window's position relative to the main window's top-left corner, so
        /// MainWindowMoved can later place it again at the same offset.
        /// </summary>
        private void LocationChanged_Core() {
            // 数値を減らす
            float _x = (float)Left;
            // The float copies are used only for the subtraction below; the result is cast to int
            // before it is stored.
            float _y = (float)Top;

            // Worked example: this window at Left 350.7 and the main window at Left 100 give px =
            // 250.7, which is saved as 250. The cast truncates toward zero, so an offset of -12.6
            // is saved as -12.
            float px = _x - (float)refMainWindow.Left;
            float py = _y - (float)refMainWindow.Top;

            // ウィンドウ位置を保存
            Application.Current.Properties["SC_WINDOW_X"] = (int)(px);
            // Both offsets are rewritten on every LocationChanged, so during a drag the keys
            // follow each position that is reported.
            Application.Current.Properties["SC_WINDOW_Y"] = (int)(py);
        }

        /// <summary>
        /// Empty Closed handler; all state is saved earlier, in Window_Closing.
        /// </summary>
        private void WindowBase_Closed(object sender, EventArgs e) {
        }

        /// <summary>
        /// Handles requests sent to this window from elsewhere. Each case runs its work through
        /// Dispatcher.Invoke, which executes on the window's UI thread and blocks the caller until
        /// the work finishes, so the event may be raised from any thread. Event types not listed
        /// are ignored.
        /// </summary>
        public void N2SCEventProc(object sender, N2SC_EventArgs e) {
            switch (e.Type) {
                // GUIを操作不能に
                case N2SC_EventArgs.EVENT_TYPE.REQUEST_LOCKCONTROL:
                    this.Dispatcher.Invoke(new Action(() => {
                        // Params must be a boxed bool, or the cast throws. true also removes the
                        // window chrome; false only disables the content.
                        if ((bool)e.Params) {
                            this.WindowStyle = WindowStyle.None;
                        }

                        // Disabling the window blocks input to all its buttons until
                        // REQUEST_UNLOCKCONTROL runs ActiveProc.
                        this.IsEnabled = false;
                    }));
                    break;

                // GUIを操作可能に
                case N2SC_EventArgs.EVENT_TYPE.REQUEST_UNLOCKCONTROL:
                    // ActiveProc sets ToolWindow style and re-enables input whichever style the
                    // lock left in place.
                    this.Dispatcher.Invoke(new Action(this.ActiveProc));
                    break;

                case N2SC_EventArgs.EVENT_TYPE.REQUEST_SET_BUTTON_TEXT:
                    this.Dispatcher.Invoke(new Action(() => {
                        // SubType carries the shortcut index and Params a boxed ShortCut_Key; the
                        // cast throws if Params holds anything else.
                        ButtonTextUpdate(e.SubType, (ShortCut_Key)e.Params);
                    }));
                    break;

                // close
                case N2SC_EventArgs.EVENT_TYPE.RequestClose:
                    // CloseProgress sets b_force_close before closing, so this close goes through
                    // the save path instead of being turned into a hide.
                    this.Dispatcher.Invoke(new Action(this.CloseProgress));
                    break;

                // 終了手続き
                case N2SC_EventArgs.EVENT_TYPE.RequestCreanupControl:
                    // Runs Shortcut_CreanupControl on the UI thread; that method has an empty
                    // body.
                    this.Dispatcher.Invoke(new Action(Shortcut_CreanupControl));
                    break;

                // Follows the main window. Its new Left/Top arrive in Params/Params2, and the
                // offset saved by LocationChanged_Core is added to them.
                case N2SC_EventArgs.EVENT_TYPE.MainWindowMoved:
                    this.Dispatcher.Invoke(new Action(() => {
                        int px = (int)Application.Current.Properties["SC_WINDOW_X"];
                        int py = (int)Application.Current.Properties["SC_WINDOW_Y"];

                        // Setting Left and Top raises LocationChanged. The flag makes
                        // Window_LocationChanged skip LocationChanged_Core during these two
                        // assignments, so the program's own move does not overwrite the stored
                        // offset.
                        b_loacation_changed = true;

                        // Params and Params2 must be boxed doubles for these casts to succeed.
                        // Example: the main window now at Left 120 with a stored offset of 250
                        // puts this window at Left 370.
                        this.Left = (double)e.Params + px;
                        this.Top = (double)e.Params2 + py;

                        // The flag is cleared again so that later moves by the user are recorded
                        // once more.
                        b_loacation_changed = false;
                    }));
                    break;
            }
        }

        // 0032 ウインドウサイズをUIにあわせる
        private void Window_SizeChanged(object sender, SizeChangedEventArgs e) {
            // 保存
            pre_Width = this.ActualWidth;
            // The size is recorded on every resize, so a later close while hidden still saves the
            // latest size.
            pre_Height = this.ActualHeight;

            // tab_main is given the ScrollViewer's visible width, so the tab control follows the
            // window width instead of keeping its earlier width.
            tab_main.Width = scroll_main.ViewportWidth;
        }

        private void Window_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e) {
            // Only the change to visible matters. The Width/Height in force are captured when the
            // window is shown; nothing is recorded on hiding, because Window_Closing has already
            // stored the size by then.
            if (this.IsVisible) {
                // 保存
                pre_Width = this.Width;
                pre_Height = this.Height;
            }
        }

        /// <summary>
        /// type is the combined index, the mode block plus the action, used by GetCSKey and
        /// SetCSKey. The dialog is modal, so this method returns only after the user accepts or
        /// cancels. On cancel nothing is stored or redrawn. A DupKeyType other than -1 names
        /// another action already using the chosen keys, and that action's binding is cleared so
        /// one key combination is not kept on two actions.
        /// </summary>
        private void ChangeShortCut(int type) {
            // Bindings are read and written through the App instance stored under APP_INSTANCE;
            // this window only displays them.
            App TApp = (App)Application.Current.Properties["APP_INSTANCE"];

            // 割り当て情報を取得する
            ShortCut_Key key = TApp.GetCSKey(type);

            // 変更ウインドウを作る
            SCSettingDlg dlg = new SCSettingDlg();

            // ショートカット情報を初期化する
            dlg.Initialize(type, key.MainKey, key.bAlt, key.bCtrl, key.bShift);

            // モーダルダイアログを出す
            Boolean? dlgrt = false;

            // ShowDialog returns a nullable bool. Only true counts as acceptance, so both false
            // and null leave every binding untouched.
            dlgrt = dlg.ShowDialog();

            // ラジオボタン情報を得る
            if (true == dlgrt) {
                // 値の保存
                TApp.SetCSKey(type, dlg.Setting_Key, dlg.bAlt, dlg.bCtrl, dlg.bShift);

                // ボタンテキストを更新する
                ButtonTextUpdate(type, key);

                // 重複情報も更新する
                if (-1 != dlg.DupKeyType) {
                    // 衝突したショートカットの情報を変更する
                    TApp.SetCSKey(dlg.DupKeyType, Key.None, false, false, false);

                    // An empty key that mirrors the cleared binding is built only to redraw the
                    // other action's button. ButtonTextUpdate turns Key.None into an empty label
                    // whatever the modifier flags are.
                    ShortCut_Key key2 = new ShortCut_Key();

                    key2.MainKey = Key.None;
                    key2.bShift = false;
                    key2.bCtrl = false;
                    key2.bAlt = false;

                    // ボタンテキストを更新する
                    ButtonTextUpdate(dlg.DupKeyType, key2);
                }
            }
        }

        /// <summary>
        /// Builds a label from the key and writes it into the button matching type. Modifiers
        /// appear in the fixed order Alt, Ctrl, Shift, each followed by " + ", and then the key
        /// name from Key.ToString(). For example, Ctrl and Shift with S give "Ctrl + Shift + S".
        /// </summary>
        private void ButtonTextUpdate(int type, ShortCut_Key key) {
            // The int is cast straight to SHORT_CUT_TYPE. A value that matches none of the cases
            // below updates no button and raises no error.
            App.SHORT_CUT_TYPE tt = (App.SHORT_CUT_TYPE)type;
            String sTxt = "";

            // Modifiers are dropped when no main key is set, so a cleared binding shows an empty
            // label rather than a lone "Ctrl + ".
            if (Key.None != key.MainKey) {
                sTxt = ((key.bAlt) ? "Alt + " : "")
                    + ((key.bCtrl) ? "Ctrl + " : "")
                    + ((key.bShift) ? "Shift + " : "")
                    + key.MainKey.ToString();
            } else {
                sTxt = "";
            }

            switch (tt) {
                // Each case maps one action to its button, and the button names follow the caption
                // names set in Window_Loaded. Adding an action needs a caption index, a case here
                // and a click handler with its helper.
                case RENMETEC.App.SHORT_CUT_TYPE.NEW_PROJECT:
                    b_file_new.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.OPEN_PROJECT:
                    b_file_open.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.SAVE_PROJECT:
                    b_file_save.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.SAVE_AS_NAME_PROJECT:
                    b_file_save_as.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.CLOSE_PROJECT:
                    b_file_close.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.NEXT_PARTS:
                    b_change_parts_next.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.PREV_PARTS:
                    b_change_parts_prev.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.NEXT_ITEM:
                    b_change_item_next.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.PREV_ITEM:
                    b_change_item_prev.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.SELECT_BONE:
                    b_select_bone.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.SELECT_IMAGE:
                    b_select_image.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.SELECT_COLLISION:
                    b_select_collision.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.FOCUS_CURRENT_PARTS:
                    b_focus_on_current_selection.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.STEP_AXIS_MOVE_MODE:
                    b_change_axis_move_mode.Content = sTxt;
                    break;

                // SC_MOVE_MODE_CHANGE is shown on b_change_parts_move_mode.
                // MOVE_PARTS_MODE_CHANGE, further down, has its own button b_edit_move_mode.
                case RENMETEC.App.SHORT_CUT_TYPE.SC_MOVE_MODE_CHANGE:
                    b_change_parts_move_mode.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.MIRROR_MODE_H:
                    b_mirror_mode_h.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.MIRROR_MODE_V:
                    b_mirror_mode_v.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.PARTS_TREE_EXPAND_ALL:
                    b_ptree_expand.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.PARTS_TREE_CLOSE_ALL:
                    b_ptree_close.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.PARTS_TREE_EXPAND_SELECTION:
                    b_ptree_focus.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.PARTS_TREE_AUTO_EXPAND:
                    b_ptree_auto_spead.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.VIEW_BONE:
                    b_view_hide_bone.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.VIEW_BONE_LINK_LINE:
                    b_view_hide_bone_link.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.VIEW_GRID:
                    b_view_hide_grid.Content = sTxt;
                    break;
                case RENMETEC.App.SHORT_CUT_TYPE.VIEW_SHOW_PARTS_SEL:
                    b_show_parts_us.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.VIEW_HIDE_PARTS_SEL:
                    b_hide_parts_us.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.VIEW_SHOW_PARTS_SEL_CHILDREN:
                    b_show_parts_children.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.VIEW_HIDE_PARTS_SEL_CHILDREN:
                    b_hide_parts_children.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.VIEW_SHOW_PARTS_UNSEL:
                    b_show_parts_unsel.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.VIEW_HIDE_PARTS_UNSEL:
                    b_hide_parts_unsel.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.VIEW_SPP:
                    b_view_spp.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.VIEW_TIME_TABLE:
                    b_view_tt.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.VIEW_PARTS_TREE:
                    b_view_ptree.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.VIEW_BG_SETTING:
                    b_view_bg.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.VIEW_SHORT_CUT:
                    b_view_sc.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.VIEW_PROJECT_INFO:
                    b_view_pinfo.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.VIEW_DEBUG:
                    b_view_debug.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.VIEW_UVE:
                    b_view_uve.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.UNDO:
                    b_edit_undo.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.REDO:
                    b_edit_redo.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.ITEM_RESET_MOVE:
                    b_edit_reset_move.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.ITEM_RESET_SCALE:
                    b_edit_reset_scale.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.ITEM_RESET_ROTATION:
                    b_edit_reset_rot.Content = sTxt;
                    break;

                // REMOVE_ITEM is shown on b_edit_delete. REMOVE_PARTS_AND_CHILDREN has a separate
                // button, b_edit_remove_parts.
                case RENMETEC.App.SHORT_CUT_TYPE.REMOVE_ITEM:
                    b_edit_delete.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.COPY_TO_CLIPBOARD:
                    b_edit_copy.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.PASTE_ALL:
                    b_edit_paste_all.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.PASTE_BONE:
                    b_edit_paste_bone.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.PASTE_IMAGE:
                    b_edit_paste_image.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.PASTE_COLLISIONS:
                    b_edit_paste_collision.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.SELECT_ALL_PARTS:
                    b_edit_select_all.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.LOCK_BONE:
                    b_edit_lock_b.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.LOCK_IMAGE:
                    b_edit_lock_i.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.LOCK_COLLISION:
                    b_edit_lock_c.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.MOVE_PARTS_XP:
                    b_edit_move_xp.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.MOVE_PARTS_XM:
                    b_edit_move_xm.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.MOVE_PARTS_YP:
                    b_edit_move_yp.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.MOVE_PARTS_YM:
                    b_edit_move_ym.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.MOVE_PARTS_STEP_XP:
                    b_edit_move_s_xp.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.MOVE_PARTS_STEP_XM:
                    b_edit_move_s_xm.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.MOVE_PARTS_STEP_YP:
                    b_edit_move_s_yp.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.MOVE_PARTS_STEP_YM:
                    b_edit_move_s_ym.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.ROTATE_PARTS:
                    b_edit_rot_p.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.ROTATE_PARTS_REV:
                    b_edit_rot_m.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.ROTATE_PARTS_STEP:
                    b_edit_rot_s_p.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.ROTATE_PARTS_STEP_REV:
                    b_edit_rot_s_m.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.BONE_LENGTH_P:
                    b_edit_bonelen_p.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.BONE_LENGTH_M:
                    b_edit_bonelen_m.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.BONE_LENGTH_STEP_P:
                    b_edit_bonelen_s_p.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.BONE_LENGTH_STEP_M:
                    b_edit_bonelen_s_m.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.MOVE_PARTS_MODE_CHANGE:
                    b_edit_move_mode.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.SPP_NEXT_IMAGE:
                    b_spp_next.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.SPP_PREV_IMAGE:
                    b_spp_prev.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.APPLY_IMAGE:
                    b_spp_apply.Content = sTxt;
                    break;

                // ADD_PARTS is shown on the region button b_edit_add_parts_region, and the two
                // collision shapes on the rect and circle buttons.
                case RENMETEC.App.SHORT_CUT_TYPE.ADD_PARTS:
                    b_edit_add_parts_region.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.ADD_NULL_BONE:
                    b_edit_add_parts_null.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.ADD_COLLISION_S:
                    b_edit_add_parts_rect.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.ADD_COLLISION_C:
                    b_edit_add_parts_circle.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.REMOVE_PARTS_AND_CHILDREN:
                    b_edit_remove_parts.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.CHANGE_PARENT:
                    b_edit_change_parent.Content = sTxt;
                    break;

                // From here on the buttons belong to time-table actions, which are registered
                // through the TAS helper or the inline keyframe handlers.
                case RENMETEC.App.SHORT_CUT_TYPE.NEXT_MOTION:
                    b_tt_nextmotion.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.PREV_MOTION:
                    b_tt_prevmotion.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.CHANGE_BASIC_MOTION:
                    b_tt_exchg_basic.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.NEXT_FRAME:
                    b_tt_nextframe.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.PREV_FRAME:
                    b_tt_prevframe.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.NEXT_KEY_FRAME:
                    b_tt_nextkeyframe.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.PREV_KEY_FRAME:
                    b_tt_prevkeyframe.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.NEXT_MOTION_KEY_FRAME:
                    b_tt_next_mkeyframe.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.PREV_MOTION_KEY_FRAME:
                    b_tt_prev_mkeyframe.Content = sTxt;
                    break;

                // 0018
                case RENMETEC.App.SHORT_CUT_TYPE.MOVE_KEY_FRAME_FRONT:
                    b_tt_move_keyframe_next.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.MOVE_KEY_FRAME_BACK:
                    b_tt_move_keyframe_prev.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.START_STOP:
                    b_tt_startstop.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.PAUSE:
                    b_tt_pause.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.ADD_KEY:
                    b_tt_addkey.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.DEL_KEY:
                    b_tt_delkey.Content = sTxt;
                    break;
                // IK_MODE sits among the time-table cases, but its button is b_edit_ik_mode and
                // its binding is registered in the COMN block.
                case RENMETEC.App.SHORT_CUT_TYPE.IK_MODE:
                    b_edit_ik_mode.Content = sTxt;
                    break;

                case RENMETEC.App.SHORT_CUT_TYPE.COMP_COLOR_MODE:
					// COMP_COLOR_MODE is shown on b_tt_changeTextureMode, whose caption is index
					// 97.
					b_tt_changeTextureMode.Content = sTxt;
					break;

				//0020旧パラメータ
				case RENMETEC.App.SHORT_CUT_TYPE.APPLY_SPP_NEXT_IMAGE:
                // These two types have no button in this window. They are matched only so that
                // they reach break without any update.
                case RENMETEC.App.SHORT_CUT_TYPE.APPLY_SPP_PREV_IMAGE:
                    break;
            }
        }

        /// <summary>
        /// Handles keys at the tunnelling Preview stage, before the focused control in this window
        /// sees them, so a shortcut can act while this window has focus.
        /// </summary>
        private void Window_PreviewKeyDown(object sender, KeyEventArgs e) {
            // 仮想キー取得
            Key k = e.Key;

            // 決め打ち
            Boolean Alt = false;
            // Alt is not read from Keyboard.Modifiers; it stays false for the call below.
            Boolean Ctrl = false;
            Boolean Shift = false;

            // モディファイア取得
            ModifierKeys mk = Keyboard.Modifiers;

            // Each flag is true when its bit is set in the modifier mask, whatever other modifiers
            // are also down; for example, Ctrl+Shift sets both.
            Shift = ((mk & ModifierKeys.Shift) == ModifierKeys.Shift) ? true : false;
            Ctrl = ((mk & ModifierKeys.Control) == ModifierKeys.Control) ? true : false;

            // 0008 テキスト入力中には処理しない
            App TApp = (App)Application.Current.Properties["APP_INSTANCE"];
            // Keys typed into a TextBox are left alone so that text entry keeps working. Elsewhere
            // AppKeydown decides, and a true result marks the event handled so no control in this
            // window reacts to it as well. The type test is exact, so a control derived from
            // TextBox is not excluded.
            if (e.OriginalSource.GetType() != typeof(TextBox) && TApp.AppKeydown(k, Alt, Ctrl, Shift, false)) {
                e.Handled = true;
            }
        }

        // 全体共通ショートカット設定処理
        private class Common_ShotCut_Btn {
            /// <summary>
            /// Each helper in this nested class puts one action in the COMN block: index = action +
            /// SHORT_CUT_MAX × COMN. Each mode gets its own run of SHORT_CUT_MAX slots, so the same
            /// action can hold a different binding per mode. Because the class is nested, it may
            /// call the private ChangeShortCut of the window passed in as dlg.
            /// </summary>
            public static void SetShortCutBtn_NewProject_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.NEW_PROJECT + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                // All the work, the dialog included, is done by ChangeShortCut on the window
                // passed as dlg.
                dlg.ChangeShortCut(type);
            }

            public static void SetShortCutBtn_OpenProject_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.OPEN_PROJECT + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            public static void SetShortCutBtn_SaveProject_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.SAVE_PROJECT + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            public static void SetShortCutBtn_SaveAsNameProject_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.SAVE_AS_NAME_PROJECT + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            public static void SetShortCutBtn_CloseProject_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.CLOSE_PROJECT + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            public static void SetShortCutBtn_NextParts_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.NEXT_PARTS + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            public static void SetShortCutBtn_PrevParts_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.PREV_PARTS + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            public static void SetShortCutBtn_NextItem_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.NEXT_ITEM + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            public static void SetShortCutBtn_PrevItem_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.PREV_ITEM + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            /// <summary>
            /// The ModeBone, ModeImage and ModeCollision helpers register the SELECT_BONE,
            /// SELECT_IMAGE and SELECT_COLLISION actions.
            /// </summary>
            public static void SetShortCutBtn_ModeBone_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.SELECT_BONE + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            public static void SetShortCutBtn_ModeImage_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.SELECT_IMAGE + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            public static void SetShortCutBtn_ModeCollision_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.SELECT_COLLISION + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            public static void SetShortCutBtn_FocusCurrentSelection_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.FOCUS_CURRENT_PARTS + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            /// <summary>
            /// ChangeMoveAxisMode maps to STEP_AXIS_MOVE_MODE. The helper names differ from the
            /// enum values, so trace a binding by the enum value used, not by the method name.
            /// </summary>
            public static void SetShortCutBtn_ChangeMoveAxisMode_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.STEP_AXIS_MOVE_MODE + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            /// <summary>
            /// ChangePartsMoveMode registers SC_MOVE_MODE_CHANGE, which is separate from
            /// MOVE_PARTS_MODE_CHANGE used by ChangeModeMove.
            /// </summary>
            public static void SetShortCutBtn_ChangePartsMoveMode_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.SC_MOVE_MODE_CHANGE + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            /// <summary>
            /// XMirror registers MIRROR_MODE_H and YMirror registers MIRROR_MODE_V.
            /// </summary>
            public static void SetShortCutBtn_XMirror_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.MIRROR_MODE_H + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            public static void SetShortCutBtn_YMirror_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.MIRROR_MODE_V + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            public static void SetShortCutBtn_ModePartsTreeExpandAll_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.PARTS_TREE_EXPAND_ALL + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            public static void SetShortCutBtn_ModePartsTreeCloseAll_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.PARTS_TREE_CLOSE_ALL + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            public static void SetShortCutBtn_ModePartsTreeExpandSelection_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.PARTS_TREE_EXPAND_SELECTION + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            public static void SetShortCutBtn_ModePartsTreeAutoExpand_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.PARTS_TREE_AUTO_EXPAND + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            public static void SetShortCutBtn_ViewHideBone_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.VIEW_BONE + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            public static void SetShortCutBtn_ViewHideBoneLink_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.VIEW_BONE_LINK_LINE + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            public static void SetShortCutBtn_ViewHideGrid_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.VIEW_GRID + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            // view
            public static void SetShortCutBtn_ViewShowPartsUS_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.VIEW_SHOW_PARTS_SEL + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            public static void SetShortCutBtn_ViewHidePartsUS_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.VIEW_HIDE_PARTS_SEL + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            public static void SetShortCutBtn_ViewShowPartsChild_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.VIEW_SHOW_PARTS_SEL_CHILDREN + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            public static void SetShortCutBtn_ViewHidePartsChild_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.VIEW_HIDE_PARTS_SEL_CHILDREN + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            public static void SetShortCutBtn_ViewShowPartsUnSel_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.VIEW_SHOW_PARTS_UNSEL + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            public static void SetShortCutBtn_ViewHidePartsUnSel_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.VIEW_HIDE_PARTS_UNSEL + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            public static void SetShortCutBtn_ViewSPP_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.VIEW_SPP + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            public static void SetShortCutBtn_ViewTimeTable_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.VIEW_TIME_TABLE + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            public static void SetShortCutBtn_ViewPartsTree_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.VIEW_PARTS_TREE + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            public static void SetShortCutBtn_ViewBackground_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.VIEW_BG_SETTING + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            public static void SetShortCutBtn_ViewShortCut_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.VIEW_SHORT_CUT + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            public static void SetShortCutBtn_ViewPInfo_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.VIEW_PROJECT_INFO + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            public static void SetShortCutBtn_ViewDbg_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.VIEW_DEBUG + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            public static void SetShortCutBtn_ViewUVE_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.VIEW_UVE + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            // edit
            public static void SetShortCutBtn_Undo_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.UNDO + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            public static void SetShortCutBtn_Redo_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.REDO + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            public static void SetShortCutBtn_ResetItemMove_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.ITEM_RESET_MOVE + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            public static void SetShortCutBtn_ResetItemScale_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.ITEM_RESET_SCALE + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            public static void SetShortCutBtn_ResetItemRot_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.ITEM_RESET_ROTATION + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            /// <summary>
            /// Delete registers REMOVE_ITEM, not REMOVE_PARTS_AND_CHILDREN, which has its own
            /// helper further down.
            /// </summary>
            public static void SetShortCutBtn_Delete_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.REMOVE_ITEM + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            public static void SetShortCutBtn_Copy_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.COPY_TO_CLIPBOARD + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            public static void SetShortCutBtn_APasteAll_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.PASTE_ALL + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            public static void SetShortCutBtn_BPasteBone_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.PASTE_BONE + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            public static void SetShortCutBtn_CPasteImage_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.PASTE_IMAGE + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            public static void SetShortCutBtn_DPasteCollision_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.PASTE_COLLISIONS + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            /// <summary>
            /// ModeAllParts registers SELECT_ALL_PARTS.
            /// </summary>
            public static void SetShortCutBtn_ModeAllParts_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.SELECT_ALL_PARTS + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            public static void SetShortCutBtn_LockBone_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.LOCK_BONE + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            public static void SetShortCutBtn_LockImage_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.LOCK_IMAGE + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            public static void SetShortCutBtn_LockCollision_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.LOCK_COLLISION + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            public static void SetShortCutBtn_MovePartsXP_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.MOVE_PARTS_XP + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            public static void SetShortCutBtn_MovePartsXM_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.MOVE_PARTS_XM + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            public static void SetShortCutBtn_MovePartsYP_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.MOVE_PARTS_YP + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            public static void SetShortCutBtn_MovePartsYM_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.MOVE_PARTS_YM + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            public static void SetShortCutBtn_MovePartsStepXP_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.MOVE_PARTS_STEP_XP + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            public static void SetShortCutBtn_MovePartsStepXM_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.MOVE_PARTS_STEP_XM + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            public static void SetShortCutBtn_MovePartsStepYP_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.MOVE_PARTS_STEP_YP + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            public static void SetShortCutBtn_MovePartsStepYM_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.MOVE_PARTS_STEP_YM + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            public static void SetShortCutBtn_RotatePartsP_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.ROTATE_PARTS + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            public static void SetShortCutBtn_RotatePartsM_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.ROTATE_PARTS_REV + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            public static void SetShortCutBtn_RotatePartsStepP_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.ROTATE_PARTS_STEP + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            public static void SetShortCutBtn_RotatePartsStepM_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.ROTATE_PARTS_STEP_REV + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            public static void SetShortCutBtn_BoneLengthP_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.BONE_LENGTH_P + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            public static void SetShortCutBtn_BoneLengthM_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.BONE_LENGTH_M + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            public static void SetShortCutBtn_BoneLengthStepP_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.BONE_LENGTH_STEP_P + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            public static void SetShortCutBtn_BoneLengthStepM_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.BONE_LENGTH_STEP_M + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            /// <summary>
            /// ChangeModeMove registers MOVE_PARTS_MODE_CHANGE.
            /// </summary>
            public static void SetShortCutBtn_ChangeModeMove_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.MOVE_PARTS_MODE_CHANGE + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            public static void SetShortCutBtn_SPPNext_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.SPP_NEXT_IMAGE + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            public static void SetShortCutBtn_SPPPrev_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.SPP_PREV_IMAGE + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            /// <summary>
            /// SPPApply registers APPLY_IMAGE. The APPLY_SPP_NEXT_IMAGE and APPLY_SPP_PREV_IMAGE
            /// values get no helper.
            /// </summary>
            public static void SetShortCutBtn_SPPApply_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.APPLY_IMAGE + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            public static void SetShortCutBtn_AddParts_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.ADD_PARTS + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            public static void SetShortCutBtn_AddNullBone_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.ADD_NULL_BONE + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            public static void SetShortCutBtn_AddCollisionS_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.ADD_COLLISION_S + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            public static void SetShortCutBtn_AddCollisionC_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.ADD_COLLISION_C + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            public static void SetShortCutBtn_RemovePartsAndChildren_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.REMOVE_PARTS_AND_CHILDREN + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            /// <summary>
            /// ChangePartsParentone registers CHANGE_PARENT.
            /// </summary>
            public static void SetShortCutBtn_ChangePartsParentone_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.CHANGE_PARENT + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }

            // 0032 ik中
            public static void SetShortCutBtn_ChangeIKMode_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                // IK mode is stored in the COMN block, unlike the time-table helpers below, which
                // use TAS.
                int type = (int)App.SHORT_CUT_TYPE.IK_MODE + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.COMN);

                dlg.ChangeShortCut(type);
            }
        }

        // タイムテーブル用ショートカット設定処理
        private class Common_ShotCut_Btn_TAS {
            // motion
            public static void SetShortCutBtn_NextMotion_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                // The time-table helpers use the TAS block: index = action + SHORT_CUT_MAX × TAS.
                // Their slots are therefore separate from the COMN slots for the same action value
                // whenever the two mode values differ.
                int type = (int)App.SHORT_CUT_TYPE.NEXT_MOTION + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.TAS);

                dlg.ChangeShortCut(type);
            }

            public static void SetShortCutBtn_PrevMotion_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.PREV_MOTION + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.TAS);

                dlg.ChangeShortCut(type);
            }

            public static void SetShortCutBtn_ChangeBasic_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.CHANGE_BASIC_MOTION + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.TAS);

                dlg.ChangeShortCut(type);
            }

            public static void SetShortCutBtn_NextFrame_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.NEXT_FRAME + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.TAS);

                dlg.ChangeShortCut(type);
            }

            public static void SetShortCutBtn_PrevFrame_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.PREV_FRAME + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.TAS);

                dlg.ChangeShortCut(type);
            }

            // 0018 追加
            public static void SetShortCutBtn_ChangeMoveNextKeyFrame_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                // MOVE_KEY_FRAME_FRONT is the "next" move and MOVE_KEY_FRAME_BACK the "previous"
                // one, matching the b_tt_move_keyframe_next and b_tt_move_keyframe_prev buttons.
                int type = (int)App.SHORT_CUT_TYPE.MOVE_KEY_FRAME_FRONT + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.TAS);

                dlg.ChangeShortCut(type);
            }

            public static void SetShortCutBtn_ChangeMovePrevKeyFrame_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.MOVE_KEY_FRAME_BACK + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.TAS);

                dlg.ChangeShortCut(type);
            }

            public static void SetShortCutBtn_ChangeStartStop_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.START_STOP + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.TAS);

                dlg.ChangeShortCut(type);
            }

            public static void SetShortCutBtn_Pause_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.PAUSE + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.TAS);

                dlg.ChangeShortCut(type);
            }

            public static void SetShortCutBtn_Add_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.ADD_KEY + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.TAS);

                dlg.ChangeShortCut(type);
            }

            public static void SetShortCutBtn_Del_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
                int type = (int)App.SHORT_CUT_TYPE.DEL_KEY + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.TAS);

                dlg.ChangeShortCut(type);
            }

			// 0030 カラーモード
			public static void SetShortCutBtn_ChangeCompColorMode_Click(object sender, RoutedEventArgs e, ShortCutWindow dlg) {
				// COMP_COLOR_MODE is stored in the TAS block, and its label is shown on
				// b_tt_changeTextureMode.
				int type = (int)App.SHORT_CUT_TYPE.COMP_COLOR_MODE + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.TAS);

				dlg.ChangeShortCut(type);
			}
		}

        /// <summary>
        /// Reports whether the window itself holds keyboard focus. Dispatcher.Invoke is
        /// synchronous, so the UI thread has set ret before it is returned, and the method may be
        /// called from another thread without reading the property off that thread.
        /// IsKeyboardFocused is false when focus sits on a child control.
        /// </summary>
        public bool Check_KBFocus() {
            bool ret = false;

            // T-POSEから飛ぶと、呼び出し元から検査されるが、PresentationSourceの都合上、
            // アクセスできない可能性があるので、シンプルに、専用メソッドでアクセスする。
            this.Dispatcher.Invoke(new Action(() => {
                ret = this.IsKeyboardFocused;
            }));

            return ret;
        }

        /// <summary>
        /// The click handlers below are wired from XAML. Each forwards to the nested helper for its
        /// action together with this window, so the pairing of button and action is fixed here.
        /// </summary>
        private void b_file_new_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_NewProject_Click(sender, e, this);
        }

        private void b_file_open_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_OpenProject_Click(sender, e, this);
        }

        private void b_change_parts_prev_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_PrevParts_Click(sender, e, this);
        }

        private void b_file_save_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_SaveProject_Click(sender, e, this);
        }

        private void b_change_parts_next_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_NextParts_Click(sender, e, this);
        }

        private void b_file_save_as_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_SaveAsNameProject_Click(sender, e, this);
        }

        private void b_change_item_prev_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_PrevItem_Click(sender, e, this);
        }

        private void b_file_close_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_CloseProject_Click(sender, e, this);
        }

        private void b_change_item_next_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_NextItem_Click(sender, e, this);
        }

        /// <summary>
        /// The select buttons are routed by name: image to ModeImage, bone to ModeBone and
        /// collision to ModeCollision.
        /// </summary>
        private void b_select_image_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_ModeImage_Click(sender, e, this);
        }

        private void b_select_bone_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_ModeBone_Click(sender, e, this);
        }

        private void b_select_collision_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_ModeCollision_Click(sender, e, this);
        }

        private void b_focus_on_current_selection_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_FocusCurrentSelection_Click(sender, e, this);
        }

        private void b_change_axis_move_mode_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_ChangeMoveAxisMode_Click(sender, e, this);
        }

        private void b_change_parts_move_mode_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_ChangePartsMoveMode_Click(sender, e, this);
        }

        private void b_mirror_mode_h_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_XMirror_Click(sender, e, this);
        }

        private void b_mirror_mode_v_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_YMirror_Click(sender, e, this);
        }

        private void b_ptree_expand_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_ModePartsTreeExpandAll_Click(sender, e, this);
        }

        private void b_ptree_close_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_ModePartsTreeCloseAll_Click(sender, e, this);
        }

        private void b_ptree_focus_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_ModePartsTreeExpandSelection_Click(sender, e, this);
        }

        private void b_ptree_auto_spead_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_ModePartsTreeAutoExpand_Click(sender, e, this);
        }

        private void b_view_hide_bone_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_ViewHideBone_Click(sender, e, this);
        }

        private void b_view_hide_bone_link_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_ViewHideBoneLink_Click(sender, e, this);
        }

        private void b_view_hide_grid_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_ViewHideGrid_Click(sender, e, this);
        }

        private void b_show_parts_us_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_ViewShowPartsUS_Click(sender, e, this);
        }

        private void b_hide_parts_us_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_ViewHidePartsUS_Click(sender, e, this);
        }

        private void b_show_parts_children_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_ViewShowPartsChild_Click(sender, e, this);
        }

        private void b_hide_parts_children_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_ViewHidePartsChild_Click(sender, e, this);
        }

        private void b_show_parts_unsel_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_ViewShowPartsUnSel_Click(sender, e, this);
        }

        private void b_hide_parts_unsel_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_ViewHidePartsUnSel_Click(sender, e, this);
        }

        private void b_view_spp_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_ViewSPP_Click(sender, e, this);
        }

        private void b_view_tt_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_ViewTimeTable_Click(sender, e, this);
        }

        private void b_view_ptree_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_ViewPartsTree_Click(sender, e, this);
        }

        private void b_view_bg_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_ViewBackground_Click(sender, e, this);
        }

        private void b_view_sc_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_ViewShortCut_Click(sender, e, this);
        }

        private void b_view_pinfo_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_ViewPInfo_Click(sender, e, this);
        }

        private void b_view_debug_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_ViewDbg_Click(sender, e, this);
        }

        private void b_view_uve_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_ViewUVE_Click(sender, e, this);
        }

        private void b_edit_undo_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_Undo_Click(sender, e, this);
        }

        private void b_edit_redo_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_Redo_Click(sender, e, this);
        }

        private void b_edit_reset_move_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_ResetItemMove_Click(sender, e, this);
        }

        private void b_edit_reset_scale_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_ResetItemScale_Click(sender, e, this);
        }

        private void b_edit_reset_rot_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_ResetItemRot_Click(sender, e, this);
        }

        /// <summary>
        /// The delete button is routed to the REMOVE_ITEM helper; b_edit_remove_parts goes to
        /// RemovePartsAndChildren.
        /// </summary>
        private void b_edit_delete_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_Delete_Click(sender, e, this);
        }

        private void b_edit_copy_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_Copy_Click(sender, e, this);
        }

        private void b_edit_paste_all_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_APasteAll_Click(sender, e, this);
        }

        private void b_edit_paste_bone_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_BPasteBone_Click(sender, e, this);
        }

        private void b_edit_paste_image_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_CPasteImage_Click(sender, e, this);
        }

        private void b_edit_paste_collision_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_DPasteCollision_Click(sender, e, this);
        }

        private void b_edit_select_all_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_ModeAllParts_Click(sender, e, this);
        }

        private void b_edit_lock_b_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_LockBone_Click(sender, e, this);
        }

        private void b_edit_lock_i_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_LockImage_Click(sender, e, this);
        }

        private void b_edit_lock_c_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_LockCollision_Click(sender, e, this);
        }

        private void b_edit_move_xp_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_MovePartsXP_Click(sender, e, this);
        }

        private void b_edit_move_xm_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_MovePartsXM_Click(sender, e, this);
        }

        private void b_edit_move_yp_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_MovePartsYP_Click(sender, e, this);
        }

        private void b_edit_move_ym_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_MovePartsYM_Click(sender, e, this);
        }

        private void b_edit_move_s_xp_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_MovePartsStepXP_Click(sender, e, this);
        }

        private void b_edit_move_s_xm_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_MovePartsStepXM_Click(sender, e, this);
        }

        private void b_edit_move_s_yp_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_MovePartsStepYP_Click(sender, e, this);
        }

        private void b_edit_move_s_ym_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_MovePartsStepYM_Click(sender, e, this);
        }

        private void b_edit_rot_p_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_RotatePartsP_Click(sender, e, this);
        }

        private void b_edit_rot_m_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_RotatePartsM_Click(sender, e, this);
        }

        private void b_edit_rot_s_p_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_RotatePartsStepP_Click(sender, e, this);
        }

        private void b_edit_rot_s_m_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_RotatePartsStepM_Click(sender, e, this);
        }

        private void b_edit_bonelen_p_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_BoneLengthP_Click(sender, e, this);
        }

        private void b_edit_bonelen_m_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_BoneLengthM_Click(sender, e, this);
        }

        private void b_edit_bonelen_s_p_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_BoneLengthStepP_Click(sender, e, this);
        }

        private void b_edit_bonelen_s_m_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_BoneLengthStepM_Click(sender, e, this);
        }

        private void b_edit_move_mode_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_ChangeModeMove_Click(sender, e, this);
        }

        private void b_spp_next_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_SPPNext_Click(sender, e, this);
        }

        private void b_spp_prev_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_SPPPrev_Click(sender, e, this);
        }

        private void b_spp_apply_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_SPPApply_Click(sender, e, this);
        }

        private void b_edit_add_parts_region_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_AddParts_Click(sender, e, this);
        }

        private void b_edit_add_parts_null_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_AddNullBone_Click(sender, e, this);
        }

        private void b_edit_add_parts_rect_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_AddCollisionS_Click(sender, e, this);
        }

        private void b_edit_add_parts_circle_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_AddCollisionC_Click(sender, e, this);
        }

        private void b_edit_remove_parts_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_RemovePartsAndChildren_Click(sender, e, this);
        }

        private void b_edit_change_parent_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn.SetShortCutBtn_ChangePartsParentone_Click(sender, e, this);
        }

        /// <summary>
        /// The time-table buttons use the TAS helper class, apart from the four keyframe navigation
        /// handlers below.
        /// </summary>
        private void b_tt_nextmotion_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn_TAS.SetShortCutBtn_NextMotion_Click(sender, e, this);
        }

        private void b_tt_prevmotion_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn_TAS.SetShortCutBtn_PrevMotion_Click(sender, e, this);
        }

        private void b_tt_exchg_basic_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn_TAS.SetShortCutBtn_ChangeBasic_Click(sender, e, this);
        }

        private void b_tt_nextframe_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn_TAS.SetShortCutBtn_NextFrame_Click(sender, e, this);
        }

        private void b_tt_prevframe_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn_TAS.SetShortCutBtn_PrevFrame_Click(sender, e, this);
        }

        /// <summary>
        /// The four keyframe navigation handlers compute their TAS index inline instead of through
        /// a helper. The formula is the same, action + SHORT_CUT_MAX × TAS, and they call
        /// ChangeShortCut on this window directly.
        /// </summary>
        private void b_tt_nextkeyframe_Click(object sender, RoutedEventArgs e) {
            int type = (int)App.SHORT_CUT_TYPE.NEXT_KEY_FRAME + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.TAS);

            this.ChangeShortCut(type);
        }

        private void b_tt_prevkeyframe_Click(object sender, RoutedEventArgs e) {
            int type = (int)App.SHORT_CUT_TYPE.PREV_KEY_FRAME + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.TAS);

            this.ChangeShortCut(type);
        }

        private void b_tt_next_mkeyframe_Click(object sender, RoutedEventArgs e) {
            int type = (int)App.SHORT_CUT_TYPE.NEXT_MOTION_KEY_FRAME + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.TAS);

            this.ChangeShortCut(type);
        }

        private void b_tt_prev_mkeyframe_Click(object sender, RoutedEventArgs e) {
            int type = (int)App.SHORT_CUT_TYPE.PREV_MOTION_KEY_FRAME + ((int)App.SHORT_CUT_TYPE.SHORT_CUT_MAX * (int)App.ShortCut_Mode.TAS);

            this.ChangeShortCut(type);
        }

        private void b_tt_move_keyframe_next_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn_TAS.SetShortCutBtn_ChangeMoveNextKeyFrame_Click(sender, e, this);
        }

        private void b_tt_move_keyframe_prev_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn_TAS.SetShortCutBtn_ChangeMovePrevKeyFrame_Click(sender, e, this);
        }

        private void b_tt_startstop_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn_TAS.SetShortCutBtn_ChangeStartStop_Click(sender, e, this);
        }

        private void b_tt_pause_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn_TAS.SetShortCutBtn_Pause_Click(sender, e, this);
        }

        private void b_tt_addkey_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn_TAS.SetShortCutBtn_Add_Click(sender, e, this);
        }

        private void b_tt_delkey_Click(object sender, RoutedEventArgs e) {
            Common_ShotCut_Btn_TAS.SetShortCutBtn_Del_Click(sender, e, this);
        }

        // 0032
        private void b_edit_ik_mode_Click(object sender, RoutedEventArgs e) {
            // The IK button is routed to the COMN helper even though its caption and case sit
            // among the time-table entries.
            Common_ShotCut_Btn.SetShortCutBtn_ChangeIKMode_Click(sender, e, this);
        }

        private void b_tt_changeTextureMode_Click(object sender, RoutedEventArgs e) {
            // The texture mode button registers COMP_COLOR_MODE through the TAS helper.
            Common_ShotCut_Btn_TAS.SetShortCutBtn_ChangeCompColorMode_Click(sender, e, this);
        }

        // GUIを操作可能に戻す
        private void ActiveProc() {
            // Undoes REQUEST_LOCKCONTROL. ToolWindow style is set back whether or not the lock
            // removed the chrome, and input is enabled again.
            this.WindowStyle = WindowStyle.ToolWindow;
            this.IsEnabled = true;
        }

        // 自分で閉じる
        private void CloseProgress() {
            // The flag must be set before Close, because Close raises Window_Closing and that
            // handler checks it. Without the flag, the close would be cancelled and the window
            // only hidden.
            b_force_close = true;
            Close();
        }

        /// <summary>
        /// Static, with an empty body, so a RequestCreanupControl request leaves the window
        /// unchanged.
        /// </summary>
        private static void Shortcut_CreanupControl() {
        }
    }
}
