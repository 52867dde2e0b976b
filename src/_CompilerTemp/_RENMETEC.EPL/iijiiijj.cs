namespace RENMETEC
{
	internal class EditCommand33 : EditCommand
	{
		public UpdateTimeTableParams Params;

		public EditCommand33()
		{
			CommandType = COMMAND_TYPE.COMMAND_33;
		}
	}
}
