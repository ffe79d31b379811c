namespace VirtualSix {
    /// <summary>
    /// Command block structure. Holds a commandTag & switch state pair
    /// </summary>
    public struct CommandBlock {
        public string commandTag { get; set; } // command textTag associated with the control
        public bool switchState { get; set; } //the switch position of the command
    }
}
