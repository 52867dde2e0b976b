/*
 * Holds a shortcut as a main WPF Key plus Alt, Ctrl and Shift flags; the copy constructor
 * duplicates all four value fields, so editing the copy leaves the source unchanged.
 */
using System.Windows.Input;

namespace RENMETEC
{
    public class ShortCut_Key
    {
        public Key MainKey;
        public bool bAlt;
        public bool bCtrl;
        public bool bShift;

        public ShortCut_Key()
        {
        }

        public ShortCut_Key(ShortCut_Key source)
        {
            MainKey = source.MainKey;
            bAlt = source.bAlt;
            bCtrl = source.bCtrl;
            bShift = source.bShift;
        }
    }
}
