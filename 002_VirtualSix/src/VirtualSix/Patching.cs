namespace VirtualSix
{
    using System;

    /// <summary>
    /// A struct that holds the details of a single console patch
    /// </summary>
    public struct PatchEvent
    {
        private int sourceChannel;
        private int destChannel;

        /// <summary>
        /// The actual destination channel number
        /// </summary>
        public int DestChannel
        {
            get { return this.destChannel; }
            set { this.destChannel = value; }
        }

        /// <summary>
        /// The console destination channel type
        /// </summary>
        public nsAudioPatchMatrix.EDestFeedTypes DestType { get; set; }

        /// <summary>
        /// For Direct Outs, the githook type of the direct out
        /// </summary>
        public nsAudioPatchMatrix.EDirectOutType DirectOutType { get; set; }

        /// <summary>
        /// The patch action - i.e. set or delete patch point
        /// </summary>
        public nsAudioPatchMatrix.EPatchActionType PatchAction { get; set; }

        /// <summary>
        /// The type of patch - i.e. input or output
        /// </summary>
        public nsAudioPatchMatrix.EPatchClassificationType PatchClassification { get; set; }

        /// <summary>
        /// The actual source channel number
        /// </summary>
        public int SourceChannel
        {
            get { return this.sourceChannel; }
            set { this.sourceChannel = value; }
        }

        /// <summary>
        /// The console source channel type
        /// </summary>
        public nsAudioPatchMatrix.ESourceFeedTypes SourceType { get; set; }
    }

    public class PatchEventBlockEventArgs : EventArgs
    {
        public PatchEventBlockEventArgs(PatchEvent[] patchEvents, ushort dataLen)
        {
            this.PatchEvents = patchEvents;
            this.DataLen = dataLen;
        }

        /// <summary>
        /// The (maximum number of discrete direct out or inline processing patches) on the console
        /// </summary>
        public ushort DataLen { get; set; }

        /// <summary>
        /// An array of PatchEvents
        /// </summary>
        public PatchEvent[] PatchEvents { get; set; }
    }
}
