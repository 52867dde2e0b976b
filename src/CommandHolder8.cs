/*
 * Stores one EditCommand21 reference behind com with a plain get and set.
 */
namespace RENMETEC
{
	internal class CommandHolder8
	{
		private EditCommand21 m;

		public EditCommand21 com
		{
			get { return m; }
			set { m = value; }
		}
	}
}
