using System;
using System.Collections;
using System.Collections.Generic;

namespace VirtualSix
{
    /// <summary>
    /// The console's current patches. A patch is named by its source, destination and direct out
    /// type (Patch.Equals); an ADD event adds it, or changes the one already stored, and any other
    /// action removes it, the same rule the patch grid draws its cells by.
    /// </summary>
    public class Patches : IEnumerable<Patch>
    {
        private List<Patch> patchList = new List<Patch>();

        #region EVENTS
        public event EventHandler<PatchesUpdatedEventArgs> eventPatchesUpdated;
        #endregion
        #region METHODS
        public void Update(PatchEvent patchEvent)
        {
            // The patch is found by index, as Patch.Equals takes the PatchEvent itself.
            int index = patchList.FindIndex(p => p.Equals(patchEvent));

            if (patchEvent.PatchAction == nsAudioPatchMatrix.EPatchActionType.E_PATCH_ACTION_TYPE_ADD)
            {
                if (index < 0)
                {
                    patchList.Add(new Patch(patchEvent));
                }
                else
                {
                    patchList[index].PatchClassification = patchEvent.PatchClassification;
                }
            }
            else if (index >= 0)
            {
                patchList.RemoveAt(index);
            }

            if (eventPatchesUpdated != null)
            {
                eventPatchesUpdated(this, new PatchesUpdatedEventArgs());
            }
        }

        public IEnumerator<Patch> GetEnumerator()
        {
            return patchList.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        #endregion
    }
}
