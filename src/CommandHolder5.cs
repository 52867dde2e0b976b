/*
 * Holds a single EditCommand46 through com and stores the reference exactly as given.
 */
namespace RENMETEC
{
	internal class CommandHolder5
	{
		private EditCommand46 m;

		public EditCommand46 com
		{
			get { return m; }
			set { m = value; }
		}
	}
}
