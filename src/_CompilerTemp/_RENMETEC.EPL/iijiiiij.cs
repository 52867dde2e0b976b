namespace RENMETEC
{
	internal class SelectMotionPartsParams : iijj
	{
		public string m_strName;

		public SelectMotionPartsParams()
		{
			jc = global::RENMETEC.iijj.iiii.iijjijji;
		}
	}
}
