/*
 * Wraps one EditCommand45 reference in the com property, which stays null until set.
 */
namespace RENMETEC
{
	internal class CommandHolder4
	{
		private EditCommand45 m;

		public EditCommand45 com
		{
			get { return m; }
			set { m = value; }
		}
	}
}
