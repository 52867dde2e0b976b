/*
 * Declares the managed mirrors of records exchanged with native code, describing skeleton bones,
 * attached images, collision shapes, drawable objects, selection state and combo motions. Each
 * struct is a plain data carrier with no methods. Fields map one-to-one, in order, onto a native
 * record, and strings are inlined as fixed UTF-16 buffers. The contract is the field order, the
 * types and the SizeConst values, so reordering, retyping or resizing any field shifts every later
 * offset. Flags travel as four-byte UInt32 values.
 */
using System.Runtime.InteropServices;

namespace RENMETEC
{
    /// <summary>
    /// Every field is four bytes wide and each string block is 2048 bytes, so no padding is needed.
    /// The size is 3 × 2048 + 17 × 4 = 6212 bytes: the three names come first, then the seventeen
    /// numeric fields in the order shown.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct PartsListElement
    {
        /// <summary>
        /// With CharSet.Unicode a ByValTStr of 1024 takes 2048 bytes inline. The marshaler keeps
        /// one character for the terminator, so at most 1023 characters cross and longer names are
        /// truncated.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
        public string Name;// 骨の名前：パーツ役
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
        public string ParentName;// 親の名前
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
        public string SpriteName;// キャラクターの場合は()番目のCGの名前

        public System.UInt32 Index;// 骨の番号
		public System.UInt32 Generation;// 階級。00が体、01未満が足、00以上01未満が衣装、01以上が武器
		public float vPt_X;
		public float vPt_Y;
		public float fRotation;
		public float fBoneLength;
		public float vImagePt_X;
		public float vImagePt_Y;
		public float vImageScale_X;
		public float vImageScale_Y;
		public float fImageRotation;
		public System.UInt32 Priority;// 優先度
		/// <summary>
		/// Boolean-like members are UInt32 rather than bool, so each stays a plain four-byte
		/// integer in the layout and is read and written as a number on the managed side.
		/// </summary>
		public System.UInt32 bFloatBone;// フロート骨か？
		public System.UInt32 bImage;// 骨にイメージを紐付いてるか？
		public System.UInt32 bVisible;// 骨の表示、非表示
		public System.UInt32 CollinionCount_Sph;// まるい当たり判定のカウント
		public System.UInt32 CollinionCount_Cap;// カプセル型当たり判定のカウント
    };

    /// <summary>
    /// There is no StructLayout attribute, but C# structs default to sequential layout. Nothing
    /// here is a string, so CharSet has no effect. The record is 6 × 4 + 2 × 4 + 2 × 4 = 40 bytes.
    /// </summary>
    public struct PartsCollisionElement
    {
        public System.UInt32 bSphere;			// 球型かどうか
        public float vCenter_Begin_X;		// 判定原点：始点：X座標
        public float vCenter_Begin_Y;		// 判定原点：始点：Y座標
        public float vEnd_X;					// 判定用矢印先端ベクトル：X座標
        public float vEnd_Y;					// 判定用矢印先端ベクトル：Y座標
        public float fRadius;				// 判定半径

        /// <summary>
        /// ByValArray inlines exactly two elements. A default-constructed struct leaves this array
        /// null, so allocate new int[2] (and new float[2] below) before marshaling. An array whose
        /// length differs from SizeConst is rejected by the marshaler.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public int[] aMetaData_IntParams;           // 追加用ユーザー定義ループ変数x2
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public float[] afMetaData_FloatParams;      // 追加用ユーザー定義float変数x2

    };

    /// <summary>
    /// Layout is two 2048-byte names, seventeen four-byte fields, two eight-element arrays and one
    /// more 2048-byte string: 4096 + 68 + 64 + 2048 = 6276 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct SELECT_BONE_INFO
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
        public string strName;                       // 骨の名前
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
        public string strParentName;				        // 親骨の名前
        public float fMoveX;							    // 骨の位置移動
        public float fMoveY;							    // 骨の位置移動
        public float fRotation;						    // 骨の回転移動
        public float fBoneLength;						    // 骨の長さ
        public System.UInt32 BoneWidth;					    // 骨の幅
        public System.UInt32 bFloatBone;					    // 骨の位置をフロート状態として定義するかどうか */
        public System.UInt32 bCollisionEnable_Parts;		    // いじるパーツ情報ファイルの当たり判定を書き換えるか？
        public System.UInt32 bCollisionEnable_KeyframeParts;// いじるキーフレームパーツの当たり判定を有効化するか？
        public System.UInt32 bDisableKeyFrame;		        // キーフレームの適応から外すフラグ
        public System.UInt32 bIKEnable;			            // IK有効
        public System.UInt32 bIKLimitBoneRotate;		    // IK時、骨の回転可動域 */
        public System.UInt32 bIKVariableBoneLength;	        // IK時、骨の長さが伸び縮みするか？
        public float fIKLimitRotateP;			        // IK回転度 Prus
        public float fIKLimitRotateM;			        // IK回転度 Minus
        public float fIKLimitBoneLengthMin;	                // IK骨の長さ縮みの下限値
        public float fIKLimitBoneLengthMax;	                // IK骨の長さ縮みの上限値
        public float fIKWeight;				        // IK重み

        /// <summary>
        /// These metadata arrays hold eight entries each, unlike the two-entry collision arrays.
        /// Allocate them as new int[8] and new float[8].
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public int[] aMetaData_IntParams;           // ユーザー追加ループ変数
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public float[] afMetaData_FloatParams;      // ユーザー追加float変数
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
        public string MetaData_StringParams;        // ユーザー追加string
    };

    /// <summary>
    /// One 2048-byte name, seven UInt32 flags and two floats (36 bytes), then 64 bytes of metadata
    /// arrays and the trailing 2048-byte string: 4196 bytes in total.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct SELECT_OBJECT_INFO
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
        public string strDefineName;                 // リソース名
        public System.UInt32 Priority;					// 描画順(大きい方が手前にくる)(傾ければフィールドから顔を覗かせることができる)
        public System.UInt32 bForceSat;					// 強制ディフューズ(true)
        public System.UInt32 bForceAlpha;				// 強制アルファ付き(true)
        public System.UInt32 bForceAA;					// 強制アンチエイリアス(true)
        public System.UInt32 bForceNoAA;					// 強制アンチエイリアス解除(true)
        public System.UInt32 bReverseH;					// 左右反転
        public System.UInt32 bReverseV;					// 上下反転
        public float fScale;				// 大きさ
        public float fFps;		        // アニメーション、テクスチャ変化を行う場合のフレーム回転数(秒間) */

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public int[] aMetaData_IntParams;           // ユーザー追加ループ変数
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public float[] afMetaData_FloatParams;      // ユーザー追加float変数
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
        public string MetaData_StringParams;        // ユーザー追加string
    };

    /// <summary>
    /// Uses the default sequential layout like PartsCollisionElement, but adds two enable flags,
    /// making it 48 bytes. Its metadata arrays start at offset 32 here against 24 there, so one
    /// record cannot be copied byte-for-byte into the other.
    /// </summary>
    public struct SELECT_COLLISION_INFO
    {
        public System.UInt32 bCapsule;	                // カプセル型か？
        public float fBeginX;		                // 判定の始点X座標
        public float fBeginY;		                // 判定の始点Y座標
        public float fEndX;		                    // 判定の終点X座標
        public float fEndY;		                    // 判定の終点Y座標
        public float fRadius;		                // 判定範囲
        public System.UInt32  bEnable;	                // 判定有効
        public System.UInt32 bEnable_Keyframe;          // キーフレーム側設定有効

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public int[] aMetaData_IntParams;           // 追加用ユーザー定義ループ変数x2
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public float[] afMetaData_FloatParams;      // 追加用ユーザー定義float変数x2
    };

    /// <summary>
    /// A 2048-byte name followed by nine four-byte fields, 2084 bytes in total.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct SPPStatus
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
        public string Name;                 // リソース名

        public System.UInt32 bSat;					// 強制ディフューズ(true) */
        public System.UInt32 bAA;					// 強制アンチエイリアス(true) */
        public System.UInt32 bReverseH;			// 左右反転 */
        public System.UInt32 bReverseV;				// 上下反転 */
        public System.UInt32 bAnimation;		        // アニメーションか */
        public System.UInt32 AnimationCount;		         // アニメーション段数 */
        public float fTimePerFrame;		        // 次のフレームに進むまでの時間*/
        public System.UInt32 XStep;				    // テクスチャＸ枚数*/
        public System.UInt32 YStep;				    // テクスチャＹ枚数*/
    };

    /// <summary>
    /// The name is followed by five floats, fourteen UInt32 values, one float and two more UInt32
    /// values: 2048 + 88 = 2136 bytes. Color is a single 32-bit integer, not separate channel
    /// fields.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct SELECT_IMAGE_INFO
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
        public string strImageName;						// 紐付いてるイメージの名前
        public float fMoveX;							    // 描画位置移動
        public float fMoveY;							    // 描画位置移動
        public float fScaleX;							    // 拡大
        public float fScaleY;							    // 拡大
        public float fRotation;						    // 回転

        public System.UInt32 Priority;							// 描画順設定 */
        public System.UInt32 Color;							// 乗算カラー */
        public System.UInt32 bVisible;							// 強制非表示 */
        public System.UInt32 bAutoAnimation;					// 自動アニメーション */
        public System.UInt32 AnimationFrame;					// 開始フレーム */
        public System.UInt32 AnimationIP;						// 補完有り */
        public System.UInt32 bSatulation;						// 強制彩度有り */
        public System.UInt32 bAA;								// 強制アンチエイリアス */
        public System.UInt32 bReverseH;						// 左右反転 */
        public System.UInt32 bReverseV;						// 上下反転 */
        public System.UInt32 bAnimation;						// アニメーションを行うか */
        public System.UInt32 AnimationXStep;					// テクスチャ横枚数 */
        public System.UInt32 AnimationYStep;					// テクスチャ縦枚数 */
        public System.UInt32 AnimationMaxFrame;				// 総フレーム数 */
        public float fAnimation_TimePerFrame;			// 次のフレームに進むまでの時間 */

        public System.UInt32 bMatrixAnimation;// Caribrated Matrix Animation
        public System.UInt32 MatrixAnimationRow;
    };

    /// <summary>
    /// A single inline name, so the whole struct is one 2048-byte buffer.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct SELECT_INFO
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
        public string strSelectPartsName;              // 選択中のパーツの名前
    };

    /// <summary>
    /// Each element is 2048 + 4 + 4 = 2056 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct PARTS_SELECTION_CONTEXT_MENU_BRIDGE_ELEMNT
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
        public string strPartsName;                    // パーツの名前
        public System.UInt32 Type;                     // 0:骨 1:イメージ 3:当たり判定 5:メッシュイメージ
        public System.UInt32 CollisionIndex;           // 当たり判定の番号
    };

    // コンボモーションのモーション要素
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct COMBO_MOTION_ELEMENT_BRIDGE
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
        public string strMotionName;                            // モーション名
        public System.UInt32 bEnable;                     // 有効
        /// <summary>
        /// LoopCount is the only signed count among these bridges, so negative values pass through
        /// unchanged, while the neighbouring flag and IPFrame are unsigned.
        /// </summary>
        public int LoopCount;                                 // ループ回数
        public System.UInt32 IPFrame;                     // 補間フレーム
    };

    // コンボモーションのヘッダ
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct COMBO_MOTION_BRIDGE
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
        public string strName;                              // コンボモーション名
        /// <summary>
        /// The header holds only the name, the element count and the overall loop flag, 2056 bytes.
        /// No motion elements are embedded in it.
        /// </summary>
        public System.UInt32 MotionCount;                     // モーション要素数
        public System.UInt32 bTotalLoop;                     // 全体ループ
    };
}
