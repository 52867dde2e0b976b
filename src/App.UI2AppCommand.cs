/*
 * Queues notifications from the UI side as command objects and replays them later through handlers
 * that update the App's cached window state and forward the data to the application core. Each
 * Send__ method packs its arguments into a UI2App_EventArgs subclass, attaches the matching
 * UI2App_EventProc__ handler to ProcFunc, and posts the event into a two-list buffer guarded by a
 * lock. ProcUI2AppCommands flips the active list and drains the one that was being filled.
 * InitializeUI2AppCommand must run before the first post, because the lock object and both lists
 * start out null. Created-window handlers store references, native handles and client rectangles,
 * and the main, sprite palette, time table and parts tree handlers then call
 * RequestInitializeEngine; resize handlers refresh one rectangle and resend all of them through
 * app_core.Post_ResizeWindows.
 */
using GMCMTI;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Interop;

namespace RENMETEC
{
    public partial class App : System.Windows.Application
    {
        // 背景設定の初期色
        private const uint DEFAULT_BG_COLOR = 0xFF404040u;
        /// <summary>
        /// Like the base background default above, these defaults are 32-bit values whose top byte
        /// is 0xFF; the motion background and the combo motion play background share the same
        /// value.
        /// </summary>
        private const uint DEFAULT_MOTION_BG_COLOR = 0xFF408040u;
        private const uint DEFAULT_MOTION_PLAY_BG_COLOR = 0xFF804040u;
        private const uint DEFAULT_COMBO_MOTION_PLAY_BG_COLOR = 0xFF408040u;
        private const uint DEFAULT_GRID_COLOR = 0xFFC0C0C0u;
        private const uint DEFAULT_SUB_GRID_COLOR = 0xFF808080u;
        private const uint DEFAULT_PT_BASE_COLOR = 0xFF606060u;
        private const uint DEFAULT_PT_GLYPH_COLOR = 0xFFFFFFFFu;
        private const uint DEFAULT_TT_BG_COLOR = 0xFF4040FFu;

        // UI > App 命令要求列 [0 → 1], [1 → 0]
        private object ui2app_command_list_lock = null;       // UI2Appコマンドリストに対するロック。アクセス時はロックを獲得してから触る。
        /// <summary>
        /// Names the list that PostUI2AppCommand appends to. It only ever holds 0 or 1, and
        /// ProcUI2AppCommands flips it with XOR 1 while holding the lock, so write_index ^ 1 always
        /// names the list being drained.
        /// </summary>
        private int ui2app_command_list_write_index = 0;           // UI2Appコマンドリストに何か書きこみたい場合はこちらのインデックスを参照するようにする。
        /// <summary>
        /// Two lists used in turn: one collects new posts while the other, filled before the last
        /// flip, is replayed and cleared. The array stays null until InitializeUI2AppCommand
        /// creates both lists.
        /// </summary>
        private List<UI2App_EventArgs>[] ui2app_command_list = null;

        // App > UI 命令要求列 [0 → 1], [1 → 0]
        private object app2ui_command_list_lock = null;       // App2UIコマンドリストに対するロック。アクセス時はロックを獲得してから触る。
        /// <summary>
        /// Same layout as the UI2App set above: a lock object, a write index of 0 or 1, and a
        /// two-element array of lists, here holding App2UI_EventArgs.
        /// </summary>
        private int app2ui_command_list_write_index = 0;           // App2UIコマンドリストに何か書きこみたい場合はこちらのインデックスを参照するようにする。
        private List<App2UI_EventArgs>[] app2ui_command_list = null;

        // ショートカットキー
        private ShortCut_Key[] shortcut_key_list = null;
        private List<SHORT_CUT_TYPE> keydown_shortcut_list = null;
        private List<SHORT_CUT_TYPE> now_pushing_shortcut_list = null;

        private bool b_detected_ignore_temporary_shortcut_key = false;

        // アプリケーション本体
        private GMCMTInterface app_core;

        // メインウィンドウ
        public MainWindow refMainWindow = null;

        // メインウィンドウ->スプライトパレットウィンドウ
        public SpritePalette refSpritePalette = null;

        // メインウィンドウ->タイムテーブルウィンドウ
        public TimeTableWindow refTimeTableWindow = null;

        // 背景設定ウィンドウ
        public BGSetting refBGSetting = null;

        // パーツツリーウィンドウ
        public PartsTreeWindow refPartsTreeWindow = null;

        // ショートカットキーウィンドウ
        public ShortCutWindow refShortCutWindow = null;

        // デバッグウィンドウ
        public DebugWindow refDebugWindow = null;

        // プロジェクト情報ウィンドウ
        public ProjectInfoWindow refProjectInfoWindow = null;

        // UV編集ウィンドウ
        public UVEdit refUVEditor = null;

        // 各ウィンドウが作成された
        private bool b_flg_init_mainwindow;
        /// <summary>
        /// Together with b_flg_init_mainwindow above, these are plain bools that default to false.
        /// The main, sprite palette, time table and parts tree created-window handlers each set
        /// their own flag before they call RequestInitializeEngine.
        /// </summary>
        private bool b_flg_init_sppwindow;
        private bool b_flg_init_other_window;
        private bool b_flg_init_ttwindow;
        private bool b_flg_init_ptwindow;
        private bool b_flg_init_uvewindow;

        // Main Window のクライアントエリア矩形
        private uint mw_clirect_width;
        /// <summary>
        /// Main window client rectangle. The created and resize handlers write it, and it goes out
        /// as the first four values of every Post_ResizeWindows call. Like the other rectangle
        /// fields, these uints hold their default of 0 until something writes them.
        /// </summary>
        private uint mw_clirect_height;
        private uint mw_clirect_left;
        private uint mw_clirect_top;

        // Special Sprite Palette Window のクライアントエリア/ウィンドウ矩形
        private uint ssp_clirect_width;
        /// <summary>
        /// Sprite palette client rectangle, written by the sprite palette created and resize
        /// handlers; it is the second group of four in Post_ResizeWindows.
        /// </summary>
        private uint ssp_clirect_height;
        private uint ssp_clirect_left;
        private uint ssp_clirect_top;
        /// <summary>
        /// Sprite palette outer window rectangle, kept apart from its client rectangle; it is
        /// passed to Post_ResizeWindows as the third group of four.
        /// </summary>
        private uint ssp_winrect_width;
        private uint ssp_winrect_height;
        private uint ssp_winrect_left;
        private uint ssp_winrect_top;

        // Time Table Window のクライアントエリア矩形
        private uint tt_clirect_width;
        /// <summary>
        /// Time table client rectangle, written by the time table created and resize handlers; it
        /// is the fourth group of four in Post_ResizeWindows.
        /// </summary>
        private uint tt_clirect_height;
        private uint tt_clirect_left;
        private uint tt_clirect_top;

        // Parts Tree Window のクライアントエリア矩形
        private uint pt_clirect_width;
        /// <summary>
        /// Parts tree client rectangle, written by the parts tree created and resize handlers; it
        /// is the last group of four in Post_ResizeWindows.
        /// </summary>
        private uint pt_clirect_height;
        private uint pt_clirect_left;
        private uint pt_clirect_top;

        private System.Threading.ManualResetEvent MRE_MainThread_CompletedInit = null;

        /// <summary>
        /// UI コマンド処理リストを初期化する
        /// </summary>
        public void InitializeUI2AppCommand()
        {
            // Must run before any Send__ or ProcUI2AppCommands call. Until then the lock object is
            // null, and lock(null) throws ArgumentNullException. The index is reset to 0 so that
            // the first posts land in list 0.
            ui2app_command_list_lock = new object();
            ui2app_command_list_write_index = 0;

            ui2app_command_list = new List<UI2App_EventArgs>[2];
            ui2app_command_list[0] = new List<UI2App_EventArgs>();
            ui2app_command_list[1] = new List<UI2App_EventArgs>();
        }

        /// <summary>
        /// UI->App のイベントを書き込む
        /// </summary>
        public void PostUI2AppCommand(UI2App_EventArgs e)
        {
            // Only the append runs under the lock, so a poster never waits for event handlers to
            // run; it just uses whichever list the write index names at that moment. Events keep
            // their posting order within a list.
            lock (ui2app_command_list_lock)
            {
                ui2app_command_list[ui2app_command_list_write_index].Add(e);
            }
        }

        /// <summary>
        /// 書き込み先を切り替え、それまでに溜まった UI->App のイベントを処理する
        /// </summary>
        public void ProcUI2AppCommands()
        {
            lock (ui2app_command_list_lock)
            {
                // The flip happens under the same lock as PostUI2AppCommand, so every post lands
                // either before the flip and is drained now, or after it and waits for the next
                // call. Example: with index 0 and three queued events, the index becomes 1,
                // list[0] is drained below, and new posts go to list[1].
                ui2app_command_list_write_index ^= 1;                // 次の書き込み開始を指示する
            }

            // 全部処理してからループを抜ける
            foreach (UI2App_EventArgs e in ui2app_command_list[ui2app_command_list_write_index ^ 1])
            {
                // This loop runs outside the lock, so handlers can take their time. Any command a
                // handler posts goes into the new write list and is handled on the next call; it
                // does not change the list being iterated. Each event is passed to itself, and the
                // Send__ methods attached the matching handler to its ProcFunc before posting.
                e.Proc(e);
            }
            // Emptying the drained list readies it to become the write list at the next flip. If a
            // handler throws, this line is not reached and the events stay in that list.
            ui2app_command_list[ui2app_command_list_write_index ^ 1].Clear();         // 全部処理したのでクリアしておく
        }

        /// <summary>
        /// UI->App イベント : メインウィンドウが作られた
        /// </summary>
        public void Send__CreatedMainWindow(MainWindow mw, IntPtr hwnd, uint width, uint height, uint left, uint top)
        {
            // Runs on the caller's thread and only captures values. The window reference, native
            // handle and client rectangle are applied later, when ProcUI2AppCommands reaches this
            // event.
            UI2App_EventArgs__CreatedMainWindow e = new UI2App_EventArgs__CreatedMainWindow();       // イベントに紐づく e を作成
            e.Type = UI2App_EventArgs.EVENT_TYPE.CREATED_MAIN_WINDOW;
            e.MainWindow = mw;
            e.hWnd = hwnd;
            e.Width = width;
            e.Height = height;
            e.Left = left;
            e.Top = top;
            e.ProcFunc += UI2App_EventProc__CreatedMainWindow;            // Eventハンドラの登録

            PostUI2AppCommand(e);
        }

        /// <summary>
        /// UI->App ここから: メインウィンドウが作られた
        /// </summary>
        public void UI2App_EventProc__CreatedMainWindow(UI2App_EventArgs _e)
        {
            // The cast relies on ProcFunc having been set by Send__CreatedMainWindow; given any
            // other event subclass, it throws InvalidCastException. The flag, handle and rectangle
            // are stored first so they are already in place when RequestInitializeEngine runs.
            UI2App_EventArgs__CreatedMainWindow e = (UI2App_EventArgs__CreatedMainWindow)_e;
            b_flg_init_mainwindow = true;
            refMainWindow = (MainWindow)e.MainWindow;
            nativePtr1 = e.hWnd;
            mw_clirect_width = e.Width;
            mw_clirect_height = e.Height;
            mw_clirect_left = e.Left;
            mw_clirect_top = e.Top;

            // The main, sprite palette, time table and parts tree created-window handlers each end
            // with this same call after setting their own flag. It is therefore reached once per
            // window, in whatever order those windows' events arrive.
            RequestInitializeEngine();
        }

        /// <summary>
        /// UI->App イベント : スプライトパレットウィンドウが作られた
        /// </summary>
        public void Send__CreatedSPPWindow(SpritePalette spp, IntPtr hwnd, uint width, uint height, uint left, uint top)
        {
            // Packs the same fields as Send__CreatedMainWindow. The width, height, left and top
            // given here end up in the sprite palette client rectangle, not in its window
            // rectangle.
            UI2App_EventArgs__CreatedSPPWindow e = new UI2App_EventArgs__CreatedSPPWindow();         // イベントに紐づく e を作成
            e.Type = UI2App_EventArgs.EVENT_TYPE.CREATED_SPRITE_PALETTE;
            e.SPPWindow = spp;
            e.hWnd = hwnd;
            e.Width = width;
            e.Height = height;
            e.Left = left;
            e.Top = top;
            e.ProcFunc += UI2App_EventProc__CreatedSPPWindow;            // Eventハンドラの登録

            PostUI2AppCommand(e);
        }

        /// <summary>
        /// UI->App ここから: スプライトパレットが作られた
        /// </summary>
        public void UI2App_EventProc__CreatedSPPWindow(UI2App_EventArgs _e)
        {
            // Only the client rectangle is updated here; the ssp_winrect values keep whatever they
            // held before.
            UI2App_EventArgs__CreatedSPPWindow e = (UI2App_EventArgs__CreatedSPPWindow)_e;
            b_flg_init_sppwindow = true;
            refSpritePalette = (SpritePalette)e.SPPWindow;
            nativePtr2 = e.hWnd;
            ssp_clirect_width = e.Width;
            ssp_clirect_height = e.Height;
            ssp_clirect_left = e.Left;
            ssp_clirect_top = e.Top;

            RequestInitializeEngine();
        }

        /// <summary>
        /// UI->App イベント : タイムテーブルウィンドウが作られた
        /// </summary>
        public void Send__CreatedTimeTable(TimeTableWindow window, IntPtr hwnd, uint width, uint height, uint left, uint top)
        {
            // Packs the same fields as the other created-window events, with the time table window
            // as the reference.
            UI2App_EventArgs__CreatedTTWindow e = new UI2App_EventArgs__CreatedTTWindow();      // イベントに紐づく e を作成
            e.Type = UI2App_EventArgs.EVENT_TYPE.CREATED_TIME_TABLE;
            e.TTWindow = window;
            e.hWnd = hwnd;
            e.Width = width;
            e.Height = height;
            e.Left = left;
            e.Top = top;
            e.ProcFunc += UI2App_EventProc__CreatedTTWindow;            // Eventハンドラの登録

            PostUI2AppCommand(e);
        }

        /// <summary>
        /// UI->App ここから: タイムテーブルが作られた
        /// </summary>
        public void UI2App_EventProc__CreatedTTWindow(UI2App_EventArgs _e)
        {
            // Unlike the time table resize handler, this one does not call Post_ResizeWindows. The
            // stored rectangle reaches the core with the next resize of any of the windows.
            UI2App_EventArgs__CreatedTTWindow e = (UI2App_EventArgs__CreatedTTWindow)_e;
            b_flg_init_ttwindow = true;
            refTimeTableWindow = (TimeTableWindow)e.TTWindow;
            nativePtr3 = e.hWnd;
            tt_clirect_width = e.Width;
            tt_clirect_height = e.Height;
            tt_clirect_left = e.Left;
            tt_clirect_top = e.Top;

            RequestInitializeEngine();
        }

        /// <summary>
        /// UI->App : タイムテーブルのサイズが変更された
        /// </summary>
        public void Send__ResizedTTWindow(uint width, uint height, uint left, uint top)
        {
            // A resize event carries no window reference or handle, only the new client rectangle.
            UI2App_EventArgs__ResizeTTWindow e = new UI2App_EventArgs__ResizeTTWindow();      // イベントに紐づく e を作成
            e.Type = UI2App_EventArgs.EVENT_TYPE.RESIZE_TT_WINDOW;
            e.Width = width;
            e.Height = height;
            e.Left = left;
            e.Top = top;
            e.ProcFunc += UI2App_EventProc__ResizeTTWindow;            // Eventハンドラの登録

            PostUI2AppCommand(e);
        }

        /// <summary>
        /// UI->App : タイムテーブルのサイズが変更された ココから
        /// </summary>
        public void UI2App_EventProc__ResizeTTWindow(UI2App_EventArgs _e)
        {
            UI2App_EventArgs__ResizeTTWindow e = (UI2App_EventArgs__ResizeTTWindow)_e;
            // Overwrites only the time table rectangle and then resends all four windows'
            // rectangles, so any single change gives the core a complete layout.
            tt_clirect_width = e.Width;
            tt_clirect_height = e.Height;
            tt_clirect_left = e.Left;
            tt_clirect_top = e.Top;
            // Argument order: main client, sprite palette client, sprite palette window, time
            // table client, parts tree client. Each group has four values as width, height, left,
            // top, so twenty values in all. Fields not yet written still hold their default of 0.
            app_core.Post_ResizeWindows(mw_clirect_width, mw_clirect_height, mw_clirect_left, mw_clirect_top,
                ssp_clirect_width, ssp_clirect_height, ssp_clirect_left, ssp_clirect_top,
                ssp_winrect_width, ssp_winrect_height, ssp_winrect_left, ssp_winrect_top,
                tt_clirect_width, tt_clirect_height, tt_clirect_left, tt_clirect_top,
                pt_clirect_width, pt_clirect_height, pt_clirect_left, pt_clirect_top);
        }

        /// <summary>
        /// UI->App イベント : 背景設定ウィンドウが作られた
        /// </summary>
        public void Send__CreatedBGSetting(BGSetting window)
        {
            // Carries only the window object. The handler keeps the reference but sets no init
            // flag and does not call RequestInitializeEngine.
            UI2App_EventArgs__CreatedBGSWindow e = new UI2App_EventArgs__CreatedBGSWindow();      // イベントに紐づく e を作成
            e.Type = UI2App_EventArgs.EVENT_TYPE.CREATED_BG_SETTING;
            e.BGSWindow = window;
            e.ProcFunc += UI2App_EventProc__CreatedBGSWindow;            // Eventハンドラの登録

            PostUI2AppCommand(e);
        }

        /// <summary>
        /// UI->App ここから : 背景設定ウィンドウが作られた
        /// </summary>
        public void UI2App_EventProc__CreatedBGSWindow(UI2App_EventArgs _e)
        {
            UI2App_EventArgs__CreatedBGSWindow e = (UI2App_EventArgs__CreatedBGSWindow)_e;
            refBGSetting = (BGSetting)e.BGSWindow;
        }

        /// <summary>
        /// UI->App イベント : パーツツリーウィンドウが作られた
        /// </summary>
        public void Send__CreatedPTWindow(PartsTreeWindow window, IntPtr hwnd, uint width, uint height, uint left, uint top)
        {
            UI2App_EventArgs__CreatedPTWindow e = new UI2App_EventArgs__CreatedPTWindow();      // イベントに紐づく e を作成
            e.Type = UI2App_EventArgs.EVENT_TYPE.CREATED_PARTS_TREE;
            e.PTWindow = window;
            e.hWnd = hwnd;
            e.Width = width;
            e.Height = height;
            e.Left = left;
            e.Top = top;
            e.ProcFunc += UI2App_EventProc__CreatedPTWindow;            // Eventハンドラの登録

            PostUI2AppCommand(e);
        }

        /// <summary>
        /// UI->App ここから: パーツツリーが作られた
        /// </summary>
        public void UI2App_EventProc__CreatedPTWindow(UI2App_EventArgs _e)
        {
            UI2App_EventArgs__CreatedPTWindow e = (UI2App_EventArgs__CreatedPTWindow)_e;
            // Last of the four windows whose handlers call RequestInitializeEngine. As with the
            // time table, its rectangle is stored without an immediate Post_ResizeWindows.
            b_flg_init_ptwindow = true;
            refPartsTreeWindow = (PartsTreeWindow)e.PTWindow;
            nativePtr4 = e.hWnd;
            pt_clirect_width = e.Width;
            pt_clirect_height = e.Height;
            pt_clirect_left = e.Left;
            pt_clirect_top = e.Top;

            RequestInitializeEngine();
        }

        /// <summary>
        /// UI->App : パーツツリーのサイズが変更された
        /// </summary>
        public void Send__ResizedPTWindow(uint width, uint height, uint left, uint top)
        {
            UI2App_EventArgs__ResizePTWindow e = new UI2App_EventArgs__ResizePTWindow();      // イベントに紐づく e を作成
            e.Type = UI2App_EventArgs.EVENT_TYPE.RESIZE_PT_WINDOW;
            e.Width = width;
            e.Height = height;
            e.Left = left;
            e.Top = top;
            e.ProcFunc += UI2App_EventProc__ResizePTWindow;            // Eventハンドラの登録

            PostUI2AppCommand(e);
        }

        /// <summary>
        /// UI->App : パーツツリーのサイズが変更された ココから
        /// </summary>
        public void UI2App_EventProc__ResizePTWindow(UI2App_EventArgs _e)
        {
            UI2App_EventArgs__ResizePTWindow e = (UI2App_EventArgs__ResizePTWindow)_e;
            // Same resend pattern as the time table resize: update this window's four values, then
            // pass all twenty to Post_ResizeWindows.
            pt_clirect_width = e.Width;
            pt_clirect_height = e.Height;
            pt_clirect_left = e.Left;
            pt_clirect_top = e.Top;
            app_core.Post_ResizeWindows(mw_clirect_width, mw_clirect_height, mw_clirect_left, mw_clirect_top,
                ssp_clirect_width, ssp_clirect_height, ssp_clirect_left, ssp_clirect_top,
                ssp_winrect_width, ssp_winrect_height, ssp_winrect_left, ssp_winrect_top,
                tt_clirect_width, tt_clirect_height, tt_clirect_left, tt_clirect_top,
                pt_clirect_width, pt_clirect_height, pt_clirect_left, pt_clirect_top);
        }

        /// <summary>
        /// UI->App : パーツツリーのマウス左クリックが押された
        /// </summary>
        public void Send__PTMouseDown(uint mx, uint my, bool b_left, bool b_middle, bool b_shift, bool b_ctrl, bool b_left_double_click)
        {
            // Coordinates are unsigned and every flag is copied as given. Unlike
            // Send__TTMouseDown, there is no right-button flag, but there is a separate
            // double-click flag.
            UI2App_EventArgs__PTMouseDown e = new UI2App_EventArgs__PTMouseDown();              // イベントに紐づく e を作成
            e.Type = UI2App_EventArgs.EVENT_TYPE.PARTS_TREE_MOUSE_DOWN;
            e.MouseX = mx;
            e.MouseY = my;
            e.bLeft = b_left;
            e.bMiddle = b_middle;
            e.bShift = b_shift;
            e.bCtrl = b_ctrl;
            e.bLeftDoubleClick = b_left_double_click;
            e.ProcFunc += UI2App_EventProc__PTMouseDown;

            PostUI2AppCommand(e);
        }

        /// <summary>
        /// UI->App : パーツツリーのマウス左クリックが押された ココから
        /// </summary>
        public void UI2App_EventProc__PTMouseDown(UI2App_EventArgs _e)
        {
            UI2App_EventArgs__PTMouseDown e = (UI2App_EventArgs__PTMouseDown)_e;
            // Forwards each field in the order it was packed; the handler keeps no parts tree
            // input state of its own.
            app_core.Post_PTMouseDown(e.MouseX, e.MouseY, e.bLeft, e.bMiddle, e.bShift, e.bCtrl, e.bLeftDoubleClick);
        }

        /// <summary>
        /// UI->App : パーツツリーのマウス移動
        /// </summary>
        public void Send__PTMouseMove(uint mx, uint my, uint bx, uint by, bool b_middle_on, bool b_left, bool b_shift, bool b_ctrl)
        {
            // The begin point (bx, by) travels with every move event next to the current position.
            // bMiddleOn is a field of its own, separate from the bLeft button flag.
            UI2App_EventArgs__PTMouseMove e = new UI2App_EventArgs__PTMouseMove();              // イベントに紐づく e を作成
            e.Type = UI2App_EventArgs.EVENT_TYPE.PARTS_TREE_MOUSE_MOVE;
            e.MouseX = mx;
            e.MouseY = my;
            e.BeginX = bx;
            e.BeginY = by;
            e.bMiddleOn = b_middle_on;
            e.bLeft = b_left;
            e.bShift = b_shift;
            e.bCtrl = b_ctrl;
            e.ProcFunc += UI2App_EventProc__PTMouseMove;

            PostUI2AppCommand(e);
        }

        /// <summary>
        /// UI->App : パーツツリーのマウス移動 ココから
        /// </summary>
        public void UI2App_EventProc__PTMouseMove(UI2App_EventArgs _e)
        {
            UI2App_EventArgs__PTMouseMove e = (UI2App_EventArgs__PTMouseMove)_e;
            app_core.Post_PTMouseMove(e.MouseX, e.MouseY, e.BeginX, e.BeginY, e.bMiddleOn, e.bLeft, e.bShift, e.bCtrl);
        }

        /// <summary>
        /// UI->App : パーツツリーのマウスホイール操作
        /// </summary>
        public void Send__PTMouseWheel(bool b_plus)
        {
            // Only a direction is sent: b_plus picks one way or the other. There is no delta,
            // position or modifier key, unlike the time table wheel event.
            UI2App_EventArgs__PTMouseWheel e = new UI2App_EventArgs__PTMouseWheel();            // イベントに紐づく e を作成
            e.Type = UI2App_EventArgs.EVENT_TYPE.PARTS_TREE_MOUSE_SCROLL;
            e.bPlus = b_plus;
            e.ProcFunc += UI2App_EventProc__PTMouseWheel;

            PostUI2AppCommand(e);
        }

        /// <summary>
        /// UI->App : パーツツリーのマウスホイール操作 ココから
        /// </summary>
        public void UI2App_EventProc__PTMouseWheel(UI2App_EventArgs _e)
        {
            UI2App_EventArgs__PTMouseWheel e = (UI2App_EventArgs__PTMouseWheel)_e;
            app_core.Post_PTMouseWheel(e.bPlus);
        }




        /// <summary>
        /// UI->App : タイムテーブルのマウス押下
        /// </summary>
        public void Send__TTMouseDown(uint mx, uint my, bool b_left, bool b_right, bool b_middle, bool b_shift, bool b_ctrl)
        {
            // Carries right, left and middle button flags plus Shift and Ctrl. Post_TTMouseDown
            // receives them in the order left, right, middle, Shift, Ctrl.
            UI2App_EventArgs__TTMouseDown e = new UI2App_EventArgs__TTMouseDown();              // イベントに紐づく e を作成
            e.Type = UI2App_EventArgs.EVENT_TYPE.TIME_TABLE_MOUSE_DOWN;
            e.MouseX = mx;
            e.MouseY = my;
            e.bLeft = b_left;
            e.bRight = b_right;
            e.bMiddle = b_middle;
            e.bShift = b_shift;
            e.bCtrl = b_ctrl;
            e.ProcFunc += UI2App_EventProc__TTMouseDown;

            PostUI2AppCommand(e);
        }

        /// <summary>
        /// UI->App : タイムテーブルのマウス押下 ココから
        /// </summary>
        public void UI2App_EventProc__TTMouseDown(UI2App_EventArgs _e)
        {
            UI2App_EventArgs__TTMouseDown e = (UI2App_EventArgs__TTMouseDown)_e;
            app_core.Post_TTMouseDown(e.MouseX, e.MouseY, e.bLeft, e.bRight, e.bMiddle, e.bShift, e.bCtrl);
        }

        /// <summary>
        /// UI->App : タイムテーブルのマウスボタンを離す
        /// </summary>
        public void Send__TTMouseUp()
        {
            // Carries no position or button data; the handler only calls Post_TTMouseUp.
            UI2App_EventArgs__TTMouseUp e = new UI2App_EventArgs__TTMouseUp();                  // イベントに紐づく e を作成
            e.Type = UI2App_EventArgs.EVENT_TYPE.TIME_TABLE_MOUSE_UP;
            e.ProcFunc += UI2App_EventProc__TTMouseUp;

            PostUI2AppCommand(e);
        }

        /// <summary>
        /// UI->App : タイムテーブルのマウスボタンを離す / ココから
        /// </summary>
        public void UI2App_EventProc__TTMouseUp(UI2App_EventArgs _e)
        {
            UI2App_EventArgs__TTMouseUp e = (UI2App_EventArgs__TTMouseUp)_e;
            app_core.Post_TTMouseUp();
        }

        /// <summary>
        /// UI->App : タイムテーブルのマウス移動
        /// </summary>
        public void Send__TTMouseMove(uint mx, uint my, uint bx, uint by, bool b_middle_on, bool b_left, bool b_shift, bool b_ctrl)
        {
            // Same fields as the parts tree move event: current position, begin point, bMiddleOn,
            // bLeft, Shift and Ctrl, forwarded in that order.
            UI2App_EventArgs__TTMouseMove e = new UI2App_EventArgs__TTMouseMove();              // イベントに紐づく e を作成
            e.Type = UI2App_EventArgs.EVENT_TYPE.TIME_TABLE_MOUSE_MOVE;
            e.MouseX = mx;
            e.MouseY = my;
            e.BeginX = bx;
            e.BeginY = by;
            e.bMiddleOn = b_middle_on;
            e.bLeft = b_left;
            e.bShift = b_shift;
            e.bCtrl = b_ctrl;
            e.ProcFunc += UI2App_EventProc__TTMouseMove;

            PostUI2AppCommand(e);
        }

        /// <summary>
        /// UI->App : タイムテーブルのマウス移動 ココから
        /// </summary>
        public void UI2App_EventProc__TTMouseMove(UI2App_EventArgs _e)
        {
            UI2App_EventArgs__TTMouseMove e = (UI2App_EventArgs__TTMouseMove)_e;
            app_core.Post_TTMouseMove(e.MouseX, e.MouseY, e.BeginX, e.BeginY, e.bMiddleOn, e.bLeft, e.bShift, e.bCtrl);
        }

        /// <summary>
        /// UI->App : タイムテーブルのマウス外出
        /// </summary>
        public void Send__TTMouseOut()
        {
            // Carries no data; the handler only calls Post_TTMouseOut.
            UI2App_EventArgs__TTMouseOut e = new UI2App_EventArgs__TTMouseOut();                // イベントに紐づく e を作成
            e.Type = UI2App_EventArgs.EVENT_TYPE.TIME_TABLE_MOUSE_OUT;
            e.ProcFunc += UI2App_EventProc__TTMouseOut;

            PostUI2AppCommand(e);
        }

        /// <summary>
        /// UI->App : タイムテーブルのマウス外出 ココから
        /// </summary>
        public void UI2App_EventProc__TTMouseOut(UI2App_EventArgs _e)
        {
            UI2App_EventArgs__TTMouseOut e = (UI2App_EventArgs__TTMouseOut)_e;
            app_core.Post_TTMouseOut();
        }

        /// <summary>
        /// UI->App : タイムテーブルのマウスホイール操作
        /// </summary>
        public void Send__TTMouseWheel(bool b_plus, System.Windows.Point pt, bool b_shift, bool b_ctrl)
        {
            // Unlike the parts tree wheel, this event carries the pointer position as a
            // System.Windows.Point with double coordinates, plus Shift and Ctrl.
            UI2App_EventArgs__TTMouseWheel e = new UI2App_EventArgs__TTMouseWheel();            // イベントに紐づく e を作成
            e.Type = UI2App_EventArgs.EVENT_TYPE.TIME_TABLE_MOUSE_SCROLL;
            e.bPlus = b_plus;
            e.Pos = pt;
            e.bShift = b_shift;
            e.bCtrl = b_ctrl;
            e.ProcFunc += UI2App_EventProc__TTMouseWheel;

            PostUI2AppCommand(e);
        }

        /// <summary>
        /// UI->App : タイムテーブルのマウスホイール操作 ココから
        /// </summary>
        public void UI2App_EventProc__TTMouseWheel(UI2App_EventArgs _e)
        {
            UI2App_EventArgs__TTMouseWheel e = (UI2App_EventArgs__TTMouseWheel)_e;
            // Pos is passed to Post_TTMouseWheel as the same Point value, with no conversion to
            // the unsigned coordinates the other time table events use.
            app_core.Post_TTMouseWheel(e.bPlus, e.Pos, e.bShift, e.bCtrl);
        }


        /// <summary>
        /// UI->App : 表示グリッドステップが変更された
        /// </summary>
        public void Send__TTGridStep(uint grid_step)
        {
            // The step is copied as given, so a step of 0 reaches Post_TTGridStep unchanged.
            UI2App_EventArgs__TTGridStep e = new UI2App_EventArgs__TTGridStep();                // イベントに紐づく e を作成
            e.Type = UI2App_EventArgs.EVENT_TYPE.TIME_TABLE_GRID_STEP;
            e.GridStep = grid_step;
            e.ProcFunc += UI2App_EventProc__TTGridStep;

            PostUI2AppCommand(e);
        }

        /// <summary>
        /// UI->App : 表示グリッドステップが変更された ココから
        /// </summary>
        public void UI2App_EventProc__TTGridStep(UI2App_EventArgs _e)
        {
            UI2App_EventArgs__TTGridStep e = (UI2App_EventArgs__TTGridStep)_e;
            app_core.Post_TTGridStep(e.GridStep);
        }

        /// <summary>
        /// UI->App : ボリューム調整ボタンが押された
        /// </summary>
        public void Send__TTSetVolume(bool b_zoom_up)
        {
            // The argument is stored as bZoomUp and reaches Post_TTSetVolume unchanged.
            UI2App_EventArgs__TTSetVolume e = new UI2App_EventArgs__TTSetVolume();            // イベントに紐づく e を作成
            e.Type = UI2App_EventArgs.EVENT_TYPE.TIME_TABLE_SET_VOLUME;
            e.bZoomUp = b_zoom_up;
            e.ProcFunc += UI2App_EventProc__TTSetVolume;

            PostUI2AppCommand(e);
        }

        /// <summary>
        /// UI->App : ボリューム調整ボタンが押された / ココから
        /// </summary>
        public void UI2App_EventProc__TTSetVolume(UI2App_EventArgs _e)
        {
            UI2App_EventArgs__TTSetVolume e = (UI2App_EventArgs__TTSetVolume)_e;
            app_core.Post_TTSetVolume(e.bZoomUp);
        }

        /// <summary>
        /// UI->App : タイムテーブルコンテキストメニューからコマンド指示
        /// </summary>
        public void Send__TTContextMenu(TimeTableWindow.CONTEXT_MENU_COMMAND menu_item, string parts_name, int frame)
        {
            // The parts name and frame travel with the chosen menu item. Nothing here checks them,
            // so a null name or a negative frame reaches Post_TTContextMenu unchanged.
            UI2App_EventArgs__TTContextMenu e = new UI2App_EventArgs__TTContextMenu();                // イベントに紐づく e を作成
            e.Type = UI2App_EventArgs.EVENT_TYPE.TIME_TABLE_CONTEXT_MENU;
            e.MenuItem = menu_item;
            e.SelectedPartsName_AtOpenMenu = parts_name;
            e.SelectedPartsFrame_AtOpenMenu = frame;
            e.ProcFunc += UI2App_EventProc__TTContextMenu;

            PostUI2AppCommand(e);
        }

        /// <summary>
        /// UI->App : タイムテーブルコンテキストメニューからコマンド指示 ココから
        /// </summary>
        public void UI2App_EventProc__TTContextMenu(UI2App_EventArgs _e)
        {
            UI2App_EventArgs__TTContextMenu e = (UI2App_EventArgs__TTContextMenu)_e;
            app_core.Post_TTContextMenu(e.MenuItem, e.SelectedPartsName_AtOpenMenu, e.SelectedPartsFrame_AtOpenMenu);
        }

        /// <summary>
        /// UI->App : タイムテーブル編集モード変更ボタンが押された
        /// </summary>
        public void Send__TTEditModeButtonClick()
        {
            // Carries no data apart from its handler; the handler only calls
            // Post_TTEditModeButtonClick.
            UI2App_EventArgs__TTEditModeButtonClick e = new UI2App_EventArgs__TTEditModeButtonClick();                // イベントに紐づく e を作成
            e.ProcFunc += UI2App_EventProc__TTEditModeButtonClick;

            PostUI2AppCommand(e);
        }

        /// <summary>
        /// UI->App : タイムテーブル編集モード変更ボタンが押された / ココから
        /// </summary>
        public void UI2App_EventProc__TTEditModeButtonClick(UI2App_EventArgs _e)
        {
            UI2App_EventArgs__TTEditModeButtonClick e = (UI2App_EventArgs__TTEditModeButtonClick)_e;
            app_core.Post_TTEditModeButtonClick();
        }


        /// <summary>
        /// UI->App イベント : ショートカットウィンドウが作られた
        /// </summary>
        public void Send__CreatedSCWindow(ShortCutWindow window)
        {
            // Carries only the window object, as with the background setting window.
            UI2App_EventArgs__CreatedSCWindow e = new UI2App_EventArgs__CreatedSCWindow();      // イベントに紐づく e を作成
            e.Type = UI2App_EventArgs.EVENT_TYPE.CREATED_SHORT_CUT;
            e.SCWindow = window;
            e.ProcFunc += UI2App_EventProc__CreatedSCWindow;            // Eventハンドラの登録

            PostUI2AppCommand(e);
        }

        /// <summary>
        /// UI->App ここから : ショートカットウィンドウが作られた
        /// </summary>
        public void UI2App_EventProc__CreatedSCWindow(UI2App_EventArgs _e)
        {
            UI2App_EventArgs__CreatedSCWindow e = (UI2App_EventArgs__CreatedSCWindow)_e;

            // The reference is stored before the two calls, so both can reach the new window
            // through refShortCutWindow. No init flag is set and RequestInitializeEngine is not
            // called; InformOtherWindowsCreated follows UpdateShortCutWindow instead.
            refShortCutWindow = (ShortCutWindow)e.SCWindow;
            UpdateShortCutWindow();
            InformOtherWindowsCreated();
        }

        /// <summary>
        /// UI->App イベント : デバッグウィンドウが作られた
        /// </summary>
        public void Send__CreatedDBWindow(DebugWindow window)
        {
            // Carries only the window object; the handler keeps the reference and does nothing
            // else.
            UI2App_EventArgs__CreatedDBWindow e = new UI2App_EventArgs__CreatedDBWindow();      // イベントに紐づく e を作成
            e.Type = UI2App_EventArgs.EVENT_TYPE.CREATED_DEBUG;
            e.DBWindow = window;
            e.ProcFunc += UI2App_EventProc__CreatedDBWindow;            // Eventハンドラの登録

            PostUI2AppCommand(e);
        }

        /// <summary>
        /// UI->App ここから : デバッグウィンドウが作られた
        /// </summary>
        public void UI2App_EventProc__CreatedDBWindow(UI2App_EventArgs _e)
        {
            UI2App_EventArgs__CreatedDBWindow e = (UI2App_EventArgs__CreatedDBWindow)_e;

            refDebugWindow = (DebugWindow)e.DBWindow;
        }


        /// <summary>
        /// UI->App イベント : プロジェクト情報ウィンドウが作られた
        /// </summary>
        public void Send__CreatedPJWindow(ProjectInfoWindow window)
        {
            // Carries only the window object; the handler keeps the reference and does nothing
            // else.
            UI2App_EventArgs__CreatedPJWindow e = new UI2App_EventArgs__CreatedPJWindow();      // イベントに紐づく e を作成
            e.Type = UI2App_EventArgs.EVENT_TYPE.CREATED_PROJECT_INFO;
            e.PJWindow = window;
            e.ProcFunc += UI2App_EventProc__CreatedPJWindow;            // Eventハンドラの登録

            PostUI2AppCommand(e);
        }

        /// <summary>
        /// UI->App ここから : プロジェクト情報ウィンドウが作られた
        /// </summary>
        public void UI2App_EventProc__CreatedPJWindow(UI2App_EventArgs _e)
        {
            UI2App_EventArgs__CreatedPJWindow e = (UI2App_EventArgs__CreatedPJWindow)_e;

            refProjectInfoWindow = (ProjectInfoWindow)e.PJWindow;
        }


        /// <summary>
        /// UI->App イベント : メインウィンドウのサイズが変更された
        /// </summary>
        public void Send__ResizedMainWindow(uint width, uint height, uint left, uint top)
        {
            // Carries the new main window client rectangle without any window reference or handle.
            UI2App_EventArgs__ResizeMainWindow e = new UI2App_EventArgs__ResizeMainWindow();      // イベントに紐づく e を作成
            e.Type = UI2App_EventArgs.EVENT_TYPE.RESIZE_MAIN_WINDOW;
            e.Width = width;
            e.Height = height;
            e.Left = left;
            e.Top = top;
            e.ProcFunc += UI2App_EventProc__ResizeMainWindow;            // Eventハンドラの登録

            PostUI2AppCommand(e);
        }

        /// <summary>
        /// UI->App ここから: メインウィンドウのサイズが変更された
        /// </summary>
        public void UI2App_EventProc__ResizeMainWindow(UI2App_EventArgs _e)
        {
            UI2App_EventArgs__ResizeMainWindow e = (UI2App_EventArgs__ResizeMainWindow)_e;

            // Only the main window's four values change; the sprite palette, time table and parts
            // tree values are resent as last stored.
            mw_clirect_width = e.Width;
            mw_clirect_height = e.Height;
            mw_clirect_left = e.Left;
            mw_clirect_top = e.Top;

            // 各サブウィンドウのレイアウト調整して
            app_core.Post_ResizeWindows(mw_clirect_width, mw_clirect_height, mw_clirect_left, mw_clirect_top,
                ssp_clirect_width, ssp_clirect_height, ssp_clirect_left, ssp_clirect_top,
                ssp_winrect_width, ssp_winrect_height, ssp_winrect_left, ssp_winrect_top,
                tt_clirect_width, tt_clirect_height, tt_clirect_left, tt_clirect_top,
                pt_clirect_width, pt_clirect_height, pt_clirect_left, pt_clirect_top);
        }

        /// <summary>
        /// UI->App イベント : スプライトパレットウィンドウのサイズが変わった
        /// </summary>
        public void Send__ResizedSSPWindow(uint width, uint height, uint left, uint top)
        {
            // Carries the new sprite palette client rectangle; no window rectangle is sent with
            // it.
            UI2App_EventArgs__ResizeSSPWindow e = new UI2App_EventArgs__ResizeSSPWindow();      // イベントに紐づく e を作成
            e.Type = UI2App_EventArgs.EVENT_TYPE.RESIZE_SSP_WINDOW;
            e.Width = width;
            e.Height = height;
            e.Left = left;
            e.Top = top;
            e.ProcFunc += UI2App_EventProc__ResizeSSPWindow;            // Eventハンドラの登録

            PostUI2AppCommand(e);
        }

        /// <summary>
        /// UI->App ここから : スプライトパレットウィンドウのサイズが変わった
        /// </summary>
        public void UI2App_EventProc__ResizeSSPWindow(UI2App_EventArgs _e)
        {
            UI2App_EventArgs__ResizeSSPWindow e = (UI2App_EventArgs__ResizeSSPWindow)_e;

            // Updates the client rectangle only; the ssp_winrect values are resent to
            // Post_ResizeWindows unchanged.
            ssp_clirect_width = e.Width;
            ssp_clirect_height = e.Height;
            ssp_clirect_left = e.Left;
            ssp_clirect_top = e.Top;

            // 各サブウィンドウのレイアウト調整して
            app_core.Post_ResizeWindows(mw_clirect_width, mw_clirect_height, mw_clirect_left, mw_clirect_top,
                ssp_clirect_width, ssp_clirect_height, ssp_clirect_left, ssp_clirect_top,
                ssp_winrect_width, ssp_winrect_height, ssp_winrect_left, ssp_winrect_top,
                tt_clirect_width, tt_clirect_height, tt_clirect_left, tt_clirect_top,
                pt_clirect_width, pt_clirect_height, pt_clirect_left, pt_clirect_top);
        }

        /// <summary>
        /// UI->App イベント : メインウィンドウが閉じられた
        /// </summary>
        public void Send__CloseMainWindow()
        {
            // Carries no data. Like every other event, it waits in the queue until the next
            // ProcUI2AppCommands call.
            UI2App_EventArgs__CloseMainWindow e = new UI2App_EventArgs__CloseMainWindow();      // イベントに紐づく e を作成
            e.Type = UI2App_EventArgs.EVENT_TYPE.CLOSE_MAIN_WINDOW;
            e.ProcFunc += UI2App_EventProc__CloseMainWindow;

            PostUI2AppCommand(e);
        }

        /// <summary>
        /// UI->App ここから: メインウィンドウが閉じられた
        /// </summary>
        public void UI2App_EventProc__CloseMainWindow(UI2App_EventArgs _e)
        {
            UI2App_EventArgs__CloseMainWindow e = (UI2App_EventArgs__CloseMainWindow)_e;

            // Asks the core to release through Post_Release. The App-side window references and
            // init flags are left as they are.
            app_core.Post_Release();
        }


        /// <summary>
        /// UI->App イベント : UIウィンドウの移動/形状変更処理のために再描画指示
        /// </summary>
        public void Send__UpdateMainWindow()
        {
            // Carries no data; it only schedules the handler below for the next drain of the
            // queue.
            UI2App_EventArgs__UpdateMainWindow e = new UI2App_EventArgs__UpdateMainWindow();      // イベントに紐づく e を作成
            e.Type = UI2App_EventArgs.EVENT_TYPE.UPDATE_WINDOWS;
            e.ProcFunc += UI2App_EventProc__UpdateMainWindow;            // Eventハンドラの登録

            PostUI2AppCommand(e);
        }

        /// <summary>
        /// UI->App ここから: UIウィンドウの移動/形状変更処理のために再描画指示
        /// </summary>
        public void UI2App_EventProc__UpdateMainWindow(UI2App_EventArgs _e)
        {
            UI2App_EventArgs__UpdateMainWindow e = (UI2App_EventArgs__UpdateMainWindow)_e;

            // Unlike the other handlers, this one calls app_core.UpdateMainWindow directly rather
            // than a Post_ method.
            app_core.UpdateMainWindow();
        }


        /// <summary>
        /// UI->App : 背景設定値を更新
        /// </summary>
        public void Send__UpdateBGSetting(uint bg_color, uint mot_bg_color, uint mot_play_bg_color, uint combo_mot_play_bg_color, uint grid_color, uint sub_grid_color, uint pt_base_color, uint pt_glyph_color, uint tt_bg_color, bool grid_enable, bool sub_grid_enable, uint grid_step, uint sub_grid_step)
        {
            // Nine colour values and four grid values are copied into the event. The short fields
            // EG, ESG, GS and SGS receive grid_enable, sub_grid_enable, grid_step and
            // sub_grid_step, in that order.
            UI2App_EventArgs__UpdateBGSetting e = new UI2App_EventArgs__UpdateBGSetting();      // イベントに紐づく e を作成
            e.Type = UI2App_EventArgs.EVENT_TYPE.UPDATE_BG_SETTING;
            e.BGColor = bg_color;
            e.MotionBGColor = mot_bg_color;
            e.MotionPlayBGColor = mot_play_bg_color;
            e.ComboMotionPlayBGColor = combo_mot_play_bg_color;
            e.GridColor = grid_color;
            e.SubGridColor = sub_grid_color;
            e.PTBaseColor = pt_base_color;
            e.PTGlyphColor = pt_glyph_color;
            e.TTBGColor = tt_bg_color;
            e.EG = grid_enable;
            e.ESG = sub_grid_enable;
            e.GS = grid_step;
            e.SGS = sub_grid_step;
            e.ProcFunc += UI2App_EventProc__UpdateBGSetting;            // Eventハンドラの登録

            PostUI2AppCommand(e);
        }

        /// <summary>
        /// UI->App : 背景設定値を更新 ここから
        /// </summary>
        public void UI2App_EventProc__UpdateBGSetting(UI2App_EventArgs _e)
        {
            UI2App_EventArgs__UpdateBGSetting e = (UI2App_EventArgs__UpdateBGSetting)_e;
            // Arguments go out in the order they were packed: the nine colours, then the two
            // enable flags, then the two steps.
            app_core.Post_BGSetting(e.BGColor, e.MotionBGColor, e.MotionPlayBGColor, e.ComboMotionPlayBGColor, e.GridColor, e.SubGridColor, e.PTBaseColor, e.PTGlyphColor, e.TTBGColor, e.EG, e.ESG, e.GS, e.SGS);
        }


        /// <summary>
        /// UI->App : UI側でモーション表示倍率に変更があった場合に更新
        /// </summary>
        public void Send__UpdateViewSetting(double view_zoom, double view_pos_x, double view_pos_y, bool b_grid_view_on, bool b_bone_link_view)
        {
            // Values arrive as double and are stored as double; narrowing to float happens only in
            // the handler.
            UI2App_EventArgs__UpdateViewSetting e = new UI2App_EventArgs__UpdateViewSetting();      // イベントに紐づく e を作成
            e.Type = UI2App_EventArgs.EVENT_TYPE.UPDATE_VIEW_SETTING;
            e.fViewZoom = view_zoom;
            e.fViewPosX = view_pos_x;
            e.fViewPosY = view_pos_y;
            e.bGridViewOn = b_grid_view_on;
            e.bBoneLinkView = b_bone_link_view;
            e.ProcFunc += UI2App_EventProc__UpdateViewSetting;            // Eventハンドラの登録

            PostUI2AppCommand(e);
        }

        /// <summary>
        /// UI->App : UI側でモーション表示倍率に変更があった場合に更新 ココから
        /// </summary>
        public void UI2App_EventProc__UpdateViewSetting(UI2App_EventArgs _e)
        {
            UI2App_EventArgs__UpdateViewSetting e = (UI2App_EventArgs__UpdateViewSetting)_e;
            // Casting each double to float keeps roughly seven significant digits: a zoom of
            // 1.23456789 reaches Post_UpdateViewSetting as about 1.2345679. Values beyond the
            // float range become infinity.
            app_core.Post_UpdateViewSetting((float)e.fViewZoom, (float)e.fViewPosX, (float)e.fViewPosY, e.bGridViewOn, e.bBoneLinkView);
        }

    }
}
