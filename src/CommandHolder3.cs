/*
 * Keeps one EditCommand44 reference, which com reads and writes unchanged.
 */
namespace RENMETEC
{
	internal class CommandHolder3
	{
		private EditCommand44 m;

		public EditCommand44 com
		{
			get { return m; }
			set { m = value; }
		}
	}
}
