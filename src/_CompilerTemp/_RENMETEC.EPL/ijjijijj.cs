namespace RENMETEC
{
	internal class ijjijijj
	{
		private iijjjiii m;

		public iijjjiii com
		{
			get { return m; }
			set { m = value; }
		}
	}
}
