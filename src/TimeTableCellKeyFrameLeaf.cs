/*
 * Key-frame entry with per-kind flags, sortable by frame.
 */
using System;

namespace RENMETEC
{
	public class TimeTableCellKeyFrameLeaf : IComparable
	{
		public uint			Frame;			// キーフレーム
		public bool			bBone;			// ボーンの
		public bool			bImage;			// イメージの
		public bool			bCollision;		// あたり判定の
		public bool			bEvent;			// イベントの
		public bool			bDisable;		// キーフレームが使用されていないという印

		public int CompareTo(object obj)
		{
			// Frames 5 and 3 give 2, so frame 3 sorts first.
			return (int)(this.Frame - ((TimeTableCellKeyFrameLeaf)obj).Frame);
		}
	}
}
