namespace VirtualSix
{
    using System;

    /// <summary>
    /// 
    /// Access to the all resources available through Strategy objects
    /// 
    /// </summary>
    public sealed class StratRes
    {
        private StratRes() { }

        // Get the guaranteed single instance of the required GUI
        public static IStratGUI iGUI
        {
            get
            {
                if (m_iGUI == null)
                    m_iGUI = ResolveGUIStrategy();

                return m_iGUI;
            }
        }

        // Work out what GUIStrategy to give us.
        internal static IStratGUI ResolveGUIStrategy()
        {
            // This section specifically resolves the GUI dependant on OS.
            // We can technically resolve the GUI on ANY parameter we like Env.OSVersion, Console type etc...
            if (Environment.OSVersion.Version.Major < 6)
                m_iGUI = new StratGUI_XP();
            else if (Environment.OSVersion.Version.Major == 6)
            {
                if (Environment.OSVersion.Version.Minor == 0)
                    m_iGUI = new StratGUI_Vista();
                else
                    m_iGUI = new StratGUI_W7();
            }

            if (m_iGUI == null)
                m_iGUI = new StratGUI_XP();

            return m_iGUI;
        }

        // Data area for singleton objects.
        static IStratGUI m_iGUI;
    }
}
