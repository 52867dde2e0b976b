namespace RENMETEC
{
	internal class EditCommand36 : EditCommand
	{
		public string Text1;
		public string Text2;
		public int Number;

		public EditCommand36()
		{
			CommandType = COMMAND_TYPE.COMMAND_36;
		}
	}
}
