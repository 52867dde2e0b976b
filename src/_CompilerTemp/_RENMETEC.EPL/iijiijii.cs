namespace RENMETEC
{
	internal class AddKeyFrameParams : iijj
	{
		public string m_MotionName;
		public string m_PartsName;
		public int m_Frame;

		public AddKeyFrameParams()
		{
			jc = global::RENMETEC.iijj.iiii.iijj;
		}
	}
}
