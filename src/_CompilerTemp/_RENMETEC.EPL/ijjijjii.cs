namespace RENMETEC
{
	internal class ijjijjii
	{
		private iijijjii m;

		public iijijjii com
		{
			get { return m; }
			set { m = value; }
		}
	}
}
