namespace RENMETEC
{
	internal class CommandHolder3
	{
		private iijijjii m;

		public iijijjii com
		{
			get { return m; }
			set { m = value; }
		}
	}
}
