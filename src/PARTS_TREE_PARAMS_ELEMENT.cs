/*
 * Holds one node of a parts tree: image and bone fields, a collision list and child nodes. The
 * constructor gives vImagePos, vImageScale and vPos two-element float arrays and creates both
 * lists empty, so none of them start null.
 */
using System;
using System.Collections.Generic;

namespace RENMETEC
{
	public class PARTS_TREE_PARAMS_ELEMENT
	{
		public string Name;
		public float[] vImagePos;
		public float[] vImageScale;
		public float fImageRotation;
		public bool bFloatBone;
		public bool bImage;
		public float[] vPos;
		public float fRotation;
		public float fBoneLength;
		public string SpriteName;
		public uint Priority;
		public bool bVisible;
		public bool bMeshedImage;
		List<PARTS_TREE_COLLISION_PARAMS> MyCollisions;
		public List<PARTS_TREE_COLLISION_PARAMS> aCollisions
		{
			get { return MyCollisions; }
			set { MyCollisions = value; }
		}
		List<PARTS_TREE_PARAMS_ELEMENT> MyChildPrarts;
		public List<PARTS_TREE_PARAMS_ELEMENT> aChildPrarts
		{
			get { return MyChildPrarts; }
			set { MyChildPrarts = value; }
		}
		public PARTS_TREE_PARAMS_ELEMENT()
		{
			vImagePos = new float[2];
			vImageScale = new float[2];
			vPos = new float[2];
			aCollisions = new List<PARTS_TREE_COLLISION_PARAMS>();
			aChildPrarts = new List<PARTS_TREE_PARAMS_ELEMENT>();
			bMeshedImage = false;
		}
		/// <summary>
		/// Orders only the immediate children by Name using culture-sensitive CompareTo, with null
		/// names first; to sort the whole tree, call it on every node.
		/// </summary>
		public void SortByName()
		{
			aChildPrarts.Sort(
			delegate(PARTS_TREE_PARAMS_ELEMENT p1, PARTS_TREE_PARAMS_ELEMENT p2)
			{
				if (null == p1.Name && null == p2.Name)
					return 0;
				if (null == p1.Name)
					return -1;
				if (null == p2.Name)
					return 1;

				return p1.Name.CompareTo(p2.Name);
			}
			);
		}
	};
}
