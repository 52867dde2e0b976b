namespace RENMETEC
{
	internal class EditCommand32 : EditCommand
	{
		public int Number;

		public EditCommand32()
		{
			CommandType = COMMAND_TYPE.COMMAND_32;
		}
	}
}
