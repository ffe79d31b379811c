namespace VirtualSix
{
   /// <summary>
   /// State variables of the module database editing surface and its mirror, set by the I/O module
   /// page through SetValue, SendUWordInner and SendStringInner.
   /// </summary>
   public enum VirtualModuleDatabaseStateVariables
   {
      SV_DMHX_DBASE_SET_CURRENT_DEV_FROM_ENUM = 4,        // variable  4
      SV_DMHX_DBASE_SET_DEV_SHORT_NAME = 5,               // variable  5
      SV_DMHX_DBASE_SET_DEV_DESCRIPTION = 6,              // variable  6
      SV_DMHX_DBASE_SET_DEV_MODULE_TYPE = 7,              // variable  7
      SV_DMHX_DBASE_SET_DEV_EMMA_EXPANSION_CARD_TYPE = 8, // variable  8
      SV_DMHX_DBASE_SET_STAGERACK_DEV_CONNECTED = 9,      // variable  9
      SV_DMHX_DBASE_SET_STAGERACK_DEV_SHORT_NAME = 10,    // variable 10
      SV_DMHX_DBASE_SET_STAGERACK_DEV_DESCRIPTION = 11,   // variable 11
      SV_DMHX_DBASE_SET_STAGERACK_DEV_CARD = 12,          // variable 12
      SV_DMHX_DBASEMIR_SERV_REGISTER = 13,                // variable 13
      SV_DMHX_DBASEMIR_REFRESH = 14,                      // variable 14
      SV_DMHX_DBASEMIR_REFRESH_FOLLOWS = 15,              // variable 15
   }

   /// <summary>
   /// Whether a function enquiry runs its callback when the result is known.
   /// </summary>
   public enum eFunctionEnquiresCallbackFlag
   {
      ExecuteCallbackOnResult = 1,
   }

   /// <summary>
   /// Whether the mirror database is refreshed when the real database changes internally.
   /// </summary>
   public enum eRefreshMirror
   {
      Yes = 1,
   }
} // namespace VirtualSix.
