/*
 * Declares the managed form of a mesh-deformed image record passed to native code, with two inline
 * names, placement, colour, animation and mesh-grid settings, user metadata and a fixed vertex
 * buffer, all in sequential Unicode layout.
 */
using System.Windows;
using System.Windows.Controls;
using System.Runtime.InteropServices;

using System.Windows.Forms;

namespace RENMETEC
{
    /// <summary>
    /// Size is two 2048-byte names, twenty-six four-byte fields, 64 bytes of metadata arrays, a
    /// 2048-byte string, two grid counts and a 4096-byte vertex buffer: 10416 bytes in total.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct MeshedImageElement
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
        public string Name;// イメージのエイリアス名
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
        public string SpriteName;// 登録済みのCG名

        public float fPosX;
        public float fPosY;
        public float fScaleX;
        public float fScaleY;
        public float fRadius;
        public System.UInt32 ImageColor;
        public System.UInt32 bVisible;
        public System.UInt32 AnimationFrame;// 開始フレーム/Current
        public System.UInt32 bAnimationIP;// 段間補完
        public System.UInt32 SubPriority;// 描画優先度
        public System.UInt32 bSatulation;// ディフューズを強制するか？
        public System.UInt32 bAA;// アンチエイリアスを適用するか？
        public System.UInt32 bReverseH;// 左右反転させるか？
        public System.UInt32 bReverseV;// 上下反転させるか？
        public System.UInt32 AnimationCount_Current;
        public System.UInt32 AnimationCount_Max;/* アニメーションを行う場合の総フレーム数 */
        public System.UInt32 AnimationWidth;/* テクスチャの横枚数 */
        public System.UInt32 AnimationHeight;/* テクスチャの縦枚数 */
        public System.UInt32 bAnimation;/* アニメーションを行うか */
        public System.UInt32 bAnimationAutoPlay;/* 自動アニメーションをしない(false) */
        public System.UInt32 bAnimationAutoLoop;/*自動アニメーション時、テクスチャループを行うか？*/
        public float fAnimationAutoStep;/* 自動アニメーション時、テクスチャを切り替えるためのintervalを何秒に一回の間隔に設定するか */
        public System.UInt32 bMatrixAnimation;

        public System.UInt32 MatrixAnimationRow;
        public System.UInt32 FixDistortion;// 単位分解治すーよー
        public System.UInt32 SubMeshIPType;// 格子点補完タイプ
        /// <summary>
        /// Both metadata arrays must be allocated with exactly eight elements before marshaling.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public int[] aMetaData_IntParams;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public float[] afMetaData_FloatParams;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
        public string MetaData_StringParams;

        /// <summary>
        /// These grid counts are independent of the vertex buffer below, whose length stays fixed
        /// at 1024 floats whatever they say.
        /// </summary>
        public System.UInt32 WidthPointCount;
        public System.UInt32 HeightPointCount;
        /// <summary>
        /// ByValArray inlines 1024 floats (4096 bytes), so allocate new float[1024] before
        /// marshaling.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
        public float[] aVerticesXVUV;
    };
}
