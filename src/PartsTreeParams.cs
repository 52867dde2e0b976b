/*
 * Holds the parts tree and the motion parts tree as element lists, each with a SortByName that
 * orders its own level and then asks every element to sort itself. The motion container also
 * copies itself element by element into another instance. A comparer orders parts list elements by
 * Generation.
 */
using System.Collections.Generic;

namespace RENMETEC
{
    public class PARTS_TREE_PARAMS
    {
        public List<PARTS_TREE_PARAMS_ELEMENT> aPartsTree { get; set; }

        public PARTS_TREE_PARAMS()
        {
            aPartsTree = new List<PARTS_TREE_PARAMS_ELEMENT>();
        }

        // 名前順に並べ替え (子要素も含む).
        public void SortByName()
        {
            aPartsTree.Sort((l, r) =>
            {
                // Null names sort before all others, and two nulls compare equal. string.CompareTo
                // uses culture-sensitive ordering, and List.Sort is unstable, so elements with
                // equal names may swap places.
                if (l.Name == null && r.Name == null) return 0;
                if (l.Name == null) return -1;
                if (r.Name == null) return 1;
                return l.Name.CompareTo(r.Name);
            });
            foreach (PARTS_TREE_PARAMS_ELEMENT elem in aPartsTree)
            {
                elem.SortByName();
            }
        }
    }

    public class MOTION_PARTS_TREE_PARAMS
    {
        public string SelectedMotionName;

        public List<MOTION_PARTS_TREE_ELEMENT> aMotionPartsTree { get; set; }

        public MOTION_PARTS_TREE_PARAMS()
        {
            aMotionPartsTree = new List<MOTION_PARTS_TREE_ELEMENT>();
            SelectedMotionName = "";
        }

        /// <summary>
        /// Each element is rebuilt from its PartsName and bMeshedImage, and src.Copy then fills the
        /// rest of it. Elements are appended without clearing dest, so dest should start empty to
        /// get an exact copy.
        /// </summary>
        public void Copy(ref MOTION_PARTS_TREE_PARAMS dest)
        {
            dest.SelectedMotionName = SelectedMotionName;
            foreach (MOTION_PARTS_TREE_ELEMENT src in aMotionPartsTree)
            {
                MOTION_PARTS_TREE_ELEMENT elem = new MOTION_PARTS_TREE_ELEMENT(src.PartsName, src.bMeshedImage);
                src.Copy(ref elem);
                dest.aMotionPartsTree.Add(elem);
            }
        }

        // パーツ名順に並べ替え (子要素も含む).
        public void SortByName()
        {
            aMotionPartsTree.Sort((l, r) =>
            {
                // Same ordering rule as the parts tree: null PartsName first, otherwise
                // culture-sensitive string comparison.
                if (l.PartsName == null && r.PartsName == null) return 0;
                if (l.PartsName == null) return -1;
                if (r.PartsName == null) return 1;
                return l.PartsName.CompareTo(r.PartsName);
            });
            foreach (MOTION_PARTS_TREE_ELEMENT elem in aMotionPartsTree)
            {
                elem.SortByName();
            }
        }
    }

    public class PartsListElement_Sorter : IComparer<PartsListElement>
    {
        public int Compare(PartsListElement l, PartsListElement r)
        {
            // Orders ascending by Generation, so for example generation 0 comes before 1 and 2.
            // Elements with equal generations may end up in any order under an unstable sort.
            return l.Generation.CompareTo(r.Generation);
        }
    }
}
