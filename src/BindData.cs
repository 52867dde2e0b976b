/*
 * Data model behind a WPF parts tree. BindData_PartsTree exposes the list of root nodes. Each
 * PartsTreeNode holds a label, its child list, a parent link and an identity key, and raises
 * PropertyChanged only when its selection or expansion changes, so bound tree items can follow
 * those two flags. PartsTreeNode_ID compares nodes by type, parts name and collision index rather
 * than by reference. The subclasses add no members of their own; two of them only set a fixed
 * label.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace RENMETEC
{
    public class BindData_PartsTree
    {
        /// <summary>
        /// Starts as null, so the root list is absent until a caller assigns one.
        /// </summary>
        List<PartsTreeNode> Tree_ = null;
        public List<PartsTreeNode> Tree
        {
            set { Tree_ = value; }
            get { return Tree_; }
        }
    }

    public class PartsTreeNode : INotifyPropertyChanged
    {
        /// <summary>
        /// Created in the constructor, so every node starts with a non-null key whose fields are
        /// still at their defaults.
        /// </summary>
        public PartsTreeNode_ID ID;

        public string Label { get; set; }
        public List<PartsTreeNode> Children { get; set; }
        /// <summary>
        /// Not set by the constructor or by adding to Children, so whoever builds the tree must
        /// link each child to its parent.
        /// </summary>
        public PartsTreeNode Parent;
        bool isExpanded;
        bool isSelected;

        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                // Raises PropertyChanged only on an actual change, so writing the same value again
                // raises nothing.
                if (isSelected != value)
                {
                    isSelected = value;
                    this.OnPropertyChanged("IsSelected");
                }
            }
        }

        public bool IsExpanded
        {
            get { return isExpanded; }
            set
            {
                if (isExpanded != value)
                {
                    isExpanded = value;
                    this.OnPropertyChanged("IsExpanded");
                }
            }
        }

        /// <summary>
        /// Kept as text, starting at "1.0"; unlike IsSelected and IsExpanded, setting it raises no
        /// PropertyChanged.
        /// </summary>
        public string Opacity { get; set; }

        public PartsTreeNode()
        {
            this.Children = new List<PartsTreeNode>();
            this.ID = new PartsTreeNode_ID();
            isExpanded = false;
            this.isSelected = false;
            this.Opacity = "1.0";
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            // The event is null until something subscribes, for example a binding, so the check
            // avoids a null call.
            if (this.PropertyChanged != null)
            {
                PropertyChangedEventArgs e = new PropertyChangedEventArgs(propertyName);
                this.PropertyChanged(this, e);
            }
        }
    }


    public class PartsTreeNode_ID
    {
        public TYPE Type;
        public string PartsName;
        public uint CollisionIndex;

        /// <summary>
        /// Value equality: two separate keys with Type COLLISION, PartsName "arm" and
        /// CollisionIndex 2 compare equal.
        /// </summary>
        public static bool operator ==(PartsTreeNode_ID c1, PartsTreeNode_ID c2)
        {
            if (object.ReferenceEquals(c1, c2)) return true;
            // The casts to object keep these null tests from calling this operator again.
            if ((object)c1 == null || (object)c2 == null) return false;
            return c1.Type == c2.Type && c1.PartsName == c2.PartsName && c1.CollisionIndex == c2.CollisionIndex;
        }

        public static bool operator !=(PartsTreeNode_ID c1, PartsTreeNode_ID c2)
        {
            return (!(c1 == c2));
        }

        public enum TYPE
        {
            PARTS,
            PARTS_IMAGE,
            COLLISION_ROOT,
            COLLISION,
            MESHED_IMAGE_ROOT,
            MESHED_IMAGE
        };
    }

    public class PartsTreeNode_CollisionRoot : PartsTreeNode
    {
        /// <summary>
        /// Sets a fixed label, so this node needs no caller-supplied text.
        /// </summary>
        public PartsTreeNode_CollisionRoot()
        {
            Label = "コリジョン";
        }
    }

    public class PartsTreeNode_ImageLabel : PartsTreeNode
    {
        public PartsTreeNode_ImageLabel()
        {
        }
    }

    public class PartsTreeNode_FixBone : PartsTreeNode
    {
        public PartsTreeNode_FixBone()
        {
        }
    }

    public class PartsTreeNode_FloatBone : PartsTreeNode
    {
        public PartsTreeNode_FloatBone()
        {
        }
    }

    public class PartsTreeNode_FixBoneImage : PartsTreeNode
    {
        public PartsTreeNode_FixBoneImage()
        {
        }
    }

    public class PartsTreeNode_FloatBoneImage : PartsTreeNode
    {
        public PartsTreeNode_FloatBoneImage()
        {
        }
    }

    public class PartsTreeNode_SphCol : PartsTreeNode
    {
        public PartsTreeNode_SphCol()
        {
        }
    }

    public class PartsTreeNode_CapCol : PartsTreeNode
    {
        public PartsTreeNode_CapCol()
        {
        }
    }

    public class PartsTreeNode_MeshedImageRoot : PartsTreeNode
    {
        public PartsTreeNode_MeshedImageRoot()
        {
            Label = "メッシュイメージ";
        }
    }

    public class PartsTreeNode_MeshedImage : PartsTreeNode
    {
        public PartsTreeNode_MeshedImage()
        {
        }
    }
}
