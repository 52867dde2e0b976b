using System;
using System.Collections.Generic;

namespace RENMETEC
{
    class MovePaneCommand : GuiCommand
    {
        // ペイン移動
        public string SourcePane;
        public string TargetPane;
        public int Position;
        public bool Flag1;
        public bool Flag2;
        public bool Flag3;
        public bool Flag4;

        public MovePaneCommand()
        {
            Id = CommandId.MovePane;
        }
    }

    class CreateSceneClusterCommand : GuiCommand
    {
        // 動的 Scene グラフ クラスタのクリエイション。
        public string ClusterName;
        public string ParentName;
        public int Index;
        public bool Flag;

        public CreateSceneClusterCommand()
        {
            Id = CommandId.CreateSceneCluster;
        }
    }

    class DeleteSceneClusterCommand : GuiCommand
    {
        // 動的 Scene グラフ クラスタのデリーション。
        public DeleteSceneClusterCommand()
        {
            Id = CommandId.DeleteSceneCluster;
        }

    }

    class ToggleSceneClusterVisibilityCommand : GuiCommand
    {
        // 動的 Scene グラフ クラスタのオン／オフ非表示／表示。
        public ToggleSceneClusterVisibilityCommand()
        {
            Id = CommandId.ToggleSceneClusterVisibility;
        }
    }

    class ToggleSceneClusterVisibilityRecursiveCommand : GuiCommand
    {
        // 動的 Scene グラフ クラスタのオン／オフ非表示／表示  再起的。
        public ToggleSceneClusterVisibilityRecursiveCommand()
        {
            Id = CommandId.ToggleSceneClusterVisibilityRecursive;
        }
    }

    class SwitchSceneClusterToPartsModeCommand : GuiCommand
    {
        // 動的 Scene グラフ クラスタのパーツモードへ切替。
        public int Mode;
        public SwitchSceneClusterToPartsModeCommand()
        {
            Id = CommandId.SwitchSceneClusterToPartsMode;
        }
    }

    class MoveSceneClusterUpCommand : GuiCommand
    {
        //動的Sceneグラフクラスタ↑
        public int Index;

        public MoveSceneClusterUpCommand()
        {
            Id = CommandId.MoveSceneClusterUp;
        }
    }

    class BeginVisualTreeDragCommand : GuiCommand
    {
        //ビジュアルツリーのアイテムのドラッグ開始↓
        public string ParentName;
        public string ItemName;
        public BeginVisualTreeDragCommand()
        {
            Id = CommandId.BeginVisualTreeDrag;
        }
    }

    class EndVisualTreeDragCommand : GuiCommand
    {
        //ビジュアルツリーのアイテムのドラッグ終了↓
        public string ParentName;
        public string ItemName;

        public EndVisualTreeDragCommand()
        {
            Id = CommandId.EndVisualTreeDrag;
        }
    }

    class ChangeVisualTreeDragStateCommand : GuiCommand
    {
        //ビジュアルツリーのアイテムのドラッグ状態を変更↓
        public string ParentName;
        public string ItemName;
        public bool IsDragging;
        public bool CanDrop;

        public ChangeVisualTreeDragStateCommand()
        {
            Id = CommandId.ChangeVisualTreeDragState;
        }
    }

    class VisualTreeRefreshCommand : GuiCommand
    {
        public VisualTreeRefreshCommand()
        {
            Id = CommandId.VisualTreeRefresh;
        }
    }

    class ViewOptionCommand : GuiCommand
    {
        public bool Enabled;
        public int Mode;
        public int Size;
        public float Scale;
        public int Count;
        public bool Flag1;
        public bool Flag2;
        public string Text;
        public bool Flag3;
        public ViewOptionCommand()
        {
            Id = CommandId.ViewOption;
        }
    }

    class StopAnimationCommand : GuiCommand
    {
        // アニメーション停止コマンド。
        public bool Flag;
        public uint FirstValue;
        public uint SecondValue;
        public StopAnimationCommand()
        {
            Id = CommandId.StopAnimation;
        }
    }

    class SetNameCommand : GuiCommand
    {
        public string Name;
        public SetNameCommand()
        {
            Id = CommandId.SetName;
        }
    }

    class PlayButtonCommand : GuiCommand
    {
        // 再生ボタン。
        public SELECT_OBJECT_INFO ObjectInfo;
        public PlayButtonCommand()
        {
            Id = CommandId.PlayButton;
        }
    }

    class SelectModelCommand : GuiCommand
    {
        // 選択モデル。
        public SELECT_OBJECT_INFO ObjectInfo;
        public SelectModelCommand()
        {
            Id = CommandId.SelectModel;
        }
    }

    class DisplayOptionCommand : GuiCommand
    {
        public bool Flag1;
        public bool Flag2;
        public bool Flag3;
        public float Scale;
        public bool Flag4;
        public bool Flag5;
        public bool Flag6;

        public DisplayOptionCommand()
        {
            Id = CommandId.DisplayOption;
        }
    }

    class SetPathCommand : GuiCommand
    {
        public string Path;
        public SetPathCommand()
        {
            Id = CommandId.SetPath;
        }
    }

    class SetRangeCommand : GuiCommand
    {
        public uint First;
        public uint Second;
        public SetRangeCommand()
        {
            Id = CommandId.SetRange;
        }
    }

    class ClearSelectionCommand : GuiCommand
    {
        public ClearSelectionCommand()
        {
            Id = CommandId.ClearSelection;
        }
    }

    class SelectByNameCommand : GuiCommand
    {
        public string Name;
        public SelectByNameCommand()
        {
            Id = CommandId.SelectByName;
        }
    }

    class SelectBoneCommand : GuiCommand
    {
        public SELECT_BONE_INFO BoneInfo;

        public SelectBoneCommand()
        {
            Id = CommandId.SelectBone;
        }
    }

    class AddBoneSelectionCommand : GuiCommand
    {
        public SELECT_BONE_INFO BoneInfo;

        public AddBoneSelectionCommand()
        {
            Id = CommandId.AddBoneSelection;
        }
    }

    class RemoveBoneSelectionCommand : GuiCommand
    {
        public SELECT_BONE_INFO BoneInfo;

        public RemoveBoneSelectionCommand()
        {
            Id = CommandId.RemoveBoneSelection;
        }
    }

    class SelectImageCommand : GuiCommand
    {
        public SELECT_IMAGE_INFO ImageInfo;

        //選択イメージ。
        public SelectImageCommand()
        {
            Id = CommandId.SelectImage;
        }
    }

    class SelectCollisionCommand : GuiCommand
    {
        public SELECT_COLLISION_INFO CollisionInfo;

        //選択あたり判定。
        public SelectCollisionCommand()
        {
            Id = CommandId.SelectCollision;
        }
    }

    class PartsTreeToolButtonCommand : GuiCommand
    {
        //再起見え/見えない。
        public PARTS_TREE_TOOL_BUTTON_TYPE ButtonType;

        public PartsTreeToolButtonCommand()
        {
            Id = CommandId.PartsTreeToolButton;
        }
    }

    class SymmetryCommand : GuiCommand
    {
        //対称性。
        public bool Enabled;
        public string Name;
        public SymmetryCommand()
        {
            Id = CommandId.Symmetry;
        }
    }

    class ToggleOptionCommand : GuiCommand
    {
        public bool Enabled;
        public ToggleOptionCommand()
        {
            Id = CommandId.ToggleOption;
        }
    }

    class ResetCommand : GuiCommand
    {
        public ResetCommand()
        {
            Id = CommandId.Reset;
        }
    }

    class SetVisibleCommand : GuiCommand
    {
        public bool Visible;
        public SetVisibleCommand()
        {
            Id = CommandId.SetVisible;
        }
    }

    class ChangePropertyCommand : GuiCommand
    {
        // プロパティ変更。
        public bool Flag1;
        public bool Flag2;
        public string PropertyName;
        public string Value;
        public ChangePropertyCommand()
        {
            Id = CommandId.ChangeProperty;
        }
    }

    class SetIndexCommand : GuiCommand
    {
        public uint Index;
        public SetIndexCommand()
        {
            Id = CommandId.SetIndex;
        }
    }

    class ChangeBoneAttachmentImageCommand : GuiCommand
    {
        public uint BoneIndex;
        public uint ImageIndex;
        public string ImageName;

        //ボーンアタッチメントイメージ変更。
        public ChangeBoneAttachmentImageCommand()
        {
            Id = CommandId.ChangeBoneAttachmentImage;
        }
    }

    class ExceptionErrorCommand : GuiCommand
    {
        public bool Flag;
        //例外エラー。
        public ExceptionErrorCommand()
        {
            Id = CommandId.ExceptionError;
        }
    }

    class SetEnabledCommand : GuiCommand
    {
        public bool Enabled;
        public SetEnabledCommand()
        {
            Id = CommandId.SetEnabled;
        }
    }

    class BoneSizeCommand : GuiCommand
    {
        // ボーンサイズの操作。
        public float Size;
        public BoneSizeCommand()
        {
            Id = CommandId.BoneSize;
        }
    }

    class RefreshCommand : GuiCommand
    {
        public RefreshCommand()
        {
            Id = CommandId.Refresh;
        }
    }

    class ResetKeyframeAnimationCommand : GuiCommand
    {
        public ResetKeyframeAnimationCommand()
        {
            Id = CommandId.ResetKeyframeAnimation;
        }
    }

    class ApplyModelCustomCommand : GuiCommand
    {
        public ApplyModelCustomCommand()
        {
            Id = CommandId.ApplyModelCustom;
        }
    }

    class ResetModelCustomCommand : GuiCommand
    {
        public ResetModelCustomCommand()
        {
            Id = CommandId.ResetModelCustom;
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

    class ComboMotionListCommand : GuiCommand
    {
        // モデルカスタムキャラセットキーフレームキスト。
        public List<COMBO_MOTION> Motions;
        public string Name;
        public ComboMotionListCommand()
        {
            Id = CommandId.ComboMotionList;
        }
    }

    class ChangeAttachmentImageClusterCommand : GuiCommand
    {
        // モデルカスタムアタッチメントイメージクラスタのチェンジ。
        public List<string> Clusters;
        public List<string> Items;
        public string Name;

        public ChangeAttachmentImageClusterCommand()
        {
            Id = CommandId.ChangeAttachmentImageCluster;
        }
    }

    class ChangeWearClusterCommand : GuiCommand
    {
        // モデルカスタムウェアクラスタのチェンジ。
        public List<string> Clusters;
        public List<string> Items;
        public string Name;
        public ChangeWearClusterCommand()
        {
            Id = CommandId.ChangeWearCluster;
        }
    }

    class ChangeSkinEffectTextureCommand : GuiCommand
    {
        // モデルカスタムスキンエフェクトテクスターのチェンジ。
        public string Name;
        public string Path;
        public ChangeSkinEffectTextureCommand()
        {
            Id = CommandId.ChangeSkinEffectTexture;
        }
    }

    class ChangeSkinColorTextureCommand : GuiCommand
    {
        // モデルカスタムスキンカラーテクスターのチェンジ。
        public string Path;
        public ChangeSkinColorTextureCommand()
        {
            Id = CommandId.ChangeSkinColorTexture;
        }
    }

    class ChangeCommonValueCommand : GuiCommand
    {
        //共通容量チェンジ。
        public uint ValueId;
        public object Value;
        public ChangeCommonValueCommand()
        {
            Id = CommandId.ChangeCommonValue;
        }
    }

    class ReloadMemoryExplorerModelCommand : GuiCommand
    {
        // メモリイクスプローラーモデルリロード。
        public int Index;
        public ReloadMemoryExplorerModelCommand()
        {
            Id = CommandId.ReloadMemoryExplorerModel;
        }
    }

    class RefreshMemoryExplorerCommand : GuiCommand
    {
        // メモリイクスプローラーモデルリロード。
        public RefreshMemoryExplorerCommand()
        {
            Id = CommandId.RefreshMemoryExplorer;
        }
    }

    class ChangeGameModeCommand : GuiCommand
    {
        public uint Mode;
        public uint Param1;
        public uint Param2;
        public uint Param3;

        //マイクロソフトゲームモードチェンジ。
        public ChangeGameModeCommand()
        {
            Id = CommandId.ChangeGameMode;
        }
    }

    class KeyframeAnimationOptionCommand : GuiCommand
    {
        public KeyframeAnimationOptionCommand()
        {
            Id = CommandId.KeyframeAnimationOption;
        }
    }

    class KeyframeAnimationAutoRepeatCommand : GuiCommand
    {
        // オプション再起キーフレームアニメーション自動リピート。
        public KeyframeAnimationAutoRepeatCommand()
        {
            Id = CommandId.KeyframeAnimationAutoRepeat;
        }
    }

    class ChangeKeyframeAnimationNameCommand : GuiCommand
    {
        // キーフレームアニメーションネームチェンジ。
        public string Name;
        public ChangeKeyframeAnimationNameCommand()
        {
            Id = CommandId.ChangeKeyframeAnimationName;
        }
    }

    class ChangeBoneAttachmentImageClusterCommand : GuiCommand
    {
        // ボーンアタッチメントイメージクラスタのチェンジ。
        public List<MESHED_IMAGE_POINT_ATTACHED_BONE_INFO> Bones;
        public List<string> Images;
        public ChangeBoneAttachmentImageClusterCommand()
        {
            Id = CommandId.ChangeBoneAttachmentImageCluster;
        }
    }

    class SelectAnimationCommand : GuiCommand
    {
        public string AnimationName;
        public SelectAnimationCommand()
        {
            Id = CommandId.SelectAnimation;
        }
    }

    class KeyframeEditCommand : GuiCommand
    {
        public uint StartFrame;
        public uint EndFrame;
        public bool Flag1;
        public bool Flag2;
        public bool Flag3;
        public bool Flag4;
        public bool Flag5;
        public KeyframeEditCommand()
        {
            Id = CommandId.KeyframeEdit;
        }
    }

    class KeyframeAnimationCommand : GuiCommand
    {
        public uint Param1;
        public uint Param2;
        public uint Param3;
        public uint Param4;
        public bool Flag1;
        public bool Flag2;
        public bool Flag3;
        public bool Flag4;
        //キーフレームアニメーションコマンド。
        public KeyframeAnimationCommand()
        {
            Id = CommandId.KeyframeAnimation;
        }
    }

    class SetKeyframeAnimationFrameCommand : GuiCommand
    {
        //キーフレームアニメーションフレームセット。
        public float Frame;
        public SetKeyframeAnimationFrameCommand()
        {
            Id = CommandId.SetKeyframeAnimationFrame;
        }
    }

    class MorphingImageFrameEditCommand : GuiCommand
    {
        public uint StartFrame;
        public uint EndFrame;
        public bool Flag1;
        public bool Flag2;
        public bool Flag3;
        public bool Flag4;
        public bool Flag5;
        public MorphingImageFrameEditCommand()
        {
            Id = CommandId.MorphingImageFrameEdit;
        }
    }

    class PlayImageFrameCommand : GuiCommand
    {
        // 像フレーム再生ボタン。
        public PlayImageFrameCommand()
        {
            Id = CommandId.PlayImageFrame;
        }
    }

    class CutMorphingImageFrameCommand : GuiCommand
    {
        //モーフィングイメージフレームカットカット。
        public uint Param1;
        public uint Param2;
        public uint Param3;
        public uint Param4;
        public bool Flag1;
        public bool Flag2;
        public bool Flag3;
        public bool Flag4;
        public CutMorphingImageFrameCommand()
        {
            Id = CommandId.CutMorphingImageFrame;
        }
    }

    class ChangeMorphingImageValueCommand : GuiCommand
    {
        // モーフィングイメージ透明度，ボーンウエイト係数変化値操作。
        public float Value;
        public System.Windows.Point Position;
        public bool Flag1;
        public bool Flag2;
        public ChangeMorphingImageValueCommand()
        {
            Id = CommandId.ChangeMorphingImageValue;
        }
    }

    class SetMorphingImageFrameCommand : GuiCommand
    {
        public uint Frame;
        public SetMorphingImageFrameCommand()
        {
            Id = CommandId.SetMorphingImageFrame;
        }
    }

    class ToggleMorphingImageLoopCommand : GuiCommand
    {
        public bool Enabled;
        public ToggleMorphingImageLoopCommand()
        {
            Id = CommandId.ToggleMorphingImageLoop;
        }
    }
}
