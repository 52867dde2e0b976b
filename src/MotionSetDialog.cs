/*
 * Button that opens and closes a context menu assigned through its DropDownContextMenu property.
 * Each click anchors the menu just below the button and flips its open state.
 */
using System.Windows.Controls;

namespace RENMETEC
{
    public sealed class DropDownMenuButton : Button
    {
        /// <summary>
        /// Registered as a dependency property with a null default, so the menu can be set or bound
        /// from XAML.
        /// </summary>
        public static readonly System.Windows.DependencyProperty DropDownContextMenuProperty =
            System.Windows.DependencyProperty.Register("DropDownContextMenu", typeof(ContextMenu), typeof(DropDownMenuButton), new System.Windows.UIPropertyMetadata(null));

        public ContextMenu DropDownContextMenu
        {
            get
            {
                return this.GetValue(DropDownContextMenuProperty) as ContextMenu;
            }
            set
            {
                this.SetValue(DropDownContextMenuProperty, value);
            }
        }

        protected override void OnClick()
        {
            // With no menu assigned, a click does nothing.
            if (this.DropDownContextMenu == null)
            {
                return;
            }
            // Placement is reset on every click, so the menu always opens under this button.
            this.DropDownContextMenu.PlacementTarget = this;
            this.DropDownContextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
            // Toggling means a second click closes a menu that is already open.
            this.DropDownContextMenu.IsOpen = !this.DropDownContextMenu.IsOpen;
        }
    }
}
