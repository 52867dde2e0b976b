/*
 * Maps editor keyboard shortcuts to actions and delivers them, and also holds application startup,
 * focus handling and path conversion helpers. AppKeydown looks up a pressed key plus
 * Alt/Ctrl/Shift in shortcut_key_list while holding shortcut_key_list_lock. Actions that drive the
 * windows are dispatched at once through ProcUIShortCut. The rest are queued in
 * keydown_shortcut_list or, for move and rotate keys pressed in the UV editor, in
 * now_pushing_shortcut_list. ProcShortCutKey later drains both queues into app_core, and neither
 * entry point does anything until b_shortcut_key_list_ready is set.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace RENMETEC
{
    public partial class App : System.Windows.Application
    {
        /// <summary>
        /// Display captions indexed by SHORT_CUT_TYPE value: entry i names the action whose enum
        /// value is i, and there are exactly SHORT_CUT_MAX (98) entries.
        /// ShortCutKeys_FindKeyPattern returns aCaptions[i] for a match. Inserting, removing or
        /// reordering an entry here without the same change in the enum makes conflict messages
        /// name the wrong action. Having fewer than 98 entries makes that lookup throw
        /// IndexOutOfRangeException.
        /// </summary>
        public string[] aCaptions =
        {
            "新規プロジェクト",                   //0
            "プロジェクトを開く",                 //1
            "プロジェクトを保存",                 //2
            "プロジェクトを別名で保存",           //3
            "プロジェクトを閉じる",               //4

            "次のパーツを選択",                   //5
            "前のパーツを選択",                   //6
            "選択パーツの次のアイテム",           //7
            "選択パーツの前のアイテム",           //8
            "選択パーツのボーン",                 //9
            "選択パーツのイメージ",               //10
            "選択パーツのコリジョン",             //11
            "選択パーツを注目",                   //12

            "軸制限モード切り替え",               //13
            "ショートカットキー移動のモード切り替え", //14
            "Ｘ方向ミラー編集モード切り替え",     //15
            "Ｙ方向ミラー編集モード切り替え",     //16

            "パーツツリー：全てのパーツを展開",   //17
            "パーツツリー：全てのパーツを収納",   //18
            "パーツツリー：選択パーツを展開",     //19
            "パーツツリー：選択パーツ自動展開の切り替え", //20

            "ボーンの表示切り替え",               //21
            "浮動ボーン接続線の表示切り替え",     //22
            "グリッドの表示切り替え",             //23

            "選択パーツを表示",                   //24
            "選択パーツを非表示",                 //25
            "選択パーツから末端までを表示",       //26
            "選択パーツから末端までを非表示",     //27
            "選択パーツ以外を表示",               //28
            "選択パーツ以外を非表示",             //29

            "スプライトパレットの表示切り替え",   //30
            "タイムテーブルの表示切り替え",       //31
            "パーツツリーの表示切り替え",         //32
            "BG設定の表示切り替え",               //33
            "ショートカットの表示切り替え",       //34
            "オブジェクト設定の表示切り替え",     //35
            "デバッグ出力の表示切り替え",         //36
            "UVエディタの表示切り替え",           //37

            "元に戻す",                           //38
            "やり直す",                           //39
            "選択項目の移動をリセット",           //40
            "選択項目の拡縮をリセット",           //41
            "選択項目の回転をリセット",           //42
            "選択パーツをコピー",                 //43
            "全てのパラメータを貼り付け",         //44
            "ボーンパラメータを貼り付け",         //45
            "イメージパラメータを貼り付け",       //46
            "全てのコリジョンパラメータを貼り付け", //47
            "全てのパーツを選択",                 //48

            "ボーンをロック",                     //49
            "イメージをロック",                   //50
            "コリジョンをロック",                 //51

            "パーツ / UV頂点 移動 +X",            //52
            "パーツ / UV頂点 移動 -X",            //53
            "パーツ / UV頂点 移動 +Y",            //54
            "パーツ / UV頂点 移動 -Y",            //55
            "パーツ / UV頂点 大移動 +X",          //56
            "パーツ / UV頂点 大移動 -X",          //57
            "パーツ / UV頂点 大移動 +Y",          //58
            "パーツ / UV頂点 大移動 -Y",          //59
            "パーツ回転 / UV頂点ウェイト増",      //60
            "パーツ逆回転 / UV頂点ウェイト減",    //61
            "パーツ大回転 / UV頂点ウェイト大幅増", //62
            "パーツ逆大回転 / UV頂点ウェイト大幅減", //63
            "パーツボーン長増",                   //64
            "パーツボーン長減",                   //65
            "パーツボーン長大幅増",               //66
            "パーツボーン長大幅減",               //67
            "キーによるパーツ移動モードの切り替え", //68

            "次のパレットイメージを参照",         //69
            "前のパレットイメージを参照",         //70
            "パレットイメージをパーツに適用",     //71
            "次のパレットイメージを参照し、パーツに適用", //72
            "前のパレットイメージを参照し、パーツに適用", //73

            "パーツを追加",                       //74
            "ヌルボーンを追加",                   //75
            "球コリジョンを追加",                 //76
            "カプセルコリジョンを追加",           //77
            "選択項目を削除",                     //78
            "選択パーツを、子供パーツごと削除",   //79

            "選択パーツの親パーツを変更",         //80

            "次のモーション",                     //81
            "前のモーション",                     //82
            "基本姿勢/モーション切り替え",        //83

            "次のフレーム",                       //84
            "前のフレーム",                       //85

            "次のキーフレーム",                   //86
            "前のキーフレーム",                   //87

            "モーションでの次のキーフレーム",     //88
            "モーションでの前のキーフレーム",     //89

            "選択中のキーフレームを次のフレームへ移動", //90
            "選択中のキーフレームを前のフレームへ移動", //91

            "再生/一時停止",                      //92
            "停止",                               //93
            "キーフレーム追加",                   //94
            "キーフレーム削除",                   //95

            "IK編集モードの切り替え",             //96
            "ハンドル補色表示の切り替え",         //97
        };


        /// <summary>
        /// Monitor object taken by ShortCutKeys_FindKeyPattern, AppKeydown and ProcShortCutKey, so
        /// key lookups, queueing from key events and draining of the queues by ProcShortCutKey do
        /// not interleave between threads.
        /// </summary>
        private object shortcut_key_list_lock = new object();

        private IntPtr nativePtr1 = IntPtr.Zero;
        private IntPtr nativePtr2 = IntPtr.Zero;
        private IntPtr nativePtr3 = IntPtr.Zero;
        private IntPtr nativePtr4 = IntPtr.Zero;
        private IntPtr nativePtr5 = IntPtr.Zero;


        /// <summary>
        /// The numeric value of each action is the index into shortcut_key_list and aCaptions, and
        /// also the integer posted to app_core by ProcShortCutKey. Values must therefore stay
        /// contiguous from 0 and in step with both tables.
        /// </summary>
        public enum SHORT_CUT_TYPE
        {
            NEW_PROJECT = 0,            // 新規プロジェクト
            OPEN_PROJECT = 1,           // プロジェクトを開く
            SAVE_PROJECT = 2,           // プロジェクトを保存
            SAVE_AS_NAME_PROJECT = 3,   // プロジェクトを別名で保存
            CLOSE_PROJECT = 4,          // プロジェクトを閉じる

            NEXT_PARTS = 5,             // 次のパーツを選択
            PREV_PARTS = 6,             // 前のパーツを選択
            NEXT_ITEM = 7,              // 選択パーツの次のアイテム
            PREV_ITEM = 8,              // 選択パーツの前のアイテム
            SELECT_BONE = 9,            // 選択パーツのボーン
            SELECT_IMAGE = 10,          // 選択パーツのイメージ
            SELECT_COLLISION = 11,      // 選択パーツのコリジョン
            FOCUS_CURRENT_PARTS = 12,   // 選択パーツを注目

            STEP_AXIS_MOVE_MODE = 13,   // 軸制限モード切り替え
            SC_MOVE_MODE_CHANGE = 14,   // ショートカットキー移動のモード切り替え
            MIRROR_MODE_H = 15,         // Ｘ方向ミラー編集モード切り替え
            MIRROR_MODE_V = 16,         // Ｙ方向ミラー編集モード切り替え

            PARTS_TREE_EXPAND_ALL = 17,     // パーツツリー：全てのパーツを展開
            PARTS_TREE_CLOSE_ALL = 18,      // パーツツリー：全てのパーツを収納
            PARTS_TREE_EXPAND_SELECTION = 19,   // パーツツリー：選択パーツを展開
            PARTS_TREE_AUTO_EXPAND = 20,    // パーツツリー：選択パーツ自動展開の切り替え

            VIEW_BONE = 21,             // ボーンの表示切り替え
            VIEW_BONE_LINK_LINE = 22,   // 浮動ボーン接続線の表示切り替え
            VIEW_GRID = 23,             // グリッドの表示切り替え

            VIEW_SHOW_PARTS_SEL = 24,       // 選択パーツを表示
            VIEW_HIDE_PARTS_SEL = 25,       // 選択パーツを非表示
            VIEW_SHOW_PARTS_SEL_CHILDREN = 26,  // 選択パーツから末端までを表示
            VIEW_HIDE_PARTS_SEL_CHILDREN = 27,  // 選択パーツから末端までを非表示
            VIEW_SHOW_PARTS_UNSEL = 28,     // 選択パーツ以外を表示
            VIEW_HIDE_PARTS_UNSEL = 29,     // 選択パーツ以外を非表示

            VIEW_SPP = 30,              // スプライトパレットの表示切り替え
            VIEW_TIME_TABLE = 31,       // タイムテーブルの表示切り替え
            VIEW_PARTS_TREE = 32,           // パーツツリーの表示切り替え
            VIEW_BG_SETTING = 33,           // BG設定の表示切り替え
            VIEW_SHORT_CUT = 34,            // ショートカットの表示切り替え
            VIEW_PROJECT_INFO = 35,         // オブジェクト設定の表示切り替え
            VIEW_DEBUG = 36,            // デバッグ出力の表示切り替え
            VIEW_UVE = 37,              // UVエディタの表示切り替え

            UNDO = 38,                  // 元に戻す
            REDO = 39,                  // やり直す
            ITEM_RESET_MOVE = 40,       // 選択項目の移動をリセット
            ITEM_RESET_SCALE = 41,      // 選択項目の拡縮をリセット
            ITEM_RESET_ROTATION = 42,   // 選択項目の回転をリセット
            COPY_TO_CLIPBOARD = 43,     // 選択項目をコピー
            PASTE_ALL = 44,             // 全てのパラメータを貼り付け
            PASTE_BONE = 45,            // ボーンパラメータを貼り付け
            PASTE_IMAGE = 46,           // イメージパラメータを貼り付け
            PASTE_COLLISIONS = 47,      // 全てのコリジョンパラメータを貼り付け
            SELECT_ALL_PARTS = 48,      // 全てのパーツを選択

            LOCK_BONE = 49,             // ボーンをロック
            LOCK_IMAGE = 50,            // イメージをロック
            LOCK_COLLISION = 51,        // コリジョンをロック

            MOVE_PARTS_XP = 52,         // パーツ移動 +X
            MOVE_PARTS_XM = 53,         // パーツ移動 -X
            MOVE_PARTS_YP = 54,         // パーツ移動 +Y
            MOVE_PARTS_YM = 55,         // パーツ移動 -Y
            MOVE_PARTS_STEP_XP = 56,    // パーツ大移動 +X
            MOVE_PARTS_STEP_XM = 57,    // パーツ大移動 -X
            MOVE_PARTS_STEP_YP = 58,    // パーツ大移動 +Y
            MOVE_PARTS_STEP_YM = 59,    // パーツ大移動 -Y
            ROTATE_PARTS = 60,          // パーツ回転
            ROTATE_PARTS_REV = 61,      // パーツ逆回転
            ROTATE_PARTS_STEP = 62,     // パーツ大回転
            ROTATE_PARTS_STEP_REV = 63, // パーツ逆大回転
            BONE_LENGTH_P = 64,         // パーツボーン長増
            BONE_LENGTH_M = 65,         // パーツボーン長減
            BONE_LENGTH_STEP_P = 66,    // パーツボーン長大幅増
            BONE_LENGTH_STEP_M = 67,    // パーツボーン長大幅減
            MOVE_PARTS_MODE_CHANGE = 68,    // キーによるパーツ移動モードの切り替え

            SPP_NEXT_IMAGE = 69,        // 次のパレットイメージを参照
            SPP_PREV_IMAGE = 70,        // 前のパレットイメージを参照
            APPLY_IMAGE = 71,           // パレットイメージをパーツに適用
            APPLY_SPP_NEXT_IMAGE = 72,  // 次のパレットイメージを参照し、パーツに適用
            APPLY_SPP_PREV_IMAGE = 73,  // 前のパレットイメージを参照し、パーツに適用

            ADD_PARTS = 74,             // パーツを追加
            ADD_NULL_BONE = 75,         // ヌルボーンを追加
            ADD_COLLISION_S = 76,       // 球コリジョンを追加
            ADD_COLLISION_C = 77,       // カプセルコリジョンを追加
            REMOVE_ITEM = 78,           // 選択項目を削除
            REMOVE_PARTS_AND_CHILDREN = 79, // 選択パーツを、子供パーツごと削除

            CHANGE_PARENT = 80,         //　選択パーツの親パーツを変更

            NEXT_MOTION = 81,           // 次のモーション
            PREV_MOTION = 82,           // 前のモーション
            CHANGE_BASIC_MOTION = 83,           // 基本姿勢/モーション切り替え

            NEXT_FRAME = 84,            // 次のフレーム
            PREV_FRAME = 85,            // 前のフレーム

            NEXT_KEY_FRAME = 86,            // 次のキーフレーム
            PREV_KEY_FRAME = 87,            // 前のキーフレーム

            NEXT_MOTION_KEY_FRAME = 88, // モーションでの次のキーフレーム
            PREV_MOTION_KEY_FRAME = 89, // モーションでの前のキーフレーム

            MOVE_KEY_FRAME_FRONT = 90,      // 選択中のキーフレームを次のフレームへ移動
            MOVE_KEY_FRAME_BACK = 91,       // 選択中のキーフレームを前のフレームへ移動

            START_STOP = 92,            // 再生/一時停止
            PAUSE = 93,             // 停止
            ADD_KEY = 94,               // キーフレーム追加
            DEL_KEY = 95,               // キーフレーム削除

            IK_MODE = 96,               // IK編集モードの切り替え
            COMP_COLOR_MODE = 97,       // ハンドル補色表示の切り替え

            /// <summary>
            /// This is a count rather than an action: every scan loops from 0 to SHORT_CUT_MAX - 1.
            /// A new action needs a value below this one, and this one raised by one.
            /// </summary>
            SHORT_CUT_MAX = 98,
        };

        // ショートカットのモード : どちらも同じ 98 個のキー表を使う
        public enum ShortCut_Mode
        {
            COMN = 0,
            /// <summary>
            /// Because both names share the value 0, Enum.ToString on a ShortCut_Mode may give
            /// either name, and a switch cannot have separate cases for the two.
            /// </summary>
            TAS = 0,
        };


        /// <summary>
        /// Serialises one binding as four comma-separated integers: the numeric Key value, then
        /// Alt, Ctrl and Shift as 1 or 0. For example, a binding with Ctrl and Shift held gives
        /// "&lt;key number&gt;,0,1,1". The text replaces whatever ret_text held before.
        /// </summary>
        private void ShortCutKeyToText(ref string ret_text, ShortCut_Key key)
        {
            ret_text = ((int)key.MainKey).ToString() + "," + (key.bAlt ? 1 : 0).ToString() + "," + (key.bCtrl ? 1 : 0).ToString() + "," + (key.bShift ? 1 : 0).ToString();
        }

        /// <summary>
        /// Finds which other action already uses the given key and modifier combination, which
        /// reveals duplicate bindings. Every action except mine_type is checked in index order, and
        /// the first one whose key and all three modifier flags match exactly wins. Its caption
        /// goes to ret_type_text and its index is returned. With no match, the result is -1 and
        /// ret_type_text is empty. A mine_type outside 0..97, such as -1, excludes nothing.
        /// Modifiers must match both ways, so Ctrl+S does not match a binding of plain S.
        /// </summary>
        public int ShortCutKeys_FindKeyPattern(ref string ret_type_text, int mine_type, Key key, bool b_alt, bool b_ctrl, bool b_shift)
        {
            lock (shortcut_key_list_lock)
            {
                for (var i = 0; i < (int)SHORT_CUT_TYPE.SHORT_CUT_MAX; i++)
                {
                    // Skipping the caller's own slot lets a binding be set again to its current
                    // keys without being reported as a conflict with itself.
                    if (i != mine_type)
                    {
                        if (shortcut_key_list[i].MainKey == key)
                        {
                            if (shortcut_key_list[i].bAlt == b_alt)
                            {
                                if (shortcut_key_list[i].bCtrl == b_ctrl)
                                {
                                    if (shortcut_key_list[i].bShift == b_shift)
                                    {
                                        ret_type_text = aCaptions[i];
                                        return i; // 発見
                                    }
                                }
                            }
                        }
                    }
                }
                // Reached only after all 98 slots were checked without a full match.
                ret_type_text = "";
                return -1; // 未発見
            }
        }

        /// <summary>
        /// Queues an action as if its key had been pressed, bypassing both the key lookup and the
        /// routing in AppKeydown. Even window-side types therefore go to app_core through
        /// ProcShortCutKey rather than to ProcUIShortCut. Returns true in every case.
        /// </summary>
        public bool BootShortCutFunction(SHORT_CUT_TYPE type)
        {
            this.keydown_shortcut_list.Add(type);

            return true;
        }

        /// <summary>
        /// Translates one key event into a shortcut action. Returns false without looking if the
        /// key table is not ready, and false if no binding matches. Otherwise it handles the
        /// lowest-index action whose key and Alt/Ctrl/Shift flags all match and returns true, so a
        /// duplicated binding only ever fires its first action. b_at_uve_window tells whether the
        /// event came from the UV editor window.
        /// </summary>
        public bool AppKeydown(Key key, bool b_alt, bool b_ctrl, bool b_shift, bool b_at_uve_window = false)
        {
            if (false == this.b_shortcut_key_list_ready)
            {
                return false;
            }

            // The lock is held for the whole dispatch, including the synchronous ProcUIShortCut
            // call. Another thread entering ProcShortCutKey or ShortCutKeys_FindKeyPattern waits
            // until the window handlers triggered here have returned.
            lock (shortcut_key_list_lock)
            {
                for (var i = 0; i < (int)SHORT_CUT_TYPE.SHORT_CUT_MAX; i++)
                {
                    if (this.shortcut_key_list[i].MainKey == key)
                    {
                        if (this.shortcut_key_list[i].bAlt == b_alt)
                        {
                            if (this.shortcut_key_list[i].bCtrl == b_ctrl)
                            {
                                if (this.shortcut_key_list[i].bShift == b_shift)
                                {
                                    SHORT_CUT_TYPE type = (SHORT_CUT_TYPE)i;

                                    // Actions that act on the windows are handled immediately
                                    // rather than queued: the file menu, mode and view toggles,
                                    // panel visibility, parts tree, palette browsing, add/remove,
                                    // playback, locks, IK and colour mode. This list must stay in
                                    // step with the non-empty cases of ProcUIShortCut, because a
                                    // type listed here without a case there is dropped without
                                    // effect.
                                    if (
                                        type == SHORT_CUT_TYPE.NEW_PROJECT ||
                                        type == SHORT_CUT_TYPE.OPEN_PROJECT ||
                                        type == SHORT_CUT_TYPE.SAVE_PROJECT ||
                                        type == SHORT_CUT_TYPE.SAVE_AS_NAME_PROJECT ||
                                        type == SHORT_CUT_TYPE.CLOSE_PROJECT ||

                                        type == SHORT_CUT_TYPE.STEP_AXIS_MOVE_MODE ||
                                        type == SHORT_CUT_TYPE.SC_MOVE_MODE_CHANGE ||
                                        type == SHORT_CUT_TYPE.MIRROR_MODE_H ||
                                        type == SHORT_CUT_TYPE.MIRROR_MODE_V ||

                                        type == SHORT_CUT_TYPE.PARTS_TREE_EXPAND_ALL ||
                                        type == SHORT_CUT_TYPE.PARTS_TREE_CLOSE_ALL ||
                                        type == SHORT_CUT_TYPE.PARTS_TREE_EXPAND_SELECTION ||
                                        type == SHORT_CUT_TYPE.PARTS_TREE_AUTO_EXPAND ||
                                        type == SHORT_CUT_TYPE.VIEW_BONE ||
                                        type == SHORT_CUT_TYPE.VIEW_BONE_LINK_LINE ||
                                        type == SHORT_CUT_TYPE.VIEW_GRID ||

                                        type == SHORT_CUT_TYPE.VIEW_SHOW_PARTS_SEL ||
                                        type == SHORT_CUT_TYPE.VIEW_HIDE_PARTS_SEL ||
                                        type == SHORT_CUT_TYPE.VIEW_SHOW_PARTS_SEL_CHILDREN ||
                                        type == SHORT_CUT_TYPE.VIEW_HIDE_PARTS_SEL_CHILDREN ||
                                        type == SHORT_CUT_TYPE.VIEW_SHOW_PARTS_UNSEL ||
                                        type == SHORT_CUT_TYPE.VIEW_HIDE_PARTS_UNSEL ||

                                        type == SHORT_CUT_TYPE.VIEW_SPP ||
                                        type == SHORT_CUT_TYPE.VIEW_TIME_TABLE ||
                                        type == SHORT_CUT_TYPE.VIEW_PARTS_TREE ||
                                        type == SHORT_CUT_TYPE.VIEW_BG_SETTING ||
                                        type == SHORT_CUT_TYPE.VIEW_SHORT_CUT ||
                                        type == SHORT_CUT_TYPE.VIEW_PROJECT_INFO ||
                                        type == SHORT_CUT_TYPE.VIEW_DEBUG ||
                                        type == SHORT_CUT_TYPE.VIEW_UVE ||

                                        type == SHORT_CUT_TYPE.SPP_NEXT_IMAGE ||
                                        type == SHORT_CUT_TYPE.SPP_PREV_IMAGE ||
                                        type == SHORT_CUT_TYPE.APPLY_IMAGE ||
                                        type == SHORT_CUT_TYPE.ADD_PARTS ||
                                        type == SHORT_CUT_TYPE.ADD_NULL_BONE ||
                                        type == SHORT_CUT_TYPE.ADD_COLLISION_S ||
                                        type == SHORT_CUT_TYPE.ADD_COLLISION_C ||
                                        type == SHORT_CUT_TYPE.REMOVE_ITEM ||
                                        type == SHORT_CUT_TYPE.REMOVE_PARTS_AND_CHILDREN ||

                                        type == SHORT_CUT_TYPE.START_STOP ||
                                        type == SHORT_CUT_TYPE.PAUSE ||
                                        type == SHORT_CUT_TYPE.LOCK_BONE ||
                                        type == SHORT_CUT_TYPE.LOCK_IMAGE ||
                                        type == SHORT_CUT_TYPE.LOCK_COLLISION ||
                                        type == SHORT_CUT_TYPE.IK_MODE ||
                                        type == SHORT_CUT_TYPE.COMP_COLOR_MODE
                                    )
                                    {
                                        // The window reacts before AppKeydown returns, unlike
                                        // queued actions, which wait for the next ProcShortCutKey
                                        // call.
                                        this.ProcUIShortCut(type);
                                    }
                                    else
                                    {
                                        // The twelve move and rotate actions (MOVE_PARTS_XP
                                        // through ROTATE_PARTS_STEP_REV) take the UV path only
                                        // when the key came from the UV editor. For example,
                                        // MOVE_PARTS_XP pressed there is later posted through
                                        // Post_KeyboardShortCut_ForUVE, while the same key in any
                                        // other window goes through Post_KeyboardShortCut.
                                        if (b_at_uve_window)
                                        {
                                            if (
                                            type == SHORT_CUT_TYPE.MOVE_PARTS_XP ||
                                            type == SHORT_CUT_TYPE.MOVE_PARTS_XM ||
                                            type == SHORT_CUT_TYPE.MOVE_PARTS_YP ||
                                            type == SHORT_CUT_TYPE.MOVE_PARTS_YM ||
                                            type == SHORT_CUT_TYPE.MOVE_PARTS_STEP_XP ||
                                            type == SHORT_CUT_TYPE.MOVE_PARTS_STEP_XM ||
                                            type == SHORT_CUT_TYPE.MOVE_PARTS_STEP_YP ||
                                            type == SHORT_CUT_TYPE.MOVE_PARTS_STEP_YM ||
                                            type == SHORT_CUT_TYPE.ROTATE_PARTS ||
                                            type == SHORT_CUT_TYPE.ROTATE_PARTS_REV ||
                                            type == SHORT_CUT_TYPE.ROTATE_PARTS_STEP ||
                                            type == SHORT_CUT_TYPE.ROTATE_PARTS_STEP_REV
                                            )
                                            {
                                                this.now_pushing_shortcut_list.Add(type);
                                            }
                                            else
                                            {
                                                // Other non-window actions from the UV editor, such
                                                // as bone length or MOVE_PARTS_MODE_CHANGE, join the
                                                // normal queue just as they would from any other
                                                // window.
                                                this.keydown_shortcut_list.Add(type);
                                            }
                                        }
                                        else
                                        {
                                            // 通常
                                            this.keydown_shortcut_list.Add(type);
                                        }
                                    }
                                    // Returning here ends the scan at the first match. The result
                                    // is true whether the action was already handled by a window
                                    // or is only waiting in a queue.
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            // No binding matched the key and modifier combination, so nothing was queued or
            // dispatched.
            return false;
        }

        /// <summary>
        /// Drains both pending queues into app_core, posting each action's integer value in queue
        /// order. All normal actions go first, then all UV editor actions, so when both kinds are
        /// queued together, the core sees the normal ones first regardless of key order. Each list
        /// is cleared after posting, so nothing is sent twice. While the key table is not ready,
        /// queued items stay in place. The returned value is false on every path, so a caller
        /// cannot tell from it whether anything was posted.
        /// </summary>
        public bool ProcShortCutKey()
        {
            if (false == this.b_shortcut_key_list_ready)
            {
                return false;
            }

            lock (shortcut_key_list_lock)
            {
                var ret = false;

                // 通常
                if (this.keydown_shortcut_list != null)
                {
                    for (var i = 0; i < this.keydown_shortcut_list.Count; i++)
                    {
                        // The core receives the enum value itself, so app_core must read it with
                        // the same numbering as SHORT_CUT_TYPE.
                        this.app_core.Post_KeyboardShortCut((int)keydown_shortcut_list[i]);
                    }
                    this.keydown_shortcut_list.Clear();
                }

                if (this.now_pushing_shortcut_list != null)
                {
                    for (var i = 0; i < this.now_pushing_shortcut_list.Count; i++)
                    {
                        this.app_core.Post_KeyboardShortCut_ForUVE((int)now_pushing_shortcut_list[i]);
                    }
                    this.now_pushing_shortcut_list.Clear();
                }

                return ret;
            }
        }

        /// <summary>
        /// Routes a window-side action to the window that owns it. Each call creates a fresh
        /// notifier, subscribes the target window's handler as its only listener and sends the
        /// request. The request is thus delivered synchronously to refMainWindow, refSpritePalette
        /// or refPartsTreeWindow. Types with an empty case, and types with no case at all, such as
        /// CHANGE_PARENT or the motion and frame actions, do nothing here. The result is true for
        /// every type.
        /// </summary>
        public bool ProcUIShortCut(SHORT_CUT_TYPE type)
        {
            switch (type)
            {
                case SHORT_CUT_TYPE.NEW_PROJECT: // 新規プロジェクト
                case SHORT_CUT_TYPE.OPEN_PROJECT: // プロジェクトを開く
                case SHORT_CUT_TYPE.SAVE_PROJECT: // プロジェクトを保存
                case SHORT_CUT_TYPE.SAVE_AS_NAME_PROJECT: // プロジェクトを別名で保存
                case SHORT_CUT_TYPE.CLOSE_PROJECT: // プロジェクトを閉じる
                    {
                        // The window reference used for the subscription must be non-null before
                        // any of these cases is reached. Because each notifier is new, exactly one
                        // handler receives each request.
                        var obj = new NortifyToMainWindow();
                        obj._N2MEvent += refMainWindow.N2MEventProc;
                        obj.Send__RequestFileMenuClick(type);
                    }
                    break;

                // Mode toggles, view toggles, locks, playback, IK and colour mode all go to the
                // main window as icon-click requests carrying the type. The main window's handler
                // decides the effect for each type.
                case SHORT_CUT_TYPE.STEP_AXIS_MOVE_MODE: // 軸制限モード切り替え
                case SHORT_CUT_TYPE.SC_MOVE_MODE_CHANGE: // ショートカットキー移動のモード切り替え
                case SHORT_CUT_TYPE.MIRROR_MODE_H: // Ｘ方向ミラー編集モード切り替え
                case SHORT_CUT_TYPE.MIRROR_MODE_V: // Ｙ方向ミラー編集モード切り替え
                case SHORT_CUT_TYPE.VIEW_BONE: // ボーンの表示切り替え
                case SHORT_CUT_TYPE.VIEW_BONE_LINK_LINE: // 浮動ボーン接続線の表示切り替え
                case SHORT_CUT_TYPE.VIEW_GRID: // グリッドの表示切り替え

                case SHORT_CUT_TYPE.LOCK_BONE: // ボーンをロック
                case SHORT_CUT_TYPE.LOCK_IMAGE: // イメージをロック
                case SHORT_CUT_TYPE.LOCK_COLLISION: // コリジョンをロック

                case SHORT_CUT_TYPE.START_STOP: // 再生/一時停止
                case SHORT_CUT_TYPE.PAUSE: // 停止
                case SHORT_CUT_TYPE.IK_MODE: // IK編集モードの切り替え
                case SHORT_CUT_TYPE.COMP_COLOR_MODE: // ハンドル補色表示の切り替え
                    {
                        var obj = new NortifyToMainWindow();
                        obj._N2MEvent += refMainWindow.N2MEventProc;
                        obj.Send__RequestClickIcon(type);
                    }
                    break;

                // Panel visibility actions go to the main window as view-change requests carrying
                // the type.
                case SHORT_CUT_TYPE.VIEW_SPP: // スプライトパレットの表示切り替え
                case SHORT_CUT_TYPE.VIEW_TIME_TABLE: // タイムテーブルの表示切り替え
                case SHORT_CUT_TYPE.VIEW_PARTS_TREE: // パーツツリーの表示切り替え
                case SHORT_CUT_TYPE.VIEW_BG_SETTING: // BG設定の表示切り替え
                case SHORT_CUT_TYPE.VIEW_SHORT_CUT: // ショートカットの表示切り替え
                case SHORT_CUT_TYPE.VIEW_PROJECT_INFO: // オブジェクト設定の表示切り替え
                case SHORT_CUT_TYPE.VIEW_DEBUG: // デバッグ出力の表示切り替え
                case SHORT_CUT_TYPE.VIEW_UVE: // UVエディタの表示切り替え
                    {
                        var obj = new NortifyToMainWindow();
                        obj._N2MEvent += refMainWindow.N2MEventProc;
                        obj.Send__RequestWindowViewChange(type);
                    }
                    break;

                // Only the two browse actions are sent to the sprite palette. APPLY_IMAGE is sent
                // to the parts tree instead, and the apply-and-browse variants do nothing here.
                case SHORT_CUT_TYPE.SPP_NEXT_IMAGE: // 次のパレットイメージを参照
                case SHORT_CUT_TYPE.SPP_PREV_IMAGE: // 前のパレットイメージを参照
                    {
                        var obj = new NortifyToSpritePalette();
                        obj._N2SPPEvent += refSpritePalette.N2SPPEventProc;
                        obj.Send__RequestSPPClickIcon(type);
                    }
                    break;

                // Tree expansion, per-part show and hide, applying the palette image, and adding
                // or removing items are all sent to the parts tree window as icon-click requests.
                case SHORT_CUT_TYPE.PARTS_TREE_EXPAND_ALL: // パーツツリー：全てのパーツを展開
                case SHORT_CUT_TYPE.PARTS_TREE_CLOSE_ALL: // パーツツリー：全てのパーツを収納
                case SHORT_CUT_TYPE.PARTS_TREE_EXPAND_SELECTION: // パーツツリー：選択パーツを展開
                case SHORT_CUT_TYPE.PARTS_TREE_AUTO_EXPAND: // パーツツリー：選択パーツ自動展開の切り替え

                case SHORT_CUT_TYPE.VIEW_SHOW_PARTS_SEL: // 選択パーツを表示
                case SHORT_CUT_TYPE.VIEW_HIDE_PARTS_SEL: // 選択パーツを非表示
                case SHORT_CUT_TYPE.VIEW_SHOW_PARTS_SEL_CHILDREN: // 選択パーツから末端までを表示
                case SHORT_CUT_TYPE.VIEW_HIDE_PARTS_SEL_CHILDREN: // 選択パーツから末端までを非表示
                case SHORT_CUT_TYPE.VIEW_SHOW_PARTS_UNSEL: // 選択パーツ以外を表示
                case SHORT_CUT_TYPE.VIEW_HIDE_PARTS_UNSEL: // 選択パーツ以外を非表示

                case SHORT_CUT_TYPE.APPLY_IMAGE: // パレットイメージをパーツに適用

                case SHORT_CUT_TYPE.ADD_PARTS: // パーツを追加
                case SHORT_CUT_TYPE.ADD_NULL_BONE: // ヌルボーンを追加
                case SHORT_CUT_TYPE.ADD_COLLISION_S: // 球コリジョンを追加
                case SHORT_CUT_TYPE.ADD_COLLISION_C: // カプセルコリジョンを追加
                case SHORT_CUT_TYPE.REMOVE_ITEM: // 選択項目を削除
                case SHORT_CUT_TYPE.REMOVE_PARTS_AND_CHILDREN: // 選択パーツを、子供パーツごと削除
                    {
                        var obj = new NortifyToPartsTree();
                        obj._N2PTEvent += refPartsTreeWindow.N2PTEventProc;
                        obj.Send__RequestPartsTreeClickIcon(type);
                    }
                    break;

                // From here down, the cases do nothing. AppKeydown never routes these types to
                // this method; they reach the core through keydown_shortcut_list and
                // ProcShortCutKey instead.
                case SHORT_CUT_TYPE.NEXT_PARTS: // 次のパーツを選択
                    break;

                case SHORT_CUT_TYPE.PREV_PARTS: // 前のパーツを選択
                    break;

                case SHORT_CUT_TYPE.NEXT_ITEM: // 選択パーツの次のアイテム
                    break;


                case SHORT_CUT_TYPE.PREV_ITEM: // 選択パーツの前のアイテム
                    break;

                case SHORT_CUT_TYPE.SELECT_BONE: // 選択パーツのボーン
                    break;

                case SHORT_CUT_TYPE.SELECT_IMAGE: // 選択パーツのイメージ
                    break;

                case SHORT_CUT_TYPE.SELECT_COLLISION: // 選択パーツのコリジョン
                    break;

                case SHORT_CUT_TYPE.FOCUS_CURRENT_PARTS: // 選択パーツを注目
                    break;


                case SHORT_CUT_TYPE.UNDO: // 元に戻す
                    break;

                case SHORT_CUT_TYPE.REDO: // やり直す
                    break;

                case SHORT_CUT_TYPE.ITEM_RESET_MOVE: // 選択項目の移動をリセット
                    break;

                case SHORT_CUT_TYPE.ITEM_RESET_SCALE: // 選択項目の拡縮をリセット
                    break;

                case SHORT_CUT_TYPE.ITEM_RESET_ROTATION: // 選択項目の回転をリセット
                    break;

                case SHORT_CUT_TYPE.COPY_TO_CLIPBOARD: // 選択項目をコピー
                    break;

                case SHORT_CUT_TYPE.PASTE_ALL: // 全てのパラメータを貼り付け
                    break;

                case SHORT_CUT_TYPE.PASTE_BONE: // ボーンパラメータを貼り付け
                    break;

                case SHORT_CUT_TYPE.PASTE_IMAGE: // イメージパラメータを貼り付け
                    break;

                case SHORT_CUT_TYPE.PASTE_COLLISIONS: // 全てのコリジョンパラメータを貼り付け
                    break;

                case SHORT_CUT_TYPE.SELECT_ALL_PARTS: // 全てのパーツを選択
                    break;

                case SHORT_CUT_TYPE.MOVE_PARTS_XP: // パーツ移動 +X
                    break;

                case SHORT_CUT_TYPE.MOVE_PARTS_XM: // パーツ移動 -X
                    break;

                case SHORT_CUT_TYPE.MOVE_PARTS_YP: // パーツ移動 +Y
                    break;

                case SHORT_CUT_TYPE.MOVE_PARTS_YM: // パーツ移動 -Y
                    break;

                case SHORT_CUT_TYPE.MOVE_PARTS_STEP_XP: // パーツ大移動 +X
                    break;

                case SHORT_CUT_TYPE.MOVE_PARTS_STEP_XM: // パーツ大移動 -X
                    break;

                case SHORT_CUT_TYPE.MOVE_PARTS_STEP_YP: // パーツ大移動 +Y
                    break;

                case SHORT_CUT_TYPE.MOVE_PARTS_STEP_YM: // パーツ大移動 -Y
                    break;

                case SHORT_CUT_TYPE.ROTATE_PARTS: // パーツ回転
                    break;

                case SHORT_CUT_TYPE.ROTATE_PARTS_REV: // パーツ逆回転
                    break;

                case SHORT_CUT_TYPE.ROTATE_PARTS_STEP: // パーツ大回転
                    break;

                case SHORT_CUT_TYPE.ROTATE_PARTS_STEP_REV: // パーツ逆大回転
                    break;

                case SHORT_CUT_TYPE.BONE_LENGTH_P: // パーツボーン長増
                    break;

                case SHORT_CUT_TYPE.BONE_LENGTH_M: // パーツボーン長減
                    break;

                case SHORT_CUT_TYPE.BONE_LENGTH_STEP_P: // パーツボーン長大幅増
                    break;

                case SHORT_CUT_TYPE.BONE_LENGTH_STEP_M: // パーツボーン長大幅減
                    break;

                case SHORT_CUT_TYPE.MOVE_PARTS_MODE_CHANGE: // キーによるパーツ移動モードの切り替え
                    break;

                case SHORT_CUT_TYPE.APPLY_SPP_NEXT_IMAGE: // 次のパレットイメージを参照し、パーツに適用
                    break;

                case SHORT_CUT_TYPE.APPLY_SPP_PREV_IMAGE: // 前のパレットイメージを参照し、パーツに適用

                    break;

                case SHORT_CUT_TYPE.ADD_KEY: // キーフレーム追加
                    break;
                case SHORT_CUT_TYPE.DEL_KEY: // キーフレーム削除

                    break;
            }
            return true;
        }


        /// <summary>
        /// One pass of the command exchange. It handles commands travelling from the UI to the
        /// application first, then commands travelling from the application to the UI, always in
        /// that order within a single call.
        /// </summary>
        public void GMCMT_App_Proc()
        {
            ProcUI2AppCommands();
            ProcApp2UICommands();
        }

        /// <summary>
        /// Shows a modal OK/Cancel warning, owned by the main window, that asks whether to discard
        /// changes to the current project. The cast requires refMainWindow to implement the
        /// WinForms IWin32Window interface. The button pressed is discarded.
        /// </summary>
        private void ShowDiscardChangesMessage()
        {
            string text = "現在のプロジェクトの変更を破棄しますか？";
            string caption = "プロジェクトを開く";
            System.Windows.Forms.MessageBox.Show((System.Windows.Forms.IWin32Window)refMainWindow, text, caption, System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Exclamation);
        }

        /// <summary>
        /// When the application regains focus, shows the main window and restores the other windows
        /// through RestoreShowWindows. Nothing happens while the main window reference is null or
        /// the window is disabled.
        /// </summary>
        private void OnAppActivated(object sender, EventArgs e)
        {
            if (refMainWindow != null)
            {
                if (refMainWindow.IsEnabled)
                {
                    refMainWindow.Show();
                    refMainWindow.RestoreShowWindows();
                }
            }
        }

        /// <summary>
        /// When the application loses focus, records the window display state through
        /// RerocdWindowShow. This is skipped while the main window is null, disabled or minimized.
        /// </summary>
        private void OnAppDeactivated(object sender, EventArgs e)
        {
            if (refMainWindow != null)
            {
                if (refMainWindow.IsEnabled)
                {
                    if (refMainWindow.WindowState != WindowState.Minimized)
                    {
                        refMainWindow.RerocdWindowShow();
                    }
                }
            }
        }


        /// <summary>
        /// Returns path_target expressed relative to path_base, using Uri.MakeRelativeUri on both
        /// as absolute URIs. Both paths are lower-cased first, so the result comes back in lower
        /// case. A literal % is escaped to %25 so Uri does not read it as the start of an escape;
        /// afterwards the result is unescaped and converted to backslashes. path_base is treated as
        /// a file, so its last segment is dropped. For example, base c:\proj\a.prj with target
        /// c:\proj\img\b.png gives img\b.png, while base c:\proj gives proj\img\b.png. A relative
        /// input path throws UriFormatException.
        /// </summary>
        public string GenerateRelativePath(string path_base, string path_target)
        {
            string d1 = path_base.ToLower().Replace("%", "%25");                // ベースはこっち
            string d2 = path_target.ToLower().Replace("%", "%25");

            Uri uriBase = new Uri(d1);
            Uri uriTarget = new Uri(d2);

            Uri RelativeUri = uriBase.MakeRelativeUri(uriTarget);
            var str2 = RelativeUri.ToString();
            var ret = Uri.UnescapeDataString(str2);
            ret = ret.Replace("%25", "%");
            ret = ret.Replace('/', '\\');
            return ret;
        }

        /// <summary>
        /// Resolves path_target against path_base and returns the local absolute path with
        /// backslashes. Inputs are lower-cased and % is escaped as in GenerateRelativePath, so the
        /// result comes back in lower case. path_base is treated as a file, so the target resolves
        /// from its folder: base c:\proj\a.prj with target img/b.png gives c:\proj\img\b.png. An
        /// absolute path_target replaces the base entirely. A relative path_base throws
        /// UriFormatException.
        /// </summary>
        public string GenerateAbsolutePath(string path_base, string path_target)
        {
            string d1 = path_base.ToLower().Replace("%", "%25");                // ベースはこっち
            string d2 = path_target.ToLower().Replace("%", "%25");

            Uri uriBase = new Uri(d1);

            Uri uriNew = new Uri(uriBase, d2);
            var absPath = uriNew.LocalPath;
            string ret = absPath;
            ret = ret.Replace("%25", "%");
            ret = ret.Replace('/', '\\');

            return ret;
        }

        /// <summary>
        /// All setup happens in InitializeComponent, which Main calls right after construction.
        /// </summary>
        public App()
        {
        }

        /// <summary>
        /// Wires the application's exit, startup and focus events to their handlers and sets
        /// MainWindow.xaml as the first window. It must run before Run, so the handlers and the
        /// startup window are in place when the application starts.
        /// </summary>
        public void InitializeComponent()
        {
            this.Exit += this.App_Exit;
            this.Startup += this.App_Startup;
            this.Activated += this.OnAppActivated;
            this.Deactivated += this.OnAppDeactivated;
            this.StartupUri = new System.Uri("MainWindow.xaml", System.UriKind.Relative);
        }

        /// <summary>
        /// WPF requires its UI thread to be a single-threaded apartment, which this attribute sets
        /// for the entry point.
        /// </summary>
        [System.STAThreadAttribute()]
        public static void Main()
        {
            App app = new App();
            app.InitializeComponent();
            // Run pumps messages and blocks until the application shuts down, raising Startup at
            // the beginning and Exit at the end.
            app.Run();
        }
    }
}
