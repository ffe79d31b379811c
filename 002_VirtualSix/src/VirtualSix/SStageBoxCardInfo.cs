/*
 * Holds the fixed description of one stage box card model as a value type with settable
 * auto-properties. Because it is a struct, each copy is independent of the others.
 */
namespace VirtualSix
{
   /// <summary>
   /// Physical information about one type of stage box card.
   /// </summary>
   public struct SStageBoxCardInfo
   {
      /// <summary>
      /// A default instance has null strings, zero width and channel counts, and false here.
      /// </summary>
      public bool AdjustableEnabledChannelCount
      {
         get;
         set;
      }

      public string CardName
      {
         get;
         set;
      }

      public string CardNotes
      {
         get;
         set;
      }

      public int CardWidth
      {
         get;
         set;
      }

      public int InputChannels
      {
         get;
         set;
      }

      public int OutputChannels
      {
         get;
         set;
      }

      public string PartNumber
      {
         get;
         set;
      }

      public EStageBoxType StageBoxType
      {
         get;
         set;
      }
   } // struct SStageBoxCardInfo.
} // namespace VirtualSix.
