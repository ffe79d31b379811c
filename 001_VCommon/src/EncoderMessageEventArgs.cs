/*
 * Event data pairing an object name with an int level. Both are set by the constructor and can be
 * changed later through plain read-write properties.
 */
namespace VCommon
{
    using System;

    public class EncoderMessageEventArgs : EventArgs
    {
        private int bLevel;
        /// <summary>
        /// The empty-string initializer is always overwritten by the constructor, so a null
        /// argument leaves ObjectName null.
        /// </summary>
        private string objectName = string.Empty;
        public EncoderMessageEventArgs(string ObjectName, int level)
        {
            this.objectName = ObjectName;
            this.bLevel = level;
        }


        public int Level
        {
            get
            {
                return this.bLevel;
            }

            set
            {
                this.bLevel = value;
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
