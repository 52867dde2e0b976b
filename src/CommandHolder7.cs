/*
 * Holds one EditCommand6 through com; it is null until a command is assigned.
 */
namespace RENMETEC
{
	internal class CommandHolder7
	{
		private EditCommand6 m;

		public EditCommand6 com
		{
			get { return m; }
			set { m = value; }
		}
	}
}
