/*
 * Carries no data: Patches.Update raises it after each call, even when nothing changed.
 */
using System;

namespace VirtualSix
{
    public class PatchesUpdatedEventArgs : EventArgs
    {
    }
}
