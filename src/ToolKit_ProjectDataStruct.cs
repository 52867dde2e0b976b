/*
 * Declares further native-bridge records, for motion settings, the focus state of a UV editing
 * view with its selected vertices, and up to sixteen bone names, plus an enum of tree-expansion
 * commands. The records rely on sequential layout so that field order matches the native side.
 */
using System.Windows;
using System.Runtime.InteropServices;
using System.Windows.Controls;

namespace RENMETEC
{
    /// <summary>
    /// [Unmanaged] モーション情報
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct MOTION_INFO_BRIDGE
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
        public string strMotionName;            // モーション名

        /// <summary>
        /// Ten four-byte fields follow the 2048-byte name, giving 2048 + 40 = 2088 bytes.
        /// </summary>
        public System.UInt32 MaxFrame;              // 総フレーム
        public System.UInt32 CurrentFrame;          // 現在のフレーム
        public System.UInt32 bSplineMove_Bone;      // B-Spline軌道補間を行うか？(骨)
        public System.UInt32 bSplineMove_Image;     // B-Spline軌道補間を行うか？(イメージ)
        public System.UInt32 bLoop;                 // ループするかどうか
        public float fFPSScale;                     // 再生時のFPS割合
        public System.UInt32 bCollisionEnable;      // 当たり判定を改変を行うか？
        public System.UInt32 bDisableLastFrame;     // 最終フレームを無効化するか？
        public System.UInt32 bEnableIK;             // IK
        public System.UInt32 PartsCount;            // キーフレームの骨＆イメージの総数
    };

    // おまけ
    public enum PARTS_TREE_TOOL_BUTTON_TYPE {
        /// <summary>
        /// Only ALL_OPEN has an explicit value; the others follow implicitly as 1 to 4. Inserting a
        /// member shifts every later value wherever these are stored or passed as integers.
        /// </summary>
        ALL_OPEN = 0,// 全部展開
        ALL_CLOSE,// 全部閉じる
        SELECT_OPEN,// 選択項目展開
        AUTO_OPEN,// 選択項目まで自動展開
        AUTO_CLOSE,// 選択項目以外閉じる
    };

    /// <summary>
    /// There is no StructLayout attribute, so the default sequential layout applies. Default
    /// marshaling turns bNowDragging into a four-byte Win32 BOOL, keeping every field four bytes
    /// wide. The record is 7 × 4 + 256 × 4 = 1052 bytes.
    /// </summary>
    public struct UVEFocusElement
    {
        public System.UInt32 FocusVertexIndex;		// 編集対象の「最後の」ＵＶフォーカス適用対象頂点
        public float fX;                            // 表示位置Ｘ
        public float fY;                            // 表示位置Ｙ
        public float fU;                            // 表示位置Ｕ
        public float fV;                            // 表示位置Ｖ
        public bool bNowDragging;			        // いまドラッグ中？
        public System.UInt32 SelectedVerticesCount;       // 選択中の頂点数
        /// <summary>
        /// The inline capacity is 256 indices, and the array must be allocated as new uint[256]. A
        /// SelectedVerticesCount above 256 has no room in it.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public System.UInt32[] aSelectedVertexIndices;     // 選択中頂点
    };

    /// <summary>
    /// Sixteen separate 2048-byte inline names, so the record is 16 × 2048 = 32768 bytes and
    /// BoneName_n starts at offset n × 2048.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct UVEFocusElement_BoneNames
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
        public string BoneName_0;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
        public string BoneName_1;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
        public string BoneName_2;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
        public string BoneName_3;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
        public string BoneName_4;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
        public string BoneName_5;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
        public string BoneName_6;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
        public string BoneName_7;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
        public string BoneName_8;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
        public string BoneName_9;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
        public string BoneName_10;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
        public string BoneName_11;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
        public string BoneName_12;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
        public string BoneName_13;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
        public string BoneName_14;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
        public string BoneName_15;
    };
}
