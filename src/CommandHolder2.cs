/*
 * Stores a single EditCommand56 through the com property, which stays null until assigned.
 */
namespace RENMETEC
{
	internal class CommandHolder2
	{
		private EditCommand56 m;

		public EditCommand56 com
		{
			get { return m; }
			set { m = value; }
		}
	}
}
