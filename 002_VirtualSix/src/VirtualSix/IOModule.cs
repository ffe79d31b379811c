using System.Windows.Controls;

namespace VirtualSix
{
    /// <summary>
    /// One I/O module of a card slot: its label and switch on the patching page, and its
    /// configuration, which the module editor changes and sends to the engine.
    /// </summary>
    internal class IOModule
    {
        #region #CONSTRUCTORS
        public IOModule()
        {
            ModuleSwitch = new TriLedSwitch();
        }
        #endregion
        #region MEMBERS
        public PatchConfig Config { get; set; }
        public TextBox ModuleLabel { get; set; }
        public TriLedSwitch ModuleSwitch { get; set; }
        #endregion
        #region METHODS
        public void HandleConfigUpdate(PatchConfig patchConfig)
        {
            Config = patchConfig;
            ModuleLabel.Text = patchConfig.ModuleLabel;
        }

        public void Properties()
        {
            ModuleEditor moduleEditor = new ModuleEditor();
            moduleEditor.PatchConfig = Config;

            if (moduleEditor.ShowDialog() == true)
            {
                Config = moduleEditor.PatchConfig;
                VirtualSiInterface.SendPatchConfig(Config);
            }
        }
        #endregion
    }
}
