/*
 * Sequential Unicode layout lets this focus record be marshalled to or from native code, carrying
 * a part name, pointer and drag-start positions in two coordinate spaces, and three unsigned
 * fields.
 */
using System;
using System.Runtime.InteropServices;

namespace RENMETEC
{
    [StructLayout( LayoutKind.Sequential , CharSet = CharSet.Unicode )]
    public struct FOCUS_INFO
    {
        /// <summary>
        /// The name is marshalled as a fixed inline buffer of 1024 characters, so a longer string
        /// is truncated.
        /// </summary>
        [MarshalAs( UnmanagedType.ByValTStr , SizeConst = 1024 )]
        public String strFocusPartsName;
        public float fMousePosX_AtSP;
        public float fMousePosY_AtSP;
        public float fDragBeginPosX_AtSP;
        public float fDragBeginPosY_AtSP;
        public float fMousePosX_AtParts;
        public float fMousePosY_AtParts;
        public float fDragBeginPosX_AtParts;
        public float fDragBeginPosY_AtParts;
        public uint FocusPartsType;
        public uint FocusPartsCollisionIndex;
        public uint bNewSelect;
    }
}
