/*
 * Picks the communications strategy for a console type: the three MHXD types get a StratCommsSi
 * and the three ZENLELIX fader types get a StratCommsZenleLix. The private constructor leaves only
 * the static method usable.
 */
using MHxD;


namespace VirtualSix
{
	public sealed class StratCommsResolver {
        #region Constructs
        private StratCommsResolver()
        {

        }
        #endregion

        internal static IStratComms ResolveStrategy( eConsoleTypes? consoleType )
        {

            IStratComms strategy = null;

            switch (consoleType)
            {
                case eConsoleTypes.MHXD_TYPE_1:
                case eConsoleTypes.MHXD_TYPE_2:
                case eConsoleTypes.MHXD_TYPE_3:
                    {
                        strategy = new StratCommsSi();
                        break;
                    }

                case eConsoleTypes.E_CONSOLE_TYPE_ZENLELIX_16_FADER:
                case eConsoleTypes.E_CONSOLE_TYPE_ZENLELIX_24_FADER:
                case eConsoleTypes.E_CONSOLE_TYPE_ZENLELIX_32_FADER:
                    {
                        strategy = new StratCommsZenleLix();
                        break;
                    }
            }
            // A null or unlisted console type returns null, so callers must check the result
            // before using it.
            return strategy;
		}

	}
}
