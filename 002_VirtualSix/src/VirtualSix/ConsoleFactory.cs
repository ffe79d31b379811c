/*
 * Builds a VirtualConsole for a given console type. It creates the matching main-form user control
 * and wires that form's canvases to the console's whole-console, left, centre and right section
 * panels. UInt32ExEventArgs carries an eHcaClass and three unsigned values (svId, index and data)
 * as an event payload. The factory keeps no state, and each call creates a new control.
 */
using System;
using System.Xml.XPath;
using MHxD;

namespace VirtualSix
{
    #region UInt32ExEventArgs
    /// <summary>
    /// Event payload whose four properties all have public setters, so a handler can change the
    /// values the constructor set.
    /// </summary>
    public class UInt32ExEventArgs : EventArgs
    {
        #region Constructors

        public UInt32ExEventArgs(eHcaClass hcaClass, uint svId, uint index, uint data)
        {
            this.hcaClass = hcaClass;
            this.svId = svId;
            this.index = index;
            this.data = data;
        }

        #endregion

        #region Properties

        public UInt32 data { get; set; }
        public eHcaClass hcaClass { get; set; }
        public UInt32 index { get; set; }
        public UInt32 svId { get; set; }

        #endregion
    }
    #endregion

    public static class ConsoleFactory
    {
        /// <summary>
        /// consoleType is nullable. A null value, or a type without a case below, still returns a
        /// VirtualConsole, but this method then assigns no user control or panels to it.
        /// </summary>
        public static VirtualConsole CreateConsole(eConsoleTypes? consoleType)
        {
            var result = new VirtualConsole(consoleType);

            switch (consoleType)
            {
                case eConsoleTypes.MHXD_TYPE_1:
                    {
                        result.UserControlConsole = new MainFormSi1();
                        // The as-cast cannot give null here because the control was just created
                        // as this type; it only exposes the form's canvas fields.
                        var panels = result.UserControlConsole as MainFormSi1;
                        result.PanelConsole = panels.canvas1;
                        result.PanelLeftSection = panels.canvasL;
                        result.PanelCentreSection = panels.canvasC;
                        result.PanelRightSection = panels.canvasC;
                        break;
                    }
                case eConsoleTypes.MHXD_TYPE_2:
                    {
                        result.UserControlConsole = new MainFormSi2();
                        var panels = result.UserControlConsole as MainFormSi2;
                        result.PanelConsole = panels.canvas1;
                        result.PanelLeftSection = panels.canvasL;
                        result.PanelCentreSection = panels.canvasC;
                        result.PanelRightSection = panels.canvasR;
                        break;
                    }
                case eConsoleTypes.MHXD_TYPE_3:
                    {
                        result.UserControlConsole = new MainFormSi3();
                        var panels = result.UserControlConsole as MainFormSi3;
                        result.PanelConsole = panels.canvas1;
                        result.PanelLeftSection = panels.canvasL;
                        result.PanelCentreSection = panels.canvasC;
                        result.PanelRightSection = panels.canvasR;
                        break;
                    }
                // The three ZenleLix fader counts share one form, and its single canvas1 serves as
                // the whole console and as every section.
                case eConsoleTypes.E_CONSOLE_TYPE_ZENLELIX_16_FADER:
                case eConsoleTypes.E_CONSOLE_TYPE_ZENLELIX_24_FADER:
                case eConsoleTypes.E_CONSOLE_TYPE_ZENLELIX_32_FADER:
                    {
                        result.UserControlConsole = new MainFormZenleLix();
                        var panels = result.UserControlConsole as MainFormZenleLix;
                        result.PanelConsole = panels.canvas1;
                        result.PanelLeftSection = panels.canvas1;
                        result.PanelCentreSection = panels.canvas1;
                        result.PanelRightSection = panels.canvas1;
                        break;
                    }
            }
            return result;
        }
    }
}
