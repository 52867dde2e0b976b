/*
 * Defines payload classes for edit commands. Each derives from EditCommand, and its constructor
 * assigns one COMMAND_TYPE value. Public fields carry the data with no validation, and any field
 * left unset keeps its default of zero, false or null. Most classes are named after their tag:
 * EditCommand24, for example, sets COMMAND_24. SetBoneParams, SelectPartsTreeParams,
 * ReloadAllImagesParams and SelectMotionParams instead set COMMAND_27 to COMMAND_30. Some classes
 * have identical field lists, so the tag, not the shape, tells them apart.
 */
using System;

namespace RENMETEC
{
	/// <summary>
	/// Holds three floats and two flags; EditCommand80 repeats the same three floats without the
	/// flags.
	/// </summary>
	internal class EditCommand24 : EditCommand
	{
		public float Value1;
		public float Value2;
		public float Value3;
		public bool Flag1;
		public bool Flag2;

		public EditCommand24()
		{
			CommandType = COMMAND_TYPE.COMMAND_24;
		}
	}

	/// <summary>
	/// Its field list, in name, type and order, is identical to EditCommand87's, so only the
	/// CommandType set in the constructor distinguishes the two.
	/// </summary>
	internal class EditCommand25 : EditCommand
	{
		public bool Flag1;
		public uint Number1;
		public uint Number2;
		public uint Number3;
		public uint Number4;
		public bool Flag2;
		public bool Flag3;
		public bool Flag4;
		public bool Flag5;

		public EditCommand25()
		{
			CommandType = COMMAND_TYPE.COMMAND_25;
		}
	}

	internal class EditCommand26 : EditCommand
	{
		public bool IsForceUpdate;
		public bool Is_描画カウンタ;

		public EditCommand26()
		{
			CommandType = COMMAND_TYPE.COMMAND_26;
		}
	}

	internal class EditCommand80 : EditCommand
	{
		public float Value1;
		public float Value2;
		public float Value3;

		public EditCommand80()
		{
			CommandType = COMMAND_TYPE.COMMAND_80;
		}
	}

	internal class EditCommand87 : EditCommand
	{
		public bool Flag1;
		public uint Number1;
		public uint Number2;
		public uint Number3;
		public uint Number4;
		public bool Flag2;
		public bool Flag3;
		public bool Flag4;
		public bool Flag5;

		public EditCommand87()
		{
			CommandType = COMMAND_TYPE.COMMAND_87;
		}
	}

	/// <summary>
	/// This is the largest payload here: five handles, twenty-one unsigned numbers and two flags,
	/// each left at zero or false unless the sender fills it.
	/// </summary>
	internal class EditCommand0 : EditCommand
	{
		/// <summary>
		/// IntPtr fields are pointer-sized, so their width follows the process bitness, and a fresh
		/// instance holds IntPtr.Zero in each.
		/// </summary>
		public IntPtr Handle1;
		public IntPtr Handle2;
		public IntPtr Handle3;
		public IntPtr Handle4;
		public IntPtr Handle5;
		public uint Number1;
		public uint Number2;
		public uint Number3;
		public uint Number4;
		public uint Number5;
		public uint Number6;
		public uint Number7;
		public uint Number8;
		public uint Number9;
		public uint Number10;
		public uint Number11;
		public uint Number12;
		public uint Number13;
		public uint Number14;
		public uint Number15;
		public uint Number16;
		public uint Number17;
		public uint Number18;
		public uint Number19;
		public uint Number20;
		public bool Flag1;
		public bool Flag2;
		public uint Number21;

		public EditCommand0()
		{
			CommandType = COMMAND_TYPE.COMMAND_0;
		}
	}

	/// <summary>
	/// Like EditCommand3, EditCommand15, EditCommand18 and ReloadAllImagesParams, this class
	/// carries no fields, so the COMMAND_TYPE set below is its whole payload.
	/// </summary>
	internal class EditCommand1 : EditCommand
	{
		public EditCommand1()
		{
			CommandType = COMMAND_TYPE.COMMAND_1;
		}
	}

	/// <summary>
	/// Holds twenty unsigned numbers, the same count as EditCommand0's Number1 to Number20, but
	/// without that class's handles, flags or Number21.
	/// </summary>
	internal class EditCommand2 : EditCommand
	{
		public uint Number1;
		public uint Number2;
		public uint Number3;
		public uint Number4;
		public uint Number5;
		public uint Number6;
		public uint Number7;
		public uint Number8;
		public uint Number9;
		public uint Number10;
		public uint Number11;
		public uint Number12;
		public uint Number13;
		public uint Number14;
		public uint Number15;
		public uint Number16;
		public uint Number17;
		public uint Number18;
		public uint Number19;
		public uint Number20;

		public EditCommand2()
		{
			CommandType = COMMAND_TYPE.COMMAND_2;
		}
	}

	internal class EditCommand3 : EditCommand
	{
		public EditCommand3()
		{
			CommandType = COMMAND_TYPE.COMMAND_3;
		}
	}

	/// <summary>
	/// The uint fields cannot hold negatives, and an unchecked cast of a negative int into one
	/// wraps around: -1 becomes 4294967295.
	/// </summary>
	internal class EditCommand5 : EditCommand
	{
		public uint Number1;
		public uint Number2;
		public uint Number3;
		public uint Number4;
		public uint Number5;
		public uint Number6;
		public uint Number7;
		public uint Number8;
		public uint Number9;
		public bool Flag1;
		public bool Flag2;
		public uint Number10;
		public uint Number11;

		public EditCommand5()
		{
			CommandType = COMMAND_TYPE.COMMAND_5;
		}
	}

	internal class EditCommand6 : EditCommand
	{
		/// <summary>
		/// Stays null, not empty, when the sender does not set it.
		/// </summary>
		public string Text;

		public EditCommand6()
		{
			CommandType = COMMAND_TYPE.COMMAND_6;
		}
	}

	internal class EditCommand7 : EditCommand
	{
		public bool Flag1;
		public bool Flag2;
		public bool Flag3;
		public bool Flag4;
		public bool Flag5;
		public uint Number;
		public bool Flag6;

		public EditCommand7()
		{
			CommandType = COMMAND_TYPE.COMMAND_7;
		}
	}

	/// <summary>
	/// EditCommand8 through EditCommand14 and EditCommand17 share this shape, a single bool named
	/// Flag, and differ only in their CommandType.
	/// </summary>
	internal class EditCommand8 : EditCommand
	{
		public bool Flag;

		public EditCommand8()
		{
			CommandType = COMMAND_TYPE.COMMAND_8;
		}
	}

	internal class EditCommand9 : EditCommand
	{
		public bool Flag;

		public EditCommand9()
		{
			CommandType = COMMAND_TYPE.COMMAND_9;
		}
	}

	internal class EditCommand10 : EditCommand
	{
		public bool Flag;

		public EditCommand10()
		{
			CommandType = COMMAND_TYPE.COMMAND_10;
		}
	}

	internal class EditCommand11 : EditCommand
	{
		public bool Flag;

		public EditCommand11()
		{
			CommandType = COMMAND_TYPE.COMMAND_11;
		}
	}

	internal class EditCommand12 : EditCommand
	{
		public bool Flag;

		public EditCommand12()
		{
			CommandType = COMMAND_TYPE.COMMAND_12;
		}
	}

	internal class EditCommand13 : EditCommand
	{
		public bool Flag;

		public EditCommand13()
		{
			CommandType = COMMAND_TYPE.COMMAND_13;
		}
	}

	internal class EditCommand14 : EditCommand
	{
		public bool Flag;

		public EditCommand14()
		{
			CommandType = COMMAND_TYPE.COMMAND_14;
		}
	}

	internal class EditCommand15 : EditCommand
	{
		public EditCommand15()
		{
			CommandType = COMMAND_TYPE.COMMAND_15;
		}
	}

	internal class EditCommand16 : EditCommand
	{
		/// <summary>
		/// This is the only command here whose payload is made up purely of doubles.
		/// </summary>
		public double Value1;
		public double Value2;

		public EditCommand16()
		{
			CommandType = COMMAND_TYPE.COMMAND_16;
		}
	}

	internal class EditCommand17 : EditCommand
	{
		public bool Flag;

		public EditCommand17()
		{
			CommandType = COMMAND_TYPE.COMMAND_17;
		}
	}

	internal class EditCommand18 : EditCommand
	{
		public EditCommand18()
		{
			CommandType = COMMAND_TYPE.COMMAND_18;
		}
	}

	internal class EditCommand21 : EditCommand
	{
		public string Text1;
		public string Text2;

		public EditCommand21()
		{
			CommandType = COMMAND_TYPE.COMMAND_21;
		}
	}

	/// <summary>
	/// Follows the opening order of EditCommand25 (Flag1, numbers, then Flag2 to Flag5), but only
	/// three numbers come before the flags, and Value, Flag6 and Number4 follow them.
	/// </summary>
	internal class EditCommand22 : EditCommand
	{
		public bool Flag1;
		public uint Number1;
		public uint Number2;
		public uint Number3;
		public bool Flag2;
		public bool Flag3;
		public bool Flag4;
		public bool Flag5;
		public double Value;
		public bool Flag6;
		public uint Number4;

		public EditCommand22()
		{
			CommandType = COMMAND_TYPE.COMMAND_22;
		}
	}

	internal class EditCommand23 : EditCommand
	{
		public bool Flag1;
		public uint Number1;
		public uint Number2;
		public string Text;
		public bool Flag2;

		public EditCommand23()
		{
			CommandType = COMMAND_TYPE.COMMAND_23;
		}
	}

	internal class SetBoneParams : EditCommand
	{
		public bool m_bIsVisibleBone;
		public bool m_bIsXReverse;
		/// <summary>
		/// Both masks are 32-bit unsigned values; SelectPartsTreeParams also has a field named
		/// m_nReverseMask.
		/// </summary>
		public uint m_nReverseMask;
		public bool m_bIsYReverse;
		public uint m_nCollisionMask;
		public bool m_bIsVisibleCollisionRect;

		public SetBoneParams()
		{
			// Although the class is named for its content, its tag is COMMAND_27, which continues
			// the numbered sequence after EditCommand26.
			CommandType = COMMAND_TYPE.COMMAND_27;
		}
	}

	internal class SelectPartsTreeParams : EditCommand
	{
		/// <summary>
		/// Identifies its target by a name string; m_nType and m_nReverseMask are unsigned and
		/// default to 0 when unset.
		/// </summary>
		public string m_strName;
		public uint m_nType;
		public uint m_nReverseMask;

		public SelectPartsTreeParams()
		{
			CommandType = COMMAND_TYPE.COMMAND_28;
		}
	}

	internal class ReloadAllImagesParams : EditCommand
	{
		public ReloadAllImagesParams()
		{
			CommandType = COMMAND_TYPE.COMMAND_29;
		}
	}

	internal class SelectMotionParams : EditCommand
	{
		public string m_strName;

		public SelectMotionParams()
		{
			CommandType = COMMAND_TYPE.COMMAND_30;
		}
	}
}
