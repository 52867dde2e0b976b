/*
 * Carries a motion name, a parts name and a frame number as a COMMAND_36 edit command.
 */
namespace RENMETEC
{
	internal class AddKeyFrameParams : EditCommand
	{
		public string m_MotionName;
		public string m_PartsName;
		public int m_Frame;

		public AddKeyFrameParams()
		{
			CommandType = COMMAND_TYPE.COMMAND_36;
		}
	}
}
