/*
 * Tests of Patches.Update, which takes PatchEvent records and keeps the set of stored patches,
 * raising eventPatchesUpdated after each update. MicToChannel builds every event as an analogue
 * mic input patched to a DSP channel, so only the action, the two channel numbers, the direct-out
 * type and the classification vary. The tests show that an add stores a new patch, or changes the
 * stored one with the same ends and direct-out type. A remove drops only the exact match, and a
 * remove of a patch that isn't stored still raises the event.
 */
using System.Linq;
using nsAudioPatchMatrix;
using VirtualSix;
using Xunit;

namespace VirtualSix.Tests
{
    public class PatchesTests
    {
        /// <summary>
        /// The defaults give a plain input patch, with an invalid direct-out type and an input
        /// classification, so each call names only what its test varies.
        /// </summary>
        private static PatchEvent MicToChannel(EPatchActionType action, int mic, int channel,
            EDirectOutType directOut = EDirectOutType.E_DIRECTOUT_TYPE_INVALID,
            EPatchClassificationType classification = EPatchClassificationType.E_PATCH_CLASSIFICATION_TYPE_INPUT)
        {
            PatchEvent e = new PatchEvent();
            e.PatchAction = action;
            e.PatchClassification = classification;
            e.SourceType = ESourceFeedTypes.E_SOURCE_FEED_TYPE_ANALOGUE_MIC_INPUT;
            e.SourceChannel = mic;
            e.DestType = EDestFeedTypes.E_DEST_FEED_TYPE_DSP_CHANNEL;
            e.DestChannel = channel;
            e.DirectOutType = directOut;
            return e;
        }

        [Fact]
        public void EngineAddThenRemove_PatchIsStoredThenGone_AndEachUpdateIsAnnounced()
        {
            Patches patches = new Patches();
            int updates = 0;
            patches.eventPatchesUpdated += (s, e) => updates++;

            patches.Update(MicToChannel(EPatchActionType.E_PATCH_ACTION_TYPE_ADD, 3, 7));

            // Assert.Single checks that exactly one patch is stored and returns it, so the
            // following asserts can check that each field was taken from the event.
            Patch patch = Assert.Single(patches);
            Assert.Equal(ESourceFeedTypes.E_SOURCE_FEED_TYPE_ANALOGUE_MIC_INPUT, patch.SourceType);
            Assert.Equal(3, patch.SourceChannel);
            Assert.Equal(EDestFeedTypes.E_DEST_FEED_TYPE_DSP_CHANNEL, patch.DestType);
            Assert.Equal(7, patch.DestChannel);
            Assert.Equal(EPatchClassificationType.E_PATCH_CLASSIFICATION_TYPE_INPUT, patch.PatchClassification);

            patches.Update(MicToChannel(EPatchActionType.E_PATCH_ACTION_TYPE_REMOVE, 3, 7));

            Assert.Empty(patches);
            // One announcement for each Update call, one for the add and one for the remove.
            Assert.Equal(2, updates);
        }

        [Fact]
        public void AddOfAPatchAlreadyStored_ChangesItInsteadOfAddingASecond()
        {
            Patches patches = new Patches();
            patches.Update(MicToChannel(EPatchActionType.E_PATCH_ACTION_TYPE_ADD, 3, 7));

            // Same mic, channel and direct-out type but a new classification. Classification is
            // not part of what identifies a stored patch, so the existing patch changes and no
            // second one is added.
            patches.Update(MicToChannel(EPatchActionType.E_PATCH_ACTION_TYPE_ADD, 3, 7,
                classification: EPatchClassificationType.E_PATCH_CLASSIFICATION_TYPE_DIRECTOUT));

            Patch patch = Assert.Single(patches);
            Assert.Equal(EPatchClassificationType.E_PATCH_CLASSIFICATION_TYPE_DIRECTOUT, patch.PatchClassification);
        }

        [Fact]
        public void PatchesThatDifferInAnyEnd_AreSeparate_AndRemovalTakesOnlyTheNamedOne()
        {
            Patches patches = new Patches();
            patches.Update(MicToChannel(EPatchActionType.E_PATCH_ACTION_TYPE_ADD, 3, 7));
            patches.Update(MicToChannel(EPatchActionType.E_PATCH_ACTION_TYPE_ADD, 4, 7));
            patches.Update(MicToChannel(EPatchActionType.E_PATCH_ACTION_TYPE_ADD, 3, 8));
            // Same mic and channel as the first patch, but the PRE direct-out type makes this a
            // fourth, separate patch.
            patches.Update(MicToChannel(EPatchActionType.E_PATCH_ACTION_TYPE_ADD, 3, 7, EDirectOutType.E_DIRECTOUT_TYPE_PRE));
            Assert.Equal(4, patches.Count());

            patches.Update(MicToChannel(EPatchActionType.E_PATCH_ACTION_TYPE_REMOVE, 3, 7, EDirectOutType.E_DIRECTOUT_TYPE_PRE));

            Assert.Equal(3, patches.Count());
            Assert.DoesNotContain(patches, p => p.DirectOutType == EDirectOutType.E_DIRECTOUT_TYPE_PRE);
        }

        [Fact]
        public void RemovalOfAPatchNotStored_LeavesTheOthers_AndIsStillAnnounced()
        {
            Patches patches = new Patches();
            patches.Update(MicToChannel(EPatchActionType.E_PATCH_ACTION_TYPE_ADD, 3, 7));
            bool announced = false;
            // The handler is attached after the add, so only the remove can set the flag.
            patches.eventPatchesUpdated += (s, e) => announced = true;

            patches.Update(MicToChannel(EPatchActionType.E_PATCH_ACTION_TYPE_REMOVE, 5, 9));

            Assert.Single(patches);
            Assert.True(announced);
        }
    }
}
