/*
 * Pairs the WPF elements that draw one stage box slot with that slot's card type, installed flag,
 * enabled channel settings and first input and output numbers. As a struct it is copied on
 * assignment, so a property set on a copy leaves the stored slot unchanged until the copy is
 * written back. The element properties hold references, so every copy still points at the same
 * controls.
 */
namespace VirtualSix
{
   /// <summary>
   /// One card slot of the stage box on the I/O module page: its UI elements and local GUI state.
   /// </summary>
   public struct StageBoxCardSlot
   {
      public System.Windows.Controls.Border BorderCard
      {
         get;
         set;
      }

      public System.Windows.Controls.Canvas CanvasLetter
      {
         get;
         set;
      }

      public nsTxlaD21.EStageRackCardID CardType
      {
         get;
         set;
      }

      public nsTxlaD21.EEnabledChannels EnabledInputChannels
      {
         get;
         set;
      }

      public nsTxlaD21.EEnabledChannels EnabledOutputChannels
      {
         get;
         set;
      }

      public System.Windows.Controls.Grid GridCard
      {
         get;
         set;
      }

      public System.Windows.Controls.Grid GridSlot
      {
         get;
         set;
      }

      public System.Windows.Controls.Image ImageInputsPulldown
      {
         get;
         set;
      }

      public System.Windows.Controls.Image ImageOutputsPulldown
      {
         get;
         set;
      }

      /// <summary>
      /// The range starts are plain ints with no range check. A default slot has both at 0,
      /// Installed false and every element reference null.
      /// </summary>
      public int InputRangeStart
      {
         get;
         set;
      }

      public bool Installed
      {
         get;
         set;
      }

      public int OutputRangeStart
      {
         get;
         set;
      }

      public System.Windows.Controls.TextBlock TextBlockInputRange
      {
         get;
         set;
      }

      public System.Windows.Controls.TextBlock TextBlockName
      {
         get;
         set;
      }

      public System.Windows.Controls.TextBlock TextBlockOutputRange
      {
         get;
         set;
      }
   } // struct StageBoxCardSlot.
} // namespace VirtualSix.
