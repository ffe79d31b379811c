namespace VirtualSix
{
   /// <summary>
   /// The view of one expansion card slot on the I/O module page: the card's short name and
   /// description, which the user can edit, and the card's state as the module database reports it.
   /// </summary>
   public class EMMACardTreeViewItem : System.Windows.Controls.TreeViewItem
   {
      private int slotPosition;

      public EMMACardTreeViewItem()
      {
         PART_textBoxCardName = new EditBox();
         PART_textBoxCardName.EditType = EEditType.Name;
         PART_textBoxCardName.Width = 200;
         PART_textBoxCardDesc = new EditBox();
         PART_textBoxCardDesc.EditType = EEditType.Name;
         PART_textBoxCardDesc.Width = 200;
         System.Windows.Controls.StackPanel panel = new System.Windows.Controls.StackPanel();
         panel.Children.Add(PART_textBoxCardName);
         panel.Children.Add(PART_textBoxCardDesc);
         Header = panel;
      } // EMMACardTreeViewItem().

      public nsIOModuleDatabase.EEmmaExpansionCardType CardType
      {
         get;
         set;
      } // Property CardType.

      public bool ConnectedToStageBox
      {
         get;
         set;
      } // Property ConnectedToStageBox.

      public string Description
      {
         get
         {
            return PART_textBoxCardDesc.Text;
         }
         set
         {
            PART_textBoxCardDesc.Text = value;
         }
      } // Property Description.

      public bool Installed
      {
         get;
         set;
      } // Property Installed.

      public nsIOModuleDatabase.EIOModuleType ModuleType
      {
         get;
         set;
      } // Property ModuleType.

      public EditBox PART_textBoxCardDesc
      {
         get;
         private set;
      } // Property PART_textBoxCardDesc.

      public EditBox PART_textBoxCardName
      {
         get;
         private set;
      } // Property PART_textBoxCardName.

      public new bool Selected
      {
         get
         {
            return IsSelected;
         }
         set
         {
            IsSelected = value;
         }
      } // Property Selected.

      public string ShortName
      {
         get
         {
            return PART_textBoxCardName.Text;
         }
         set
         {
            PART_textBoxCardName.Text = value;
         }
      } // Property ShortName.

      // The edit boxes report their slot with each change, so it follows the card's slot.
      public int SlotPosition
      {
         get
         {
            return slotPosition;
         }
         set
         {
            slotPosition = value;
            PART_textBoxCardName.Slot = (ushort)value;
            PART_textBoxCardDesc.Slot = (ushort)value;
         }
      } // Property SlotPosition.
   } // class EMMACardTreeViewItem.
} // namespace VirtualSix.
