namespace RENMETEC
{
	internal class ijjjiiii
	{
		private jiji m;

		public jiji com
		{
			get { return m; }
			set { m = value; }
		}
	}
}
