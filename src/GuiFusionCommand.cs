/*
 * Declares the payload classes for editor commands. Each one derives from EditCommand, and its
 * parameterless constructor sets CommandType to one fixed COMMAND_TYPE member, so a receiver can
 * switch on that tag and cast back to the matching class to read its public fields. No class
 * validates or copies its fields. They start at C# defaults (null for strings and lists, false for
 * bools, zero for numbers) until whoever builds the command fills them in. COMBO_MOTION and
 * COMBO_MOTION_ELEMENT are plain data carried inside EditCommand78, and COMBO_MOTION orders itself
 * by name so a list of it can be sorted without a separate comparer.
 */
using System;
using System.Collections.Generic;

namespace RENMETEC
{
    /// <summary>
    /// Addresses a keyframe by motion name, parts name and frame number, with four independent
    /// booleans alongside. All four booleans default to false, and m_Frame defaults to 0, so a
    /// sender must set every value it relies on.
    /// </summary>
    class DeleteKeyFrameParams : EditCommand
    {
        // ペイン移動
        public string m_MotionName;
        public string m_PartsName;
        public int m_Frame;
        public bool m_bScale;
        public bool m_bRotation;
        public bool m_bMove;
        public bool m_bColor;

        /// <summary>
        /// Setting the tag inside the constructor rather than taking it as an argument keeps
        /// CommandType and the concrete class in step, so an instance of this class always carries
        /// COMMAND_37.
        /// </summary>
        public DeleteKeyFrameParams()
        {
            CommandType = COMMAND_TYPE.COMMAND_37;
        }
    }

    /// <summary>
    /// Uses the same motion, parts and frame addressing as DeleteKeyFrameParams plus one flag, but
    /// is told apart from it only by its COMMAND_38 tag.
    /// </summary>
    class AddColorKeyFrameParams : EditCommand
    {
        // 動的 Scene グラフ クラスタのクリエイション。
        public string m_MotionName;
        public string m_PartsName;
        public int m_Frame;
        public bool m_bAsFrom;

        public AddColorKeyFrameParams()
        {
            CommandType = COMMAND_TYPE.COMMAND_38;
        }
    }

    /// <summary>
    /// Carries no fields of its own, so the tag alone is the message. The same holds for commands
    /// 40, 41, 47, 56, 66, 74 to 77, 81, 85, 86, 95, 4, 103 and 35 below.
    /// </summary>
    class EditCommand39 : EditCommand
    {
        // 動的 Scene グラフ クラスタのデリーション。
        public EditCommand39()
        {
            CommandType = COMMAND_TYPE.COMMAND_39;
        }

    }

    class EditCommand40 : EditCommand
    {
        // 動的 Scene グラフ クラスタのオン／オフ非表示／表示。
        public EditCommand40()
        {
            CommandType = COMMAND_TYPE.COMMAND_40;
        }
    }

    class EditCommand41 : EditCommand
    {
        // 動的 Scene グラフ クラスタのオン／オフ非表示／表示  再起的。
        public EditCommand41()
        {
            CommandType = COMMAND_TYPE.COMMAND_41;
        }
    }

    /// <summary>
    /// Number is an int starting at 0, so a receiver cannot tell an unset value from an explicit
    /// zero.
    /// </summary>
    class EditCommand42 : EditCommand
    {
        // 動的 Scene グラフ クラスタのパーツモードへ切替。
        public int Number;
        public EditCommand42()
        {
            CommandType = COMMAND_TYPE.COMMAND_42;
        }
    }

    class EditCommand43 : EditCommand
    {
        //動的Sceneグラフクラスタ↑
        public int Number;

        public EditCommand43()
        {
            CommandType = COMMAND_TYPE.COMMAND_43;
        }
    }

    /// <summary>
    /// Commands 44, 45 and 46 share the same Text1 and Text2 pair and 46 adds two flags; a receiver
    /// tells them apart by CommandType, not by which fields are filled.
    /// </summary>
    class EditCommand44 : EditCommand
    {
        //ビジュアルツリーのアイテムのドラッグ開始↓
        public string Text1;
        public string Text2;
        public EditCommand44()
        {
            CommandType = COMMAND_TYPE.COMMAND_44;
        }
    }

    class EditCommand45 : EditCommand
    {
        //ビジュアルツリーのアイテムのドラッグ終了↓
        public string Text1;
        public string Text2;

        public EditCommand45()
        {
            CommandType = COMMAND_TYPE.COMMAND_45;
        }
    }

    class EditCommand46 : EditCommand
    {
        //ビジュアルツリーのアイテムのドラッグ状態を変更↓
        public string Text1;
        public string Text2;
        public bool Flag1;
        public bool Flag2;

        public EditCommand46()
        {
            CommandType = COMMAND_TYPE.COMMAND_46;
        }
    }

    class EditCommand47 : EditCommand
    {
        public EditCommand47()
        {
            CommandType = COMMAND_TYPE.COMMAND_47;
        }
    }

    /// <summary>
    /// Holds nine loosely named values of mixed types, none set by the constructor. A receiver
    /// reads them by name, so their declaration order carries no meaning.
    /// </summary>
    class EditCommand48 : EditCommand
    {
        public bool Flag1;
        public int Number1;
        public int Number2;
        public float Value;
        public int Number3;
        public bool Flag2;
        public bool Flag3;
        public string Text;
        public bool Flag4;
        public EditCommand48()
        {
            CommandType = COMMAND_TYPE.COMMAND_48;
        }
    }

    /// <summary>
    /// The two numbers are uint, so neither can hold a negative value; both start at 0 and Flag
    /// starts at false.
    /// </summary>
    class EditCommand49 : EditCommand
    {
        // アニメーション停止コマンド。
        public bool Flag;
        public uint Number1;
        public uint Number2;
        public EditCommand49()
        {
            CommandType = COMMAND_TYPE.COMMAND_49;
        }
    }

    class EditCommand50 : EditCommand
    {
        public string Text;
        public EditCommand50()
        {
            CommandType = COMMAND_TYPE.COMMAND_50;
        }
    }

    /// <summary>
    /// Commands 51 and 52 each hold a single SELECT_OBJECT_INFO, so the field layout alone cannot
    /// identify which command arrived; only the tag can.
    /// </summary>
    class EditCommand51 : EditCommand
    {
        // 再生ボタン。
        public SELECT_OBJECT_INFO ObjectInfo;
        public EditCommand51()
        {
            CommandType = COMMAND_TYPE.COMMAND_51;
        }
    }

    class EditCommand52 : EditCommand
    {
        // 選択モデル。
        public SELECT_OBJECT_INFO ObjectInfo;
        public EditCommand52()
        {
            CommandType = COMMAND_TYPE.COMMAND_52;
        }
    }

    /// <summary>
    /// Holds six booleans and one float, all at default until the sender assigns them.
    /// </summary>
    class EditCommand53 : EditCommand
    {
        public bool Flag1;
        public bool Flag2;
        public bool Flag3;
        public float Value;
        public bool Flag4;
        public bool Flag5;
        public bool Flag6;

        public EditCommand53()
        {
            CommandType = COMMAND_TYPE.COMMAND_53;
        }
    }

    class EditCommand54 : EditCommand
    {
        public string Text;
        public EditCommand54()
        {
            CommandType = COMMAND_TYPE.COMMAND_54;
        }
    }

    class EditCommand55 : EditCommand
    {
        public uint Number1;
        public uint Number2;
        public EditCommand55()
        {
            CommandType = COMMAND_TYPE.COMMAND_55;
        }
    }

    class EditCommand56 : EditCommand
    {
        public EditCommand56()
        {
            CommandType = COMMAND_TYPE.COMMAND_56;
        }
    }

    class EditCommand57 : EditCommand
    {
        public string Text;
        public EditCommand57()
        {
            CommandType = COMMAND_TYPE.COMMAND_57;
        }
    }

    /// <summary>
    /// Commands 58, 59 and 60 have identical layouts holding one SELECT_BONE_INFO. Likewise 50, 54,
    /// 57 and 90 each hold one string, and 65, 67, 72 and 99 each hold one bool, so code that
    /// handles them must branch on CommandType.
    /// </summary>
    class EditCommand58 : EditCommand
    {
        public SELECT_BONE_INFO BoneInfo;

        public EditCommand58()
        {
            CommandType = COMMAND_TYPE.COMMAND_58;
        }
    }

    class EditCommand59 : EditCommand
    {
        public SELECT_BONE_INFO BoneInfo;

        public EditCommand59()
        {
            CommandType = COMMAND_TYPE.COMMAND_59;
        }
    }

    class EditCommand60 : EditCommand
    {
        public SELECT_BONE_INFO BoneInfo;

        public EditCommand60()
        {
            CommandType = COMMAND_TYPE.COMMAND_60;
        }
    }

    class EditCommand61 : EditCommand
    {
        public SELECT_IMAGE_INFO ImageInfo;

        //選択イメージ。
        public EditCommand61()
        {
            CommandType = COMMAND_TYPE.COMMAND_61;
        }
    }

    class EditCommand62 : EditCommand
    {
        public SELECT_COLLISION_INFO CollisionInfo;

        //選択あたり判定。
        public EditCommand62()
        {
            CommandType = COMMAND_TYPE.COMMAND_62;
        }
    }

    /// <summary>
    /// ButtonType is an enum field, so until assigned it holds the underlying value 0.
    /// </summary>
    class EditCommand63 : EditCommand
    {
        //再起見え/見えない。
        public PARTS_TREE_TOOL_BUTTON_TYPE ButtonType;

        public EditCommand63()
        {
            CommandType = COMMAND_TYPE.COMMAND_63;
        }
    }

    class EditCommand64 : EditCommand
    {
        //対称性。
        public bool Flag;
        public string Text;
        public EditCommand64()
        {
            CommandType = COMMAND_TYPE.COMMAND_64;
        }
    }

    class EditCommand65 : EditCommand
    {
        public bool Flag;
        public EditCommand65()
        {
            CommandType = COMMAND_TYPE.COMMAND_65;
        }
    }

    class EditCommand66 : EditCommand
    {
        public EditCommand66()
        {
            CommandType = COMMAND_TYPE.COMMAND_66;
        }
    }

    class EditCommand67 : EditCommand
    {
        public bool Flag;
        public EditCommand67()
        {
            CommandType = COMMAND_TYPE.COMMAND_67;
        }
    }

    class EditCommand68 : EditCommand
    {
        // プロパティ変更。
        public bool Flag1;
        public bool Flag2;
        public string Text1;
        public string Text2;
        public EditCommand68()
        {
            CommandType = COMMAND_TYPE.COMMAND_68;
        }
    }

    class EditCommand69 : EditCommand
    {
        public uint Number;
        public EditCommand69()
        {
            CommandType = COMMAND_TYPE.COMMAND_69;
        }
    }

    class EditCommand70 : EditCommand
    {
        public uint Number1;
        public uint Number2;
        public string Text;

        //ボーンアタッチメントイメージ変更。
        public EditCommand70()
        {
            CommandType = COMMAND_TYPE.COMMAND_70;
        }
    }

    class EditCommand71 : EditCommand
    {
        public bool Flag;
        //例外エラー。
        public EditCommand71()
        {
            CommandType = COMMAND_TYPE.COMMAND_71;
        }
    }

    class EditCommand72 : EditCommand
    {
        public bool Flag;
        public EditCommand72()
        {
            CommandType = COMMAND_TYPE.COMMAND_72;
        }
    }

    class EditCommand73 : EditCommand
    {
        // ボーンサイズの操作。
        public float Value;
        public EditCommand73()
        {
            CommandType = COMMAND_TYPE.COMMAND_73;
        }
    }

    class EditCommand74 : EditCommand
    {
        public EditCommand74()
        {
            CommandType = COMMAND_TYPE.COMMAND_74;
        }
    }

    class EditCommand75 : EditCommand
    {
        public EditCommand75()
        {
            CommandType = COMMAND_TYPE.COMMAND_75;
        }
    }

    class EditCommand76 : EditCommand
    {
        public EditCommand76()
        {
            CommandType = COMMAND_TYPE.COMMAND_76;
        }
    }

    class EditCommand77 : EditCommand
    {
        public EditCommand77()
        {
            CommandType = COMMAND_TYPE.COMMAND_77;
        }
    }

    // モデルカスタムキャラセットキーフレームキスト
    public class COMBO_MOTION : IComparable
    {
        /// <summary>
        /// strName is the sole sort key used by CompareTo below; bTotalLoop and aMotions play no
        /// part in ordering.
        /// </summary>
        public string strName;
        public bool bTotalLoop;
        /// <summary>
        /// aMotions is null until the sender assigns a list, so code iterating it must handle a
        /// null list as well as an empty one.
        /// </summary>
        public List<COMBO_MOTION_ELEMENT> aMotions;

        // IComparable implementation
        public int CompareTo(object rhs)
        {
            // String.Compare with two arguments is culture-sensitive, and a null name sorts before
            // any non-null name, while two nulls compare equal. For example, "Attack" against
            // "Walk" returns a negative value, so Attack sorts first. rhs must be a COMBO_MOTION:
            // another type throws InvalidCastException, and a null rhs passes the cast but throws
            // NullReferenceException on reading strName.
            return String.Compare(this.strName, ((COMBO_MOTION)rhs).strName);
        }
    }

    /// <summary>
    /// Plain data with no behaviour. LoopCount is a signed int, while IPFrame is a uint and cannot
    /// be negative.
    /// </summary>
    public class COMBO_MOTION_ELEMENT
    {
        public bool bEnable;
        public string strMotionName;
        public int LoopCount;
        public uint IPFrame;
    }

    /// <summary>
    /// Motions is held by reference, so the receiver sees the same list object the sender assigned,
    /// and any change the sender makes after sending shows up in the command.
    /// </summary>
    class EditCommand78 : EditCommand
    {
        // モデルカスタムキャラセットキーフレームキスト。
        public List<COMBO_MOTION> Motions;
        public string Text;
        public EditCommand78()
        {
            CommandType = COMMAND_TYPE.COMMAND_78;
        }
    }

    /// <summary>
    /// Commands 79 and 19 share the same shape of two string lists plus a string. Nothing here ties
    /// the two lists to equal lengths, so code pairing them by index must check the counts itself.
    /// </summary>
    class EditCommand79 : EditCommand
    {
        // モデルカスタムアタッチメントイメージクラスタのチェンジ。
        public List<string> List1;
        public List<string> List2;
        public string Text;

        public EditCommand79()
        {
            CommandType = COMMAND_TYPE.COMMAND_79;
        }
    }

    /// <summary>
    /// Class order in this file does not follow tag numbers (19, 20, 34, 4 and 35 appear among the
    /// higher tags), so locate a command by its COMMAND_TYPE rather than by its position.
    /// </summary>
    class EditCommand19 : EditCommand
    {
        // モデルカスタムウェアクラスタのチェンジ。
        public List<string> List1;
        public List<string> List2;
        public string Text;
        public EditCommand19()
        {
            CommandType = COMMAND_TYPE.COMMAND_19;
        }
    }

    class EditCommand20 : EditCommand
    {
        // モデルカスタムスキンエフェクトテクスターのチェンジ。
        public string Text1;
        public string Text2;
        public EditCommand20()
        {
            CommandType = COMMAND_TYPE.COMMAND_20;
        }
    }

    class EditCommand34 : EditCommand
    {
        // モデルカスタムスキンカラーテクスターのチェンジ。
        public string Text;
        public EditCommand34()
        {
            CommandType = COMMAND_TYPE.COMMAND_34;
        }
    }

    /// <summary>
    /// Value is typed object, so any value type stored in it is boxed. The receiver must cast to
    /// the exact runtime type; a mismatched cast throws InvalidCastException when the command is
    /// read.
    /// </summary>
    class EditCommand88 : EditCommand
    {
        //共通容量チェンジ。
        public uint Number;
        public object Value;
        public EditCommand88()
        {
            CommandType = COMMAND_TYPE.COMMAND_88;
        }
    }

    class EditCommand89 : EditCommand
    {
        // メモリイクスプローラーモデルリロード。
        public int Number;
        public EditCommand89()
        {
            CommandType = COMMAND_TYPE.COMMAND_89;
        }
    }

    class EditCommand81 : EditCommand
    {
        // メモリイクスプローラーモデルリロード。
        public EditCommand81()
        {
            CommandType = COMMAND_TYPE.COMMAND_81;
        }
    }

    /// <summary>
    /// Four uint values, all starting at 0; their meaning rests with whatever code reads this
    /// command.
    /// </summary>
    class EditCommand82 : EditCommand
    {
        public uint Number1;
        public uint Number2;
        public uint Number3;
        public uint Number4;

        //マイクロソフトゲームモードチェンジ。
        public EditCommand82()
        {
            CommandType = COMMAND_TYPE.COMMAND_82;
        }
    }

    class EditCommand85 : EditCommand
    {
        public EditCommand85()
        {
            CommandType = COMMAND_TYPE.COMMAND_85;
        }
    }

    class EditCommand86 : EditCommand
    {
        // オプション再起キーフレームアニメーション自動リピート。
        public EditCommand86()
        {
            CommandType = COMMAND_TYPE.COMMAND_86;
        }
    }

    class EditCommand83 : EditCommand
    {
        // キーフレームアニメーションネームチェンジ。
        public string Text;
        public EditCommand83()
        {
            CommandType = COMMAND_TYPE.COMMAND_83;
        }
    }

    /// <summary>
    /// The two lists have different element types, and neither is allocated here nor kept the same
    /// length as the other.
    /// </summary>
    class EditCommand84 : EditCommand
    {
        // ボーンアタッチメントイメージクラスタのチェンジ。
        public List<MESHED_IMAGE_POINT_ATTACHED_BONE_INFO> List1;
        public List<string> List2;
        public EditCommand84()
        {
            CommandType = COMMAND_TYPE.COMMAND_84;
        }
    }

    class EditCommand90 : EditCommand
    {
        public string Text;
        public EditCommand90()
        {
            CommandType = COMMAND_TYPE.COMMAND_90;
        }
    }

    class EditCommand91 : EditCommand
    {
        public uint Number1;
        public uint Number2;
        public bool Flag1;
        public bool Flag2;
        public bool Flag3;
        public bool Flag4;
        public bool Flag5;
        public EditCommand91()
        {
            CommandType = COMMAND_TYPE.COMMAND_91;
        }
    }

    /// <summary>
    /// Commands 92 and 96 have the same four-uint, four-bool layout, and 91 and 94 share a
    /// two-uint, five-bool layout, so again only the tag separates them.
    /// </summary>
    class EditCommand92 : EditCommand
    {
        public uint Number1;
        public uint Number2;
        public uint Number3;
        public uint Number4;
        public bool Flag1;
        public bool Flag2;
        public bool Flag3;
        public bool Flag4;
        //キーフレームアニメーションコマンド。
        public EditCommand92()
        {
            CommandType = COMMAND_TYPE.COMMAND_92;
        }
    }

    class EditCommand93 : EditCommand
    {
        //キーフレームアニメーションフレームセット。
        public float Value;
        public EditCommand93()
        {
            CommandType = COMMAND_TYPE.COMMAND_93;
        }
    }

    class EditCommand94 : EditCommand
    {
        public uint Number1;
        public uint Number2;
        public bool Flag1;
        public bool Flag2;
        public bool Flag3;
        public bool Flag4;
        public bool Flag5;
        public EditCommand94()
        {
            CommandType = COMMAND_TYPE.COMMAND_94;
        }
    }

    class EditCommand95 : EditCommand
    {
        // 像フレーム再生ボタン。
        public EditCommand95()
        {
            CommandType = COMMAND_TYPE.COMMAND_95;
        }
    }

    class EditCommand96 : EditCommand
    {
        //モーフィングイメージフレームカットカット。
        public uint Number1;
        public uint Number2;
        public uint Number3;
        public uint Number4;
        public bool Flag1;
        public bool Flag2;
        public bool Flag3;
        public bool Flag4;
        public EditCommand96()
        {
            CommandType = COMMAND_TYPE.COMMAND_96;
        }
    }

    class EditCommand97 : EditCommand
    {
        // モーフィングイメージ透明度，ボーンウエイト係数変化値操作。
        public float Value;
        /// <summary>
        /// System.Windows.Point is a WPF struct with double X and Y. It starts at (0,0) and is
        /// copied on assignment, so later changes to the sender's Point do not reach the command.
        /// </summary>
        public System.Windows.Point Position;
        public bool Flag1;
        public bool Flag2;
        public EditCommand97()
        {
            CommandType = COMMAND_TYPE.COMMAND_97;
        }
    }

    class EditCommand98 : EditCommand
    {
        public uint Number;
        public EditCommand98()
        {
            CommandType = COMMAND_TYPE.COMMAND_98;
        }
    }

    class EditCommand99 : EditCommand
    {
        public bool Flag;
        public EditCommand99()
        {
            CommandType = COMMAND_TYPE.COMMAND_99;
        }
    }

    /// <summary>
    /// Carries no data; the tag is set to COMMAND_4 even though the class sits among far higher tag
    /// numbers.
    /// </summary>
    class EditCommand4 : EditCommand
    {
        public EditCommand4()
        {
            CommandType = COMMAND_TYPE.COMMAND_4;
        }
    }

    class EditCommand103 : EditCommand
    {
        // タイムテーブルからマウスが出た
        public EditCommand103()
        {
            CommandType = COMMAND_TYPE.COMMAND_103;
        }
    }

    class EditCommand35 : EditCommand
    {
        // タイムテーブルの編集モードボタン
        public EditCommand35()
        {
            CommandType = COMMAND_TYPE.COMMAND_35;
        }
    }
}
