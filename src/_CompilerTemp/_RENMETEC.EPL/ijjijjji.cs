namespace RENMETEC
{
	internal class CommandHolder5
	{
		private iijijjji m;

		public iijijjji com
		{
			get { return m; }
			set { m = value; }
		}
	}
}
