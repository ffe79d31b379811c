/*
 * Maps console patch events for one bay and layer onto the matrix grid, so channel numbers are
 * shown relative to that layer. The constructor stores the shared Patching object, bay and layer,
 * then works out which channel numbers this layer covers from the console type, bay and layer. It
 * subscribes one handler per channel, and records the offsets the handlers later use. Each handler
 * only acts when Patching's current bay and layer match its own. It copies the event into a Patch,
 * subtracts the offset from the relevant channel number, and passes the result to
 * Patching.UpdatePatchOnGrid.
 */
namespace VirtualSix
{
    using System;
    using VCommon;

    /// <summary>
    /// A class that allow the user to subscribe to patching events based on layers, in a way that is
    /// more manageable then the existing system. 
    /// </summary>
    public class PatchLayer
    {
        /// <summary>
        /// Bay this instance serves; handlers ignore events unless Patching.CurrentBay equals it.
        /// </summary>
        private EBay bay;
        /// <summary>
        /// Layer this instance serves; compared with Patching.CurrentLayer on every event.
        /// </summary>
        private int layer;
        /// <summary>
        /// Equals the first subscribed channel minus one, so subtracting layerOffset + 1 makes that
        /// first channel index 0; forced to 0 for the centre bay.
        /// </summary>
        private int layerOffset = 0;
        /// <summary>
        /// Index at which the second, stereo channel range starts on the grid; added to the offset
        /// from proChan2 for stereo input patches.
        /// </summary>
        private int layerOffset2 = 0;
        /// <summary>
        /// Shared object that both raises the subscribed events and owns the grid being updated.
        /// </summary>
        private Patching patching;
        /// <summary>
        /// First channel number of the main subscribed range; only used while subscribing.
        /// </summary>
        private int proChan = 0;
        /// <summary>
        /// First channel number of the second range; still read at event time by the stereo input
        /// branch, so it has to keep its setup value.
        /// </summary>
        private int proChan2 = 0;

        /// <summary>
        /// Create a layer specific patching object by passing in a patching object and the required layer.
        /// </summary>
        public PatchLayer(Patching patching, EBay bay, int layer)
        {
            // All three fields are set before subscribing, because setupPatchEventSubscriptions
            // reads bay, layer and patching.
            this.patching = patching;
            this.bay = bay;
            this.layer = layer;
            this.setupPatchEventSubscriptions();
        }

        //MIXBUS PATCHING EVENT
        private void PatchEventForBusMix(object sender, PatchEventEventArgs e)
        {
            // Several instances can subscribe to the same channel numbers (on Si3 the left bay's
            // layers 0 and 2 both start at 1), so only the layer on display may update the grid.
            if (patching.CurrentBay != bay)
                return;

            if (patching.CurrentLayer != layer)
                return;

            //If we're going to pass this message on then we'll need to modify the event args.
            Patch pa = new Patch(e.PatchEvent);
            // With layerOffset 0 (centre bay) this subtracts 1, so bus channel 1 lands in grid
            // index 0.
            pa.SourceChannel -= layerOffset + 1;

            //Accumulate these messages and go directly to the grid here:
            patching.UpdatePatchOnGrid(e.PatchEvent.PatchAction, pa);
        }

        //MAINMIXBUS PATCHING EVENT
        private void PatchEventForMainMix(object sender, PatchEventEventArgs e)
        {
            if (patching.CurrentBay != bay)
                return;

            if (patching.CurrentLayer != layer)
                return;

            Patch pa = new Patch(e.PatchEvent);
            // The Patch copy is what gets changed; the action is read from the original event,
            // which keeps its own channel numbers.
            pa.SourceChannel -= layerOffset + 1;

            //Accumulate these messages and go directly to the grid here:
            patching.UpdatePatchOnGrid(e.PatchEvent.PatchAction, pa);
        }

        //MATRIX PATCHING EVENT
        private void PatchEventForMatrixMix(object sender, PatchEventEventArgs e)
        {
            if (patching.CurrentBay != bay)
                return;

            if (patching.CurrentLayer != layer)
                return;

            Patch pa = new Patch(e.PatchEvent);
            // Matrix events are only subscribed on the centre bay, where layerOffset is 0, so
            // channel n becomes index n - 1.
            pa.SourceChannel -= layerOffset + 1;

            //Accumulate these messages and go directly to the grid here:
            patching.UpdatePatchOnGrid(e.PatchEvent.PatchAction, pa);
        }

        // PRO CHANNEL PATCHING EVENT
        // After the changes (21/11/2011) we've got to allow for stereo input sources and so I've had to change this event to account for it.
        private void PatchEventForProChannel(object sender, PatchEventEventArgs e)
        {
            if (patching.CurrentBay != bay)
                return;

            if (patching.CurrentLayer != layer)
                return;

            //If we're going to pass this message on then we'll need to modify the event args.
            bool bSubEventArgs = false;
            Patch pa = new Patch(e.PatchEvent);
            // Only input, output and direct-out classifications get mapped; any other
            // classification leaves bSubEventArgs false, and the event never reaches the grid.
            switch (pa.PatchClassification)
            {
                case nsAudioPatchMatrix.EPatchClassificationType.E_PATCH_CLASSIFICATION_TYPE_INPUT:
                    if (pa.SourceType == nsAudioPatchMatrix.ESourceFeedTypes.E_SOURCE_FEED_TYPE_STEREO_INPUT)
                    {
                        // Stereo inputs come from the second range and are placed after the mono
                        // ones. With proChan2 65 and layerOffset2 8, dest 65 becomes 8 and dest 68
                        // becomes 11. There is no extra -1 here, unlike the mono branch.
                        int iOffsetFromStart = pa.DestChannel - proChan2;
                        pa.DestChannel = iOffsetFromStart + layerOffset2;
                        bSubEventArgs = true;
                    }
                    else
                    {
                        // Mono input patches are keyed by destination channel, so that number is
                        // the one made relative. For example, with proChan 1 a dest of 1 becomes
                        // 0.
                        pa.DestChannel -= layerOffset + 1;
                        bSubEventArgs = true;
                    }
                    break;

                // Output and direct-out patches are keyed by the source channel instead, so the
                // source number is the one made relative.
                case nsAudioPatchMatrix.EPatchClassificationType.E_PATCH_CLASSIFICATION_TYPE_OUTPUT:
                case nsAudioPatchMatrix.EPatchClassificationType.E_PATCH_CLASSIFICATION_TYPE_DIRECTOUT:
                    pa.SourceChannel -= layerOffset + 1;
                    bSubEventArgs = true;
                    break;
            }

            // The original event's action is passed with the adjusted copy, so set and delete both
            // reach the grid.
            if (bSubEventArgs)
                patching.UpdatePatchOnGrid(e.PatchEvent.PatchAction, pa);
        }

        /// <summary>
        /// Set up the subscriptions to all patching events.
        /// These are used to hold the channel count in sync with the layer number on the matrix display.
        /// </summary>
        private void setupPatchEventSubscriptions()
        {
            // Default start for combinations that no case below matches; in those cases no event
            // is subscribed, and layerOffset stays 0.
            proChan = 1;

            // Picks the channel ranges per console type. Console types not listed here subscribe
            // nothing in this switch; the centre-bay block after it runs for any console type.
            switch (VirtualSiInterface.ConsoleType)
            {
                case MHxD.eConsoleTypes.MHXD_TYPE_1: //Si1
                    // On Si1 only the left bay carries channel strips here; other bays leave this
                    // switch without subscribing, and the centre bay is handled afterwards.
                    if (bay != EBay.Left)
                        break;

                    switch (layer)
                    {
                        case 0:
                            proChan = 1;
                            layerOffset = proChan - 1;
                            // The range is half-open: it subscribes proChan up to proChan +
                            // ProChansPerLayerSix - 1, all to the same pro channel handler.
                            for (int i = proChan; i < proChan + VirtualConstants.ProChansPerLayerSix; i++)
                                patching.subscribeToProChanPatchEvents(i, new EventHandler<PatchEventEventArgs>(this.PatchEventForProChannel));
                            break;

                        case 1:
                            proChan = VirtualConstants.ProChansPerLayerSix + 1;
                            layerOffset = proChan - 1;
                            for (int i = proChan; i < proChan + VirtualConstants.ProChansPerLayerSix; i++)
                                patching.subscribeToProChanPatchEvents(i, new EventHandler<PatchEventEventArgs>(this.PatchEventForProChannel));
                            break;

                        case 2:
                            proChan = VirtualConstants.ProChansPerLayerSix * 2 + 1;
                            layerOffset = proChan - 1;
                            for (int i = proChan; i < proChan + VirtualConstants.ProChansPerLayerSix; i++)
                                patching.subscribeToProChanPatchEvents(i, new EventHandler<PatchEventEventArgs>(this.PatchEventForProChannel));
                            break;

                        // The mono range starts where layer 2's does but covers only 8 channels,
                        // so mono grid indices 0-7 come before the stereo indices that start at 8.
                        case 3:
                            proChan = VirtualConstants.ProChansPerLayerSix * 2 + 1;
                            layerOffset = proChan - 1;
                            for (int i = proChan; i < proChan + 8; i++)
                                patching.subscribeToProChanPatchEvents(i, new EventHandler<PatchEventEventArgs>(this.PatchEventForProChannel));

                            // A second range of 4 channels from 65 is also subscribed.
                            // layerOffset2 8 puts its stereo inputs straight after the 8 mono
                            // indices.
                            proChan2 = 65;
                            layerOffset2 = 8;
                            for (int i = proChan2; i < proChan2 + 4; i++)
                                patching.subscribeToProChanPatchEvents(i, new EventHandler<PatchEventEventArgs>(this.PatchEventForProChannel));
                            break;

                        default:
                            break;
                    }
                    break;

                // Si2 uses ProChansPerLayerSi2 for layers 0, 1 and 3, but ProChansPerLayerSix for
                // layer 2.
                case MHxD.eConsoleTypes.MHXD_TYPE_2: //Si2
                    if (bay != EBay.Left)
                        break;

                    switch (layer)
                    {
                        case 0:
                            proChan = 1;
                            layerOffset = proChan - 1;
                            for (int i = proChan; i < proChan + VirtualConstants.ProChansPerLayerSi2; i++)
                                patching.subscribeToProChanPatchEvents(i, new EventHandler<PatchEventEventArgs>(this.PatchEventForProChannel));
                            break;

                        case 1:
                            proChan = VirtualConstants.ProChansPerLayerSi2 + 1;
                            layerOffset = proChan - 1;
                            for (int i = proChan; i < proChan + VirtualConstants.ProChansPerLayerSi2; i++)
                                patching.subscribeToProChanPatchEvents(i, new EventHandler<PatchEventEventArgs>(this.PatchEventForProChannel));
                            break;

                        case 2:
                            proChan = 1;
                            layerOffset = proChan - 1;
                            for (int i = proChan; i < proChan + VirtualConstants.ProChansPerLayerSix; i++)
                                patching.subscribeToProChanPatchEvents(i, new EventHandler<PatchEventEventArgs>(this.PatchEventForProChannel));

                            proChan2 = 65;
                            // Here layerOffset2 is derived rather than fixed: dest 65 maps to 65 -
                            // 65 + 64 - ProChansPerLayerSix, which equals 64 -
                            // ProChansPerLayerSix.
                            layerOffset2 = proChan2 - 1 - VirtualConstants.ProChansPerLayerSix;
                            for (int i = proChan2; i < proChan2 + 8; i++)
                                patching.subscribeToProChanPatchEvents(i, new EventHandler<PatchEventEventArgs>(this.PatchEventForProChannel));
                            break;

                        // Layer 3 reuses layer 1's mono range and adds 4 stereo channels from 65
                        // at grid index 8 onward.
                        case 3:
                            proChan = VirtualConstants.ProChansPerLayerSi2 + 1;
                            layerOffset = proChan - 1;
                            for (int i = proChan; i < proChan + VirtualConstants.ProChansPerLayerSi2; i++)
                                patching.subscribeToProChanPatchEvents(i, new EventHandler<PatchEventEventArgs>(this.PatchEventForProChannel));

                            proChan2 = 65;
                            layerOffset2 = 8;
                            for (int i = proChan2; i < proChan2 + 4; i++)
                                patching.subscribeToProChanPatchEvents(i, new EventHandler<PatchEventEventArgs>(this.PatchEventForProChannel));
                            break;

                        default:
                            break;
                    }
                    break;

                // Unlike Si1 and Si2, Si3 splits channels across both the left and right bays, and
                // pairs of layers share a range.
                case MHxD.eConsoleTypes.MHXD_TYPE_3: //Si3
                    // Integrate the PatchEvents here... 
                    switch (bay)
                    {
                        // Left bay layers 0 and 2 both start at channel 1; layers 1 and 3 both
                        // start two layer widths in.
                        case EBay.Left:
                            switch (layer)
                            {
                                case 0:
                                case 2:
                                    proChan = 1;
                                    layerOffset = proChan - 1;
                                    for (int i = proChan; i < proChan + VirtualConstants.ProChansPerLayerSix; i++)
                                        patching.subscribeToProChanPatchEvents(i, new EventHandler<PatchEventEventArgs>(this.PatchEventForProChannel));
                                    break;

                                case 1:
                                case 3:
                                    proChan = VirtualConstants.ProChansPerLayerSix * 2 + 1;
                                    layerOffset = proChan - 1;
                                    for (int i = proChan; i < proChan + VirtualConstants.ProChansPerLayerSix; i++)
                                        patching.subscribeToProChanPatchEvents(i, new EventHandler<PatchEventEventArgs>(this.PatchEventForProChannel));
                                    break;

                                default:
                                    break;
                            }
                            break;

                        // Right bay starts one layer width in for layers 0 and 2, and three widths
                        // in for layers 1 and 3. Layer 3 adds the same 8 mono plus 4 stereo split
                        // seen on Si1.
                        case EBay.Right:
                            switch (layer)
                            {
                                case 0:
                                case 2:
                                    proChan = VirtualConstants.ProChansPerLayerSix + 1;
                                    layerOffset = proChan - 1;
                                    for (int i = proChan; i < proChan + VirtualConstants.ProChansPerLayerSix; i++)
                                        patching.subscribeToProChanPatchEvents(i, new EventHandler<PatchEventEventArgs>(this.PatchEventForProChannel));
                                    break;

                                case 1:
                                    proChan = VirtualConstants.ProChansPerLayerSix * 3 + 1;
                                    layerOffset = proChan - 1;
                                    for (int i = proChan; i < proChan + VirtualConstants.ProChansPerLayerSix; i++)
                                        patching.subscribeToProChanPatchEvents(i, new EventHandler<PatchEventEventArgs>(this.PatchEventForProChannel));
                                    break;

                                case 3:
                                    proChan = VirtualConstants.ProChansPerLayerSix * 3 + 1;
                                    layerOffset = proChan - 1;
                                    for (int i = proChan; i < proChan + 8; i++)
                                        patching.subscribeToProChanPatchEvents(i, new EventHandler<PatchEventEventArgs>(this.PatchEventForProChannel));

                                    proChan2 = 65;
                                    layerOffset2 = 8;
                                    for (int i = proChan2; i < proChan2 + 4; i++)
                                        patching.subscribeToProChanPatchEvents(i, new EventHandler<PatchEventEventArgs>(this.PatchEventForProChannel));
                                    break;

                                default:
                                    break;
                            }
                            break;

                        default:
                            break;
                    }
                    break;
            } //<-- End of Si1 / Si2 / Si3 checks.

            // Runs after the console-type switch and sets layerOffset itself, so the centre bay's
            // mapping does not depend on console type.
            if (bay == EBay.Centre)
            {
                switch (layer)
                {
                    case 0: //MixBus
                        // Bus channels are used as-is apart from the fixed -1 in the handler.
                        layerOffset = 0;
                        proChan = 1;
                        for (int i = proChan; i < proChan + VirtualConstants.ProChanOutputsPerLayer; i++)
                            patching.subscribeToBusMixPatchEvents(i, new EventHandler<PatchEventEventArgs>(this.PatchEventForBusMix));

                        break;

                    // This layer's range starts just after layer 0's and is also routed to the
                    // bus-mix subscription and handler.
                    case 1: //MainMix
                        layerOffset = 0;
                        proChan = VirtualConstants.ProChanOutputsPerLayer + 1;
                        for (int i = proChan; i < proChan + 8; i++)
                            patching.subscribeToBusMixPatchEvents(i, new EventHandler<PatchEventEventArgs>(this.PatchEventForBusMix));

                        break;

                    // One layer subscribes to two event sources. Matrix mixes go to the matrix
                    // handler, and channels 1-3 of the main mix go to the main-mix handler.
                    case 2: //Matrix
                        {
                            layerOffset = 0; //Offset for the dest channels - i.e. The Matrix mixes!
                            proChan = 1;
                            for (int i = proChan; i < proChan + VirtualConstants.MatrixMixes; i++)
                                patching.subscribeToMatrixMixPatchEvents(i, new EventHandler<PatchEventEventArgs>(this.PatchEventForMatrixMix));

                            // The main-mix handler reads layerOffset, not layerOffset2; both are 0
                            // here, so either gives channel n minus 1.
                            layerOffset2 = 0;
                            proChan2 = 1;
                            for (int i = proChan2; i < proChan2 + 3; i++)
                                patching.subscribeToMainMixPatchEvents(i, new EventHandler<PatchEventEventArgs>(this.PatchEventForMainMix));
                        }
                        break;

                    // Layer 3 on the centre bay subscribes to nothing and only clears the offset.
                    case 3:
                        layerOffset = 0;
                        break;
                }
            }
        }
    }
}
