namespace RENMETEC
{
	internal class ijjijjjj
	{
		private iiijjiii m;

		public iiijjiii com
		{
			get { return m; }
			set { m = value; }
		}
	}
}
