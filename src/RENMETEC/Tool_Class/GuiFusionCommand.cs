using System;
using System.Collections.Generic;

namespace RENMETEC
{
    class DeleteKeyFrameParams : iijj
    {
        // ペイン移動
        public string m_MotionName;
        public string m_PartsName;
        public int m_Frame;
        public bool m_bScale;
        public bool m_bRotation;
        public bool m_bMove;
        public bool m_bColor;

        public DeleteKeyFrameParams()
        {
            jc = global::RENMETEC.iijj.iiii.jjii;
        }
    }

    class iijiijji : iijj
    {
        // 動的 Scene グラフ クラスタのクリエイション。
        public string m_MotionName;
        public string m_PartsName;
        public int m_Frame;
        public bool m_bAsFrom;

        public iijiijji()
        {
            jc = global::RENMETEC.iijj.iiii.ijijiiji;
        }
    }

    class iijiijjj : iijj
    {
        // 動的 Scene グラフ クラスタのデリーション。
        public iijiijjj()
        {
            jc = global::RENMETEC.iijj.iiii.iiji;
        }

    }

    class iijijiii : iijj
    {
        // 動的 Scene グラフ クラスタのオン／オフ非表示／表示。
        public iijijiii()
        {
            jc = global::RENMETEC.iijj.iiii.jiji;
        }
    }

    class iijijiij : iijj
    {
        // 動的 Scene グラフ クラスタのオン／オフ非表示／表示  再起的。
        public iijijiij()
        {
            jc = global::RENMETEC.iijj.iiii.iijijiji;
        }
    }

    class iijijiji : iijj
    {
        // 動的 Scene グラフ クラスタのパーツモードへ切替。
        public int iiii;
        public iijijiji()
        {
            jc = global::RENMETEC.iijj.iiii.iiijijii;
        }
    }

    class iijijijj : iijj
    {
        //動的Sceneグラフクラスタ↑
        public int iiii;

        public iijijijj()
        {
            jc = global::RENMETEC.iijj.iiii.iiijijij;
        }
    }

    class iijijjii : iijj
    {
        //ビジュアルツリーのアイテムのドラッグ開始↓
        public string iiij;
        public string iiii;
        public iijijjii()
        {
            jc = global::RENMETEC.iijj.iiii.iiijjjij;
        }
    }

    class iijijjij : iijj
    {
        //ビジュアルツリーのアイテムのドラッグ終了↓
        public string iiij;
        public string iiii;

        public iijijjij()
        {
            jc = global::RENMETEC.iijj.iiii.iiijjjji;
        }
    }

    class iijijjji : iijj
    {
        //ビジュアルツリーのアイテムのドラッグ状態を変更↓
        public string iijj;
        public string iiji;
        public bool iiii;
        public bool iiij;

        public iijijjji()
        {
            jc = global::RENMETEC.iijj.iiii.iijjiijj;
        }
    }

    class iijijjjj : iijj
    {
        public iijijjjj()
        {
            jc = global::RENMETEC.iijj.iiii.jiij;
        }
    }

    class iijjiiii : iijj
    {
        public bool iiij;
        public int jiii;
        public int ijij;
        public float ijjj;
        public int ijji;
        public bool iiii;
        public bool iijj;
        public string ijii;
        public bool iiji;
        public iijjiiii()
        {
            jc = global::RENMETEC.iijj.iiii.ijjj;
        }
    }

    class iijjiiij : iijj
    {
        // アニメーション停止コマンド。
        public bool iiii;
        public uint iiji;
        public uint iiij;
        public iijjiiij()
        {
            jc = global::RENMETEC.iijj.iiii.iijjjiii;
        }
    }

    class iijjiiji : iijj
    {
        public string iiii;
        public iijjiiji()
        {
            jc = global::RENMETEC.iijj.iiii.iijjjijj;
        }
    }

    class iijjiijj : iijj
    {
        // 再生ボタン。
        public SELECT_OBJECT_INFO iiii;
        public iijjiijj()
        {
            jc = global::RENMETEC.iijj.iiii.ijiijjij;
        }
    }

    class iijjijii : iijj
    {
        // 選択モデル。
        public SELECT_OBJECT_INFO iiii;
        public iijjijii()
        {
            jc = global::RENMETEC.iijj.iiii.ijiijjii;
        }
    }

    class iijjijij : iijj
    {
        public bool iiii;
        public bool ijii;
        public bool ijij;
        public float ijji;
        public bool iiij;
        public bool iiji;
        public bool iijj;

        public iijjijij()
        {
            jc = global::RENMETEC.iijj.iiii.ijiiiiji;
        }
    }

    class iijjijji : iijj
    {
        public string iiii;
        public iijjijji()
        {
            jc = global::RENMETEC.iijj.iiii.ijiiiiij;
        }
    }

    class iijjijjj : iijj
    {
        public uint iiij;
        public uint iiii;
        public iijjijjj()
        {
            jc = global::RENMETEC.iijj.iiii.ijiiiiii;
        }
    }

    class iijjjiii : iijj
    {
        public iijjjiii()
        {
            jc = global::RENMETEC.iijj.iiii.ijiijiji;
        }
    }

    class iijjjiij : iijj
    {
        public string iiii;
        public iijjjiij()
        {
            jc = global::RENMETEC.iijj.iiii.ijiijiij;
        }
    }

    class iijjjiji : iijj
    {
        public SELECT_BONE_INFO iiii;

        public iijjjiji()
        {
            jc = global::RENMETEC.iijj.iiii.ijiiijji;
        }
    }

    class iijjjijj : iijj
    {
        public SELECT_BONE_INFO iiii;

        public iijjjijj()
        {
            jc = global::RENMETEC.iijj.iiii.ijiiijii;
        }
    }

    class iijjjjii : iijj
    {
        public SELECT_BONE_INFO iiii;

        public iijjjjii()
        {
            jc = global::RENMETEC.iijj.iiii.ijiiijij;
        }
    }

    class iijjjjij : iijj
    {
        public SELECT_IMAGE_INFO iiii;

        //選択イメージ。
        public iijjjjij()
        {
            jc = global::RENMETEC.iijj.iiii.ijiijiii;
        }
    }

    class iijjjjji : iijj
    {
        public SELECT_COLLISION_INFO iiii;

        //選択あたり判定。
        public iijjjjji()
        {
            jc = global::RENMETEC.iijj.iiii.ijiiijjj;
        }
    }

    class iijjjjjj : iijj
    {
        //再起見え/見えない。
        public PARTS_TREE_TOOL_BUTTON_TYPE iiii;

        public iijjjjjj()
        {
            jc = global::RENMETEC.iijj.iiii.iiijjjjj;
        }
    }

    class ijiiiiii : iijj
    {
        //対称性。
        public bool iiii;
        public string iiij;
        public ijiiiiii()
        {
            jc = global::RENMETEC.iijj.iiii.ijii;
        }
    }

    class ijiiiiij : iijj
    {
        public bool iiii;
        public ijiiiiij()
        {
            jc = global::RENMETEC.iijj.iiii.iijijijj;
        }
    }

    class ijiiiiji : iijj
    {
        public ijiiiiji()
        {
            jc = global::RENMETEC.iijj.iiii.ijij;
        }
    }

    class ijiiiijj : iijj
    {
        public bool iiii;
        public ijiiiijj()
        {
            jc = global::RENMETEC.iijj.iiii.iiii;
        }
    }

    class ijiiijii : iijj
    {
        // プロパティ変更。
        public bool iiii;
        public bool iiij;
        public string iijj;
        public string iiji;
        public ijiiijii()
        {
            jc = global::RENMETEC.iijj.iiii.jijj;
        }
    }

    class ijiiijij : iijj
    {
        public uint iiii;
        public ijiiijij()
        {
            jc = global::RENMETEC.iijj.iiii.iijjjjji;
        }
    }

    class ijiiijji : iijj
    {
        public uint iiii;
        public uint iiij;
        public string iiji;

        //ボーンアタッチメントイメージ変更。
        public ijiiijji()
        {
            jc = global::RENMETEC.iijj.iiii.iiij;
        }
    }

    class ijiiijjj : iijj
    {
        public bool iiii;
        //例外エラー。
        public ijiiijjj()
        {
            jc = global::RENMETEC.iijj.iiii.ijiijijj;
        }
    }

    class ijiijiii : iijj
    {
        public bool iiii;
        public ijiijiii()
        {
            jc = global::RENMETEC.iijj.iiii.ijiijjji;
        }
    }

    class ijiijiij : iijj
    {
        // ボーンサイズの操作。
        public float iiii;
        public ijiijiij()
        {
            jc = global::RENMETEC.iijj.iiii.ijijiiij;
        }
    }

    class ijiijiji : iijj
    {
        public ijiijiji()
        {
            jc = global::RENMETEC.iijj.iiii.jjjj;
        }
    }

    class ijiijijj : iijj
    {
        public ijiijijj()
        {
            jc = global::RENMETEC.iijj.iiii.iijiiijj;
        }
    }

    class ijiijjii : iijj
    {
        public ijiijjii()
        {
            jc = global::RENMETEC.iijj.iiii.iijiijij;
        }
    }

    class ijiijjij : iijj
    {
        public ijiijjij()
        {
            jc = global::RENMETEC.iijj.iiii.iijiijii;
        }
    }

    // モデルカスタムキャラセットキーフレームキスト
    public class COMBO_MOTION : IComparable
    {
        public string strName;
        public bool bTotalLoop;
        public List<COMBO_MOTION_ELEMENT> aMotions;

        // IComparable implementation
        public int CompareTo(object rhs)
        {
            return String.Compare(this.strName, ((COMBO_MOTION)rhs).strName);
        }
    }

    public class COMBO_MOTION_ELEMENT
    {
        public bool bEnable;
        public string strMotionName;
        public int LoopCount;
        public uint IPFrame;
    }

    class ijiijjji : iijj
    {
        // モデルカスタムキャラセットキーフレームキスト。
        public List<COMBO_MOTION> iiii;
        public string iiij;
        public ijiijjji()
        {
            jc = global::RENMETEC.iijj.iiii.ijiiiijj;
        }
    }

    class ijiijjjj : iijj
    {
        // モデルカスタムアタッチメントイメージクラスタのチェンジ。
        public List<string> iiij;
        public List<string> iiii;
        public string iiji;

        public ijiijjjj()
        {
            jc = global::RENMETEC.iijj.iiii.iijjjjii;
        }
    }

    class ijijiiii : iijj
    {
        // モデルカスタムウェアクラスタのチェンジ。
        public List<string> iiij;
        public List<string> iiii;
        public string iiji;
        public ijijiiii()
        {
            jc = global::RENMETEC.iijj.iiii.ijijiiii;
        }
    }

    class ijijiiij : iijj
    {
        // モデルカスタムスキンエフェクトテクスターのチェンジ。
        public string iiij;
        public string iiii;
        public ijijiiij()
        {
            jc = global::RENMETEC.iijj.iiii.iijiijji;
        }
    }

    class ijijiiji : iijj
    {
        // モデルカスタムスキンカラーテクスターのチェンジ。
        public string iiii;
        public ijijiiji()
        {
            jc = global::RENMETEC.iijj.iiii.ijjiiijj;
        }
    }

    class ijijjijj : iijj
    {
        //共通容量チェンジ。
        public uint iiij;
        public object iiii;
        public ijijjijj()
        {
            jc = global::RENMETEC.iijj.iiii.ijjiijjj;
        }
    }

    class ijijjjii : iijj
    {
        // メモリイクスプローラーモデルリロード。
        public int iiii;
        public ijijjjii()
        {
            jc = global::RENMETEC.iijj.iiii.ijjiijji;
        }
    }

    class ijijijii : iijj
    {
        // メモリイクスプローラーモデルリロード。
        public ijijijii()
        {
            jc = global::RENMETEC.iijj.iiii.ijjiijij;
        }
    }

    class ijijijij : iijj
    {
        public uint iiii;
        public uint iiij;
        public uint iiji;
        public uint iijj;

        //マイクロソフトゲームモードチェンジ。
        public ijijijij()
        {
            jc = global::RENMETEC.iijj.iiii.ijjiiiji;
        }
    }

    class ijijjiii : iijj
    {
        public ijijjiii()
        {
            jc = global::RENMETEC.iijj.iiii.iijijjij;
        }
    }

    class ijijjiij : iijj
    {
        // オプション再起キーフレームアニメーション自動リピート。
        public ijijjiij()
        {
            jc = global::RENMETEC.iijj.iiii.iijijjii;
        }
    }

    class ijijijji : iijj
    {
        // キーフレームアニメーションネームチェンジ。
        public string iiii;
        public ijijijji()
        {
            jc = global::RENMETEC.iijj.iiii.ijjiiiij;
        }
    }

    class ijijijjj : iijj
    {
        // ボーンアタッチメントイメージクラスタのチェンジ。
        public List<MESHED_IMAGE_POINT_ATTACHED_BONE_INFO> iiij;
        public List<string> iiii;
        public ijijijjj()
        {
            jc = global::RENMETEC.iijj.iiii.ijjiiiii;
        }
    }

    class ijijjjij : iijj
    {
        public string iiii;
        public ijijjjij()
        {
            jc = global::RENMETEC.iijj.iiii.iijjjjjj;
        }
    }

    class ijijjjji : iijj
    {
        public uint ijij;
        public uint ijji;
        public bool iiij;
        public bool iijj;
        public bool ijii;
        public bool iiii;
        public bool iiji;
        public ijijjjji()
        {
            jc = global::RENMETEC.iijj.iiii.iijiiiii;
        }
    }

    class ijijjjjj : iijj
    {
        public uint ijji;
        public uint ijjj;
        public uint ijii;
        public uint ijij;
        public bool iiji;
        public bool iiij;
        public bool iijj;
        public bool iiii;
        //キーフレームアニメーションコマンド。
        public ijijjjjj()
        {
            jc = global::RENMETEC.iijj.iiii.iijiiiij;
        }
    }

    class ijjiiiii : iijj
    {
        //キーフレームアニメーションフレームセット。
        public float iiii;
        public ijjiiiii()
        {
            jc = global::RENMETEC.iijj.iiii.iijiiiji;
        }
    }

    class ijjiiiij : iijj
    {
        public uint ijij;
        public uint ijji;
        public bool iiij;
        public bool iijj;
        public bool iiji;
        public bool ijii;
        public bool iiii;
        public ijjiiiij()
        {
            jc = global::RENMETEC.iijj.iiii.ijijijjj;
        }
    }

    class ijjiiiji : iijj
    {
        // 像フレーム再生ボタン。
        public ijjiiiji()
        {
            jc = global::RENMETEC.iijj.iiii.ijijjijj;
        }
    }

    class ijjiiijj : iijj
    {
        //モーフィングイメージフレームカットカット。
        public uint ijji;
        public uint ijjj;
        public uint ijii;
        public uint ijij;
        public bool iiji;
        public bool iiij;
        public bool iijj;
        public bool iiii;
        public ijjiiijj()
        {
            jc = global::RENMETEC.iijj.iiii.ijijjiii;
        }
    }

    class ijjiijii : iijj
    {
        // モーフィングイメージ透明度，ボーンウエイト係数変化値操作。
        public float iijj;
        public System.Windows.Point iiji;
        public bool iiij;
        public bool iiii;
        public ijjiijii()
        {
            jc = global::RENMETEC.iijj.iiii.ijijjiji;
        }
    }

    class ijjiijij : iijj
    {
        public uint iiii;
        public ijjiijij()
        {
            jc = global::RENMETEC.iijj.iiii.ijijijji;
        }
    }

    class ijjiijji : iijj
    {
        public bool iiii;
        public ijjiijji()
        {
            jc = global::RENMETEC.iijj.iiii.ijijjjii;
        }
    }

    class ijji : iijj
    {
        public ijji()
        {
            jc = global::RENMETEC.iijj.iiii.jjij;
        }
    }

    class ijjijiii : iijj
    {
        // タイムテーブルからマウスが出た
        public ijjijiii()
        {
            jc = global::RENMETEC.iijj.iiii.ijijjiij;
        }
    }

    class ijjijiij : iijj
    {
        // タイムテーブルの編集モードボタン
        public ijjijiij()
        {
            jc = global::RENMETEC.iijj.iiii.ijijijii;
        }
    }
}
