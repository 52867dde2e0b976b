/*
 * Passes commands between the UI windows and the application core through queued event-args
 * objects, in both directions. For UI to App, a Send method fills an args object, attaches the
 * matching handler to ProcFunc and hands it to PostUI2AppCommand. When that queue is processed,
 * the handler reads the args (usually casting them back to their concrete type) and forwards the
 * values to app_core or to App fields. For App to UI, InitializeApp2UICommand must run first to
 * build a lock and two lists; PostApp2UICommand appends to the list chosen by the write index.
 * ProcApp2UICommands flips that index and runs the queued handlers from the other list, and the
 * handlers here forward the data to one or more windows through freshly built notifier objects.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using RENMETEC;

namespace RENMETEC
{
    /// <summary>
    /// App.xaml の相互作用ロジック
    /// </summary>
    public partial class App : System.Windows.Application
    {
        /// <summary>
        /// UVEditor作成依頼情報の発行
        /// </summary>
        /// <param name="uve"></param>
        /// <param name="p0"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="left"></param>
        /// <param name="top"></param>
        public void Send__CreatedUVEWindow(UVEdit uve, IntPtr p0, UInt32 width, UInt32 height, UInt32 left, UInt32 top)
        {
            // The window reference, native handle and rectangle are only copied into the args
            // here; the App fields keep their old values until the queued command is handled.
            UI2App_EventArgs__CreatedUVEWindow w2m_e = new UI2App_EventArgs__CreatedUVEWindow();
            w2m_e.Type = UI2App_EventArgs.EVENT_TYPE.CREATED_UV_EDITOR;
            w2m_e.UVEWindow = uve;
            w2m_e.hWnd = p0;
            w2m_e.Width = width;
            w2m_e.Height = height;
            w2m_e.Left = left;
            w2m_e.Top = top;
            // The handler attached to ProcFunc decides which method processes this object, and
            // that handler casts to UI2App_EventArgs__CreatedUVEWindow. Pairing it with an args
            // object of another type would throw InvalidCastException when the queue is processed.
            w2m_e.ProcFunc += new UI2App_EventArgs.PROC_FUNC(this.UI2App_EventProc__CreatedUVEWindow);
            //UI to App に送って後で処理．
            PostUI2AppCommand(w2m_e);
        }

        /// <summary>
        /// UVEWindow作成情報の受け取り
        /// </summary>
        /// <param name="_e"></param>
        public void UI2App_EventProc__CreatedUVEWindow(UI2App_EventArgs _e)
        {
            // Runs when the queued creation command is handled. It marks the UV editor window as
            // initialised, keeps its reference and handle, stores its rectangle in the ssp_winrect
            // fields, and then requests engine initialization.
            UI2App_EventArgs__CreatedUVEWindow e = (UI2App_EventArgs__CreatedUVEWindow)_e;
            this.b_flg_init_uvewindow = true;
            this.refUVEditor = (UVEdit)e.UVEWindow;
            this.nativePtr5 = e.hWnd;
            //this.width　はグローバルに入らないと新規はウィンドウだとensureCurrentGLでエラー．
            this.ssp_winrect_width = e.Width;
            this.ssp_winrect_height = e.Height;
            this.ssp_winrect_left = e.Left;
            this.ssp_winrect_top = e.Top;
            // Called last, so every field above already holds the new window's reference, handle
            // and rectangle when the request is made.
            this.RequestInitializeEngine();
        }

        /// <summary>
        /// UVEditorをリサイズした場合の連絡．
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="left"></param>
        /// <param name="top"></param>
        public void Send__ResizedUVEWindow(UInt32 width, UInt32 height, UInt32 left, UInt32 top)
        {
            // Unlike the creation command, this carries only the new rectangle and no window
            // reference or handle.
            UI2App_EventArgs__ResizeUVEWindow w2m_e = new UI2App_EventArgs__ResizeUVEWindow();
            w2m_e.Type = UI2App_EventArgs.EVENT_TYPE.RESIZE_UVE_WINDOW;
            w2m_e.Width = width;
            w2m_e.Height = height;
            w2m_e.Left = left;
            w2m_e.Top = top;
            w2m_e.ProcFunc += new UI2App_EventArgs.PROC_FUNC(this.UI2App_EventProc__ResizeUVEWindow);
            PostUI2AppCommand(w2m_e);

        }

        /// <summary>
        /// Applies a queued resize. Only the four ssp_winrect fields change here; the main window,
        /// ssp client, tt client and pt client rectangles are resent with whatever values they last
        /// held. As a result, app_core receives all five rectangles in a single call.
        /// </summary>
        public void UI2App_EventProc__ResizeUVEWindow(UI2App_EventArgs _e)
        {
            //ウィンドウのサイズ変更をUI to app に登録してGL描画側を制御する．
            UI2App_EventArgs__ResizeUVEWindow e = (UI2App_EventArgs__ResizeUVEWindow)_e;
            this.ssp_winrect_width = e.Width;
            this.ssp_winrect_height = e.Height;
            this.ssp_winrect_left = e.Left;
            this.ssp_winrect_top = e.Top;
            // Arguments are positional groups of width, height, left and top, for mw_clirect,
            // ssp_clirect, ssp_winrect, tt_clirect and pt_clirect in that order. Reordering a
            // group here would hand one rectangle's values to another parameter slot.
            app_core.Post_ResizeWindows(this.mw_clirect_width, this.mw_clirect_height, this.mw_clirect_left, this.mw_clirect_top, this.ssp_clirect_width, this.ssp_clirect_height, this.ssp_clirect_left, this.ssp_clirect_top, this.ssp_winrect_width, this.ssp_winrect_height, this.ssp_winrect_left, this.ssp_winrect_top, this.tt_clirect_width, this.tt_clirect_height, this.tt_clirect_left, this.tt_clirect_top, this.pt_clirect_width, this.pt_clirect_height, this.pt_clirect_left, this.pt_clirect_top);


        }

        /// <summary>
        /// UI to Appイベント UVWindow側のデータを変更する．
        /// </summary>
        /// <param name="new_name"></param>
        public void Send__UVEChangeMeshedImageSelection(string new_name)
        {
            // The name is passed through without any check, so a null or empty name reaches
            // Post_UVEChangeMeshedImageSelection as it was given.
            UI2App_EventArgs__UVEChangeMeshedImageSelection w2m_e = new UI2App_EventArgs__UVEChangeMeshedImageSelection();
            w2m_e.Type = UI2App_EventArgs.EVENT_TYPE.UVE_CHANGE_MESHED_IMAGE_SELECTION;
            w2m_e.NewSelectionSpriteName = new_name;
            w2m_e.ProcFunc += new UI2App_EventArgs.PROC_FUNC(this.UI2App_EventProc__UVEChangeMeshedImageSelection);
            PostUI2AppCommand(w2m_e);
        }

        /// <summary>
        /// UI to App 対象の画像選択の変更
        /// </summary>
        /// <param name="_e"></param>
        public void UI2App_EventProc__UVEChangeMeshedImageSelection(UI2App_EventArgs _e)
        {
            // Forwards the name captured when the command was queued, not any selection made
            // between queuing and handling.
            UI2App_EventArgs__UVEChangeMeshedImageSelection e = (UI2App_EventArgs__UVEChangeMeshedImageSelection)_e;
            app_core.Post_UVEChangeMeshedImageSelection(e.NewSelectionSpriteName);
        }

        /// <summary>
        /// UI to App 閲覧情報の更新 （コントロール用)
        /// </summary>
        /// <param name="view_zoom"></param>
        /// <param name="view_pos_x"></param>
        /// <param name="view_pos_y"></param>
        public void Send__UpdateUVEViewSetting(double view_zoom, double view_pos_x, double view_pos_y)
        {
            // The view values stay double while queued and are narrowed to float only in the
            // handler.
            UI2App_EventArgs__UpdateUVEViewSetting w2m_e = new UI2App_EventArgs__UpdateUVEViewSetting();
            w2m_e.Type = UI2App_EventArgs.EVENT_TYPE.UPDATE_UVE_VIEW_SETTING;

            w2m_e.fViewZoom = view_zoom;
            w2m_e.fViewPosX = view_pos_x;
            w2m_e.fViewPosY = view_pos_y;

            w2m_e.ProcFunc += new UI2App_EventArgs.PROC_FUNC(this.UI2App_EventProc__UpdateUVEViewSetting);
            PostUI2AppCommand(w2m_e);
        }

        /// <summary>
        /// UI to App
        /// uv editor側の情報を更新する．(コントロール用)
        /// </summary>
        /// <param name="_e"></param>
        public void UI2App_EventProc__UpdateUVEViewSetting(UI2App_EventArgs _e)
        {
            UI2App_EventArgs__UpdateUVEViewSetting e = (UI2App_EventArgs__UpdateUVEViewSetting)_e;
            // Each double is cast to float, which keeps about seven significant digits. For
            // example, a zoom of 1.0000000001 reaches app_core as 1.0f.
            app_core.Post_UVE_UpdateViewSetting((float)e.fViewZoom, (float)e.fViewPosX, (float)e.fViewPosY);
        }

        /// <summary>
        /// UI to App
        /// resetボタンといれて。
        /// </summary>
        public void Send__UVE_ResetUVVertices()
        {
            // The reset command carries nothing but its type and handler.
            UI2App_EventArgs__UVE_ResetUVVertices w2m_e = new UI2App_EventArgs__UVE_ResetUVVertices();
            w2m_e.Type = UI2App_EventArgs.EVENT_TYPE.UVE_RESET_VERTICES;
            w2m_e.ProcFunc += new UI2App_EventArgs.PROC_FUNC(UI2App_EventProc__UVE_ResetUVVertices);
            PostUI2AppCommand(w2m_e);
        }
        /// <summary>
        /// UIからAppのコマンドを処理します．
        /// </summary>
        /// <param name="_e"></param>
        public void UI2App_EventProc__UVE_ResetUVVertices(UI2App_EventArgs _e)
        {
            // The args object is not read, because the reset call takes no parameters.
            app_core.Post_UVE_ResetUVVertices();
        }
        /// <summary>
        /// UI To appイベント：　分割数の変更要求
        /// </summary>
        /// <param name="div_count_x"></param>
        /// <param name="div_count_y"></param>
        /// <param name="insert_pos_x"></param>
        /// <param name="insert_pos_y"></param>
        public void Send__UVE_ChangeDivCount(uint div_count_x, uint div_count_y, uint insert_pos_x, uint insert_pos_y)
        {

            // All four values are captured in one args object, so they reach app_core together in
            // a single Post_UVE_ChangeDivCount call rather than as separate updates.
            UI2App_EventArgs__UVE_ChangeDivCount w2m_e = new UI2App_EventArgs__UVE_ChangeDivCount();
            w2m_e.Type = UI2App_EventArgs.EVENT_TYPE.UVE_CHANGE_MESH_DIV_COUNT;
            w2m_e.DivCount_X = div_count_x;
            w2m_e.DivCount_Y = div_count_y;
            w2m_e.InsertPos_X = insert_pos_x;
            w2m_e.InsertPos_Y = insert_pos_y;
            w2m_e.ProcFunc += new UI2App_EventArgs.PROC_FUNC(this.UI2App_EventProc__UVE_ChangeDivCount);
            PostUI2AppCommand(w2m_e);
        }

        /// <summary>
        /// UI To appイベント：　分割数の変更要求
        /// </summary>
        /// <param name="_e"></param>
        public void UI2App_EventProc__UVE_ChangeDivCount(UI2App_EventArgs _e)
        {
            UI2App_EventArgs__UVE_ChangeDivCount e = (UI2App_EventArgs__UVE_ChangeDivCount)_e;
            // Counts and insert positions are forwarded unchanged; zero counts or positions beyond
            // the counts are not checked here.
            app_core.Post_UVE_ChangeDivCount(e.DivCount_X, e.DivCount_Y, e.InsertPos_X, e.InsertPos_Y);
        }
        /// <summary>
        /// EVENT: ユーザー変更テキストボックスの値をUIからAppに送る．
        /// </summary>
        /// <param name="value_type"></param>
        /// <param name="value"></param>
        public void Send__UVE_SetTextValue(uint value_type, object value)
        {
            // Value is typed object, so whatever the caller boxes is queued without conversion.
            // Nothing here checks that ValueType matches the runtime type of Value.
            UI2App_EventArgs__UVE_SetTextValue w2m_e = new UI2App_EventArgs__UVE_SetTextValue();
            w2m_e.Type = UI2App_EventArgs.EVENT_TYPE.UVE_SET_TEXT_VALUE;
            w2m_e.ValueType = value_type;
            w2m_e.Value = value;
            w2m_e.ProcFunc += new UI2App_EventArgs.PROC_FUNC(this.UI2App_EventProc__UVE_SetTextValue);
            PostUI2AppCommand(w2m_e);
        }

        /// <summary>
        /// Hands the type number and the boxed value to app_core exactly as they were queued.
        /// </summary>
        public void UI2App_EventProc__UVE_SetTextValue(UI2App_EventArgs _e)
        {
            UI2App_EventArgs__UVE_SetTextValue e = (UI2App_EventArgs__UVE_SetTextValue)_e;
            app_core.Post_UVE_SetTextValue(e.ValueType, e.Value);
        }

        /// <summary>
        /// Queues an integer for Post_UVE_SetSubMeshIPType; the handler attached to ProcFunc, not
        /// the Type value, decides where it is delivered.
        /// </summary>
        public void Send__UVE_SetSubMeshIPType(int value)
        {
            UI2App_EventArgs__UVE_SetSubMeshIPType w2m_e = new UI2App_EventArgs__UVE_SetSubMeshIPType();
            w2m_e.Type = UI2App_EventArgs.EVENT_TYPE.UVE_SET_TEXT_VALUE;
            w2m_e.Value = value;
            w2m_e.ProcFunc += new UI2App_EventArgs.PROC_FUNC(this.UI2App_EventProc__UVE_SetSubMeshIPType);
            PostUI2AppCommand(w2m_e);
        }
        public void UI2App_EventProc__UVE_SetSubMeshIPType(UI2App_EventArgs _e)
        {
            UI2App_EventArgs__UVE_SetSubMeshIPType e = (UI2App_EventArgs__UVE_SetSubMeshIPType)_e;
            // The int is forwarded as queued, with no range check.
            app_core.Post_UVE_SetSubMeshIPType(e.Value);
        }

        /// <summary>
        /// Captures one mouse sample from the UV editor: float coordinates for the pointer and the
        /// drag start, plus booleans for movement, drag, left button, Shift and Ctrl.
        /// </summary>
        public void Send__UVE_MouseMove(bool b_move, float mouse_x, float mouse_y, float drag_begin_x, float drag_begin_y, bool now_drag, bool left_down, bool shift_down, bool ctrl_down)
        {
            UI2App_EventArgs__UVE_MouseMove w2m_e = new UI2App_EventArgs__UVE_MouseMove();
            w2m_e.Type = UI2App_EventArgs.EVENT_TYPE.UVE_MOUSE_MOVE;
            w2m_e.bMove = b_move;
            w2m_e.MouseX = mouse_x;
            w2m_e.MouseY = mouse_y;
            w2m_e.DragBeginX = drag_begin_x;
            w2m_e.DragBeginY = drag_begin_y;
            w2m_e.bShift = shift_down;
            w2m_e.bCtrl = ctrl_down;
            w2m_e.bNowDrag = now_drag;
            w2m_e.bLeftDown = left_down;
            w2m_e.ProcFunc += new UI2App_EventArgs.PROC_FUNC(this.UI2App_EventProc__UVE_MouseMove);
            PostUI2AppCommand(w2m_e);
        }

        public void UI2App_EventProc__UVE_MouseMove(UI2App_EventArgs _e)
        {
            UI2App_EventArgs__UVE_MouseMove e = (UI2App_EventArgs__UVE_MouseMove)_e;
            // Each float coordinate is converted to UInt32 by truncation toward zero, so 12.7
            // becomes 12. Negative or NaN coordinates have no specified result in this unchecked
            // conversion. The flags are also passed in a different order from the Send method:
            // bNowDrag and bLeftDown come before bShift and bCtrl.
            app_core.Post_UVE_MouseMove(e.bMove, (UInt32)e.MouseX, (UInt32)e.MouseY, (UInt32)e.DragBeginX, (UInt32)e.DragBeginY, e.bNowDrag, e.bLeftDown, e.bShift, e.bCtrl);
        }
        /// <summary>
        /// Queues a rename of the meshed image; the handler forwards the string unchanged to
        /// Post_SetMeshedImageName.
        /// </summary>
        public void Send__SetMeshedImageName(string new_name)
        {
            UI2App_EventArgs__SetMeshedImageName w2m_e = new UI2App_EventArgs__SetMeshedImageName();
            w2m_e.Type = UI2App_EventArgs.EVENT_TYPE.SET_MESHED_IMAGE_NAME;
            w2m_e.NewMeshedImageName = new_name;
            w2m_e.ProcFunc += new UI2App_EventArgs.PROC_FUNC(this.UI2App_EventProc__SetMeshedImageName);
            PostUI2AppCommand(w2m_e);
        }

        public void UI2App_EventProc__SetMeshedImageName(UI2App_EventArgs _e)
        {
            UI2App_EventArgs__SetMeshedImageName e = (UI2App_EventArgs__SetMeshedImageName)_e;
            app_core.Post_SetMeshedImageName(e.NewMeshedImageName);
        }
        /// <summary>
        /// ApplyMeshedImageWeightParams
        /// ボーンからユーザーに送られた入力を適応する．
        /// </summary>
        public void Send__ApplyMeshedImageWeightParams(List<MESHED_IMAGE_POINT_ATTACHED_BONE_INFO> a_weights, List<string> a_attached_bone_names)
        {
            // Both lists are stored by reference, not copied. If the caller changes them after
            // this call, app_core sees those changes when the command is handled.
            UI2App_EventArgs__ApplyMeshedImageWeightParams w2m_e = new UI2App_EventArgs__ApplyMeshedImageWeightParams();
            w2m_e.Type = UI2App_EventArgs.EVENT_TYPE.APPLY_MESHED_IMAGE_WEIGHT_PARAMS;
            w2m_e.aWeights = a_weights;
            w2m_e.aAttachedBoneNames = a_attached_bone_names;
            w2m_e.ProcFunc += new UI2App_EventArgs.PROC_FUNC(this.UI2App_EventProc__ApplyMeshedImageWeightParams);
            PostUI2AppCommand(w2m_e);
        }

        public void UI2App_EventProc__ApplyMeshedImageWeightParams(UI2App_EventArgs _e)
        {
            UI2App_EventArgs__ApplyMeshedImageWeightParams e = (UI2App_EventArgs__ApplyMeshedImageWeightParams)_e;
            // The same list instances the caller passed in are handed on to app_core.
            app_core.Post_ApplyMeshedImageWeightParams(e.aWeights, e.aAttachedBoneNames);
        }
        /// <summary>
        /// EVENT_BONE_CELL_FOCUS
        /// 骨側でフォーカスの対象がかわったとき.
        /// アプリケーションにて通知してUI側でボーンの項目の表示を更新する．
        /// </summary>
        /// <param name="bone_name"></param>
        public void Send__UVEBoneCellFocus(string bone_name)
        {
            // Only the newly focused bone name is captured for the queued command.
            UI2App_EventArgs__UVEBoneCellFocus w2m_e = new UI2App_EventArgs__UVEBoneCellFocus();
            w2m_e.Type = UI2App_EventArgs.EVENT_TYPE.APPLY_MESHED_IMAGE_WEIGHT_PARAMS;
            w2m_e.BoneName = bone_name;
            w2m_e.ProcFunc += new UI2App_EventArgs.PROC_FUNC(this.UI2App_EventProc__UVEBoneCellFocus);
            PostUI2AppCommand(w2m_e);
        }
        /// <summary>
        /// UI to Appイベント　フォーカスの対象のボーンが変更になった
        /// </summary>
        /// <param name="_e"></param>
        public void UI2App_EventProc__UVEBoneCellFocus(UI2App_EventArgs _e)
        {
            UI2App_EventArgs__UVEBoneCellFocus e = (UI2App_EventArgs__UVEBoneCellFocus)_e;
            // The bone name goes to app_core unchanged, including null or empty names.
            app_core.Post_UVEBoneCellFocus(e.BoneName);
        }
        public void Send__RequestInformMeshedImageParamsForUVE(List<MESHED_IMAGE_POINT_ATTACHED_BONE_INFO> a_weights, List<string> a_attached_bone_names)
        {
            // Queues a request that the handler turns into a Post_InformMeshedImageParamsForUVE
            // call with no arguments.
            UI2App_EventArgs__RequestInformMeshedImageParamsForUVE w2m_e = new UI2App_EventArgs__RequestInformMeshedImageParamsForUVE();
            w2m_e.Type = UI2App_EventArgs.EVENT_TYPE.APPLY_MESHED_IMAGE_WEIGHT_PARAMS;
            w2m_e.ProcFunc += new UI2App_EventArgs.PROC_FUNC(this.UI2App_EventProc__RequestInformMeshedImageParamsForUVE);
            PostUI2AppCommand(w2m_e);
        }

        public void UI2App_EventProc__RequestInformMeshedImageParamsForUVE(UI2App_EventArgs _e)
        {
            UI2App_EventArgs__RequestInformMeshedImageParamsForUVE e = (UI2App_EventArgs__RequestInformMeshedImageParamsForUVE)_e;
            app_core.Post_InformMeshedImageParamsForUVE();
        }

        public void Send__ReplaceUVEImage()
        {
            // Queues a request that the handler turns into a Post_ReplaceUVEImage call with no
            // arguments.
            UI2App_EventArgs__ReplaceUVEImage w2m_e = new UI2App_EventArgs__ReplaceUVEImage();
            w2m_e.Type = UI2App_EventArgs.EVENT_TYPE.APPLY_MESHED_IMAGE_WEIGHT_PARAMS;
            w2m_e.ProcFunc += new UI2App_EventArgs.PROC_FUNC(this.UI2App_EventProc__ReplaceUVEImage);
            PostUI2AppCommand(w2m_e);
        }

        public void UI2App_EventProc__ReplaceUVEImage(UI2App_EventArgs _e)
        {
            UI2App_EventArgs__ReplaceUVEImage e = (UI2App_EventArgs__ReplaceUVEImage)_e;
            app_core.Post_ReplaceUVEImage();
        }

        #region APP->UI
        //------------------------------------------------------------------------------
        //  以下Appから(スレッドから)UIスレッド(Main/Sprite Palette等)へのコマンド
        //------------------------------------------------------------------------------

        /// <summary>
        /// APP to UIイベントのイニシャライズ.
        /// </summary>
        public void InitializeApp2UICommand()
        {
            //必要な変数の初期化です.
            app2ui_command_list_lock = new object();
            app2ui_command_list_write_index = 0;
            // The two lists form a double buffer. Producers append to the list at the write index
            // while the consumer drains the other list, so the index stays 0 or 1. Post and Proc
            // both use these fields, so this method must run before either of them.
            app2ui_command_list = new List<App2UI_EventArgs>[2];
            //リストを生成する.
            app2ui_command_list[0] = new List<App2UI_EventArgs>();
            app2ui_command_list[1] = new List<App2UI_EventArgs>();
        }

        /// <summary>
        /// APPからUIにイベントを送る
        /// </summary>
        /// <param name="e"></param>
        public void PostApp2UICommand(App2UI_EventArgs e)
        {
            // The Monitor.Enter overload with a ref bool sets b2 only once the lock is actually
            // held. The finally block therefore calls Exit only for a lock that was entered, even
            // if an exception interrupts Enter.
            bool b2 = false;
            System.Object obj = null;
            try
            {
                // Appending under the lock keeps it from racing with the index flip in
                // ProcApp2UICommands; each event lands in whichever list is current at that
                // moment.
                Monitor.Enter(obj = app2ui_command_list_lock, ref b2);
                //リングバッファを使用してアクセスを分割する．
                app2ui_command_list[app2ui_command_list_write_index].Add(e);
            }
            finally
            {
                if (b2)
                {
                    Monitor.Exit(obj);
                }
            }
        }

        /// <summary>
        /// APPからUIからのAppへのイベント発行を受け取る
        /// 別スレッドです
        /// </summary>
        public void ProcApp2UICommands()
        {
            //リングバッファを使って送り側をかえる。
            bool b2 = false;
            // The lock is held only for the flip. Example: with the index at 0, earlier posts sit
            // in list 0; the flip sets it to 1, new posts go to list 1, and list 0 (index ^ 1) is
            // drained below without the lock.
            System.Object obj = null;
            try
            {
                Monitor.Enter(obj = app2ui_command_list_lock, ref b2);
                //リングバッファを使用してアクセスを分割する．
                app2ui_command_list_write_index ^= 1;

            }
            finally
            {
                if (b2)
                {
                    Monitor.Exit(obj);
                }
            }

            //ロックせずに送り側のバッファを参照して処理する。
            foreach (App2UI_EventArgs e in app2ui_command_list[(app2ui_command_list_write_index ^ 1)])
            {
                // Handlers run in posting order. An event posted while this loop runs, including
                // one posted by a handler, goes to the other list and waits for the next call.
                // Afterwards the drained list is cleared so it is empty when a later flip makes it
                // the write list. If a handler throws, the clear is skipped and the whole list
                // stays filled.
                e.Proc(e);
            }

            //送り側のバッファの処理が完了したらクリアして次のターンを受け取れるようにしておく。
            app2ui_command_list[(app2ui_command_list_write_index ^ 1)].Clear();

        }

        /// <summary>
        /// APP to UI
        /// スプライト一覧の更新依頼を送る
        /// </summary>
        /// <param name="sprites"></param>
        /// <param name="current_sprite"></param>
        public void Send__UpdateSpriteList(string[] sprites, string current_sprite, uint width, uint height)
        {
            App2UI_EventArgs__UpdateSpriteList m2p_e = new App2UI_EventArgs__UpdateSpriteList();
            m2p_e.Type = App2UI_EventArgs.EVENT_TYPE.UPDATE_SPRITE_LIST;

            // The array is cloned so the queued event holds its own shallow copy, and later
            // element changes in the caller's array do not reach the UI. String Clone returns the
            // same immutable instance. A null sprites or current_sprite throws here, before
            // anything is queued.
            m2p_e.SpriteNames = (string[])sprites.Clone();
            m2p_e.CurrentSpriteName = (string)current_sprite.Clone();

            m2p_e.CurrentSpriteImageWidth = width;
            m2p_e.CurrentSpriteImageHeight = height;

            m2p_e.ProcFunc += new App2UI_EventArgs.PROC_FUNC(this.App2UI_EventProc__UpdateSpriteList);

            this.PostApp2UICommand(m2p_e);
        }


        /// <summary>
        /// Sprite Palette用
        /// スプライトパレットビューへスプライトリストの更新を依頼
        /// </summary>
        /// <param name="_e"></param>
        public void App2UI_EventProc__UpdateSpriteList(App2UI_EventArgs _e)
        {
            // Sends two notifications to the sprite palette in order: first the name list with the
            // current selection, then the current image size. Each goes through its own notifier
            // bound to refSpritePalette.N2SPPEventProc, which must be set before the queue is
            // processed.
            App2UI_EventArgs__UpdateSpriteList e = (App2UI_EventArgs__UpdateSpriteList)_e;

            //Sprite Paletteへの参照を作成する。
            NortifyToSpritePalette nts = new NortifyToSpritePalette();
            nts._N2SPPEvent += new NortifyToSpritePalette.N2SPP_Event(this.refSpritePalette.N2SPPEventProc);
            nts.Send__UpdateSpriteList(e.SpriteNames, e.CurrentSpriteName);
            NortifyToSpritePalette nts2 = new NortifyToSpritePalette();
            nts2._N2SPPEvent += new NortifyToSpritePalette.N2SPP_Event(this.refSpritePalette.N2SPPEventProc);
            nts2.Send__InformCurrentSpriteSize(e.CurrentSpriteImageWidth, e.CurrentSpriteImageHeight);

        }

        /// <summary>
        /// APP to UI
        /// スプライトパレットビューへスプライトの画像サイズを情報を送ります．
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        public void Send__InformCurrentSpriteSize(uint width, uint height)
        {
            // Carries only the size, without the list update that Send__UpdateSpriteList also
            // sends.
            App2UI_EventArgs__InformCurrentSpriteSize m2p_e = new App2UI_EventArgs__InformCurrentSpriteSize();
            m2p_e.Type = App2UI_EventArgs.EVENT_TYPE.INFORM_CURRENT_SPRITE_SIZE;

            m2p_e.CurrentSpriteImageWidth = width;
            m2p_e.CurrentSpriteImageHeight = height;

            m2p_e.ProcFunc += new App2UI_EventArgs.PROC_FUNC(this.App2UI_EventProc__InformCurrentSpriteSize);

            this.PostApp2UICommand(m2p_e);
        }

        /// <summary>
        /// Sprite Palette用
        /// オブジェクトに選択中のスプライトの情報を伝える
        /// </summary>
        /// <param name="_e"></param>
        public void App2UI_EventProc__InformCurrentSpriteSize(App2UI_EventArgs _e)
        {
            App2UI_EventArgs__InformCurrentSpriteSize e = (App2UI_EventArgs__InformCurrentSpriteSize)_e;
            // Performs the same size notification as the second half of
            // App2UI_EventProc__UpdateSpriteList.
            NortifyToSpritePalette nts2 = new NortifyToSpritePalette();
            nts2._N2SPPEvent += new NortifyToSpritePalette.N2SPP_Event(this.refSpritePalette.N2SPPEventProc);
            nts2.Send__InformCurrentSpriteSize(e.CurrentSpriteImageWidth, e.CurrentSpriteImageHeight);
        }


        /// <summary>
        /// Sprite Palette用
        /// スプライトパレットへ値を伝える
        /// </summary>
        /// <param name="value"></param>
        public void Send__InformSpritePaletteProc(uint value)
        {
            // The uint is carried unchanged and delivered to
            // NortifyToSpritePalette.Send__InformProc when the command is handled.
            App2UI_EventArgs__InformSpritePaletteProc m2p_e = new App2UI_EventArgs__InformSpritePaletteProc();
            m2p_e.Type = App2UI_EventArgs.EVENT_TYPE.INFORM_CURRENT_SPRITE_SIZE;

            m2p_e.Value = value;

            m2p_e.ProcFunc += new App2UI_EventArgs.PROC_FUNC(this.App2UI_EventProc__InformSpritePaletteProc);

            this.PostApp2UICommand(m2p_e);
        }

        /// <summary>
        /// Sprite Palette用
        /// スプライトパレットへ値を伝える
        /// </summary>
        /// <param name="_e"></param>
        public void App2UI_EventProc__InformSpritePaletteProc(App2UI_EventArgs _e)
        {
            App2UI_EventArgs__InformSpritePaletteProc e = (App2UI_EventArgs__InformSpritePaletteProc)_e;
            NortifyToSpritePalette nts2 = new NortifyToSpritePalette();
            nts2._N2SPPEvent += new NortifyToSpritePalette.N2SPP_Event(this.refSpritePalette.N2SPPEventProc);
            nts2.Send__InformProc(e.Value);
        }

        /// <summary>
        /// App to UI
        ///  最終初期化処理を呼ぶ
        /// </summary>
        public void Send__InitializeLastPhase()
        {
            // Carries no data; when handled, it tells the main window to run Initialize_LashPhase.
            App2UI_EventArgs__InitializeLastPhase m2p_e = new App2UI_EventArgs__InitializeLastPhase();
            m2p_e.Type = App2UI_EventArgs.EVENT_TYPE.INITIALIZE_LASTPHASE;
            m2p_e.ProcFunc += new App2UI_EventArgs.PROC_FUNC(this.App2UI_EventProc__InitializeLastPhase);
            this.PostApp2UICommand(m2p_e);
        }
        /// <summary>
        /// App to UIイベント 最終初期化処理.
        /// </summary>
        /// <param name="_e"></param>
        public void App2UI_EventProc__InitializeLastPhase(App2UI_EventArgs _e)
        {
            App2UI_EventArgs__InitializeLastPhase e = (App2UI_EventArgs__InitializeLastPhase)_e;
            //Main Window側に通知する.
            NortifyToMainWindow nts = new NortifyToMainWindow();
            // A new notifier is built and bound to refMainWindow on every call, so refMainWindow
            // must be set before this command is processed.
            nts._N2MEvent += new NortifyToMainWindow.N2M_Event(this.refMainWindow.N2MEventProc);
            nts.Initialize_LashPhase();

        }


        /// <summary>
        /// パーツリストの更新を送る
        /// </summary>
        /// <param name="parts_tree"></param>
        /// <param name="str_changed_name_parts_old"></param>
        /// <param name="str_changed_name_parts_new"></param>
        public void Send__UpdatePartsList(PARTS_TREE_PARAMS parts_tree, string str_changed_name_parts_old, string str_changed_name_parts_new)
        {
            // The parts tree and the old and new part names are stored as given; the handler
            // passes all three to the parts tree window in one Request_UpdateList call.
            App2UI_EventArgs__UpdatePartsList m2p_e = new App2UI_EventArgs__UpdatePartsList();
            m2p_e.Type = App2UI_EventArgs.EVENT_TYPE.UPDATE_PARTS_LIST;

            m2p_e.PartsList = parts_tree;
            m2p_e.strChangedNameParts_Old = str_changed_name_parts_old;
            m2p_e.strChangedNameParts_New = str_changed_name_parts_new;
            m2p_e.ProcFunc += new App2UI_EventArgs.PROC_FUNC(this.App2UI_EventProc__UpdatePartsList);
            this.PostApp2UICommand(m2p_e);

        }

        public void App2UI_EventProc__UpdatePartsList(App2UI_EventArgs _e)
        {
            App2UI_EventArgs__UpdatePartsList e = (App2UI_EventArgs__UpdatePartsList)_e;
            NortifyToPartsTree nts = new NortifyToPartsTree();
            // refPartsTreeWindow must be set before this runs, because its N2PTEventProc is bound
            // to the new notifier.
            nts._N2PTEvent += new NortifyToPartsTree.N2PT_Event(this.refPartsTreeWindow.N2PTEventProc);
            nts.Request_UpdateList(e.PartsList, e.strChangedNameParts_Old, e.strChangedNameParts_New);
        }
        //Time Table関係
        /// <summary>
        /// タイムテーブルのリストの更新を送る
        /// </summary>
        /// <param name="motion_names"></param>
        /// <param name="focus_name"></param>
        public void Send__UpdateTimeTableMotionList(List<string> motion_names, string focus_name)
        {
            App2UI_EventArgs__UpdateTimeTableMotionList m2p_e = new App2UI_EventArgs__UpdateTimeTableMotionList();
            m2p_e.Type = App2UI_EventArgs.EVENT_TYPE.UPDATE_TIME_TABLE_MOTION_LIST;

            // The motion name list is stored by reference, so changes the caller makes before the
            // command is handled are what the time table receives.
            m2p_e.aMotionNames = motion_names;
            m2p_e.FocusName = focus_name;

            m2p_e.ProcFunc += new App2UI_EventArgs.PROC_FUNC(this.App2UI_EventProc__UpdateTimeTableMotionList);
            this.PostApp2UICommand(m2p_e);
        }

        public void App2UI_EventProc__UpdateTimeTableMotionList(App2UI_EventArgs _e)
        {

            App2UI_EventArgs__UpdateTimeTableMotionList e = (App2UI_EventArgs__UpdateTimeTableMotionList)_e;
            NortifyToTimeTable nts = new NortifyToTimeTable();
            nts._N2TTEvent += new NortifyToTimeTable.N2TT_Event(this.refTimeTableWindow.N2TTEventProc);
            nts.Send_RequestUpdateMotionList(e.aMotionNames, e.FocusName);

        }

        /// <summary>
        /// タイムテーブルのアニメーション追加ボタンをクリック可能にするかしないかを送る
        /// </summary>
        /// <param name="b_event_mode"></param>
        public void Send__UpdateTimeTableEditModeButton(bool b_event_mode)
        {
            // The flag is delivered unchanged to NortifyToTimeTable.Send_ChageModeButton when the
            // command is handled.
            App2UI_EventArgs__UpdateTimeTableEditModeButton m2p_e = new App2UI_EventArgs__UpdateTimeTableEditModeButton();
            m2p_e.Type = App2UI_EventArgs.EVENT_TYPE.TIME_TABLE_EDIT_MODE_BUTTON;
            m2p_e.bEventMode = b_event_mode;

            m2p_e.ProcFunc += new App2UI_EventArgs.PROC_FUNC(this.App2UI_EventProc__UpdateTimeTableEditModeButton);
            this.PostApp2UICommand(m2p_e);
        }

        public void App2UI_EventProc__UpdateTimeTableEditModeButton(App2UI_EventArgs _e)
        {
            App2UI_EventArgs__UpdateTimeTableEditModeButton e = (App2UI_EventArgs__UpdateTimeTableEditModeButton)_e;
            NortifyToTimeTable nts = new NortifyToTimeTable();
            nts._N2TTEvent += new NortifyToTimeTable.N2TT_Event(this.refTimeTableWindow.N2TTEventProc);
            nts.Send_ChageModeButton(e.bEventMode);
        }

        /// <summary>
        /// タイムテーブルのアニメーション選択を変更するように送る
        /// </summary>
        /// <param name="motion_name"></param>
        /// <param name="b_cancel_control_change_event"></param>
        public void Send__RequestChangeMotionSelection(string motion_name, bool b_cancel_control_change_event)
        {
            // bCancelControlChangeEvent travels with the motion name and is passed unchanged to
            // Send_RequestChangeMotionSelection.
            App2UI_EventArgs__RequestChangeMotionSelection m2p_e = new App2UI_EventArgs__RequestChangeMotionSelection();
            m2p_e.Type = App2UI_EventArgs.EVENT_TYPE.REQUEST_CHANGE_MOTION_SELECTION;
            m2p_e.MotionName = motion_name;
            m2p_e.bCancelControlChangeEvent = b_cancel_control_change_event;
            m2p_e.ProcFunc += new App2UI_EventArgs.PROC_FUNC(this.App2UI_EventProc__RequestChangeMotionSelection);
            this.PostApp2UICommand(m2p_e);
        }
        public void App2UI_EventProc__RequestChangeMotionSelection(App2UI_EventArgs _e)
        {

            App2UI_EventArgs__RequestChangeMotionSelection e = (App2UI_EventArgs__RequestChangeMotionSelection)_e;
            NortifyToTimeTable nts = new NortifyToTimeTable();
            nts._N2TTEvent += new NortifyToTimeTable.N2TT_Event(this.refTimeTableWindow.N2TTEventProc);
            nts.Send_RequestChangeMotionSelection(e.MotionName, e.bCancelControlChangeEvent);



        }

        /// <summary>
        /// タイムテーブルで表示しているパーツの情報を更新させるために送る
        /// </summary>
        /// <param name="motion_parts_tree"></param>
        public void Send__UpdateTimeTablePartsList(MOTION_PARTS_TREE_PARAMS motion_parts_tree)
        {
            App2UI_EventArgs__UpdateTimeTablePartsList m2p_e = new App2UI_EventArgs__UpdateTimeTablePartsList();
            m2p_e.Type = App2UI_EventArgs.EVENT_TYPE.UPDATE_TIME_TABLE_PARTS_LIST;

            // The motion parts tree is stored as given and forwarded unchanged to the time table
            // window.
            m2p_e.MotionPartsList = motion_parts_tree;

            m2p_e.ProcFunc += new App2UI_EventArgs.PROC_FUNC(this.App2UI_EventProc__UpdateTimeTablePartsList);
            this.PostApp2UICommand(m2p_e);

        }

        public void App2UI_EventProc__UpdateTimeTablePartsList(App2UI_EventArgs _e)
        {
            App2UI_EventArgs__UpdateTimeTablePartsList e = (App2UI_EventArgs__UpdateTimeTablePartsList)_e;
            NortifyToTimeTable nts = new NortifyToTimeTable();
            nts._N2TTEvent += new NortifyToTimeTable.N2TT_Event(this.refTimeTableWindow.N2TTEventProc);
            nts.Send_RequestUpdatePartsList(e.MotionPartsList);
        }


        /// <summary>
        /// 現在選択しているモーションを(デフォルトにするかどうかで)切り替える
        /// </summary>
        /// <param name="b_default_motion"></param>
        public void Send__ChangeMotionSelection(bool b_default_motion)
        {
            // One flag, bDefaultMotion, is queued here and broadcast to five windows when handled.
            App2UI_EventArgs__ChangeMotionSelection m2p_e = new App2UI_EventArgs__ChangeMotionSelection();
            m2p_e.Type = App2UI_EventArgs.EVENT_TYPE.UPDATE_TIME_TABBLE_MOTION_INFO;
            m2p_e.bDefaultMotion = b_default_motion;
            m2p_e.ProcFunc += new App2UI_EventArgs.PROC_FUNC(this.App2UI_EventProc__ChangeMotionSelection);
            this.PostApp2UICommand(m2p_e);
        }

        public void App2UI_EventProc__ChangeMotionSelection(App2UI_EventArgs _e)
        {
            App2UI_EventArgs__ChangeMotionSelection e = (App2UI_EventArgs__ChangeMotionSelection)_e;
            // Notifies the main window, sprite palette, parts tree, project info and time table in
            // this fixed order, each through a fresh notifier. All five window references must be
            // set, and if one notification throws, the windows after it are not informed.
            NortifyToMainWindow nmain = new NortifyToMainWindow();
            nmain._N2MEvent += new NortifyToMainWindow.N2M_Event(this.refMainWindow.N2MEventProc);
            nmain.Send_InformChangeMotionSelection(e.bDefaultMotion);
            NortifyToSpritePalette nts = new NortifyToSpritePalette();
            nts._N2SPPEvent += new NortifyToSpritePalette.N2SPP_Event(this.refSpritePalette.N2SPPEventProc);
            nts.Send_InformChangeMotionSelection(e.bDefaultMotion);
            NortifyToPartsTree ntp = new NortifyToPartsTree();
            ntp._N2PTEvent += new NortifyToPartsTree.N2PT_Event(this.refPartsTreeWindow.N2PTEventProc);
            ntp.Send_InformChangeMotionSelection(e.bDefaultMotion);
            NortifyToProjectInfo ntpj = new NortifyToProjectInfo();
            ntpj._N2PJEvent += new NortifyToProjectInfo.N2PJ_Event(this.refProjectInfoWindow.N2PJEventProc);
            ntpj.Send_InformChangeMotionSelection(e.bDefaultMotion);
            NortifyToTimeTable ntt = new NortifyToTimeTable();
            ntt._N2TTEvent += new NortifyToTimeTable.N2TT_Event(this.refTimeTableWindow.N2TTEventProc);
            ntt.Send_InformChangeMotionSelection(e.bDefaultMotion);
        }


        /// <summary>
        /// タイムテーブルのモーション情報を送る
        /// </summary>
        /// <param name="motion_info"></param>
        public void Send__UpdateTimeTableMotionInfo(MOTION_INFO motion_info)
        {
            App2UI_EventArgs__UpdateTimeTableMotionInfo m2p_e = new App2UI_EventArgs__UpdateTimeTableMotionInfo();
            m2p_e.Type = App2UI_EventArgs.EVENT_TYPE.UPDATE_TIME_TABBLE_MOTION_INFO;
            // The motion info is stored as given and forwarded unchanged to the time table
            // window's Send_RequestUpdateMotionInfo.
            m2p_e.MotionInfo = motion_info;
            m2p_e.ProcFunc += new App2UI_EventArgs.PROC_FUNC(this.App2UI_EventProc__UpdateTimeTableMotionInfo);
            this.PostApp2UICommand(m2p_e);
        }

        public void App2UI_EventProc__UpdateTimeTableMotionInfo(App2UI_EventArgs _e)
        {
            App2UI_EventArgs__UpdateTimeTableMotionInfo e = (App2UI_EventArgs__UpdateTimeTableMotionInfo)_e;
            NortifyToTimeTable nts = new NortifyToTimeTable();
            nts._N2TTEvent += new NortifyToTimeTable.N2TT_Event(this.refTimeTableWindow.N2TTEventProc);
            nts.Send_RequestUpdateMotionInfo(e.MotionInfo);

        }



        /// <summary>
        /// タイムテーブルのモーションフレームを送る
        /// </summary>
        /// <param name="motion_frame"></param>
        /// <param name="b_only_change_frame"></param>
        public void Send__UpdateTimeTableMotionFrame(uint motion_frame, bool b_only_change_frame = false)
        {
            // b_only_change_frame defaults to false when a caller passes only the frame number;
            // both values reach Send_RequestUpdateMotionFrame together.
            App2UI_EventArgs__UpdateTimeTableMotionFrame m2p_e = new App2UI_EventArgs__UpdateTimeTableMotionFrame();
            m2p_e.Type = App2UI_EventArgs.EVENT_TYPE.UPDATE_TIME_TABBLE_MOTION_FRAME;
            m2p_e.MotionFrame = motion_frame;
            m2p_e.bOnlyChangeFrame = b_only_change_frame;
            m2p_e.ProcFunc += new App2UI_EventArgs.PROC_FUNC(this.App2UI_EventProc__UpdateTimeTableMotionFrame);
            this.PostApp2UICommand(m2p_e);
        }

        public void App2UI_EventProc__UpdateTimeTableMotionFrame(App2UI_EventArgs _e)
        {
            App2UI_EventArgs__UpdateTimeTableMotionFrame e = (App2UI_EventArgs__UpdateTimeTableMotionFrame)_e;
            NortifyToTimeTable nts = new NortifyToTimeTable();
            nts._N2TTEvent += new NortifyToTimeTable.N2TT_Event(this.refTimeTableWindow.N2TTEventProc);
            nts.Send_RequestUpdateMotionFrame(e.MotionFrame, e.bOnlyChangeFrame);

        }

        /// <summary>
        /// タイムテーブルの更新情報を送る
        /// </summary>
        /// <param name="tt_params"></param>
        public void Send_UpdateTimeTable(UpdateTimeTableParams tt_params)
        {
            App2UI_EventArgs__UpdateTimeTable m2p_e = new App2UI_EventArgs__UpdateTimeTable();
            m2p_e.Type = App2UI_EventArgs.EVENT_TYPE.UPDATE_TIME_TABBLE;

            // The params are stored as given and handed unchanged to the time table window when
            // handled.
            m2p_e.TimeTableParams = tt_params;

            m2p_e.ProcFunc += new App2UI_EventArgs.PROC_FUNC(this.App2UI_EventArgs__UpdateTimeTable);
            this.PostApp2UICommand(m2p_e);
        }

        /// <summary>
        /// Handler attached by Send_UpdateTimeTable; it forwards the queued TimeTableParams to the
        /// time table window's notifier.
        /// </summary>
        public void App2UI_EventArgs__UpdateTimeTable(App2UI_EventArgs _e)
        {

            App2UI_EventArgs__UpdateTimeTable e = (App2UI_EventArgs__UpdateTimeTable)_e;
            NortifyToTimeTable nts = new NortifyToTimeTable();
            nts._N2TTEvent += new NortifyToTimeTable.N2TT_Event(this.refTimeTableWindow.N2TTEventProc);
            nts.Send_RequestUpdateTimeTable(e.TimeTableParams);
        }


        /// <summary>
        /// App to UIイベント フォーカスの対象を送る.
        /// </summary>
        /// <param name="focus_info"></param>
        /// <param name="select_object_info"></param>
        /// <param name="select_item_info"></param>
        /// <param name="select_motion_info"></param>
        /// <param name="select_mesh_image_info"></param>
        /// <param name="attached_bone_names"></param>
        /// <param name="a_vertex_weights"></param>
        /// <param name="force_pj_info_update"></param>
        public void Send__UpdateFocusInfo(FOCUS_INFO focus_info
            , SELECT_OBJECT_INFO select_object_info
            , object select_item_info, MOTION_INFO_BRIDGE select_motion_info
            , object select_mesh_image_info, object attached_bone_names, object a_vertex_weights
            , bool force_pj_info_update)
        {
            App2UI_EventArgs__UpdateFocusInfo m2p_e = new App2UI_EventArgs__UpdateFocusInfo();
            m2p_e.Type = App2UI_EventArgs.EVENT_TYPE.UPDATE_FOCUS_INFO;
            m2p_e.FocusInfo = focus_info;
            m2p_e.SelectObjectInfo = select_object_info;
            m2p_e.SelectMotionInfo = select_motion_info;
            m2p_e.SelectItemInfo = select_item_info;
            // The meshed-image fields are filled only when select_mesh_image_info is non-null. In
            // that case the three object parameters are cast to MeshedImageElement,
            // UVEFocusElement_BoneNames and List<MESHED_IMAGE_POINT_ATTACHED_BONE_INFO[]>. A
            // non-null value of another type throws InvalidCastException here, before anything is
            // queued.
            if (select_mesh_image_info != null)
            {
                m2p_e.bEnableMeshedImageInfo = true;
                m2p_e.SelectMeshedImageInfo = (MeshedImageElement)select_mesh_image_info;
                m2p_e.AttachedBoneNames = (UVEFocusElement_BoneNames)attached_bone_names;
                m2p_e.aVertexWeights = (List<MESHED_IMAGE_POINT_ATTACHED_BONE_INFO[]>)a_vertex_weights;
            }
            else
            {
                // When no meshed image is given, the bone names and vertex weights are ignored,
                // and the meshed-image fields keep their defaults with the enable flag false.
                m2p_e.bEnableMeshedImageInfo = false;
            }

            // The force flag is queued whether or not meshed-image data was supplied.
            m2p_e.bForcePJInfoUpdate = force_pj_info_update;
            m2p_e.ProcFunc += new App2UI_EventArgs.PROC_FUNC(this.App2UI_EventProc__UpdateFocusInfo);
            // Queued like the other App-to-UI commands, so the handler runs on the first
            // ProcApp2UICommands call after a flip that makes this list the one being drained.
            this.PostApp2UICommand(m2p_e);
        }
        #endregion APP->UI
    }

}
