/*
 * Part of the App class that carries requests to the open tool windows and runs the project file
 * commands. Each Send__ method fills a typed App2UI_EventArgs, tags its EVENT_TYPE, attaches the
 * matching App2UI_EventProc__ method as ProcFunc and posts it through PostApp2UICommand. That
 * handler later casts the args back and forwards the data to one or more windows, each through a
 * fresh notifier object whose event is bound to that window's handler. The App2App__ project
 * methods show dialogs on the main window's Dispatcher, split the chosen path into folder and file
 * name, and pass them to app_core. A shortcut-key table, guarded by shortcut_key_list_lock, is
 * built here and then read and written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Diagnostics.Contracts;
using System.Windows.Input;

namespace RENMETEC
{
    public partial class App : Application
    {
        // 初期化系
        // System
        public void Send__AllWindowLock(
            bool b_lock,
            bool b_immediately = false,
            bool b_hide_title_at_immediately = false,
            bool b_activate_main_window = false)
        {
            // Queues or runs a lock or unlock of every open tool window. With b_immediately the
            // handler runs at once on the calling thread; otherwise it is posted and runs when the
            // posted command is processed.
            App2UI_EventArgs__AllWindowLock e = new App2UI_EventArgs__AllWindowLock();
            e.Type = App2UI_EventArgs.EVENT_TYPE.ALL_WINDOW_LOCK_CONTROL;
            e.bLock = b_lock;
            // Hiding the title is honoured only on the immediate path; a queued request always
            // carries false, so b_hide_title_at_immediately has no effect unless b_immediately is
            // set.
            e.bHideTitle = b_immediately ? b_hide_title_at_immediately : false;
            e.bActivateMainWindow = b_activate_main_window;

            // The immediate branch skips ProcFunc and PostApp2UICommand entirely, so the lock
            // takes effect before this method returns rather than in queue order behind earlier
            // posted commands.
            if (b_immediately != false)
            {
                // 即時処理
                App2UI_EventProc__AllWindowLock(e);                
            }
            else
            {
                // キューイング
                e.ProcFunc += App2UI_EventProc__AllWindowLock;
                // ProcFunc names the handler to run for this event, so the same handler serves
                // both branches.
                PostApp2UICommand(e);
            }
        }
        /// <summary>
        /// Applies a lock or unlock to each window whose ref field is non-null, so windows that are
        /// not open are skipped. The windows are handled in a fixed order: main, sprite palette,
        /// time table, BG setting, parts tree, shortcut, debug, project info, UV editor. Unlocking
        /// also restores keyboard focus to the main window when no window holds it.
        /// </summary>
        public void App2UI_EventProc__AllWindowLock(App2UI_EventArgs _e)
        {
            // The cast needs the posted args to be an App2UI_EventArgs__AllWindowLock; any other
            // args type throws InvalidCastException here.
            var e = (App2UI_EventArgs__AllWindowLock)_e;

            // bLock and bHideTitle are cast to bool at each use, so a null value in either would
            // throw when it is read.
            if ((bool)e.bLock)
            {
                if (this.refMainWindow != null)
                {
                    // A new notifier is built for each window and its event wired to that window's
                    // handler, so the Request_ call reaches just that one window.
                    var ev = new NortifyToMainWindow();
                    ev._N2MEvent += this.refMainWindow.N2MEventProc;
                    ev.Request_LockControl((bool)e.bHideTitle);
                }
                if (this.refSpritePalette != null)
                {
                    var ev = new NortifyToSpritePalette();
                    ev._N2SPPEvent += this.refSpritePalette.N2SPPEventProc;
                    ev.Request_LockControl((bool)e.bHideTitle);

                }
                if (this.refTimeTableWindow != null)
                {
                    var ev = new NortifyToTimeTable();
                    ev._N2TTEvent += refTimeTableWindow.N2TTEventProc;
                    ev.Request_LockControl((bool)e.bHideTitle);
                }
                if (this.refBGSetting != null)
                {
                    var ev = new NortifyToBGSetting();
                    ev._N2BGSEvent += refBGSetting.N2BGSEventProc;
                    ev.Request_LockControl((bool)e.bHideTitle);
                }
                if (this.refPartsTreeWindow != null)
                {
                    var ev = new NortifyToPartsTree();
                    ev._N2PTEvent += refPartsTreeWindow.N2PTEventProc;
                    ev.Request_LockControl((bool)e.bHideTitle);
                }
                if (this.refShortCutWindow != null)
                {
                    var ev = new NortifyToShortCut();
                    ev._N2SCEvent += refShortCutWindow.N2SCEventProc;
                    ev.Request_LockControl((bool)e.bHideTitle);
                }
                if (this.refDebugWindow != null)
                {
                    var ev = new NortifyToDebug();
                    ev._N2DBEvent += refDebugWindow.N2DBEventProc;
                    ev.Request_LockControl((bool)e.bHideTitle);
                }
                if (this.refProjectInfoWindow != null)
                {
                    var ev = new NortifyToProjectInfo();
                    ev._N2PJEvent += refProjectInfoWindow.N2PJEventProc;
                    ev.Request_LockControl((bool)e.bHideTitle);
                }
                if (this.refUVEditor != null)
                {
                    var ev = new NortifyToUVEditor();
                    ev._N2UVEEvent += refUVEditor.N2UVEEventProc;
                    ev.Request_LockControl((bool)e.bHideTitle);
                }
            }
            else
            {
                // Unlock branch: sends Request_UnlockControl to the same set of windows, in the
                // same order as the lock branch.
                if (this.refMainWindow != null)
                {
                    var ev = new NortifyToMainWindow();
                    ev._N2MEvent += this.refMainWindow.N2MEventProc;
                    ev.Request_UnlockControl();
                }
                if (this.refSpritePalette != null)
                {
                    var ev = new NortifyToSpritePalette();
                    ev._N2SPPEvent += this.refSpritePalette.N2SPPEventProc;
                    ev.Request_UnlockControl();
                }
                if (this.refTimeTableWindow != null)
                {
                    var ev = new NortifyToTimeTable();
                    ev._N2TTEvent += refTimeTableWindow.N2TTEventProc;
                    ev.Request_UnlockControl();
                }
                if (this.refBGSetting != null)
                {
                    var ev = new NortifyToBGSetting();
                    ev._N2BGSEvent += refBGSetting.N2BGSEventProc;
                    ev.Request_UnlockControl();
                }
                if (this.refPartsTreeWindow != null)
                {
                    var ev = new NortifyToPartsTree();
                    ev._N2PTEvent += refPartsTreeWindow.N2PTEventProc;
                    ev.Request_UnlockControl();
                }
                if (this.refShortCutWindow != null)
                {
                    var ev = new NortifyToShortCut();
                    ev._N2SCEvent += refShortCutWindow.N2SCEventProc;
                    ev.Request_UnlockControl();
                }
                if (this.refDebugWindow != null)
                {
                    var ev = new NortifyToDebug();
                    ev._N2DBEvent += refDebugWindow.N2DBEventProc;
                    ev.Request_UnlockControl();
                }
                if (this.refProjectInfoWindow != null)
                {
                    var ev = new NortifyToProjectInfo();
                    ev._N2PJEvent += refProjectInfoWindow.N2PJEventProc;
                    ev.Request_UnlockControl();
                }
                if (this.refUVEditor != null)
                {
                    var ev = new NortifyToUVEditor();
                    ev._N2UVEEvent += refUVEditor.N2UVEEventProc;
                    ev.Request_UnlockControl();
                }

                // Once every window is unlocked, each open window is asked whether it holds
                // keyboard focus. A window that is not open counts as false.
                bool b_main, b_sprite, b_tt, b_bg, b_pt, b_sc, b_db, b_pi, b_uv;

                b_main = (this.refMainWindow != null) ? refMainWindow.Check_KBFocus() : false;
                b_sprite = (this.refSpritePalette != null) ? refSpritePalette.Check_KBFocus() : false;
                b_bg = (this.refBGSetting != null) ? refBGSetting.Check_KBFocus() : false;
                b_tt = (this.refTimeTableWindow != null) ? refTimeTableWindow.Check_KBFocus() : false;
                b_pt = (this.refPartsTreeWindow != null) ? refPartsTreeWindow.Check_KBFocus() : false;
                b_sc = (this.refShortCutWindow != null) ? refShortCutWindow.Check_KBFocus() : false;
                b_db = (this.refDebugWindow != null) ? refDebugWindow.Check_KBFocus() : false;
                b_pi = (this.refProjectInfoWindow != null) ? refProjectInfoWindow.Check_KBFocus() : false;
                b_uv = (this.refUVEditor != null) ? refUVEditor.Check_KBFocus() : false;

                // Focus goes to the main window only when all nine checks are false and the main
                // window exists. Example: if only the UV editor reports focus, b_uv is true and
                // nothing is sent; if none report focus, Send__FocusWindow is sent to the main
                // window.
                if ((b_main == false) && (b_sprite == false) && (b_bg == false) && (b_tt == false) && (b_pt == false) && (b_sc == false)
                    && (b_db == false) && (b_pi == false) && (b_uv == false) && (refMainWindow != null))
                {
                    var ev = new NortifyToMainWindow();
                    ev._N2MEvent += this.refMainWindow.N2MEventProc;
                    ev.Send__FocusWindow();

                }
            }
        }
        /// <summary>
        /// Queues a check that gives the main window keyboard focus when no tool window has it. It
        /// runs the same test as the unlock path, but nothing is locked or unlocked.
        /// </summary>
        public void Send__RecoverKeyboardFocus()
        {
            App2UI_EventArgs__RecoverKeyboardFocus e = new App2UI_EventArgs__RecoverKeyboardFocus();
            e.Type = App2UI_EventArgs.EVENT_TYPE.RECOVER_KEYBOARD_FOCUS;
            e.ProcFunc += App2UI_EventProc__RecoverKeyboardFocus;
            PostApp2UICommand(e);
        }
        /// <summary>
        /// Runs the same nine-window focus check as the unlock branch and falls back to the main
        /// window only when none report focus and refMainWindow is set.
        /// </summary>
        public void App2UI_EventProc__RecoverKeyboardFocus(App2UI_EventArgs _e)
        {
            var e = (App2UI_EventArgs__RecoverKeyboardFocus)_e;

            bool b_main, b_sprite, b_bg, b_tt, b_pt, b_sc, b_db, b_pi, b_uv;

            b_main = (this.refMainWindow != null) ? refMainWindow.Check_KBFocus() : false;
            b_sprite = (this.refSpritePalette != null) ? refSpritePalette.Check_KBFocus() : false;
            b_bg = (this.refBGSetting != null) ? refBGSetting.Check_KBFocus() : false;
            b_tt = (this.refTimeTableWindow != null) ? refTimeTableWindow.Check_KBFocus() : false;
            b_pt = (this.refPartsTreeWindow != null) ? refPartsTreeWindow.Check_KBFocus() : false;
            b_sc = (this.refShortCutWindow != null) ? refShortCutWindow.Check_KBFocus() : false;
            b_db = (this.refDebugWindow != null) ? refDebugWindow.Check_KBFocus() : false;
            b_pi = (this.refProjectInfoWindow != null) ? refProjectInfoWindow.Check_KBFocus() : false;
            b_uv = (this.refUVEditor != null) ? refUVEditor.Check_KBFocus() : false;

            if ((b_main == false) && (b_sprite == false) && (b_bg == false) && (b_tt == false) && (b_pt == false) && (b_sc == false)
                && (b_db == false) && (b_pi == false) && (b_uv == false) && (this.refMainWindow != null) )
            {
                var ev = new NortifyToMainWindow();
                ev._N2MEvent += this.refMainWindow.N2MEventProc;
                ev.Send__FocusWindow();
            }
        }

        /// <summary>
        /// Posts a caption string that the handler hands to the main window as
        /// Send__UpdateBoneMetrices; the string is passed through as given.
        /// </summary>
        public void Send__UpdateBoneMetrices(string str_caption)
        {
            App2UI_EventArgs__UpdateBoneMetrices e = new App2UI_EventArgs__UpdateBoneMetrices();
            e.Type = App2UI_EventArgs.EVENT_TYPE.UPDATE_TITLE_CAPTION;
            e.strInfo = str_caption;
            e.ProcFunc += App2UI_EventProc__UpdateBoneMetrices;

            PostApp2UICommand(e);
        }
        /// <summary>
        /// Does nothing when the main window is not open, so a caption posted before that window
        /// exists is dropped.
        /// </summary>
        public void App2UI_EventProc__UpdateBoneMetrices(App2UI_EventArgs _e)
        {
            var e = (App2UI_EventArgs__UpdateBoneMetrices)_e;

            if (this.refMainWindow != null)
            {
                var ev = new NortifyToMainWindow();
                ev._N2MEvent += this.refMainWindow.N2MEventProc;
                ev.Send__UpdateBoneMetrices((string)e.strInfo);
            }
        }

        /// <summary>
        /// Queues a close that both cleans up the project and asks the main window to close.
        /// </summary>
        public void Send__RequestCloseByEngine()
        {
            App2UI_EventArgs__RequestCloseByEngine e = new App2UI_EventArgs__RequestCloseByEngine();
            e.Type = App2UI_EventArgs.EVENT_TYPE.REQUEST_CLOSE_BY_ENGINE;
            e.ProcFunc += App2UI_EventProc__RequestCloseByEngine;

            PostApp2UICommand(e);
        }
        public void App2UI_EventProc__RequestCloseByEngine(App2UI_EventArgs _e)
        {
            var e = (App2UI_EventArgs__RequestCloseByEngine)_e;

            // The project cleanup is posted to app_core before the main window is asked to close,
            // and it is posted even when refMainWindow is null.
            app_core.Post_CleanupProject();

            if (this.refMainWindow != null)
            {
                var ev = new NortifyToMainWindow();
                ev._N2MEvent += this.refMainWindow.N2MEventProc;
                ev.Send__RequestClose();
            }
        }

        /// <summary>
        /// The lists are stored by reference, so changes the caller makes to them before the queued
        /// event is handled are seen by the dialog.
        /// </summary>
        public void Send__OpenEffectSetDialog(string exclusive_file, List<string> a_common_names, List<string> a_common_files)
        {
            App2UI_EventArgs__OpenEffectSetDialog e = new App2UI_EventArgs__OpenEffectSetDialog();
            e.Type = App2UI_EventArgs.EVENT_TYPE.REQUEST_OPEN_EFFECT_SET_DIALOG;
            e.ExclusizeFile = exclusive_file;
            e.aCommonNames = a_common_names;
            e.aCommonFiles = a_common_files;
            e.ProcFunc += App2UI_EventProc__OpenEffectSetDialog;

            PostApp2UICommand(e);
        }
        /// <summary>
        /// Forwards the three values unchanged to the main window, which opens the effect set
        /// dialog; nothing is sent if the main window is not open.
        /// </summary>
        public void App2UI_EventProc__OpenEffectSetDialog(App2UI_EventArgs _e)
        {
            var e = (App2UI_EventArgs__OpenEffectSetDialog)_e;
            if (this.refMainWindow != null)
            {
                var ev = new NortifyToMainWindow();
                ev._N2MEvent += this.refMainWindow.N2MEventProc;
                ev.Send__RequestOpenEffectSetDialog(e.ExclusizeFile, e.aCommonNames, e.aCommonFiles);
            }
        }

        /// <summary>
        /// Same shape as the effect set request: the lists go into the args by reference and the
        /// handler forwards them to the main window.
        /// </summary>
        public void Send__OpenSoundSetDialog(string exclusive_file, List<string> a_common_names, List<string> a_common_files)
        {
            App2UI_EventArgs__OpenSoundSetDialog e = new App2UI_EventArgs__OpenSoundSetDialog();
            e.Type = App2UI_EventArgs.EVENT_TYPE.REQUEST_OPEN_SOUND_SET_DIALOG;
            e.ExclusizeFile = exclusive_file;
            e.aCommonNames = a_common_names;
            e.aCommonFiles = a_common_files;
            e.ProcFunc += App2UI_EventProc__OpenSoundSetDialog;

            PostApp2UICommand(e);
        }
        public void App2UI_EventProc__OpenSoundSetDialog(App2UI_EventArgs _e)
        {
            var e = (App2UI_EventArgs__OpenSoundSetDialog)_e;
            if (this.refMainWindow != null)
            {
                var ev = new NortifyToMainWindow();
                ev._N2MEvent += this.refMainWindow.N2MEventProc;

                ev.Send__RequestOpenSoundSetDialog(e.ExclusizeFile, e.aCommonNames, e.aCommonFiles);
            }
        }

        /// <summary>
        /// Carries the combo motion list, motion names and current combo name to the main window to
        /// open the motion set dialog.
        /// </summary>
        public void Send__OpenMotionSetDialog(List<COMBO_MOTION> a_combo_motions, List<string> a_motion_names, string current_combo_motion_name)
        {
            App2UI_EventArgs__OpenMotionSetDialog e = new App2UI_EventArgs__OpenMotionSetDialog();
            e.Type = App2UI_EventArgs.EVENT_TYPE.REQUEST_OPEN_MOTION_SET_DIALOG;
            e.aComboMotions = a_combo_motions;
            e.aMotionNames = a_motion_names;
            e.CurrentComboMotionName = current_combo_motion_name;
            e.ProcFunc += App2UI_EventProc__OpenMotionSetDialog;

            PostApp2UICommand(e);
        }
        public void App2UI_EventProc__OpenMotionSetDialog(App2UI_EventArgs _e)
        {
            var e = (App2UI_EventArgs__OpenMotionSetDialog)_e;
            if (this.refMainWindow != null)
            {
                var ev = new NortifyToMainWindow();
                ev._N2MEvent += this.refMainWindow.N2MEventProc;
                ev.Send__RequestOpenMotionSetDialog(e.aComboMotions, e.aMotionNames, e.CurrentComboMotionName);
            }
        }

        /// <summary>
        /// The name array is stored by reference as well, so later edits to it by the caller are
        /// visible when the event is handled.
        /// </summary>
        public void Send__UpdateComboMotionSelector(string[] a_combo_motion_names, string current_combo_motion_name)
        {
            App2UI_EventArgs__UpdateComboMotionSelector e = new App2UI_EventArgs__UpdateComboMotionSelector();
            e.Type = App2UI_EventArgs.EVENT_TYPE.UPDATE_COMBO_MOTION_SELECTOR;
            e.aComboMotionNames = a_combo_motion_names;
            e.CurrentComboMotionName = current_combo_motion_name;
            e.ProcFunc += App2UI_EventProc__UpdateComboMotionSelector;

            PostApp2UICommand(e);
        }
        public void App2UI_EventProc__UpdateComboMotionSelector(App2UI_EventArgs _e)
        {
            var e = (App2UI_EventArgs__UpdateComboMotionSelector)_e;
            if (this.refMainWindow != null)
            {
                var ev = new NortifyToMainWindow();
                ev._N2MEvent += this.refMainWindow.N2MEventProc;
                ev.Send__RequestUpdateComboMotionSelector(e.aComboMotionNames, e.CurrentComboMotionName);
            }
        }

        /// <summary>
        /// Posts UV editor focus parameters, which the handler passes to the UV editor window.
        /// </summary>
        public void Send__InformUVEFocusParams(UVEFocusElement focus_params)
        {
            App2UI_EventArgs__InformUVEFocusParams e = new App2UI_EventArgs__InformUVEFocusParams();
            e.Type = App2UI_EventArgs.EVENT_TYPE.INFORM_UVE_FOCUS_PARAMS;
            e.FocusParams = focus_params;
            e.ProcFunc += App2UI_EventProc__InformUVEFocusParams;

            PostApp2UICommand(e);
        }
        /// <summary>
        /// Unlike the lock handler, this does not test refUVEditor for null, so the UV editor must
        /// be open when the event is processed or the subscription throws NullReferenceException.
        /// </summary>
        public void App2UI_EventProc__InformUVEFocusParams(App2UI_EventArgs _e)
        {
            var e = (App2UI_EventArgs__InformUVEFocusParams)_e;

            var ev = new NortifyToUVEditor();
            ev._N2UVEEvent += this.refUVEditor.N2UVEEventProc;
            ev.Send_InformFocusParams((UVEFocusElement)e.FocusParams);
        }

        /// <summary>
        /// Posts a parts tree that the handler passes on to the UV editor as a parts list update.
        /// </summary>
        public void Send__UpdateUVEPartsList(MOTION_PARTS_TREE_PARAMS motion_parts_tree)
        {
            App2UI_EventArgs__UpdateUVEPartsList e = new App2UI_EventArgs__UpdateUVEPartsList();
            e.Type = App2UI_EventArgs.EVENT_TYPE.UPDATE_TIME_TABLE_PARTS_LIST;
            e.MotionPartsList = motion_parts_tree;
            e.ProcFunc += App2UI_EventProc__UpdateUVEPartsList;

            PostApp2UICommand(e);
        }
        /// <summary>
        /// Also needs refUVEditor to be non-null when the event runs.
        /// </summary>
        public void App2UI_EventProc__UpdateUVEPartsList(App2UI_EventArgs _e)
        {
            var e = (App2UI_EventArgs__UpdateUVEPartsList)_e;

            var ev = new NortifyToUVEditor();
            ev._N2UVEEvent += this.refUVEditor.N2UVEEventProc;
            ev.Send_RequestUpdatePartsList(e.MotionPartsList);
        }

        /// <summary>
        /// Queues a view position and zoom for the main window, which receives the three floats in
        /// the same order.
        /// </summary>
        public void Send__SetViewParamsByAppInterface(float view_pos_x, float view_pos_y, float view_zoom)
        {
            App2UI_EventArgs__SetViewParamsByAppInterface e = new App2UI_EventArgs__SetViewParamsByAppInterface();
            e.Type = App2UI_EventArgs.EVENT_TYPE.SET_VIEW_PARAMS_BY_APP_INTERFACE;
            e.ViewPosX = view_pos_x;
            e.ViewPosY = view_pos_y;
            e.ViewZoom = view_zoom;
            e.ProcFunc += App2UI_EventProc__SetViewParamsByAppInterface;

            PostApp2UICommand(e);
        }

        /// <summary>
        /// Needs refMainWindow to be set when the event runs, since there is no null test here.
        /// </summary>
        public void App2UI_EventProc__SetViewParamsByAppInterface(App2UI_EventArgs _e)
        {
            var e = (App2UI_EventArgs__SetViewParamsByAppInterface)_e;

            var ev = new NortifyToMainWindow();
            ev._N2MEvent += this.refMainWindow.N2MEventProc;
            ev.Send_SetViewParamsByAppInterface(e.ViewPosX, e.ViewPosY, e.ViewZoom);
        }


        /// <summary>
        /// The cursor type is passed through unchanged to the time table window.
        /// </summary>
        public void Send__RequestCursor(uint cursor_type )
        {
            App2UI_EventArgs__RequestCursor e = new App2UI_EventArgs__RequestCursor();
            e.Type = App2UI_EventArgs.EVENT_TYPE.REQUEST_CURSOR_CHANGE;
            e.CursorType = (uint)cursor_type;
            e.ProcFunc += App2UI_EventProc__RequestCursor;

            PostApp2UICommand(e);
        }
        /// <summary>
        /// Routes the cursor change to the time table window only, and needs refTimeTableWindow to
        /// be set when it runs.
        /// </summary>
        public void App2UI_EventProc__RequestCursor(App2UI_EventArgs _e)
        {
            var e = (App2UI_EventArgs__RequestCursor)_e;

            var ev = new NortifyToTimeTable();
            ev._N2TTEvent += this.refTimeTableWindow.N2TTEventProc;
            ev.Send_SetCursor((uint)e.CursorType);
        }

        /// <summary>
        /// Bundles ten per-update values for the time table window into one queued event.
        /// </summary>
        public void Send__TT_TimelyParams(uint focus_frame, float zoom_value, bool b_enable_clipboard_rect, bool b_focus_selected_rect, bool b_request_change_motion,
            string change_motion_name, bool b_current_motion_is_default, bool b_focus_time_line, bool b_motion_playing, string str_current_event)
        {
            App2UI_EventArgs__TT_TimelyParams e = new App2UI_EventArgs__TT_TimelyParams();
            e.Type = App2UI_EventArgs.EVENT_TYPE.TIME_TABLE_TIMELY_PARAMS_UPDATE;
            e.FocusFrame = focus_frame;
            e.fZoomValue = zoom_value;
            e.bEnableClipboardRect = b_enable_clipboard_rect;
            e.bFocusSelectedRect = b_focus_selected_rect;
            e.bRequestChangeMotion = b_request_change_motion;
            e.ChangeMotionName = change_motion_name;
            e.bCurrentMotionIsDefault = b_current_motion_is_default;
            e.bFocusTimeLine = b_focus_time_line;
            e.bMotionPalying = b_motion_playing;
            e.strCurrentEvent = str_current_event;
            e.ProcFunc += App2UI_EventProc__TT_TimelyParams;

            PostApp2UICommand(e);
        }
        /// <summary>
        /// Passes the ten values to Send_TimelyParams in the order they were stored, so the
        /// argument order must match the time table side; refTimeTableWindow must be non-null.
        /// </summary>
        public void App2UI_EventProc__TT_TimelyParams(App2UI_EventArgs _e)
        {
            var e = (App2UI_EventArgs__TT_TimelyParams)_e;

            var ev = new NortifyToTimeTable();
            ev._N2TTEvent += this.refTimeTableWindow.N2TTEventProc;
            ev.Send_TimelyParams(e.FocusFrame,
                e.fZoomValue,
                e.bEnableClipboardRect,
                e.bFocusSelectedRect,
                e.bRequestChangeMotion,
                e.ChangeMotionName,
                e.bCurrentMotionIsDefault,
                e.bFocusTimeLine,
                e.bMotionPalying,
                e.strCurrentEvent);
        }

        /// <summary>
        /// App.Function
        /// </summary>
        private void App2App__NewProject()
        {
            // Each Properties lookup is unboxed directly, so the key must already be set to a
            // bool; a missing key gives null, and unboxing null throws NullReferenceException.
            bool b_opened = (bool)Application.Current.Properties["PROJECT_OPENED"];
            bool b_changed = (bool)Application.Current.Properties["PROJECT_CHANGED"];
            bool b_cancel = false;

            if (true)
            {
                // ダイアログ表示で新規プロジェクトファイル取得
                string project_path = "";

                // Dispatcher.Invoke is synchronous: the dialogs run on the main window's thread,
                // and b_cancel and project_path are set by the lambda before Invoke returns, so
                // they can be read safely on the next lines.
                refMainWindow.Dispatcher.Invoke(new Action(() =>
                {
                    // ダイアログの指示キャンセルチェック
                    if ((bool)Application.Current.Properties["IGNORE_WARN_CHECK__NEW_PROJECT"] == false)
                    {
                        // プロジェクト新規作成確認
                        App_NewProjectWarn new_project_warn = new App_NewProjectWarn();
                        // This confirmation is skipped when IGNORE_WARN_CHECK__NEW_PROJECT is
                        // true. Its result is not read, so the save dialog below opens either way.
                        new_project_warn.ShowDialog();
                    }

                    //プロジェクト新規作成
                    System.Windows.Forms.SaveFileDialog sfd_dialog_save_new = new System.Windows.Forms.SaveFileDialog();
                    sfd_dialog_save_new.Title = "プロジェクトの新規作成";
                    sfd_dialog_save_new.ValidateNames = true;
                    sfd_dialog_save_new.AddExtension = true;
                    sfd_dialog_save_new.Filter = "gmp files (*.gmp)|*.gmp";
                    sfd_dialog_save_new.FilterIndex = 0;

                    // Any result other than OK, such as Cancel or closing the window, counts as a
                    // cancel and ends the method before app_core is contacted.
                    b_cancel = (System.Windows.Forms.DialogResult.OK != sfd_dialog_save_new.ShowDialog());
                    project_path = sfd_dialog_save_new.FileName;
                }));

                // On cancel, project_path is never used and no request reaches app_core.
                if (b_cancel) { return; }

                // ENGINE に新規プロジェクト生成指示

                //プロジェクトの保存先ディレクトリを分離するために、最後の'\'文字を探す
                int index_end_path = project_path.LastIndexOf("\\");
                // LastIndexOf returns an index below the string length or -1, so this guard stops
                // only an index at or past the end.
                if (index_end_path >= project_path.Count())
                {
                    Contract.Assume(false);
                    return;
                }
                //プロジェクトファイル名の分離
                string str_project_name = project_path.Substring(index_end_path + 1);
                //プロジェクトフォルダの分離
                project_path = project_path.Substring(0, index_end_path);

                // The folder and file name are passed separately. Example: a chosen file
                // "D:\work\demo.gmp" has its last backslash at index 7, giving the folder
                // "D:\work" and the name "demo.gmp".
                app_core.Send_RequestProjectDBNewContinue(project_path, str_project_name);
            }
        }
        private void App2App__OpenProject()
        {
            bool b_opened = (bool)Application.Current.Properties["PROJECT_OPENED"];
            bool b_changed = (bool)Application.Current.Properties["PROJECT_CHANGED"];
            bool b_cancel = false;

            if (true)
            {
                // The discard-changes message is shown only when a project is open and has unsaved
                // changes; the open dialog follows in either case.
                if (b_opened == true)
                {
                    if (b_changed == true)
                    {
                        // プロジェクト保存確認
                        this.refMainWindow.Dispatcher.Invoke(new Action(ShowDiscardChangesMessage));
                    }
                }
            }

            if (true)
            {
                // The dialog object is created on the calling thread, but ShowDialog runs on the
                // Dispatcher with the main window as owner.
                var opd = new System.Windows.Forms.OpenFileDialog();
                opd.Title = "プロジェクトを開く";
                opd.ValidateNames = true;
                opd.AddExtension = true;
                opd.Filter = "gmp files (*.gmp)|*.gmp";
                opd.FilterIndex = 0;

                bool b_cancel2 = false;
                // プロジェクト選択ダイアログ
                this.refMainWindow.Dispatcher.Invoke(new Action(() =>
                {
                    b_cancel2 = (System.Windows.Forms.DialogResult.OK != opd.ShowDialog(this.refMainWindow));
                }));

                // Like the new project path, a non-OK result returns before any request is sent.
                if (b_cancel2 == true) { return; }

                string str_path = opd.FileName;

                //プロジェクトの保存先ディレクトリを分離するために、最後の'\'文字を探す
                int index_end_path = str_path.LastIndexOf("\\");
                if (index_end_path >= str_path.Count())
                {
                    Contract.Assume(false);
                    return;
                }
                //プロジェクトファイル名の分離
                string str_project_name = str_path.Substring(index_end_path + 1);
                //プロジェクトフォルダの分離
                str_path = str_path.Substring(0, index_end_path);

                // Uses the same folder and name split as new project and hands both to the
                // engine's open request.
                app_core.Send_RequestProjectDBOpenContinue(str_path, str_project_name);
            }

        }
        /// <summary>
        /// Opens a project from a full path without any dialog; an empty string is ignored.
        /// </summary>
        private void App2App__OpenProjectByPath(string project_file_path)
        {
            // There is no separator check here, so the path must contain a backslash. Example:
            // "C:\p\a.gmp" gives the folder "C:\p" and the name "a.gmp".
            if (project_file_path.Length > 0)
            {
                //プロジェクトの保存先ディレクトリを分離するために、最後の'\'文字を探す
                int index_end_path = project_file_path.LastIndexOf("\\");
                //プロジェクトファイル名の分離
                string str_project_name = project_file_path.Substring(index_end_path + 1);
                //プロジェクトフォルダの分離
                string str_path = project_file_path.Substring(0, index_end_path);

                app_core.Send_RequestProjectDBOpenContinue(str_path, str_project_name);
            }
        }
        /// <summary>
        /// Saves in place only when a project is open and has changes; otherwise it does nothing.
        /// </summary>
        private void App2App__SaveProject()
        {
            bool b_opened = (bool)Application.Current.Properties["PROJECT_OPENED"];
            bool b_changed = (bool)Application.Current.Properties["PROJECT_CHANGED"];

            if (b_opened == true)
            {
                if (b_changed == true)
                {
                    // プロジェクト上書き保存
                    app_core.App2App__SaveProjectAs__StartSaveProjectAs("", "", false, false);
                }
            }
        }
        /// <summary>
        /// Save-as runs whenever a project is open, whether or not it has changes.
        /// </summary>
        private void App2App__SaveProjectAs()
        {
            bool b_opened = (bool)Application.Current.Properties["PROJECT_OPENED"];
            bool b_changed = (bool)Application.Current.Properties["PROJECT_CHANGED"];

            if (b_opened == true)
            {
                // プロジェクト名指定
                string project_path = "";
                // b_dlg_ok stays false unless the dialog returns OK, so a cancelled dialog skips
                // the path split and the save.
                bool b_dlg_ok = false;
                refMainWindow.Dispatcher.Invoke(new Action(() =>
                {
                    System.Windows.Forms.SaveFileDialog sfd_save_as = new System.Windows.Forms.SaveFileDialog();
                    sfd_save_as.Title = "別名で保存";
                    sfd_save_as.ValidateNames = true;
                    sfd_save_as.AddExtension = true;
                    sfd_save_as.Filter = "gmp files (*.gmp)|*.gmp";
                    sfd_save_as.FilterIndex = 0;

                    // ダイアログの指示キャンセルチェック
                    if (System.Windows.Forms.DialogResult.OK == sfd_save_as.ShowDialog(this.refMainWindow))
                    {
                        project_path = sfd_save_as.FileName;
                        b_dlg_ok = true;
                    }
                }));
                if (b_dlg_ok == true)
                {
                    //プロジェクトの保存先ディレクトリを分離するために、最後の'\'文字を探す
                    int index_end_path = project_path.LastIndexOf("\\");
                    if (index_end_path >= project_path.Count())
                    {
                        Contract.Assume(false);
                        return;
                    }
                    //プロジェクトファイル名の分離
                    string str_project_name = project_path.Substring(index_end_path + 1);
                    //プロジェクトフォルダの分離
                    project_path = project_path.Substring(0, index_end_path);
                    // プロジェクト保存
                    app_core.App2App__SaveProjectAs__StartSaveProjectAs(project_path, str_project_name, false, true);
                }
            }
        }
        /// <summary>
        /// Collects export options from a dialog and sends one export request to app_core; nothing
        /// happens when no project is open.
        /// </summary>
        private void App2App__BMPExport()
        {
            bool b_opened = (bool)Application.Current.Properties["PROJECT_OPENED"];
            bool b_changed = (bool)Application.Current.Properties["PROJECT_CHANGED"];

            if (b_opened == true)
            {
                // BMP出力オプション要求
                string str_path = (string)Application.Current.Properties["BMPExport_Path"];
                // These casts need VIEW_ZOOM to hold a float and the window sizes to hold ints; a
                // value boxed as another type throws InvalidCastException.
                float view_zoom = (float)Application.Current.Properties["VIEW_ZOOM"];
                int window_width = (int)Application.Current.Properties["MAIN_WINDOW_W"];
                int window_height = (int)Application.Current.Properties["MAIN_WINDOW_H"];

                // An empty export path falls back to the current project folder, so the dialog
                // always opens at some path.
                if (str_path.Count() == 0)
                {
                    str_path = (string)Application.Current.Properties["CurrentProject_Path"];
                }

                // BMP出力オプション要求                
                bool b_cancel = false;

                // OUT param
                bool b_auto_size = false;
                // These locals are filled by GetAutoState through ref; the zero values stay only
                // if the dialog leaves them unchanged.
                int save_width = 0, save_height = 0;
                float save_scale = 0;
                int save_margin = 0;
                bool b_adjust_center = false;
                bool b_make_motion_folder = false;
                bool b_exp_all_mot = false;

                refMainWindow.Dispatcher.Invoke(new Action(() =>
                {
                    // The dialog is given the main window's size, the view zoom and the start
                    // path.
                    BMPExportWindow ew = new BMPExportWindow(window_width, window_height, view_zoom, str_path);

                    // ダイアログの指示キャンセルチェック
                    if (ew.ShowDialog() != true)
                    {
                        // ShowDialog returns a nullable bool, so both false and null count as
                        // cancel.
                        b_cancel = true;
                    }
                    // Get Params
                    ew.GetAutoState(ref b_auto_size, ref save_width, ref save_height, ref save_scale, ref save_margin, ref b_make_motion_folder, ref b_adjust_center, ref str_path, ref b_exp_all_mot);
                }));
                if (b_cancel == true)
                {
                    return;
                }

                // ENGINE にBMP出力指示
                app_core.Send_RequestExport((bool)b_auto_size, save_width, save_height, save_scale, save_margin, b_adjust_center, b_make_motion_folder, str_path, b_exp_all_mot);
            }
        }

        /// <summary>
        /// Rebuilds the shortcut table and the key lists under shortcut_key_list_lock, then marks
        /// the table ready.
        /// </summary>
        private void App2App__Project_GeneralInit()
        {
            int l = 0;
            bool bLockObj = false;
            // The ref flag version of Monitor.Enter records whether the lock was taken, so the
            // finally block exits only a lock this thread actually holds.
            try
            {
                System.Threading.Monitor.Enter(this.shortcut_key_list_lock, ref bLockObj);
                // aCaptions must have exactly SHORT_CUT_MAX entries. On a mismatch the exception
                // skips the table build and the ready flag, and finally still releases the lock.
                if (aCaptions.Length != (int)SHORT_CUT_TYPE.SHORT_CUT_MAX)
                {
                    throw new Exception("aCaptions size error");
                }

                // Every slot gets a fresh default ShortCut_Key, so entries set earlier by SetCSKey
                // are discarded.
                shortcut_key_list = new ShortCut_Key[(int)SHORT_CUT_TYPE.SHORT_CUT_MAX];
                for (l = 0; l < (int)SHORT_CUT_TYPE.SHORT_CUT_MAX; l++)
                {
                    shortcut_key_list[l] = new ShortCut_Key();
                }

                //ショートカット配列クリア
                keydown_shortcut_list = new List<SHORT_CUT_TYPE>();
                keydown_shortcut_list.Clear();
                //ショートカット配列クリア
                now_pushing_shortcut_list = new List<SHORT_CUT_TYPE>();
                now_pushing_shortcut_list.Clear();
            }
            finally
            {
                if (bLockObj == true)
                {
                    System.Threading.Monitor.Exit(this.shortcut_key_list_lock);
                }
            }
            // The ready flag is set after the lock is released, so it is true only once all the
            // lists have been replaced.
            this.b_shortcut_key_list_ready = true;
        }

        /// <summary>
        /// Returns the table entry at index type while holding the same lock as SetCSKey and the
        /// init method. An index outside 0 to SHORT_CUT_MAX-1 throws IndexOutOfRangeException, and
        /// the finally block still releases the lock.
        /// </summary>
        public ShortCut_Key GetCSKey(int type)
        {
            bool bLockObj = false;
            ShortCut_Key result;

            try
            {
                System.Threading.Monitor.Enter(this.shortcut_key_list_lock, ref bLockObj);
                result = shortcut_key_list[type];
            }
            finally
            {
                if (bLockObj == true)
                {
                    System.Threading.Monitor.Exit(this.shortcut_key_list_lock);
                }
            }
            
            return result;
        }
        /// <summary>
        /// Writes all four fields of one entry under a single hold of the lock, so a GetCSKey call
        /// waiting on the lock runs only after all four are written.
        /// </summary>
        public void SetCSKey(int type, Key key, bool b_alt, bool b_ctrl, bool b_shift)
        {
            bool bLockObj = false;
            try
            {
                System.Threading.Monitor.Enter(this.shortcut_key_list_lock, ref bLockObj);
                shortcut_key_list[type].MainKey = key;
                shortcut_key_list[type].bAlt = b_alt;
                shortcut_key_list[type].bCtrl = b_ctrl;
                shortcut_key_list[type].bShift = b_shift;
            }
            finally
            {
                if (bLockObj == true)
                {
                    System.Threading.Monitor.Exit(this.shortcut_key_list_lock);
                }
            }
        }
        /// <summary>
        /// Parses a comma-separated string of up to four integers: the key code, then alt, ctrl and
        /// shift, where any nonzero value means pressed. Example: "44,0,1,0" sets MainKey to
        /// (Key)44, bAlt false, bCtrl true and bShift false.
        /// </summary>
        private void ParseCSKey(ref ShortCut_Key key_config, string str_buffer)
        {
            string[] buffer = str_buffer.Split(new char[] { ',' });

            // Split always returns at least one element, so this branch runs even for an empty
            // string, and Convert.ToInt32("") then throws FormatException.
            if (buffer.Length > 0)
            {
                key_config.MainKey = (System.Windows.Input.Key)Convert.ToInt32(buffer[0]);
            }
            // Fields missing from a shorter string leave the matching members of key_config
            // unchanged. Example: "44" sets only MainKey. Values after the fourth are ignored.
            if (buffer.Length > 1)
            {
                key_config.bAlt = (Convert.ToInt32(buffer[1]) != 0);
            }
            if (buffer.Length > 2)
            {
                key_config.bCtrl = (Convert.ToInt32(buffer[2]) != 0);
            }
            if (buffer.Length > 3)
            {
                key_config.bShift = (Convert.ToInt32(buffer[3]) != 0);
            }
        }       
    }
}
