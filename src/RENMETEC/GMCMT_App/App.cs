using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using MotionRead;

namespace RENMETEC
{
    partial class iiii
    {
		private delegate void
			AppPrepareProgBar(int level);
		private delegate void
			AppExit();
	};
}
