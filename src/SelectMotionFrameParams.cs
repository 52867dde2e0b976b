/*
 * An edit command tagged COMMAND_32 that carries one signed frame number, m_nFrame.
 */
namespace RENMETEC
{
	internal class SelectMotionFrameParams : EditCommand
	{
		public int m_nFrame;

		public SelectMotionFrameParams()
		{
			CommandType = COMMAND_TYPE.COMMAND_32;
		}
	}
}
