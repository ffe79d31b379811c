/*
 * Builds a bay's patch layers when constructed, creating one PatchLayer for each layer index and
 * passing every layer the same Patching and bay values.
 */
using VCommon;

namespace VirtualSix
{
    public class PatchBay
    {
        private Patching patching;
        private EBay bay;
        private PatchLayer[] patchLayer;

        public PatchBay(
              Patching patching
            , EBay bay
            )
        {
            this.patching = patching;
            this.bay = bay;

            // The array length comes from VirtualConstants.LayersPerBay, so index i runs from 0 to
            // LayersPerBay minus one and becomes each layer's index.
            patchLayer = new PatchLayer[VirtualConstants.LayersPerBay];
            for (int i = 0; i < patchLayer.Length; i++)
            {
                patchLayer[i] = new PatchLayer(this.patching, this.bay, i);
            }
        }
    }
}
