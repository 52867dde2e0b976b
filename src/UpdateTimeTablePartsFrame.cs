/*
 * Holds per-part timeline data. Each UpdateTimeTablePartsFrame records a frame number with flags
 * for bone, image, collision and event updates, plus an event name and a disable flag, and
 * UpdateTimeTablePartsParams groups a named part's list of such frames. Both types copy deeply
 * through Clone, producing new string instances and a new list of cloned frames. They also compare
 * by value through Compare, which checks every field and, for parts, checks the frames pair by
 * pair in order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RENMETEC
{
    // パーツごとインスタンス実施
    public class UpdateTimeTablePartsFrame : ICloneable
    {
        /*
         * 上から順に
         * Bone
         * Image
         * Collision
         * 
         * として扱う。
         */
        public uint Frame;
        public bool bBone;
        public bool bImage;
        public bool bCollision;
        public bool bEvent;
        public String EventName = "";
        public bool bDisable;

        public Object Clone()
        {
            UpdateTimeTablePartsFrame ret = new UpdateTimeTablePartsFrame();
            ret.Frame = Frame;
            ret.bBone = bBone;
            ret.bImage = bImage;
            ret.bCollision = bCollision;
            ret.bEvent = bEvent;
            ret.EventName = string.Copy( EventName );
            ret.bDisable = bDisable;
            return ret;
        }

        public bool Compare( UpdateTimeTablePartsFrame rhs )
        {
            bool b = true;
            b &= ( rhs.Frame == Frame );
            b &= ( rhs.bBone == bBone );
            b &= ( rhs.bImage == bImage );
            b &= ( rhs.bCollision == bCollision );
            b &= ( rhs.bEvent == bEvent );
            // Called on the other object's name, so a null rhs.EventName throws here.
            b &= ( rhs.EventName.CompareTo( EventName ) == 0 );
            b &= ( rhs.bDisable == bDisable );
            return b;
        }
    }

    // パーツごとインスタンス実施
    public class UpdateTimeTablePartsParams : ICloneable
    {
        public String PartsName = "";
        public List<UpdateTimeTablePartsFrame> Frames;

        public UpdateTimeTablePartsParams()
        {
            Frames = new List<UpdateTimeTablePartsFrame>();
        }

        public Object Clone()
        {
            UpdateTimeTablePartsParams ret = new UpdateTimeTablePartsParams();
            ret.PartsName = string.Copy( PartsName );
            ret.Frames = Frames.Select( f => (UpdateTimeTablePartsFrame)f.Clone() ).ToList();
            return ret;
        }

        public bool Compare( UpdateTimeTablePartsParams rhs )
        {
            bool b = true;
            b &= rhs.PartsName.CompareTo( PartsName ) == 0;
           // Differing frame counts return false at once; otherwise frames are compared by
           // position, so the same frames in a different order count as unequal.
           if( Frames.Count != rhs.Frames.Count
               )
            {
                return false;
            }

            for( int i = 0 , max = Frames.Count ; i < max ; i++ )
            {
                b &= Frames[ i ].Compare( rhs.Frames[ i ] );
            }
            return b;
        }
    }
}
