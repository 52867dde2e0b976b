/*
 * Passes editing and project commands from the user interface to the application side. Each Send__
 * method builds a fresh args object of its own subtype, stores its parameters and the EVENT_TYPE,
 * attaches the matching UI2App_EventProc__ handler to ProcFunc, and gives the args to
 * PostUI2AppCommand. Send__ methods never call app_core themselves, so app_core is reached only
 * when that attached delegate is invoked. Each handler casts the generic args back to its subtype
 * and passes the fields to one app_core.Post_ call, to the main window, or to an App2App__ project
 * method. The sender and handler of a pair must agree on the args subtype and on the order of its
 * fields.
 */
using System.Collections.Generic;

namespace RENMETEC {
    public partial class App : System.Windows.Application {
        /// <summary>
        /// Mouse coordinates and the drag start come in as floats with the button and modifier
        /// state. Each call makes a new args object, so moves posted one after another each keep
        /// their own snapshot and never overwrite an earlier one.
        /// </summary>
        public void Send__MouseMove(bool b_move, float mouse_x, float mouse_y, float drag_begin_x, float drag_begin_y, bool now_drag, bool left_down, bool shift_down, bool ctrl_down) {
            // A new instance per call matters because the args object is held until its handler
            // runs, so reusing one object would let a later call change fields that have not been
            // read yet.
            UI2App_EventArgs__MouseMove args = new UI2App_EventArgs__MouseMove();
            args.Type = UI2App_EventArgs.EVENT_TYPE.MOUSE_MOVE;
            args.bMove = b_move;
            args.MouseX = mouse_x;
            args.MouseY = mouse_y;
            args.DragBeginX = drag_begin_x;
            args.DragBeginY = drag_begin_y;
            args.bShift = shift_down;
            args.bCtrl = ctrl_down;
            args.bNowDrag = now_drag;
            args.bLeftDown = left_down;
            // The handler is attached to this args object and not called here, so the work happens
            // only when ProcFunc is invoked with these args.
            args.ProcFunc += new UI2App_EventArgs.PROC_FUNC(UI2App_EventProc__MouseMove);
            PostUI2AppCommand(args);
        }
        /// <summary>
        /// The cast assumes _e is an UI2App_EventArgs__MouseMove, which holds when ProcFunc was set
        /// up by Send__MouseMove. Any other subtype throws InvalidCastException.
        /// </summary>
        public void UI2App_EventProc__MouseMove(UI2App_EventArgs _e) {
            UI2App_EventArgs__MouseMove args = (UI2App_EventArgs__MouseMove)_e;
            // Casting float to uint drops the fractional part, so MouseX 120.9 reaches app_core as
            // 120 and DragBeginY 35.2 as 35. The drag start is converted in the same way, so both
            // points lose the same precision.
            app_core.Post_MouseMove(args.bMove, (uint)args.MouseX, (uint)args.MouseY, (uint)args.DragBeginX, (uint)args.DragBeginY, args.bNowDrag, args.bLeftDown, args.bShift, args.bCtrl);
        }

        /// <summary>
        /// The six view settings travel together in one event, so any change to a single option
        /// must send the current values of the other five as well.
        /// </summary>
        public void Send__UpdateViewOptionSetting(bool b_bone_view_on, bool b_y_reverse, uint col_rect_view, bool all_col_view, uint bone_forcus_color, bool b_rot_reverse) {
            UI2App_EventArgs__UpdateViewOptionSetting args = new UI2App_EventArgs__UpdateViewOptionSetting();
            args.Type = UI2App_EventArgs.EVENT_TYPE.UPDATE_VIEW_OPTION_SETTING;
            args.bBoneView = b_bone_view_on;
            args.bYReverse = b_y_reverse;
            args.ColRectView = col_rect_view;
            args.AllColView = all_col_view;
            args.BoneForcusColor = bone_forcus_color;
            args.bRotationReverse = b_rot_reverse;
            args.ProcFunc += new UI2App_EventArgs.PROC_FUNC(UI2App_EventProc__UpdateViewOptionSetting);
            PostUI2AppCommand(args);
        }
        public void UI2App_EventProc__UpdateViewOptionSetting(UI2App_EventArgs _e) {
            UI2App_EventArgs__UpdateViewOptionSetting args = (UI2App_EventArgs__UpdateViewOptionSetting)_e;
            // The handler passes the six fields in the same order the sender stored them. A new
            // field has to be added to the args type, to the sender and to this call together.
            app_core.Post_SetBoneView(args.bBoneView, args.bYReverse, args.ColRectView, args.AllColView, args.BoneForcusColor, args.bRotationReverse);
        }

        /// <summary>
        /// The three lock flags, the two mirror flags, the axis mode and the parent flag are sent
        /// as one snapshot. axis_move_mode is a plain uint that is passed on without being checked.
        /// </summary>
        public void Send__UpdateEditLock(bool b_lock_bone, bool b_lock_image, bool b_lock_collision, bool b_h_mirror_on, bool b_v_mirror_on, uint axis_move_mode, bool b_sc_move_mode_is_parent) {
            UI2App_EventArgs__UpdateEditLock args = new UI2App_EventArgs__UpdateEditLock();
            args.Type = UI2App_EventArgs.EVENT_TYPE.UPDATE_EDIT_LOCK;
            args.bLockBone = b_lock_bone;
            args.bLockImage = b_lock_image;
            args.bLockCollision = b_lock_collision;
            args.bHMirrorOn = b_h_mirror_on;
            args.bVMirrorOn = b_v_mirror_on;
            args.AxisMoveMode = axis_move_mode;
            args.bSCMoveModeIsParent = b_sc_move_mode_is_parent;
            args.ProcFunc += new UI2App_EventArgs.PROC_FUNC(UI2App_EventProc__UpdateEditLock);
            PostUI2AppCommand(args);
        }
        public void UI2App_EventProc__UpdateEditLock(UI2App_EventArgs _e) {
            UI2App_EventArgs__UpdateEditLock args = (UI2App_EventArgs__UpdateEditLock)_e;
            // The fields reach Post_UpdateEditLock in the order the sender received them, with no
            // range check on AxisMoveMode here.
            app_core.Post_UpdateEditLock(args.bLockBone, args.bLockImage, args.bLockCollision, args.bHMirrorOn, args.bVMirrorOn, args.AxisMoveMode, args.bSCMoveModeIsParent);
        }

        /// <summary>
        /// Play and stop share one event. The single flag b_play chooses between them, and pausing
        /// uses a separate event with its own flag.
        /// </summary>
        public void Send__PlayStopMotion(bool b_play) {
            UI2App_EventArgs__PlayStopMotion args = new UI2App_EventArgs__PlayStopMotion();
            args.Type = UI2App_EventArgs.EVENT_TYPE.PLAY_MOTION;
            args.bPlay = b_play;
            args.ProcFunc += new UI2App_EventArgs.PROC_FUNC(UI2App_EventProc__PlayStopMotion);
            PostUI2AppCommand(args);
        }
        public void UI2App_EventProc__PlayStopMotion(UI2App_EventArgs _e) {
            UI2App_EventArgs__PlayStopMotion args = (UI2App_EventArgs__PlayStopMotion)_e;
            // bPlay is passed on as it is, so the same handler serves both starting and stopping.
            app_core.Post_PlayMotion(args.bPlay);
        }

        /// <summary>
        /// b_pause is carried alone, apart from the play state, so a caller can pause or resume
        /// without sending a play or stop flag.
        /// </summary>
        public void Send__PauseMotion(bool b_pause) {
            UI2App_EventArgs__PauseMotion args = new UI2App_EventArgs__PauseMotion();
            args.Type = UI2App_EventArgs.EVENT_TYPE.PAUSE_MOTION;
            args.bPause = b_pause;
            args.ProcFunc += new UI2App_EventArgs.PROC_FUNC(UI2App_EventProc__PauseMotion);
            PostUI2AppCommand(args);
        }
        public void UI2App_EventProc__PauseMotion(UI2App_EventArgs _e) {
            UI2App_EventArgs__PauseMotion args = (UI2App_EventArgs__PauseMotion)_e;
            app_core.Post_PauseMotion(args.bPause);
        }

        /// <summary>
        /// One flag sets whether editing is locked while a motion plays. The handler passes it
        /// straight to Post_LockEditUnderMotionPlay.
        /// </summary>
        public void Send__SetLockEditUnderMotionPlay(bool b_lock) {
            UI2App_EventArgs__SetLockEditUnderMotionPlay args = new UI2App_EventArgs__SetLockEditUnderMotionPlay();
            args.Type = UI2App_EventArgs.EVENT_TYPE.EDIT_LOCK_UNDER_MOTION_PLAY;
            args.bLockEditUnderMotionPlay = b_lock;
            args.ProcFunc += new UI2App_EventArgs.PROC_FUNC(UI2App_EventProc__SetLockEditUnderMotionPlay);
            PostUI2AppCommand(args);
        }
        public void UI2App_EventProc__SetLockEditUnderMotionPlay(UI2App_EventArgs _e) {
            UI2App_EventArgs__SetLockEditUnderMotionPlay args = (UI2App_EventArgs__SetLockEditUnderMotionPlay)_e;
            app_core.Post_LockEditUnderMotionPlay(args.bLockEditUnderMotionPlay);
        }

        /// <summary>
        /// The IK mode, the sound switch below and the comp color mode are each a single bool that
        /// the handler passes to app_core unchanged.
        /// </summary>
        public void Send__SetIKMode(bool b_mode) {
            UI2App_EventArgs__SetIKMode args = new UI2App_EventArgs__SetIKMode();
            args.Type = UI2App_EventArgs.EVENT_TYPE.SET_IK_MODE;
            args.bIKMode = b_mode;
            args.ProcFunc += new UI2App_EventArgs.PROC_FUNC(UI2App_EventProc__SetIKMode);
            PostUI2AppCommand(args);
        }
        public void UI2App_EventProc__SetIKMode(UI2App_EventArgs _e) {
            UI2App_EventArgs__SetIKMode args = (UI2App_EventArgs__SetIKMode)_e;
            app_core.Post_SetIKMode(args.bIKMode);
        }

        public void Send__SetSoundOnOff(bool b_on) {
            UI2App_EventArgs__SetSoundOnOff args = new UI2App_EventArgs__SetSoundOnOff();
            args.Type = UI2App_EventArgs.EVENT_TYPE.SET_SOUND_ON_OFF;
            args.bOn = b_on;
            args.ProcFunc += new UI2App_EventArgs.PROC_FUNC(UI2App_EventProc__SetSoundOnOff);
            PostUI2AppCommand(args);
        }
        public void UI2App_EventProc__SetSoundOnOff(UI2App_EventArgs _e) {
            UI2App_EventArgs__SetSoundOnOff args = (UI2App_EventArgs__SetSoundOnOff)_e;
            app_core.Post_SetSoundOnOff(args.bOn);
        }

        public void Send__SetCompColorMode(bool b_mode) {
            UI2App_EventArgs__SetCompColorMode args = new UI2App_EventArgs__SetCompColorMode();
            args.Type = UI2App_EventArgs.EVENT_TYPE.SET_COMP_COLOR_MODE;
            args.bCompColorMode = b_mode;
            args.ProcFunc += new UI2App_EventArgs.PROC_FUNC(UI2App_EventProc__SetCompColorMode);
            PostUI2AppCommand(args);
        }
        public void UI2App_EventProc__SetCompColorMode(UI2App_EventArgs _e) {
            UI2App_EventArgs__SetCompColorMode args = (UI2App_EventArgs__SetCompColorMode)_e;
            app_core.Post_SetCompColorMode(args.bCompColorMode);
        }

        /// <summary>
        /// This request has no payload. The args carry only the event type and the handler, and
        /// app_core decides what reversing the project Y axis involves.
        /// </summary>
        public void Send__ReverseProjectYAxis() {
            UI2App_EventArgs__ReverseProjectYAxis args = new UI2App_EventArgs__ReverseProjectYAxis();
            args.Type = UI2App_EventArgs.EVENT_TYPE.REVERSE_PROJECT_Y_AXIS;
            args.ProcFunc += new UI2App_EventArgs.PROC_FUNC(UI2App_EventProc__ReverseProjectYAxis);
            PostUI2AppCommand(args);
        }
        /// <summary>
        /// The cast result is never read, since Post_ReverseProjectYAxis takes no arguments. The
        /// cast still fails if the handler is paired with the wrong args type.
        /// </summary>
        public void UI2App_EventProc__ReverseProjectYAxis(UI2App_EventArgs _e) {
            UI2App_EventArgs__ReverseProjectYAxis args = (UI2App_EventArgs__ReverseProjectYAxis)_e;
            app_core.Post_ReverseProjectYAxis();
        }

        /// <summary>
        /// Like the Y axis request, this one has no payload. The handler ignores the args fields
        /// and calls Post_ReverseProjectRotation with no arguments.
        /// </summary>
        public void Send__ReverseProjectRotation() {
            UI2App_EventArgs__ReverseProjectRotation args = new UI2App_EventArgs__ReverseProjectRotation();
            args.Type = UI2App_EventArgs.EVENT_TYPE.REVERSE_PROJECT_ROTATION;
            args.ProcFunc += new UI2App_EventArgs.PROC_FUNC(UI2App_EventProc__ReverseProjectRotation);
            PostUI2AppCommand(args);
        }
        public void UI2App_EventProc__ReverseProjectRotation(UI2App_EventArgs _e) {
            UI2App_EventArgs__ReverseProjectRotation args = (UI2App_EventArgs__ReverseProjectRotation)_e;
            app_core.Post_ReverseProjectRotation();
        }

        /// <summary>
        /// The position stays a double all the way to Post_MainContextMenu. Unlike mouse move, no
        /// conversion to uint happens in this file.
        /// </summary>
        public void Send__RequestMainContextMenu(double pos_x, double pos_y) {
            UI2App_EventArgs__RequestMainContextMenu args = new UI2App_EventArgs__RequestMainContextMenu();
            args.Type = UI2App_EventArgs.EVENT_TYPE.REQUEST_MAIN_CONTEXT_MENU;
            args.PosX = pos_x;
            args.PosY = pos_y;
            args.ProcFunc += new UI2App_EventArgs.PROC_FUNC(UI2App_EventProc__RequestMainContextMenu);
            PostUI2AppCommand(args);
        }
        public void UI2App_EventProc__RequestMainContextMenu(UI2App_EventArgs _e) {
            UI2App_EventArgs__RequestMainContextMenu args = (UI2App_EventArgs__RequestMainContextMenu)_e;
            app_core.Post_MainContextMenu(args.PosX, args.PosY);
        }

        /// <summary>
        /// The list is stored by reference in the args and not copied. Changes the caller makes to
        /// a_items before the handler runs are therefore seen by the handler.
        /// </summary>
        public void Send__OpenMainContextMenu(List<PARTS_SELECTION_CONTEXT_MENU_BRIDGE_ELEMNT> a_items, bool b_top_is_selected_parts) {
            UI2App_EventArgs__OpenMainContextMenu args = new UI2App_EventArgs__OpenMainContextMenu();
            args.Type = UI2App_EventArgs.EVENT_TYPE.OPEN_MAIN_CONTEXT_MENU;
            args.aItems = a_items;
            args.bTopIsSelectedParts = b_top_is_selected_parts;
            args.ProcFunc += new UI2App_EventArgs.PROC_FUNC(UI2App_EventProc__OpenMainContextMenu);
            PostUI2AppCommand(args);
        }
        /// <summary>
        /// This handler does not go to app_core. It sends the menu items to the main window through
        /// a NortifyToMainWindow object.
        /// </summary>
        public void UI2App_EventProc__OpenMainContextMenu(UI2App_EventArgs _e) {
            UI2App_EventArgs__OpenMainContextMenu args = (UI2App_EventArgs__OpenMainContextMenu)_e;
            // With no main window reference, the request is dropped: nothing is sent and no error
            // is raised.
            if (refMainWindow != null) {
                // A new notifier is made for each request. N2MEventProc must be subscribed before
                // Send__OpenContextMenu runs, or that send would have no listener.
                NortifyToMainWindow notify = new NortifyToMainWindow();
                notify._N2MEvent += new NortifyToMainWindow.N2M_Event(refMainWindow.N2MEventProc);
                notify.Send__OpenContextMenu(args.aItems, args.bTopIsSelectedParts);
            }
        }

        public void Send__SetComboMotionPlay(bool b_combo_motion_play) {
            UI2App_EventArgs__SetSetComboMotionPlay args = new UI2App_EventArgs__SetSetComboMotionPlay();
            args.Type = UI2App_EventArgs.EVENT_TYPE.EDIT_LOCK_UNDER_MOTION_PLAY;
            args.bSetComboMotionPlay = b_combo_motion_play;
            args.ProcFunc += new UI2App_EventArgs.PROC_FUNC(UI2App_EventProc__SetSetComboMotionPlay);
            PostUI2AppCommand(args);
        }
        /// <summary>
        /// bSetComboMotionPlay is passed to Post_SetComboMotionPlay with no other data.
        /// </summary>
        public void UI2App_EventProc__SetSetComboMotionPlay(UI2App_EventArgs _e) {
            UI2App_EventArgs__SetSetComboMotionPlay args = (UI2App_EventArgs__SetSetComboMotionPlay)_e;
            app_core.Post_SetComboMotionPlay(args.bSetComboMotionPlay);
        }

        /// <summary>
        /// Nothing is carried in the args. Post_SetCurrentFrame takes no frame number, so the frame
        /// it sets is chosen on the app_core side.
        /// </summary>
        public void Send__RequestSetCurrentFrame() {
            UI2App_EventArgs__RequestSetCurrentFrame args = new UI2App_EventArgs__RequestSetCurrentFrame();
            args.Type = UI2App_EventArgs.EVENT_TYPE.REQUEST_SET_CURRENT_FRAME;
            args.ProcFunc += new UI2App_EventArgs.PROC_FUNC(UI2App_EventProc__RequestSetCurrentFrame);
            PostUI2AppCommand(args);
        }
        public void UI2App_EventProc__RequestSetCurrentFrame(UI2App_EventArgs _e) {
            UI2App_EventArgs__RequestSetCurrentFrame args = (UI2App_EventArgs__RequestSetCurrentFrame)_e;
            app_core.Post_SetCurrentFrame();
        }

        /// <summary>
        /// The tree selection is identified by parts name plus two uints. type is stored as
        /// ItemType and collision_index as CollisionIndex, and neither is checked here.
        /// </summary>
        public void Send__SelectPartsTreeItem(string parts_name, uint type, uint collision_index) {
            UI2App_EventArgs__SelectPartsTreeItem args = new UI2App_EventArgs__SelectPartsTreeItem();
            args.Type = UI2App_EventArgs.EVENT_TYPE.SELECT_PARTS_TREE;
            args.PartsName = parts_name;
            args.ItemType = type;
            args.CollisionIndex = collision_index;
            args.ProcFunc += new UI2App_EventArgs.PROC_FUNC(UI2App_EventProc__SelectPartsTreeItem);
            PostUI2AppCommand(args);
        }
        public void UI2App_EventProc__SelectPartsTreeItem(UI2App_EventArgs _e) {
            UI2App_EventArgs__SelectPartsTreeItem args = (UI2App_EventArgs__SelectPartsTreeItem)_e;
            // The three values are passed on in the order they were stored, so the name, item type
            // and collision index stay matched.
            app_core.Post_SelectPartsTree(args.PartsName, args.ItemType, args.CollisionIndex);
        }

        /// <summary>
        /// Only the sprite name is sent. A null or empty name is passed through as it is, since
        /// this file does no checking.
        /// </summary>
        public void Send__ChangeSSPSpriteSelection(string sprite_name) {
            UI2App_EventArgs__ChangeSSPSpriteSelection args = new UI2App_EventArgs__ChangeSSPSpriteSelection();
            args.Type = UI2App_EventArgs.EVENT_TYPE.CHANGE_SPRITE_LIST_SELECTION;
            args.SpriteName = sprite_name;
            args.ProcFunc += new UI2App_EventArgs.PROC_FUNC(UI2App_EventProc__ChangeSSPSpriteSelection);
            PostUI2AppCommand(args);
        }
        public void UI2App_EventProc__ChangeSSPSpriteSelection(UI2App_EventArgs _e) {
            UI2App_EventArgs__ChangeSSPSpriteSelection args = (UI2App_EventArgs__ChangeSSPSpriteSelection)_e;
            app_core.Post_ChangeSpriteSelection(args.SpriteName);
        }

        /// <summary>
        /// The args hold no sprite name. The handler calls Post_ReloadAllImages, and nothing in
        /// this file limits the reload to one sprite.
        /// </summary>
        public void Send__ReloadSpriteImage() {
            UI2App_EventArgs__ReloadSpriteImage args = new UI2App_EventArgs__ReloadSpriteImage();
            args.Type = UI2App_EventArgs.EVENT_TYPE.RELOAD_SPRITE_IMAGE;
            args.ProcFunc += new UI2App_EventArgs.PROC_FUNC(UI2App_EventProc__ReloadSpriteImage);
            PostUI2AppCommand(args);
        }
        public void UI2App_EventProc__ReloadSpriteImage(UI2App_EventArgs _e) {
            UI2App_EventArgs__ReloadSpriteImage args = (UI2App_EventArgs__ReloadSpriteImage)_e;
            app_core.Post_ReloadAllImages();
        }

        /// <summary>
        /// Both flags default to false, so Send__RequestInformAppDAta() with no arguments ends as
        /// Post_InformAppData(false, false).
        /// </summary>
        public void Send__RequestInformAppDAta(bool b_force_update_pj_info = false, bool b_mouse_move_event = false) {
            UI2App_EventArgs__RequestInformAppDAta args = new UI2App_EventArgs__RequestInformAppDAta();
            args.Type = UI2App_EventArgs.EVENT_TYPE.REQUEST_INFORM_APP_DATA;
            args.bForceUpdatePJInfo = b_force_update_pj_info;
            args.bMouseMoveEvent = b_mouse_move_event;
            args.ProcFunc += new UI2App_EventArgs.PROC_FUNC(UI2App_EventProc__RequestInformAppDAta);
            PostUI2AppCommand(args);
        }
        public void UI2App_EventProc__RequestInformAppDAta(UI2App_EventArgs _e) {
            UI2App_EventArgs__RequestInformAppDAta args = (UI2App_EventArgs__RequestInformAppDAta)_e;
            // The two flags keep their order: the first is bForceUpdatePJInfo and the second is
            // bMouseMoveEvent.
            app_core.Post_InformAppData(args.bForceUpdatePJInfo, args.bMouseMoveEvent);
        }

        /// <summary>
        /// The five motion edit values are stored one for one. b_del_dest_mot becomes
        /// bDeleteDestMotion, and uniting_mode and edit_frame are uints with no range check.
        /// </summary>
        public void Send__EditMotion(bool b_uniting, uint uniting_mode, uint edit_frame, string str_selected_motion_name, bool b_del_dest_mot) {
            UI2App_EventArgs__EditMotion args = new UI2App_EventArgs__EditMotion();
            args.Type = UI2App_EventArgs.EVENT_TYPE.EDIT_MOTION;
            args.bUniting = b_uniting;
            args.UnitingMode = uniting_mode;
            args.EditFrame = edit_frame;
            args.strSelectedMotionName = str_selected_motion_name;
            args.bDeleteDestMotion = b_del_dest_mot;
            args.ProcFunc += new UI2App_EventArgs.PROC_FUNC(UI2App_EventProc__EditMotion);
            PostUI2AppCommand(args);
        }
        public void UI2App_EventProc__EditMotion(UI2App_EventArgs _e) {
            UI2App_EventArgs__EditMotion args = (UI2App_EventArgs__EditMotion)_e;
            // The fields are passed to Post_EditMotion in the same order as the sender's
            // parameters.
            app_core.Post_EditMotion(args.bUniting, args.UnitingMode, args.EditFrame, args.strSelectedMotionName, args.bDeleteDestMotion);
        }

        /// <summary>
        /// The sprite animation settings, including the frame count, the x and y steps, the display
        /// flags, a double frame time and the matrix animation row, travel as one event.
        /// </summary>
        public void Send__SSPCurrentSpriteAnimationSetting(bool b_animation, uint frame_count, uint x_step, uint y_step, bool b_animation_play, bool b_sat, bool b_aa, bool b_rev_h, bool b_rev_v, double f_frame_time, bool b_matrix_animation, uint matrix_animation_row) {
            UI2App_EventArgs__SSPCurrentSpriteAnimationSetting args = new UI2App_EventArgs__SSPCurrentSpriteAnimationSetting();
            args.Type = UI2App_EventArgs.EVENT_TYPE.SSP_UPDATE_CURRENT_SPRITE_ANIMATION_SETTING;
            args.bAnimation = b_animation;
            args.FrameCT = frame_count;
            args.XStep = x_step;
            args.YStep = y_step;
            args.bSat = b_sat;
            args.bAA = b_aa;
            args.bRevH = b_rev_h;
            args.bRevV = b_rev_v;
            args.fFrameTime = f_frame_time;
            args.bMatrixAnimation = b_matrix_animation;
            args.MatrixAnimationRow = matrix_animation_row;
            args.ProcFunc += new UI2App_EventArgs.PROC_FUNC(UI2App_EventProc__SSPCurrentSpriteAnimationSetting);
            PostUI2AppCommand(args);
        }
        public void UI2App_EventProc__SSPCurrentSpriteAnimationSetting(UI2App_EventArgs _e) {
            UI2App_EventArgs__SSPCurrentSpriteAnimationSetting args = (UI2App_EventArgs__SSPCurrentSpriteAnimationSetting)_e;
            // Eleven fields are passed on, and their order has to match
            // Post_SpriteAnimationSetting. fFrameTime stays a double here.
            app_core.Post_SpriteAnimationSetting(args.bAnimation, args.FrameCT, args.XStep, args.YStep, args.bSat, args.bAA, args.bRevH, args.bRevV, args.fFrameTime, args.bMatrixAnimation, args.MatrixAnimationRow);
        }

        /// <summary>
        /// Selecting the motion parts, the frame and the motion below each send a single value.
        /// Parts and motions go by name and the frame goes by a signed int.
        /// </summary>
        public void Send__SelectMotionParts(string parts_name) {
            UI2App_EventArgs__SelectMotionParts args = new UI2App_EventArgs__SelectMotionParts();
            args.Type = UI2App_EventArgs.EVENT_TYPE.CHANGE_MOTION_PARTS;
            args.PartsName = parts_name;
            args.ProcFunc += new UI2App_EventArgs.PROC_FUNC(UI2App_EventProc__SelectMotionParts);
            PostUI2AppCommand(args);
        }
        public void UI2App_EventProc__SelectMotionParts(UI2App_EventArgs _e) {
            UI2App_EventArgs__SelectMotionParts args = (UI2App_EventArgs__SelectMotionParts)_e;
            app_core.Post_SelectMotionParts(args.PartsName);
        }

        public void Send__SelectMotionFrame(int frame) {
            UI2App_EventArgs__SelectMotionFrame args = new UI2App_EventArgs__SelectMotionFrame();
            args.Type = UI2App_EventArgs.EVENT_TYPE.CHANGE_MOTION_FRAME;
            // Frame is an int, not a uint, so a negative value reaches Post_SelectMotionFrame
            // unchanged.
            args.Frame = frame;
            args.ProcFunc += new UI2App_EventArgs.PROC_FUNC(UI2App_EventProc__SelectMotionFrame);
            PostUI2AppCommand(args);
        }
        public void UI2App_EventProc__SelectMotionFrame(UI2App_EventArgs _e) {
            UI2App_EventArgs__SelectMotionFrame args = (UI2App_EventArgs__SelectMotionFrame)_e;
            app_core.Post_SelectMotionFrame(args.Frame);
        }

        public void Send__SelectMotion(string name) {
            UI2App_EventArgs__SelectMotion args = new UI2App_EventArgs__SelectMotion();
            args.Type = UI2App_EventArgs.EVENT_TYPE.CHANGE_MOTION;
            args.MotionName = name;
            args.ProcFunc += new UI2App_EventArgs.PROC_FUNC(UI2App_EventProc__SelectMotion);
            PostUI2AppCommand(args);
        }
        public void UI2App_EventProc__SelectMotion(UI2App_EventArgs _e) {
            UI2App_EventArgs__SelectMotion args = (UI2App_EventArgs__SelectMotion)_e;
            app_core.Post_SelectMotion(args.MotionName);
        }

        /// <summary>
        /// A key frame is set by motion name, parts name and frame number. All three are needed
        /// because the handler passes them together to Post_AddKeyFrame.
        /// </summary>
        public void Send__AddKeyFrame(string motion_name, string parts_name, int frame) {
            UI2App_EventArgs__AddKeyFrame args = new UI2App_EventArgs__AddKeyFrame();
            args.Type = UI2App_EventArgs.EVENT_TYPE.ADD_KEY_FRAME;
            args.MotionName = motion_name;
            args.PartsName = parts_name;
            args.Frame = frame;
            args.ProcFunc += new UI2App_EventArgs.PROC_FUNC(UI2App_EventProc__AddKeyFrame);
            PostUI2AppCommand(args);
        }
        public void UI2App_EventProc__AddKeyFrame(UI2App_EventArgs _e) {
            UI2App_EventArgs__AddKeyFrame args = (UI2App_EventArgs__AddKeyFrame)_e;
            app_core.Post_AddKeyFrame(args.MotionName, args.PartsName, args.Frame);
        }

        /// <summary>
        /// The four delete flags choose which key kinds go. For example, sending true, false,
        /// false, false sets only bDelBoneKey and leaves the image, collision and event flags
        /// false.
        /// </summary>
        public void Send__DeleteKeyFrame(string motion_name, string parts_name, int frame, bool b_del_bone_key, bool b_del_image_key, bool b_del_col_key, bool b_del_event_key) {
            UI2App_EventArgs__DeleteKeyFrame args = new UI2App_EventArgs__DeleteKeyFrame();
            args.Type = UI2App_EventArgs.EVENT_TYPE.DELETE_KEYFRAME;
            args.MotionName = motion_name;
            args.PartsName = parts_name;
            args.Frame = frame;
            args.bDelBoneKey = b_del_bone_key;
            args.bDelImageKey = b_del_image_key;
            args.bDelColKey = b_del_col_key;
            args.bDelEventKey = b_del_event_key;
            args.ProcFunc += new UI2App_EventArgs.PROC_FUNC(UI2App_EventProc__DeleteKeyFrame);
            PostUI2AppCommand(args);
        }
        public void UI2App_EventProc__DeleteKeyFrame(UI2App_EventArgs _e) {
            UI2App_EventArgs__DeleteKeyFrame args = (UI2App_EventArgs__DeleteKeyFrame)_e;
            // The flags are passed after the motion, parts and frame in the order bone, image,
            // collision, event, which matches the order they were stored.
            app_core.Post_DeleteKeyFrame(args.MotionName, args.PartsName, args.Frame, args.bDelBoneKey, args.bDelImageKey, args.bDelColKey, args.bDelEventKey);
        }

        /// <summary>
        /// b_front is stored as bSlideToFront next to the same motion, parts and frame key used by
        /// the add and delete events.
        /// </summary>
        public void Send__SlideKeyFrame(string motion_name, string parts_name, int frame, bool b_front) {
            UI2App_EventArgs__SlideKeyFrame args = new UI2App_EventArgs__SlideKeyFrame();
            args.Type = UI2App_EventArgs.EVENT_TYPE.SLIDE_KEY_FRAME;
            args.MotionName = motion_name;
            args.PartsName = parts_name;
            args.Frame = frame;
            args.bSlideToFront = b_front;
            args.ProcFunc += new UI2App_EventArgs.PROC_FUNC(UI2App_EventProc__SlideKeyFrame);
            PostUI2AppCommand(args);
        }
        public void UI2App_EventProc__SlideKeyFrame(UI2App_EventArgs _e) {
            UI2App_EventArgs__SlideKeyFrame args = (UI2App_EventArgs__SlideKeyFrame)_e;
            app_core.Post_AddColorKeyFrame(args.MotionName, args.PartsName, args.Frame, args.bSlideToFront);
        }

        /// <summary>
        /// Adding, copying and removing a motion carry no payload. Each handler calls its app_core
        /// method with no arguments, so which motion is affected is decided there.
        /// </summary>
        public void Send__AddMotion() {
            UI2App_EventArgs__AddMotion args = new UI2App_EventArgs__AddMotion();
            args.Type = UI2App_EventArgs.EVENT_TYPE.NEW_PROJECT;
            args.ProcFunc += new UI2App_EventArgs.PROC_FUNC(UI2App_EventProc__AddMotion);
            PostUI2AppCommand(args);
        }
        public void UI2App_EventProc__AddMotion(UI2App_EventArgs _e) {
            UI2App_EventArgs__AddMotion args = (UI2App_EventArgs__AddMotion)_e;
            app_core.Post_AddMotion();
        }

        public void Send__CopyMotion() {
            UI2App_EventArgs__CopyMotion args = new UI2App_EventArgs__CopyMotion();
            args.Type = UI2App_EventArgs.EVENT_TYPE.NEW_PROJECT;
            args.ProcFunc += new UI2App_EventArgs.PROC_FUNC(UI2App_EventProc__CopyMotion);
            PostUI2AppCommand(args);
        }
        public void UI2App_EventProc__CopyMotion(UI2App_EventArgs _e) {
            UI2App_EventArgs__CopyMotion args = (UI2App_EventArgs__CopyMotion)_e;
            app_core.Post_CopyMotion();
        }

        public void Send__RemoveMotion() {
            UI2App_EventArgs__RemoveMotion args = new UI2App_EventArgs__RemoveMotion();
            args.Type = UI2App_EventArgs.EVENT_TYPE.NEW_PROJECT;
            args.ProcFunc += new UI2App_EventArgs.PROC_FUNC(UI2App_EventProc__RemoveMotion);
            PostUI2AppCommand(args);
        }
        public void UI2App_EventProc__RemoveMotion(UI2App_EventArgs _e) {
            UI2App_EventArgs__RemoveMotion args = (UI2App_EventArgs__RemoveMotion)_e;
            app_core.Post_RemoveMotion();
        }

        /// <summary>
        /// New, open, save and save as are handled by the App's own App2App__ methods, not by
        /// app_core.
        /// </summary>
        public void Send__NewProject() {
            UI2App_EventArgs__NewProject args = new UI2App_EventArgs__NewProject();
            args.Type = UI2App_EventArgs.EVENT_TYPE.NEW_PROJECT;
            args.ProcFunc += new UI2App_EventArgs.PROC_FUNC(UI2App_EventProc__NewProject);
            PostUI2AppCommand(args);
        }
        public void UI2App_EventProc__NewProject(UI2App_EventArgs _e) {
            UI2App_EventArgs__NewProject args = (UI2App_EventArgs__NewProject)_e;
            App2App__NewProject();
        }

        /// <summary>
        /// The path is stored as given. An empty string means no path, as the handler shows.
        /// </summary>
        public void Send__OpenProject(string project_full_path) {
            UI2App_EventArgs__OpenProject args = new UI2App_EventArgs__OpenProject();
            args.Type = UI2App_EventArgs.EVENT_TYPE.OPEN_PROJECT;
            args.ProjectFullPath = project_full_path;
            args.ProcFunc += new UI2App_EventArgs.PROC_FUNC(UI2App_EventProc__OpenProject);
            PostUI2AppCommand(args);
        }
        /// <summary>
        /// A path with at least one character opens that file through App2App__OpenProjectByPath.
        /// The return then stops the no-path fallback from also running.
        /// </summary>
        public void UI2App_EventProc__OpenProject(UI2App_EventArgs _e) {
            UI2App_EventArgs__OpenProject args = (UI2App_EventArgs__OpenProject)_e;
            // A null path would throw at this Length check, so callers pass an empty string to
            // mean no path.
            if (args.ProjectFullPath.Length > 0) {
                App2App__OpenProjectByPath(args.ProjectFullPath);
                return;
            }
            // This point is reached only when ProjectFullPath is empty, and then
            // App2App__OpenProject is called with no path.
            App2App__OpenProject();
        }

        public void Send__SaveProject() {
            UI2App_EventArgs__SaveProject args = new UI2App_EventArgs__SaveProject();
            args.Type = UI2App_EventArgs.EVENT_TYPE.SAVE_PROJECT;
            args.ProcFunc += new UI2App_EventArgs.PROC_FUNC(UI2App_EventProc__SaveProject);
            PostUI2AppCommand(args);
        }
        /// <summary>
        /// The args carry no file name. App2App__SaveProject works from state the App already
        /// holds.
        /// </summary>
        public void UI2App_EventProc__SaveProject(UI2App_EventArgs _e) {
            UI2App_EventArgs__SaveProject args = (UI2App_EventArgs__SaveProject)_e;
            App2App__SaveProject();
        }

        public void Send__SaveProjectAsOtherName() {
            UI2App_EventArgs__SaveProjectAsOtherName args = new UI2App_EventArgs__SaveProjectAsOtherName();
            args.Type = UI2App_EventArgs.EVENT_TYPE.SAVE_PROJECT_AS_OTHER_NAME;
            args.ProcFunc += new UI2App_EventArgs.PROC_FUNC(UI2App_EventProc__SaveProjectAsOtherName);
            PostUI2AppCommand(args);
        }
        /// <summary>
        /// As with a plain save, no name travels in the args. App2App__SaveProjectAs is called with
        /// no arguments.
        /// </summary>
        public void UI2App_EventProc__SaveProjectAsOtherName(UI2App_EventArgs _e) {
            UI2App_EventArgs__SaveProjectAsOtherName args = (UI2App_EventArgs__SaveProjectAsOtherName)_e;
            App2App__SaveProjectAs();
        }

        public void Send__CleanupProject() {
            UI2App_EventArgs__CleanupProject args = new UI2App_EventArgs__CleanupProject();
            args.Type = UI2App_EventArgs.EVENT_TYPE.CLEANUP_PROJECT;
            args.ProcFunc += new UI2App_EventArgs.PROC_FUNC(UI2App_EventProc__CleanupProject);
            PostUI2AppCommand(args);
        }
    }
}
