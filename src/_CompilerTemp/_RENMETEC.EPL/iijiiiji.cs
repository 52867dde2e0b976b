namespace RENMETEC
{
	internal class SelectMotionFrameParams : iijj
	{
		public int m_nFrame;

		public SelectMotionFrameParams()
		{
			jc = global::RENMETEC.iijj.iiii.iijjijij;
		}
	}
}
