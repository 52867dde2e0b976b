namespace RENMETEC
{
	internal class UpdateTimeTableFrameParams : iijj
	{
		public UpdateTimeTableParams m_Info;

		public UpdateTimeTableFrameParams()
		{
			jc = global::RENMETEC.iijj.iiii.ijijjjji;
		}
	}
}
