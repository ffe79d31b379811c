/*
 * Holds integer counts of each kind of audio source and destination for the patch matrix. Each
 * property reads and writes its own private field with no checks, so any value, including a
 * negative one, is accepted. As a struct it is a value type: assigning it copies every count, and
 * a default instance has every count at zero.
 */
namespace nsAudioPatchMatrix
{
    public struct ChannelCounts
    {

        /// <summary>
        /// The field is named for inputs while the property calls them sources; both read and write
        /// the same stored count.
        /// </summary>
        private int analogueMicInputs;
        public int AnalogueMicSources
        {
            get => analogueMicInputs;
            set => analogueMicInputs = value;
        }
        private int stereoInputs;
        public int StereoSources
        {
            get => stereoInputs;
            set => stereoInputs = value;
        }
        private int fxReturnInputs;
        public int FXReturnSources
        {
            get => fxReturnInputs;
            set => fxReturnInputs = value;
        }
        private int digitalInputs;
        public int DigitalSources
        {
            get => digitalInputs;
            set => digitalInputs = value;
        }
        private int busMixes;
        public int BusMixSources
        {
            get => busMixes;
            set => busMixes = value;
        }
        private int matrixMixes;
        public int MatrixMixSources
        {
            get => matrixMixes;
            set => matrixMixes = value;
        }
        private int monitorMixes;
        public int MonitorMixSources
        {
            get => monitorMixes;
            set => monitorMixes = value;
        }
        private int mainMixes;
        public int MainMixSources
        {
            get => mainMixes;
            set => mainMixes = value;
        }

        /// <summary>
        /// Direct-out counts live in three separate fields: post-filter outputs here, and plain
        /// outputs and inputs further down. Setting one leaves the others unchanged.
        /// </summary>
        private int directOutPostFilterOutputs;
        public int DirectOutPostFilterOutputs
        {
            get => directOutPostFilterOutputs;
            set => directOutPostFilterOutputs = value;
        }

        /// <summary>
        /// Talkback and OscillatorOut are plain counts like the rest; nothing here limits them to
        /// zero or one.
        /// </summary>
        private int talkback;
        public int Talkback
        {
            get => talkback;
            set => talkback = value;
        }

        private int oscillatorOut;
        public int OscillatorOut
        {
            get => oscillatorOut;
            set => oscillatorOut = value;
        }

        private int directOutOutputs;
        public int DirectOutOutputs
        {
            get => directOutOutputs;
            set => directOutOutputs = value;
        }
        /// <summary>
        /// From here the properties carry a Dests suffix, in contrast to the Sources counts above.
        /// </summary>
        private int dspChannels;
        public int DSPChannelDests
        {
            get => dspChannels;
            set => dspChannels = value;
        }
        private int analogueBuses;
        public int AnalogueBusDests
        {
            get => analogueBuses;
            set => analogueBuses = value;
        }
        private int analogueMatrixes;
        public int AnalogueMatrixDests
        {
            get => analogueMatrixes;
            set => analogueMatrixes = value;
        }
        private int analogueLCRs;
        public int AnalogueLCRDests
        {
            get => analogueLCRs;
            set => analogueLCRs = value;
        }
        private int analogueMonitors;
        public int AnalogueMonitorDests
        {
            get => analogueMonitors;
            set => analogueMonitors = value;
        }
        private int digitalOutputs;
        public int DigitalDests
        {
            get => digitalOutputs;
            set => digitalOutputs = value;
        }
        /// <summary>
        /// DirectOutInputs is declared apart from DirectOutOutputs. It is its own independent field
        /// and stays zero unless it is set.
        /// </summary>
        private int directOutInputs;
        public int DirectOutInputs {
            get => directOutInputs;
            set => directOutInputs = value;
        }
    }
}
