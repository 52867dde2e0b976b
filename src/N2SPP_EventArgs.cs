/*
 * Event data made of a Type tag and a flat set of optional fields; a receiver reads only the
 * fields that apply to the Type it is given.
 */
using System;

namespace RENMETEC
{
    public class N2SPP_EventArgs : EventArgs
    {
        /// <summary>
        /// Members take implicit values from zero in declaration order, so UPDATE_SPRITE_LIST is 0
        /// and MainWindowMoved is 10; inserting a member shifts every later value.
        /// </summary>
        public enum EVENT_TYPE
        {
            UPDATE_SPRITE_LIST = 0,
            INFORM_CURRENT_SPRITE_SIZE,
            INFORM_PROC,
            REQUEST_LOCKCONTROL,
            REQUEST_UNLOCKCONTROL,
            UPDATE_ANIMATION_STATE,
            RequestClose,
            InformChangeMotionSelection,
            RequestCreanupControl,
            ClickIcon,
            MainWindowMoved,
        }

        public EVENT_TYPE Type;

        public string[] SpriteList;
        public string CurrentSprite;
        public uint Width;
        public uint Height;

        public uint Value;

        public bool bAnimation;
        public uint FrameCT;
        public uint XStep;
        public uint YStep;
        public bool bSat, bAA;
        public bool bReverseH, bReverseV;
        public double fFrameTime;

        public bool bMatrixAnimation;
        public uint MatrixAnimationRow;

        public object obj_param;
        public object obj_param2;
    }
}
