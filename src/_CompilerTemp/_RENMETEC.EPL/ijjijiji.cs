namespace RENMETEC
{
	internal class ijjijiji
	{
		private iijjiiii m;

		public iijjiiii com
		{
			get { return m; }
			set { m = value; }
		}
	}
}
