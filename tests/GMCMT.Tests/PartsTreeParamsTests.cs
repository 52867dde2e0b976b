/*
 * Checks the parts tree containers that are built for the windows. PARTS_TREE_PARAMS sorts its
 * roots by name, placing a null name first, and then sorts the children of each root.
 * MOTION_PARTS_TREE_PARAMS copies deeply through Copy(ref) and sorts by PartsName one level down.
 * PartsListElement_Sorter orders list entries by Generation. The Part helper builds nested
 * elements inline, and each test builds its own tree, so no state is shared between tests.
 */
using System.Collections.Generic;
using RENMETEC;
using Xunit;

namespace GMCMT.Tests
{
    // The parts tree that the worker builds for the parts tree, time table and UV editor windows.
    public class PartsTreeParamsTests
    {
        /// <summary>
        /// Builds one element and appends the given children in argument order, so nested calls
        /// give a whole tree; with no arguments the child list stays empty.
        /// </summary>
        static PARTS_TREE_PARAMS_ELEMENT Part(string name, params PARTS_TREE_PARAMS_ELEMENT[] children)
        {
            PARTS_TREE_PARAMS_ELEMENT element = new PARTS_TREE_PARAMS_ELEMENT();
            element.Name = name;
            element.aChildPrarts.AddRange(children);
            return element;
        }

        [Fact]
        public void SortByName_orders_roots_with_unnamed_first_and_the_children_of_each_root()
        {
            PARTS_TREE_PARAMS tree = new PARTS_TREE_PARAMS();
            tree.aPartsTree.Add(Part("body", Part("leg"), Part("arm")));
            // A root with a null name, which the expected order puts ahead of every named root.
            tree.aPartsTree.Add(Part(null));
            tree.aPartsTree.Add(Part("aura"));

            tree.SortByName();

            // Roots were added as body, null, aura; the sort gives null, aura, body.
            Assert.Equal(new string[] { null, "aura", "body" }, tree.aPartsTree.ConvertAll(p => p.Name));
            // body ends up at index 2, and its children were added as leg then arm, so this checks
            // that each root's children are sorted too.
            Assert.Equal(new[] { "arm", "leg" }, tree.aPartsTree[2].aChildPrarts.ConvertAll(p => p.Name));
        }

        [Fact]
        public void Motion_tree_copy_is_deep_and_keeps_the_selected_motion()
        {
            MOTION_PARTS_TREE_PARAMS source = new MOTION_PARTS_TREE_PARAMS();
            source.SelectedMotionName = "Walk";
            MOTION_PARTS_TREE_ELEMENT body = new MOTION_PARTS_TREE_ELEMENT("body", false);
            body.aChildParts.Add(new MOTION_PARTS_TREE_ELEMENT("mesh", true));
            source.aMotionPartsTree.Add(body);

            MOTION_PARTS_TREE_PARAMS copy = new MOTION_PARTS_TREE_PARAMS();
            source.Copy(ref copy);
            // Clearing the source's children after the copy shows that the copy does not share the
            // source's child list.
            body.aChildParts.Clear();

            Assert.Equal("Walk", copy.SelectedMotionName);
            MOTION_PARTS_TREE_ELEMENT copied = Assert.Single(copy.aMotionPartsTree);
            Assert.NotSame(body, copied);
            MOTION_PARTS_TREE_ELEMENT child = Assert.Single(copied.aChildParts);
            Assert.Equal("mesh", child.PartsName);
            // The bMeshedImage flag passed to the constructor survives the copy along with the
            // name.
            Assert.True(child.bMeshedImage);
        }

        [Fact]
        public void Motion_tree_sorts_by_parts_name_down_one_level()
        {
            MOTION_PARTS_TREE_PARAMS tree = new MOTION_PARTS_TREE_PARAMS();
            MOTION_PARTS_TREE_ELEMENT root = new MOTION_PARTS_TREE_ELEMENT("b", false);
            root.aChildParts.Add(new MOTION_PARTS_TREE_ELEMENT("z", false));
            root.aChildParts.Add(new MOTION_PARTS_TREE_ELEMENT("y", false));
            tree.aMotionPartsTree.Add(root);
            // "a" is added after "b", so the sort has to reorder the roots.
            tree.aMotionPartsTree.Add(new MOTION_PARTS_TREE_ELEMENT("a", false));

            tree.SortByName();

            Assert.Equal(new[] { "a", "b" }, tree.aMotionPartsTree.ConvertAll(p => p.PartsName));
            // The check goes through the original root reference, so the child list of the element
            // still held in the tree is the one that was sorted.
            Assert.Equal(new[] { "y", "z" }, root.aChildParts.ConvertAll(p => p.PartsName));
        }

        [Fact]
        public void Parts_list_sorter_puts_parents_before_children_by_generation()
        {
            List<PartsListElement> parts = new List<PartsListElement>
            {
                new PartsListElement { Name = "hand", Generation = 2 },
                new PartsListElement { Name = "body", Generation = 0 },
                new PartsListElement { Name = "arm", Generation = 1 },
            };

            // Generation 0, 1, 2 gives body, arm, hand, whatever the insertion order (here hand,
            // body, arm).
            parts.Sort(new PartsListElement_Sorter());

            Assert.Equal(new[] { "body", "arm", "hand" }, parts.ConvertAll(p => p.Name));
        }
    }
}
