/*
 * Event data pairing an object name with an int level. It has the same shape as the encoder
 * message arguments, and both values stay writable after construction.
 */
namespace VCommon
{
    using System;

    public class FaderMessageEventArgs : EventArgs
    {
        private int level;
        /// <summary>
        /// The constructor stores whatever it is given, null included, with no check or default.
        /// </summary>
        private string objectName;
        public FaderMessageEventArgs(string objectName, int level)
        {
            this.objectName = objectName;
            this.level = level;
        }


        public int Level
        {
            get
            {
                return this.level;
            }

            set
            {
                this.level = value;
            }
        }

        public string ObjectName
        {
            get
            {
                return this.objectName;
            }

            set
            {
                this.objectName = value;
            }
        }
    }
}
