/*
 * Declares three private delegate types, one taking an int and two parameterless, usable only
 * within GMCMTInterface across its partial files.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using MotionRead;

namespace RENMETEC
{
    partial class GMCMTInterface
    {
		private delegate void
			AppPrepareProgBar(int level);
		private delegate void
			AppExit();
		// 状態関数（m_pStateHandler）の型
		private delegate void
			StateHandler();
	};
}
