/*
 * Defines the motion data shapes. These are a name-keyed parts tree with deep copy and per-level
 * sorting, a small clonable timeline state with field-by-field comparison, and import/export
 * records that list key numbers per part under a motion header. Each class that has a list creates
 * it in its constructor, so those lists start empty rather than null.
 */
using System;
using System.Collections.Generic;

namespace RENMETEC
{
	#region モーション情報を扱う基本構造
	public class MOTION_PARTS_TREE_ELEMENT
	{
		public string PartsName;
		public bool bMeshedImage;

		public List<MOTION_PARTS_TREE_ELEMENT> aChildParts
		{
			get; set;
		}
		public MOTION_PARTS_TREE_ELEMENT(string name, bool b_meshed_image)
		{
			// string.Copy builds a new string instance and throws ArgumentNullException on a null
			// name, so this constructor cannot create a node with a null name.
			PartsName = string.Copy(name);
			bMeshedImage = b_meshed_image;
			aChildParts = new List<MOTION_PARTS_TREE_ELEMENT>();
		}

		/// <summary>
		/// Makes a deep copy into dest: each child is rebuilt, copied recursively, then appended.
		/// Existing children of dest are kept, so copying into a non-empty node adds to its
		/// children.
		/// </summary>
		public void Copy(ref MOTION_PARTS_TREE_ELEMENT dest)
		{
			dest.PartsName = PartsName;
			dest.bMeshedImage = bMeshedImage;
			foreach (var child in aChildParts)
			{
				// The constructor already sets the name and flag; the recursive Copy assigns them
				// again and then fills in the descendants.
				MOTION_PARTS_TREE_ELEMENT instance = new MOTION_PARTS_TREE_ELEMENT(child.PartsName, child.bMeshedImage);
				child.Copy(ref instance);
				dest.aChildParts.Add(instance);
			}
		}

		/// <summary>
		/// Sorts only the direct children, with null names first: [b, null, a] becomes [null, a,
		/// b]. string.CompareTo is culture-sensitive, so the order can depend on the current
		/// culture.
		/// </summary>
		public void SortByName()
		{
			aChildParts.Sort(
				delegate(MOTION_PARTS_TREE_ELEMENT p1, MOTION_PARTS_TREE_ELEMENT p2) {
					if (null == p1.PartsName && null == p2.PartsName)
						return 0;
					if (null == p1.PartsName)
						return -1;
					if (null == p2.PartsName)
						return 1;

					return p1.PartsName.CompareTo(p2.PartsName);
				}
			);
		}
	};
	public class UpdateTimeTableParams : System.ICloneable
	{
		public int MaxFrame;
		public int CurrentFrame;
		public string SelectedMotionMenu = "";
		public UpdateTimeTableParams()
		{
		}

		/// <summary>
		/// Copies all three fields into a new instance; it throws if SelectedMotionMenu has been
		/// set to null, because string.Copy rejects null.
		/// </summary>
		public object Clone()
		{
			UpdateTimeTableParams result = new UpdateTimeTableParams();
			result.SelectedMotionMenu = string.Copy(SelectedMotionMenu);
			result.MaxFrame = MaxFrame;
			result.CurrentFrame = CurrentFrame;
			return result;
		}

		/// <summary>
		/// Returns true only when all three fields match. A null rhs.SelectedMotionMenu throws,
		/// while a null menu on this side just compares as unequal.
		/// </summary>
		public bool Compare(UpdateTimeTableParams rhs)
		{
			bool is_equal = true;
			is_equal &= rhs.SelectedMotionMenu.CompareTo(SelectedMotionMenu) == 0;
			is_equal &= rhs.MaxFrame == MaxFrame;
			is_equal &= rhs.CurrentFrame == CurrentFrame;
			return is_equal;
		}
	};
	#endregion
	#region モーション情報インポート・エクスポートを扱う構造
	/// <summary>
	/// Holds UInt32 fields and a float fFPSScale, plus the part list, which the constructor creates
	/// empty.
	/// </summary>
	public class MOTION_INFO
	{
		public UInt32 MaxFrame;
		public UInt32 bSplineMove_Bone;
		public UInt32 bSplineMove_Image;
		public UInt32 bLoop;
		public float fFPSScale;

		List<MOTION_INFO_PARTS> MyParts;
		public List<MOTION_INFO_PARTS> aParts
		{
			get { return MyParts; }
			set { MyParts = value; }
		}

		public MOTION_INFO()
		{
			aParts = new List<MOTION_INFO_PARTS>();
		}
	};
	public class MOTION_INFO_PARTS
	{
		public string PartsName;
		List<UInt32> MyKeyNumbers;
		/// <summary>
		/// Key numbers are unsigned and kept in the order they were added, since nothing here sorts
		/// them or removes duplicates.
		/// </summary>
		public List<UInt32> aKeyNumbers
		{
			get { return MyKeyNumbers; }
			set { MyKeyNumbers = value; }
		}

		public MOTION_INFO_PARTS()
		{
			aKeyNumbers = new List<UInt32>();
		}
	};
	#endregion
}
