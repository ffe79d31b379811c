using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using System.Windows;
using VCommon;

namespace VirtualSix {
    #region Extension Methods
    #region Bits & Bytes
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    internal sealed class BitfieldLengthAttribute : Attribute {
        private uint length;

        public BitfieldLengthAttribute(uint length) {
            this.length = length;
        }

        public uint Length {
            get { return this.length; }
        }
    }
    #endregion

    #region Console Events
    /// <summary>
    /// A class containing most recently detected file path and it's associated data
    /// </summary>
    public class MostRecentFile {
        public MostRecentFile(string name, bool isFixed) {
            Name = name;
            IsFixed = isFixed;
        }

        public bool IsFixed { get; set; }
        public string Name { get; set; }
    }
    #endregion

    #region Dictionary
    /// <summary>
    /// A generic event dictionary type parameterised by a key and two event argument types
    /// </summary>
    internal class EventDictionary<K, E, E2> {
        /// <summary>
        /// Arguments passed on event handler calls.
        /// </summary>
        public class DictEventArgs : EventArgs {
            public DictEventArgs() {
            }
        }
    }
    #endregion

    #region Test Case
    public class TestCaseStatement {
        private ETestCaseVerb action;
        private string objectName;
        private string raw;
        private int val;
        public ETestCaseVerb Action { get { return action; } set { action = value; } }
        public bool ConditionalResult { get; set; }
        public EncoderLightType EncoderLightType { get; set; }
        public int Line { get; set; }
        public int ObjectId { get; set; }
        public string ObjectName { get { return objectName; } set { objectName = value; } }
        public OLedSubObjType OLedSubObjType { get; set; }
        public string Raw { get { return raw; } set { raw = value; } }
        public string SubObjText { get; set; }
        public int Val { get { return val; } set { val = value; } }
    } // END Class:: TestCaseStatement
    // END REGION:: Test Case
    #endregion
    #endregion
}
