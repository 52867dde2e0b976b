namespace RENMETEC
{
	internal class CommandHolder4
	{
		private iijijjij m;

		public iijijjij com
		{
			get { return m; }
			set { m = value; }
		}
	}
}
