using System;

namespace RENMETEC
{
	internal class iiijjiji : iijj
	{
		public float ijii;
		public float iiji;
		public float iijj;
		public bool iiij;
		public bool iiii;

		public iiijjiji()
		{
			jc = global::RENMETEC.iijj.iiii.iiijjiij;
		}
	}

	internal class iiijjijj : iijj
	{
		public bool iiji;
		public uint ijjj;
		public uint jiii;
		public uint ijij;
		public uint ijji;
		public bool iijj;
		public bool iiij;
		public bool ijii;
		public bool iiii;

		public iiijjijj()
		{
			jc = global::RENMETEC.iijj.iiii.iiijijjj;
		}
	}

	internal class iiijjjii : iijj
	{
		public bool IsForceUpdate;
		public bool iiij;

		public iiijjjii()
		{
			jc = global::RENMETEC.iijj.iiii.iiijjiii;
		}
	}

	internal class ijijiijj : iijj
	{
		public float iiji;
		public float iiii;
		public float iiij;

		public ijijiijj()
		{
			jc = global::RENMETEC.iijj.iiii.ijijjjjj;
		}
	}

	internal class ijijjiji : iijj
	{
		public bool iiji;
		public uint ijjj;
		public uint jiii;
		public uint ijij;
		public uint ijji;
		public bool iijj;
		public bool iiij;
		public bool ijii;
		public bool iiii;

		public ijijjiji()
		{
			jc = global::RENMETEC.iijj.iiii.ijjiijii;
		}
	}

	internal class ijii : iijj
	{
		public IntPtr iijj;
		public IntPtr ijij;
		public IntPtr ijjj;
		public IntPtr ijji;
		public IntPtr jn;
		public uint jiij;
		public uint jiji;
		public uint jijj;
		public uint jiii;
		public uint iiijiiij;
		public uint iiijiiji;
		public uint iiijiijj;
		public uint iiijiiii;
		public uint iiijjiij;
		public uint iiijjiji;
		public uint iiijjijj;
		public uint iiijjiii;
		public uint iiijijij;
		public uint iiijijji;
		public uint iiijijjj;
		public uint iiijijii;
		public uint jjij;
		public uint jjji;
		public uint jjjj;
		public uint jjii;
		public bool iiij;
		public bool iiii;
		public uint iiji;

		public ijii()
		{
			jc = global::RENMETEC.iijj.iiii.iiijiiji;
		}
	}

	internal class ijij : iijj
	{
		public ijij()
		{
			jc = global::RENMETEC.iijj.iiii.iijiijjj;
		}
	}

	internal class ijjj : iijj
	{
		public uint iijj;
		public uint iiii;
		public uint iiij;
		public uint iiji;
		public uint jijj;
		public uint jiii;
		public uint jiij;
		public uint jiji;
		public uint iiijiijj;
		public uint iiijiiii;
		public uint iiijiiij;
		public uint iiijiiji;
		public uint jjjj;
		public uint jjii;
		public uint jjij;
		public uint jjji;
		public uint jo;
		public uint ijii;
		public uint ijij;
		public uint ijji;

		public ijjj()
		{
			jc = global::RENMETEC.iijj.iiii.iijjiiii;
		}
	}

	internal class jiii : iijj
	{
		public jiii()
		{
			jc = global::RENMETEC.iijj.iiii.iiijiijj;
		}
	}

	internal class jiij : iijj
	{
		public uint iiji;
		public uint ijji;
		public uint ijjj;
		public uint iijj;
		public uint ijii;
		public uint jiji;
		public uint jiii;
		public uint jp;
		public uint jjii;
		public bool iiii;
		public bool iiij;
		public uint ijij;
		public uint jijj;

		public jiij()
		{
			jc = global::RENMETEC.iijj.iiii.ijji;
		}
	}

	internal class jiji : iijj
	{
		public string iiii;

		public jiji()
		{
			jc = global::RENMETEC.iijj.iiii.jiii;
		}
	}

	internal class jijj : iijj
	{
		public bool iiji;
		public bool ijii;
		public bool iijj;
		public bool iiij;
		public bool ijji;
		public uint iiii;
		public bool ijij;

		public jijj()
		{
			jc = global::RENMETEC.iijj.iiii.ijijjjij;
		}
	}

	internal class jjii : iijj
	{
		public bool iiii;

		public jjii()
		{
			jc = global::RENMETEC.iijj.iiii.iiijjjii;
		}
	}

	internal class jjij : iijj
	{
		public bool iiii;

		public jjij()
		{
			jc = global::RENMETEC.iijj.iiii.iiijjijj;
		}
	}

	internal class jjji : iijj
	{
		public bool iiii;

		public jjji()
		{
			jc = global::RENMETEC.iijj.iiii.iiijijji;
		}
	}

	internal class jjjj : iijj
	{
		public bool iiii;

		public jjjj()
		{
			jc = global::RENMETEC.iijj.iiii.iijjjjij;
		}
	}

	internal class iiijiiii : iijj
	{
		public bool iiii;

		public iiijiiii()
		{
			jc = global::RENMETEC.iijj.iiii.ijiijjjj;
		}
	}

	internal class iiijiiij : iijj
	{
		public bool iiii;

		public iiijiiij()
		{
			jc = global::RENMETEC.iijj.iiii.iijjjiji;
		}
	}

	internal class iiijiiji : iijj
	{
		public bool Flag;

		public iiijiiji()
		{
			jc = global::RENMETEC.iijj.iiii.iijjiiji;
		}
	}

	internal class iiijiijj : iijj
	{
		public iiijiijj()
		{
			jc = global::RENMETEC.iijj.iiii.iijjiiij;
		}
	}

	internal class iiijijii : iijj
	{
		public double iiii;
		public double iiij;

		public iiijijii()
		{
			jc = global::RENMETEC.iijj.iiii.iijijjji;
		}
	}

	internal class iiijijij : iijj
	{
		public bool iiii;

		public iiijijij()
		{
			jc = global::RENMETEC.iijj.iiii.iijjjiij;
		}
	}

	internal class iiijijji : iijj
	{
		public iiijijji()
		{
			jc = global::RENMETEC.iijj.iiii.iijijjjj;
		}
	}

	internal class iiijijjj : iijj
	{
		public string iiii;
		public string iiij;

		public iiijijjj()
		{
			jc = global::RENMETEC.iijj.iiii.iijijiij;
		}
	}

	internal class iiijjiii : iijj
	{
		public bool iiij;
		public uint ijjj;
		public uint jiij;
		public uint jiji;
		public bool ijij;
		public bool iiii;
		public bool iijj;
		public bool ijii;
		public double ijji;
		public bool iiji;
		public uint jiii;

		public iiijjiii()
		{
			jc = global::RENMETEC.iijj.iiii.ijijiijj;
		}
	}

	internal class iiijjiij : iijj
	{
		public bool iiij;
		public uint ijii;
		public uint iiji;
		public string iijj;
		public bool iiii;

		public iiijjiij()
		{
			jc = global::RENMETEC.iijj.iiii.jjji;
		}
	}

	internal class SetBoneParams : iijj
	{
		public bool m_bIsVisibleBone;
		public bool m_bIsXReverse;
		public uint m_nReverseMask;
		public bool m_bIsYReverse;
		public uint m_nCollisionMask;
		public bool m_bIsVisibleCollisionRect;

		public SetBoneParams()
		{
			jc = global::RENMETEC.iijj.iiii.iiijjiji;
		}
	}

	internal class SelectPartsTreeParams : iijj
	{
		public string m_strName;
		public uint m_nType;
		public uint m_nReverseMask;

		public SelectPartsTreeParams()
		{
			jc = global::RENMETEC.iijj.iiii.iijjijjj;
		}
	}

	internal class ReloadAllImagesParams : iijj
	{
		public ReloadAllImagesParams()
		{
			jc = global::RENMETEC.iijj.iiii.iijijiii;
		}
	}

	internal class SelectMotionParams : iijj
	{
		public string m_strName;

		public SelectMotionParams()
		{
			jc = global::RENMETEC.iijj.iiii.iijjijii;
		}
	}
}
