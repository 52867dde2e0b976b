namespace RENMETEC
{
	internal class ijjjiiij
	{
		private iiijijjj m;

		public iiijijjj com
		{
			get { return m; }
			set { m = value; }
		}
	}
}
