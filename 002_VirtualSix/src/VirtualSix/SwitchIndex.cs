namespace VirtualSix
{
    /// <summary>
    /// Keys into the compact console strategy's SwitchTags (StratCommsZenleLix.SetupControlTags) of the
    /// switches that the touchscreen's buttons press.
    /// </summary>
    public static class SwitchIndex
    {
        public const int SW_INDX_SETUP = 138;
        public const int SW_INDX_APPLY2 = 139;
        public const int SW_INDX_CUE = 141;
        public const int SW_INDX_NEXT = 142;
        public const int SW_INDX_STOR = 143;
        public const int SW_INDX_RCAL = 144;
        public const int SW_INDX_TAP1 = 148;
        public const int SW_INDX_TAP2 = 149;
        public const int SW_INDX_TAP3 = 150;
        public const int SW_INDX_TAP4 = 151;
        public const int SW_INDX_LEX = 152;
    }
}
