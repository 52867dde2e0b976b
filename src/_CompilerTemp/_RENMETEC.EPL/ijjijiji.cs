namespace RENMETEC
{
	internal class CommandHolder1
	{
		private iijjiiii m;

		public iijjiiii com
		{
			get { return m; }
			set { m = value; }
		}
	}
}
