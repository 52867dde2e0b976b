namespace RENMETEC
{
	internal class EditCommand31 : EditCommand
	{
		public string Text;

		public EditCommand31()
		{
			CommandType = COMMAND_TYPE.COMMAND_31;
		}
	}
}
