/*
 * Wraps an EditCommand22 reference, which com gets and sets directly without validation.
 */
namespace RENMETEC
{
	internal class CommandHolder6
	{
		private EditCommand22 m;

		public EditCommand22 com
		{
			get { return m; }
			set { m = value; }
		}
	}
}
