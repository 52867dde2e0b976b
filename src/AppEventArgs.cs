/*
 * Defines the two message types that carry notifications between the UI and the application:
 * UI2App_EventArgs goes from the windows to the app, and App2UI_EventArgs comes back. Each one
 * carries an EVENT_TYPE tag in Type and a ProcFunc event. A sender sets Type, and Proc hands the
 * args to the handlers subscribed to ProcFunc. App2UI_EventArgs__ErrorDialog adds text fields for
 * the error-dialog case and reuses the same delivery path.
 */
using System;

namespace RENMETEC
{
    // UI -> App 通知.
    public class UI2App_EventArgs : EventArgs
    {
        /// <summary>
        /// Handler signature for ProcFunc; the handler receives the args object, so it can read
        /// Type and any subclass fields.
        /// </summary>
        public delegate void PROC_FUNC(UI2App_EventArgs e);

        /// <summary>
        /// Tells the receiving handlers which kind of notification this message reports.
        /// </summary>
        public EVENT_TYPE Type;

        public event PROC_FUNC ProcFunc;

        /// <summary>
        /// Invokes every handler subscribed to ProcFunc, in subscription order, and passes e rather
        /// than this, so the caller chooses which instance the handlers see. ProcFunc needs at
        /// least one subscriber first, because invoking a null event delegate throws
        /// NullReferenceException.
        /// </summary>
        public void Proc(UI2App_EventArgs e)
        {
            ProcFunc(e);
        }

        /// <summary>
        /// Members take implicit integer values from their position, starting at 0, so inserting or
        /// reordering a member renumbers every later one; that matters wherever these values are
        /// stored or compared as integers.
        /// </summary>
        public enum EVENT_TYPE
        {
            CREATED_MAIN_WINDOW,
            CREATED_SPRITE_PALETTE,
            CREATED_TIME_TABLE,
            CREATED_BG_SETTING,
            CREATED_PARTS_TREE,
            CREATED_SHORT_CUT,
            CREATED_DEBUG,
            CREATED_PROJECT_INFO,
            CREATED_UV_EDITOR,
            RESIZE_MAIN_WINDOW,
            RESIZE_SSP_WINDOW,
            RESIZE_UVE_WINDOW,
            RESIZE_TT_WINDOW,
            RESIZE_PT_WINDOW,
            CLOSE_MAIN_WINDOW,
            UPDATE_WINDOWS,
            UPDATE_BG_SETTING,
            UPDATE_VIEW_SETTING,
            MOUSE_MOVE,
            UPDATE_VIEW_OPTION_SETTING,
            UPDATE_EDIT_LOCK,
            PLAY_MOTION,
            PAUSE_MOTION,
            EDIT_LOCK_UNDER_MOTION_PLAY,
            SET_IK_MODE,
            SET_SOUND_ON_OFF,
            SET_COMP_COLOR_MODE,
            REVERSE_PROJECT_Y_AXIS,
            REVERSE_PROJECT_ROTATION,
            REQUEST_MAIN_CONTEXT_MENU,
            OPEN_MAIN_CONTEXT_MENU,
            REQUEST_SET_CURRENT_FRAME,
            SELECT_PARTS_TREE,
            CHANGE_SPRITE_LIST_SELECTION,
            RELOAD_SPRITE_IMAGE,
            REQUEST_INFORM_APP_DATA,
            SSP_UPDATE_CURRENT_SPRITE_ANIMATION_SETTING,
            EDIT_MOTION,
            CHANGE_MOTION_FRAME,
            CHANGE_MOTION_PARTS,
            CHANGE_MOTION,
            DELETE_KEYFRAME,
            ADD_KEY_FRAME,
            SLIDE_KEY_FRAME,
            NEW_PROJECT,
            OPEN_PROJECT,
            SAVE_PROJECT,
            SAVE_PROJECT_AS_OTHER_NAME,
            BMP_EXPORT,
            SET_AUTO_SAVE_STATE,
            SET_DEFINE_NAME,
            SET_PROJECT_SETTING,
            SET_PROJECT_METADATA,
            SET_MOTION_PARAMS,
            SET_MOTION_NAME,
            SET_MOTION_FRAME,
            SET_PARTS_PARENT,
            SET_PARTS_NAME,
            SET_PARTS_BONE_PARAMS,
            SET_PARTS_BONE_IK_PARAMS,
            SET_PARTS_BONE_METADATA,
            SET_PARTS_IMAGE_PARAMS,
            SET_PARTS_COLLISION_PARAMS,
            ADD_PARTS,
            REMOVE_SELECT_ITEM,
            APPLY_IMAGE,
            ADD_COLLISION,
            COPY_PARTS,
            SET_PARTS_SELECTION_LOCK,
            SET_SOUND_VOLUME,
            CLEANUP_PROJECT,
            FIX_PARTS_PRIORITY,
            PRESS_MOTION_SET_BUTTON,
            SET_MOTION_SET,
            PRESS_SOUND_SET_BUTTON,
            PRESS_EFFECT_SET_BUTTON,
            REGEDIT,
            UVE_CHANGE_MESHED_IMAGE_SELECTION,
            UPDATE_UVE_VIEW_SETTING,
            UVE_RESET_VERTICES,
            UVE_CHANGE_MESH_DIV_COUNT,
            UVE_SET_TEXT_VALUE,
            UVE_MOUSE_MOVE,
            SET_MESHED_IMAGE_NAME,
            APPLY_MESHED_IMAGE_WEIGHT_PARAMS,
            PARTS_TREE_MOUSE_DOWN,
            PARTS_TREE_MOUSE_MOVE,
            PARTS_TREE_MOUSE_SCROLL,
            TIME_TABLE_MOUSE_DOWN,
            TIME_TABLE_MOUSE_UP,
            TIME_TABLE_MOUSE_MOVE,
            TIME_TABLE_MOUSE_SCROLL,
            TIME_TABLE_MOUSE_OUT,
            TIME_TABLE_GRID_STEP,
            TIME_TABLE_SET_VOLUME,
            TIME_TABLE_CONTEXT_MENU,
            PARTS_TREE_BUTTON_ALL_OPEN_CLOSE,
            SET_SOUND_PARAMS,
            SET_EFFECT_PARAMS,
            MAIN_WINDOW_MOVED,
        }
    }

    // App -> UI 通知.
    public class App2UI_EventArgs : EventArgs
    {
        public delegate void PROC_FUNC(App2UI_EventArgs e);

        public EVENT_TYPE Type;

        public event PROC_FUNC ProcFunc;

        /// <summary>
        /// Same delivery as UI2App_EventArgs.Proc: it runs the ProcFunc handlers with e and needs
        /// at least one subscriber.
        /// </summary>
        public void Proc(App2UI_EventArgs e)
        {
            ProcFunc(e);
        }

        /// <summary>
        /// As with the UI-side enum, declaration order fixes each member's underlying integer
        /// value.
        /// </summary>
        public enum EVENT_TYPE
        {
            UPDATE_SPRITE_LIST,
            INFORM_CURRENT_SPRITE_SIZE,
            INFORM_SSP_PROC,
            INITIALIZE_LASTPHASE,
            UPDATE_PARTS_LIST,
            UPDATE_FOCUS_INFO,
            ERROR_DIALOG,
            SSP_ANIMATION_CONTROL_UPDATE,
            APP_ENGINE_INITIALIZED,
            APP_ENGINE_RELEASED,
            ALL_WINDOW_LOCK_CONTROL,
            UPDATE_TIME_TABLE_MOTION_LIST,
            UPDATE_TIME_TABLE_PARTS_LIST,
            UPDATE_TIME_TABBLE_MOTION_INFO,
            UPDATE_TIME_TABBLE_MOTION_FRAME,
            UPDATE_TIME_TABBLE,
            REQUEST_CHANGE_MOTION_SELECTION,
            SET_VIEW_PARAMS_BY_APP_INTERFACE,
            UPDATE_HISTORY_LABELS,
            UPDATE_CLIPBOARD_LABEL,
            SAVE_FAILED,
            INVOKE_AUTO_SAVE,
            RECOVER_KEYBOARD_FOCUS,
            UPDATE_TITLE_CAPTION,
            REQUEST_CLOSE_BY_ENGINE,
            REQUEST_OPEN_SOUND_SET_DIALOG,
            REQUEST_OPEN_EFFECT_SET_DIALOG,
            REQUEST_OPEN_MOTION_SET_DIALOG,
            UPDATE_COMBO_MOTION_SELECTOR,
            INFORM_MESHED_IMAGE_PARAMS,
            INFORM_UVE_FOCUS_PARAMS,
            REQUEST_CURSOR_CHANGE,
            TIME_TABLE_TIMELY_PARAMS_UPDATE,
            TIME_TABLE_EDIT_MODE_BUTTON,
        }
    }

    /// <summary>
    /// Declared as a subclass so it travels through the same ProcFunc path; handlers receive it
    /// typed as App2UI_EventArgs and must downcast it to read BoneInfo and Text.
    /// </summary>
    public class App2UI_EventArgs__ErrorDialog : App2UI_EventArgs
    {
        public string BoneInfo;
        public string Text;
    }
}
