/*
 * An edit command tagged COMMAND_33 that wraps an UpdateTimeTableParams reference, null until set.
 */
namespace RENMETEC
{
	internal class UpdateTimeTableFrameParams : EditCommand
	{
		public UpdateTimeTableParams m_Info;

		public UpdateTimeTableFrameParams()
		{
			CommandType = COMMAND_TYPE.COMMAND_33;
		}
	}
}
