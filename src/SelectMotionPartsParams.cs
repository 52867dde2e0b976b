/*
 * An edit command tagged COMMAND_31 that carries one name string, null until assigned.
 */
namespace RENMETEC
{
	internal class SelectMotionPartsParams : EditCommand
	{
		public string m_strName;

		public SelectMotionPartsParams()
		{
			CommandType = COMMAND_TYPE.COMMAND_31;
		}
	}
}
