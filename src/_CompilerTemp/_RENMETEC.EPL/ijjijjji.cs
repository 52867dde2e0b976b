namespace RENMETEC
{
	internal class ijjijjji
	{
		private iijijjji m;

		public iijijjji com
		{
			get { return m; }
			set { m = value; }
		}
	}
}
