using System.Collections.Generic;
using RENMETEC;
using Xunit;

namespace GMCMT.Tests
{
    public class MotionDataTests
    {
        // The combo motion dialog sorts the engine's combo motions with their own ordering.
        [Fact]
        public void Combo_motions_sort_by_name()
        {
            List<COMBO_MOTION> combos = new List<COMBO_MOTION>
            {
                new COMBO_MOTION { strName = "walk_run" },
                new COMBO_MOTION { strName = "attack" },
                new COMBO_MOTION { strName = "guard" },
            };

            // Sort with no comparer uses COMBO_MOTION's own ordering, and the expected list
            // follows strName.
            combos.Sort();

            Assert.Equal(new[] { "attack", "guard", "walk_run" }, combos.ConvertAll(c => c.strName));
        }

        // The time table keeps a copy of the last parameters and compares the next ones with it.
        [Fact]
        public void Time_table_parameters_clone_independently_and_compare_every_field()
        {
            UpdateTimeTableParams current = new UpdateTimeTableParams { MaxFrame = 60, CurrentFrame = 5, SelectedMotionMenu = "Walk" };

            UpdateTimeTableParams copy = (UpdateTimeTableParams)current.Clone();
            Assert.True(copy.Compare(current));

            copy.CurrentFrame = 6;
            Assert.False(copy.Compare(current));
            // Re-clone before each change so that only one field differs and each failed Compare
            // points at that field.
            copy = (UpdateTimeTableParams)current.Clone();
            copy.MaxFrame = 61;
            Assert.False(copy.Compare(current));
            copy = (UpdateTimeTableParams)current.Clone();
            copy.SelectedMotionMenu = "Run";
            Assert.False(copy.Compare(current));
            // The copy is a separate object, so changing its menu leaves current's unchanged.
            Assert.Equal("Walk", current.SelectedMotionMenu);
        }
    }
}
