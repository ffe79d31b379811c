/*
 * Holds one route from a source feed type and channel to a destination feed type and channel, with
 * a direct-out type, a classification and a Patched flag. A Patch can be built empty with every
 * type set to its INVALID value, built from explicit values, or copied from a PatchEvent. Equality
 * and hashing use only the source, destination and direct-out fields. A Patch can therefore be
 * matched against another Patch or a PatchEvent whatever its classification or Patched flag.
 */
namespace VirtualSix
{
    public class Patch
    {
        #region #CONSTRUCTORS
        /// <summary>
        /// An empty patch: the three type fields and the classification take their INVALID values,
        /// both channels are 0, and Patched is left false.
        /// </summary>
        public Patch()
        {
            patchClassification = nsAudioPatchMatrix.EPatchClassificationType.E_PATCH_CLASSIFICATION_TYPE_INVALID;
            _SourceType = nsAudioPatchMatrix.ESourceFeedTypes.E_SOURCE_FEED_TYPE_INVALID_TYPE;
            SourceChannel = 0;
            _DestType = nsAudioPatchMatrix.EDestFeedTypes.E_DEST_FEED_TYPE_INVALID_TYPE;
            DestChannel = 0;
            _DirectOutType = nsAudioPatchMatrix.EDirectOutType.E_DIRECTOUT_TYPE_INVALID;
        }
        // constructor for valid patch
        public Patch(nsAudioPatchMatrix.ESourceFeedTypes sourceType, int sourceChannel, nsAudioPatchMatrix.EDestFeedTypes destType, int destChannel, nsAudioPatchMatrix.EDirectOutType directOutType, 
            nsAudioPatchMatrix.EPatchClassificationType patchClassification)
        {
            SourceType = sourceType;
            SourceChannel = sourceChannel;
            DestType = destType;
            DestChannel = destChannel;
            DirectOutType = directOutType;
            this.patchClassification = patchClassification;
        }
        /// <summary>
        /// Copies every routing field and the classification from the event; Patched is not copied
        /// and starts false.
        /// </summary>
        public Patch(PatchEvent patchEvent)
        {
            SourceType = patchEvent.SourceType;
            SourceChannel = patchEvent.SourceChannel;
            DestType = patchEvent.DestType;
            DestChannel = patchEvent.DestChannel;
            DirectOutType = patchEvent.DirectOutType;
            patchClassification = patchEvent.PatchClassification;

        }
        #endregion
        #region #UNDERLYING VARIABLES

        private nsAudioPatchMatrix.EPatchClassificationType patchClassification;
        private nsAudioPatchMatrix.EDestFeedTypes _DestType;
        private nsAudioPatchMatrix.EDirectOutType _DirectOutType;
        private nsAudioPatchMatrix.ESourceFeedTypes _SourceType;
        #endregion
        #region MEMBERS
        public int DestChannel { get; set; }
        public nsAudioPatchMatrix.EDestFeedTypes DestType
        {
            get
            {
                return _DestType;
            }
            set
            {
                _DestType = value;
            }
        }
        public nsAudioPatchMatrix.EDirectOutType DirectOutType
        {
            get
            {
                return _DirectOutType;
            }
            set
            {
                _DirectOutType = value;
            }
        }
        public nsAudioPatchMatrix.EPatchClassificationType PatchClassification
        {
            get
            {
                return patchClassification;
            }
            set
            {
                patchClassification = value;
            }
        }
        /// <summary>
        /// No constructor sets this flag, and Equals and GetHashCode ignore it.
        /// </summary>
        public bool Patched { get; set; }
        public int SourceChannel { get; set; }
        public nsAudioPatchMatrix.ESourceFeedTypes SourceType
        {
            get
            {
                return _SourceType;
            }
            set
            {
                _SourceType = value;
            }
        }
        #endregion
        #region METHODS
        /// <summary>
        /// Compares the five routing fields against either a Patch or a PatchEvent.
        /// PatchClassification and Patched are not compared, and null or any other type gives
        /// false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;

            Patch p2 = obj as Patch;
            if (p2 != null)
                return this.SourceType == p2.SourceType && this.SourceChannel == p2.SourceChannel && this.DestType == p2.DestType
                    && this.DestChannel == p2.DestChannel && this.DirectOutType == p2.DirectOutType;

            if (!(obj is PatchEvent)) return false;

            PatchEvent e2 = (PatchEvent)obj;


            if (this.SourceType != e2.SourceType) return false;
            if (this.SourceChannel != e2.SourceChannel) return false;
            if (this.DestType != e2.DestType) return false;
            if (this.DestChannel != e2.DestChannel) return false;
            if (this.DirectOutType != e2.DirectOutType) return false;

            return true;
        }

        public override int GetHashCode()
        {
            // unchecked lets the running hash wrap on overflow instead of throwing when the build
            // checks arithmetic.
            unchecked
            {
                // Chains multiply-by-31 over the same five fields Equals uses, so equal patches
                // hash alike and field order matters. For example, with all three enum hashes 0,
                // SourceChannel 1 and DestChannel 2, the steps give 527, 16338, 506478, 15700820
                // and 486725420.
                int hash = 17;
                hash = hash * 31 + SourceType.GetHashCode();
                hash = hash * 31 + SourceChannel;
                hash = hash * 31 + DestType.GetHashCode();
                hash = hash * 31 + DestChannel;
                hash = hash * 31 + DirectOutType.GetHashCode();
                return hash;
            }
        }
        #endregion
    }
}
