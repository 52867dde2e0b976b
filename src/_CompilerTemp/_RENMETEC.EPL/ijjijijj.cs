namespace RENMETEC
{
	internal class CommandHolder2
	{
		private iijjjiii m;

		public iijjjiii com
		{
			get { return m; }
			set { m = value; }
		}
	}
}
