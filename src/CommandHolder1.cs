/*
 * Holds one EditCommand48 reference behind the com property, with no checks or copying.
 */
namespace RENMETEC
{
	internal class CommandHolder1
	{
		private EditCommand48 m;

		public EditCommand48 com
		{
			get { return m; }
			set { m = value; }
		}
	}
}
