namespace RENMETEC
{
	internal class ijjijjij
	{
		private iijijjij m;

		public iijijjij com
		{
			get { return m; }
			set { m = value; }
		}
	}
}
