namespace RENMETEC
{
	internal class ijjiijjj : iijj
	{
		public TimeTableWindow.CONTEXT_MENU_COMMAND iiii;

		public string iiji;

		public int iiij;

		public ijjiijjj()
		{
			jc = global::RENMETEC.iijj.iiii.ijijijij;
		}
	}

	internal class iijj
	{
		public iiii jc;

		public enum iiii
		{
			iiijiiji,
			iijiijjj,
			iijjiiii,
			iiijiijj,
			jjij,
			ijji,
			jiii,
			ijijjjij,
			iiijjjii,
			iiijjijj,
			iiijijji,
			iijjjjij,
			ijiijjjj,
			iijjjiji,
			iijjiiji,
			iijjiiij,
			iijijjji,
			iijjjiij,
			iijijjjj,
			ijijiiii,
			iijiijji,
			iijijiij,
			ijijiijj,
			jjji,
			iiijjiij,
			iiijijjj,
			iiijjiii,
			iiijjiji,
			iijjijjj,
			iijijiii,
			iijjijii,
			iijjijji,
			iijjijij,
			ijijjjji,
			ijjiiijj,
			ijijijii,
			iijj,
			jjii,
			ijijiiji,
			iiji,
			jiji,
			iijijiji,
			iiijijii,
			iiijijij,
			iiijjjij,
			iiijjjji,
			iijjiijj,
			jiij,
			ijjj,
			iijjjiii,
			iijjjijj,
			ijiijjij,
			ijiijjii,
			ijiiiiji,
			ijiiiiij,
			ijiiiiii,
			ijiijiji,
			ijiijiij,
			ijiiijji,
			ijiiijii,
			ijiiijij,
			ijiijiii,
			ijiiijjj,
			iiijjjjj,
			ijii,
			iijijijj,
			ijij,
			iiii,
			jijj,
			iijjjjji,
			iiij,
			ijiijijj,
			ijiijjji,
			ijijiiij,
			jjjj,
			iijiiijj,
			iijiijij,
			iijiijii,
			ijiiiijj,
			iijjjjii,
			ijijjjjj,
			ijjiijij,
			ijjiiiji,
			ijjiiiij,
			ijjiiiii,
			iijijjij,
			iijijjii,
			ijjiijii,
			ijjiijjj,
			ijjiijji,
			iijjjjjj,
			iijiiiii,
			iijiiiij,
			iijiiiji,
			ijijijjj,
			ijijjijj,
			ijijjiii,
			ijijjiji,
			ijijijji,
			ijijjjii,
			COMMAND_100,
			COMMAND_101,
			ijijijij,
			ijijjiij,
		}
	}
}
