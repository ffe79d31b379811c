/*
 * Keeps per-name registries of data handlers, so that incoming values of a given type (byte, long,
 * string, word, pair and their extended forms) reach whichever callbacks were registered under an
 * object name. Each value type has its own static Dictionary keyed by object name. Each entry
 * holds a multicast delegate that the conn...ObjToFunc methods grow with Delegate.Combine and the
 * disconnect methods shrink with Delegate.Remove. Because these tables and the evOn... events are
 * static, every instance of the class shares the same registrations. Each instance also holds its
 * own sorted tag-name lists and a fader strip array, exposed through plain properties.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO.Ports;
using System.Net.Sockets;

using System.Runtime.InteropServices;
using System.Windows;

namespace VirtualSix
{
    public class StratComms
    {
        #region member variables and properties
        /// <summary>
        /// Win32 imports from kernel32. LoadLibrary maps a native DLL and returns its module
        /// handle, GetProcAddress looks up an exported symbol in that module by name, and
        /// GetLastError returns the calling thread's last Win32 error code. The first two return
        /// IntPtr.Zero on failure.
        /// </summary>
        [DllImport("kernel32.dll")]
        internal static extern uint GetLastError();
        [DllImport("kernel32.dll")]
        internal static extern IntPtr GetProcAddress(IntPtr hModule, string procname);
        [DllImport("kernel32.dll")]
        internal static extern IntPtr LoadLibrary(string dllname);
        /// <summary>
        /// Static, so all instances see one view model; protected, so derived classes can reach it.
        /// </summary>
        protected static XSiViewModel viewModel;
        /// <summary>
        /// Every dictionary below has this shape: the key is the object name and the value is the
        /// combined handler list for that name. Disconnecting never deletes the key, so a value can
        /// be null once its last handler is removed. No lock guards these shared static tables, so
        /// callers on different threads must coordinate registration and lookup themselves.
        /// </summary>
        protected static Dictionary<string, EventHandler<VCommon.ByteEventArgs>> byteEvents = new Dictionary<string, EventHandler<VCommon.ByteEventArgs>>();
        protected static Dictionary<string, EventHandler<VCommon.ByteExEventArgs>> byteExEvents = new Dictionary<string, EventHandler<VCommon.ByteExEventArgs>>();
        protected static Dictionary<string, EventHandler<VCommon.ByteIndexEventArgs>> byteIndexEvents = new Dictionary<string, EventHandler<VCommon.ByteIndexEventArgs>>();
        protected static Dictionary<string, EventHandler<VCommon.LongExEventArgs>> longExEvents = new Dictionary<string, EventHandler<VCommon.LongExEventArgs>>();
        private static Dictionary<string, DelBlockIndex> blockEvents = new Dictionary<string, DelBlockIndex>();
        private static Dictionary<string, EventHandler<VCommon.BytePairEventArgs>> bytePairEvents = new Dictionary<string, EventHandler<VCommon.BytePairEventArgs>>();
        private static Dictionary<string, EventHandler<VCommon.BytePairExEventArgs>> bytePairExEvents = new Dictionary<string, EventHandler<VCommon.BytePairExEventArgs>>();
        private static Dictionary<string, EventHandler<VCommon.LongEventArgs>> longEvents = new Dictionary<string, EventHandler<VCommon.LongEventArgs>>();
        private static Dictionary<string, EventHandler<VCommon.StringIndexEventArgs>> stringEvents = new Dictionary<string, EventHandler<VCommon.StringIndexEventArgs>>();
        private static Dictionary<string, EventHandler<VCommon.StringExEventArgs>> stringExEvents = new Dictionary<string, EventHandler<VCommon.StringExEventArgs>>();
        private static Dictionary<string, EventHandler<VCommon.UInt16ExEventArgs>> uint16ExEvents = new Dictionary<string, EventHandler<VCommon.UInt16ExEventArgs>>();
        private static Dictionary<string, EventHandler<VCommon.WordEventArgs>> wordEvents = new Dictionary<string, EventHandler<VCommon.WordEventArgs>>();
        private static Dictionary<string, EventHandler<VCommon.WordExEventArgs>> wordExEvents = new Dictionary<string, EventHandler<VCommon.WordExEventArgs>>();
        /// <summary>
        /// Per-instance tag names keyed by an int index and kept in key order by SortedList. Add
        /// with an existing key throws ArgumentException, while assigning through the indexer
        /// overwrites the old name.
        /// </summary>
        private SortedList<int, string> encoderSwitchTagNames = new SortedList<int, string>();
        private SortedList<int, string> encoderTagNames = new SortedList<int, string>();
        /// <summary>
        /// Starts with 32 slots, but the FaderStripArray setter can swap in an array of any length,
        /// so indexing code should use Length rather than 32.
        /// </summary>
        private ZenleLixFaderStrip[] faderStripArray = new ZenleLixFaderStrip[32];
        private SortedList<int, string> faderTagNames = new SortedList<int, string>();
        private SortedList<int, string> ledTagNames = new SortedList<int, string>();
        private SortedList<int, string> levelTagNames = new SortedList<int, string>();
        private SortedList<int, string> oledTagNames = new SortedList<int, string>();
        private SortedList<int, string> switchTagNames = new SortedList<int, string>();
        #endregion: member variables and properties

        /// <summary>
        /// Pairs an object name with its value as text. Being a struct, it is copied on assignment,
        /// so changing a copy leaves the original untouched.
        /// </summary>
        public struct SObjectStrings
        {
            public string ObjectName { get; set; }
            public string ObjectValue { get; set; }
        }

        #region event handlers
        /// <summary>
        /// Static events shared by all instances. Inside the class, each event name reads its
        /// backing delegate, which the conn methods copy in as the starting value of a new
        /// dictionary entry; it is null while nothing has subscribed.
        /// </summary>
        public static event EventHandler<VCommon.ByteEventArgs> evOnByteData;
        public static event EventHandler<VCommon.ByteExEventArgs> evOnByteExData;
        public static event EventHandler<VCommon.ByteIndexEventArgs> evOnByteIndexData;
        public static event EventHandler<VCommon.LongEventArgs> evOnLongData;
        public static event EventHandler<VCommon.LongExEventArgs> evOnLongExData;
        public static event EventHandler<VCommon.BytePairEventArgs> evOnBytePairData;
        public static event EventHandler<VCommon.BytePairExEventArgs> evOnBytePairExData;
        public static event EventHandler<VCommon.StringIndexEventArgs> evOnStringData;
        public static event EventHandler<VCommon.StringExEventArgs> evOnStringExData;
        public static event EventHandler<VCommon.UInt16ExEventArgs> evOnUInt16ExData;
        public static event EventHandler<VCommon.WordEventArgs> evOnWordData;
        public static event EventHandler<VCommon.WordExEventArgs> evOnWordExData;
        #endregion: event handlers

        #region properties
        /// <summary>
        /// This and most other registry properties have public setters that replace the whole
        /// table, dropping every registration made so far. ByteEvents, ByteExEvents and
        /// LongExEvents keep their setters private.
        /// </summary>
        public static Dictionary<string, DelBlockIndex> BlockEvents
        {
            get { return blockEvents; }
            set { blockEvents = value; }
        }

        public static Dictionary<string, EventHandler<VCommon.ByteEventArgs>> ByteEvents
        {
            get { return byteEvents; }
            private set { byteEvents = value; }
        }

        public static Dictionary<string, EventHandler<VCommon.ByteExEventArgs>> ByteExEvents
        {
            get { return byteExEvents; }
            private set { byteExEvents = value; }
        }

        public static Dictionary<string, EventHandler<VCommon.ByteIndexEventArgs>> ByteIndexEvents
        {
            get { return byteIndexEvents; }
            set { byteIndexEvents = value; }
        }

        public static Dictionary<string, EventHandler<VCommon.BytePairEventArgs>> BytePairEvents
        {
            get { return bytePairEvents; }
            set { bytePairEvents = value; }
        }

        public static Dictionary<string, EventHandler<VCommon.BytePairExEventArgs>> BytePairExEvents
        {
            get { return bytePairExEvents; }
            set { bytePairExEvents = value; }
        }

        public static Dictionary<string, EventHandler<VCommon.LongEventArgs>> LongEvents
        {
            get { return longEvents; }
            set { longEvents = value; }
        }

        public static Dictionary<string, EventHandler<VCommon.LongExEventArgs>> LongExEvents
        {
            get { return longExEvents; }
            private set { longExEvents = value; }
        }

        public static Dictionary<string, EventHandler<VCommon.StringIndexEventArgs>> StringEvents
        {
            get { return stringEvents; }
            set { stringEvents = value; }
        }

        public static Dictionary<string, EventHandler<VCommon.StringExEventArgs>> StringExEvents
        {
            get { return stringExEvents; }
            set { stringExEvents = value; }
        }

        public static Dictionary<string, EventHandler<VCommon.UInt16ExEventArgs>> UInt16ExEvents
        {
            get { return uint16ExEvents; }
            set { uint16ExEvents = value; }
        }

        public static Dictionary<string, EventHandler<VCommon.WordEventArgs>> WordEvents
        {
            get { return wordEvents; }
            set { wordEvents = value; }
        }

        public static Dictionary<string, EventHandler<VCommon.WordExEventArgs>> WordExEvents
        {
            get { return wordExEvents; }
            set { wordExEvents = value; }
        }

        /// <summary>
        /// These getters hand out the live SortedList, so edits made through them change this
        /// instance's list directly.
        /// </summary>
        public SortedList<int, string> EncoderSwitchTags
        {
            get { return encoderSwitchTagNames; }
            set { encoderSwitchTagNames = value; }
        }

        public SortedList<int, string> EncoderTags
        {
            get { return encoderTagNames; }
            set { encoderTagNames = value; }
        }

        /// <summary>
        /// Returns the array itself, not a copy, so element assignments by callers are seen here.
        /// </summary>
        public ZenleLixFaderStrip[] FaderStripArray
        {
            get { return faderStripArray; }
            set { faderStripArray = value; }
        }

        public SortedList<int, string> FaderTags
        {
            get { return faderTagNames; }
            set { faderTagNames = value; }
        }

        public SortedList<int, string> LedTags
        {
            get { return ledTagNames; }
            set { ledTagNames = value; }
        }

        public SortedList<int, string> LevelTagNames
        {
            get { return levelTagNames; }
            set { levelTagNames = value; }
        }

        public SortedList<int, string> OLedTags
        {
            get { return oledTagNames; }
            set { oledTagNames = value; }
        }

        public SortedList<int, string> SwitchTags
        {
            get { return switchTagNames; }
            set { switchTagNames = value; }
        }

        #endregion: properties

        #region delegate function declarations for Function pointers.
        /// <summary>
        /// DelFnBlock carries a byte buffer plus a separate ushort length, so the count to use need
        /// not equal data.Length. The plain byte, long, string and short forms pair a value with an
        /// int Index.
        /// </summary>
        protected delegate bool DelFnBlock(byte[] data, ushort uwDataLen, int Index);
        protected delegate bool DelFnByte(byte data, int Index);
        protected delegate bool DelFnExByte(byte LedType, byte data, int Index);
        protected delegate bool DelFnLong(int data, int Index);
        protected delegate bool DelFnString(string data, int Index);
        /// <summary>
        /// The string and UInt16 extended signatures put hcaClass, svId and Index before the value;
        /// the UInt16 form also carries an extra uint of extendedData.
        /// </summary>
        protected delegate bool DelFnStringEx(uint hcaClass, uint svId, uint Index, string data);
        protected delegate bool DelFnUInt16Ex(uint hcaClass, uint svId, uint Index, ushort data, uint extendedData);
        protected delegate bool DelFnUWord(short data, int Index);
        /// <summary>
        /// These signatures take a window id, a single PatchEvent, a PatchEvent array with its
        /// ushort length, or only an index, and each returns bool.
        /// </summary>
        protected delegate bool _DelFnLCDWindowRequested(nsWindows.eWindowID winID);
        protected delegate bool _DelFnPatchEvent(PatchEvent patchEvent);
        protected delegate bool _DelFnPatchEventBlock(PatchEvent[] patchEventBlock, ushort dataLen);
        protected delegate bool _DelFnStatus(int Index);
        #endregion: delegate function declarations

        /// <summary>
        /// Adds del to the extended-byte handlers for objectName. Trace for a new name "x" while
        /// evOnByteExData has no subscribers: the entry is stored as null, then
        /// Delegate.Combine(null, h1) yields h1. A later call with h2 yields a list that invokes h1
        /// then h2. Registering the same handler twice makes it run twice.
        /// </summary>
        public void connByteExObjToFunc(string objectName, EventHandler<VCommon.ByteExEventArgs> del)
        {
            if (!ByteExEvents.ContainsKey(objectName))
            {
                // Seeds the entry with the event's current delegate. Delegates are immutable, so
                // subscribers added to evOnByteExData afterwards do not reach this entry.
                ByteExEvents.Add(objectName, evOnByteExData);   // create the events Dictionary entry
            }

            // Combine returns a new delegate rather than changing the old one, so the result must
            // be written back into the dictionary. Passing a null del leaves the entry as it was.
            ByteExEvents[objectName] = (EventHandler<VCommon.ByteExEventArgs>)Delegate.Combine(ByteExEvents[objectName], del);   // add the handler to event Dictionary entry
        }

        /// <summary>
        /// Same pattern for indexed byte handlers: a new name is seeded from evOnByteIndexData, and
        /// del is appended to the end of its invocation list.
        /// </summary>
        public void connByteIndexObjToFunc(string objectName, EventHandler<VCommon.ByteIndexEventArgs> del)
        {
            if (!ByteIndexEvents.ContainsKey(objectName))
            {
                ByteIndexEvents.Add(objectName, evOnByteIndexData);   // create the events Dictionary entry
            }

            ByteIndexEvents[objectName] = (EventHandler<VCommon.ByteIndexEventArgs>)Delegate.Combine(ByteIndexEvents[objectName], del);   // add the handler to event Dictionary entry
        }

        /// <summary>
        /// Registers del for plain byte values under objectName. The new entry starts from
        /// evOnByteData, then del joins the end of the list.
        /// </summary>
        public void connByteObjToFunc(string objectName, EventHandler<VCommon.ByteEventArgs> del)
        {
            if (!ByteEvents.ContainsKey(objectName))
            {
                ByteEvents.Add(objectName, evOnByteData);               // create the events Dictionary entry
            }

            ByteEvents[objectName] = (EventHandler<VCommon.ByteEventArgs>)Delegate.Combine(ByteEvents[objectName], del);       // add the handler to event Dictionary entry
        }

        /// <summary>
        /// Registers del for extended byte-pair values; a new entry starts from evOnBytePairExData.
        /// </summary>
        public void connBytePairExObjToFunc(string objectName, EventHandler<VCommon.BytePairExEventArgs> del)
        {
            if (!BytePairExEvents.ContainsKey(objectName))
            {
                BytePairExEvents.Add(objectName, evOnBytePairExData);   // create the events Dictionary entry
            }

            BytePairExEvents[objectName] = (EventHandler<VCommon.BytePairExEventArgs>)Delegate.Combine(BytePairExEvents[objectName], del);   // add the handler to event Dictionary entry
        }

        /// <summary>
        /// Registers del for byte-pair values; a new entry starts from evOnBytePairData.
        /// </summary>
        public void connBytePairObjToFunc(string objectName, EventHandler<VCommon.BytePairEventArgs> del)
        {
            if (!BytePairEvents.ContainsKey(objectName))
            {
                BytePairEvents.Add(objectName, evOnBytePairData);   // create the events Dictionary entry
            }

            BytePairEvents[objectName] = (EventHandler<VCommon.BytePairEventArgs>)Delegate.Combine(BytePairEvents[objectName], del);   // add the handler to event Dictionary entry
        }

        /// <summary>
        /// Registers del for extended long values. It goes through the LongExEvents property, whose
        /// table the class can replace only from inside.
        /// </summary>
        public void connLongExObjToFunc(string objectName, EventHandler<VCommon.LongExEventArgs> del)
        {
            if (!LongExEvents.ContainsKey(objectName))
            {
                LongExEvents.Add(objectName, evOnLongExData);   // create the events Dictionary entry
            }

            LongExEvents[objectName] = (EventHandler<VCommon.LongExEventArgs>)Delegate.Combine(LongExEvents[objectName], del);   // add the handler to event Dictionary entry
        }

        /// <summary>
        /// Registers del for long values; a new entry starts from evOnLongData.
        /// </summary>
        public void connLongObjToFunc(string objectName, EventHandler<VCommon.LongEventArgs> del)
        {
            if (!LongEvents.ContainsKey(objectName))
            {
                LongEvents.Add(objectName, evOnLongData);   // create the events Dictionary entry
            }

            LongEvents[objectName] = (EventHandler<VCommon.LongEventArgs>)Delegate.Combine(LongEvents[objectName], del);   // add the handler to event Dictionary entry
        }

        /// <summary>
        /// Registers del for extended string values in StringExEvents; a new entry starts from
        /// evOnStringExData.
        /// </summary>
        public void connStrExObjToFunc(string objectName, EventHandler<VCommon.StringExEventArgs> del)
        {
            if (!StringExEvents.ContainsKey(objectName))
            {
                StringExEvents.Add(objectName, evOnStringExData);   // create the events Dictionary entry
            }

            StringExEvents[objectName] = (EventHandler<VCommon.StringExEventArgs>)Delegate.Combine(StringExEvents[objectName], del);   // add the handler to event Dictionary entry
        }

        /// <summary>
        /// Registers del for indexed string values. The table is StringEvents and the seed is
        /// evOnStringData, despite the shorter method name.
        /// </summary>
        public void connStrObjToFunc(string objectName, EventHandler<VCommon.StringIndexEventArgs> del)
        {
            if (!StringEvents.ContainsKey(objectName))
            {
                StringEvents.Add(objectName, evOnStringData);   // create the events Dictionary entry
            }

            StringEvents[objectName] = (EventHandler<VCommon.StringIndexEventArgs>)Delegate.Combine(StringEvents[objectName], del);   // add the handler to event Dictionary entry
        }

        /// <summary>
        /// Registers del for extended UInt16 values; a new entry starts from evOnUInt16ExData.
        /// </summary>
        public void connUInt16ExObjToFunc(string objectName, EventHandler<VCommon.UInt16ExEventArgs> del)
        {
            if (!UInt16ExEvents.ContainsKey(objectName))
            {
                UInt16ExEvents.Add(objectName, evOnUInt16ExData);   // create the events Dictionary entry
            }

            UInt16ExEvents[objectName] = (EventHandler<VCommon.UInt16ExEventArgs>)Delegate.Combine(UInt16ExEvents[objectName], del);   // add the handler to event Dictionary entry
        }

        /// <summary>
        /// Registers del for extended word values; a new entry starts from evOnWordExData.
        /// </summary>
        public void connWordExObjToFunc(string objectName, EventHandler<VCommon.WordExEventArgs> del)
        {
            if (!WordExEvents.ContainsKey(objectName))
            {
                WordExEvents.Add(objectName, evOnWordExData);   // create the events Dictionary entry
            }

            WordExEvents[objectName] = (EventHandler<VCommon.WordExEventArgs>)Delegate.Combine(WordExEvents[objectName], del);   // add the handler to event Dictionary entry
        }

        /// <summary>
        /// Registers del for word values; a new entry starts from evOnWordData.
        /// </summary>
        public void connWordObjToFunc(string objectName, EventHandler<VCommon.WordEventArgs> del)
        {
            if (!WordEvents.ContainsKey(objectName))
            {
                WordEvents.Add(objectName, evOnWordData);   // create the events Dictionary entry
            }

            WordEvents[objectName] = (EventHandler<VCommon.WordEventArgs>)Delegate.Combine(WordEvents[objectName], del);   // add the handler to event Dictionary entry
        }

        /// <summary>
        /// Removes del from the extended-byte handlers for objectName; an unknown name returns
        /// without change. Delegate.Remove takes out only the last matching occurrence, so a
        /// handler registered twice must be disconnected twice. When the list empties the entry
        /// becomes null, but the key stays.
        /// </summary>
        public void disconnectByteExObjectFromFunction(string objectName, EventHandler<VCommon.ByteExEventArgs> del)
        {
            if (!ByteExEvents.ContainsKey(objectName))
            {
                return;
            }
            // Removing a handler that is not in the list returns the list unchanged.
            ByteExEvents[objectName] = (EventHandler<VCommon.ByteExEventArgs>)Delegate.Remove(ByteExEvents[objectName], del);
        }

        /// <summary>
        /// Same removal rule for indexed byte handlers: only the last occurrence of del goes, and
        /// an emptied entry is left as null.
        /// </summary>
        public void disconnectByteIndexObjectFromFunction(string objectName, EventHandler<VCommon.ByteIndexEventArgs> del)
        {
            if (!ByteIndexEvents.ContainsKey(objectName))
            {
                return;
            }

            ByteIndexEvents[objectName] = (EventHandler<VCommon.ByteIndexEventArgs>)Delegate.Remove(ByteIndexEvents[objectName], del);
        }

        /// <summary>
        /// Byte handler removal. After the last handler goes, a later connByteObjToFunc for the
        /// same name finds the key and combines onto null, so it is not re-seeded from
        /// evOnByteData.
        /// </summary>
        public void disconnectByteObjectFromFunction(string objectName, EventHandler<VCommon.ByteEventArgs> del)
        {
            if (!ByteEvents.ContainsKey(objectName))
            {
                return;
            }
            ByteEvents[objectName] = (EventHandler<VCommon.ByteEventArgs>)Delegate.Remove(ByteEvents[objectName], del);
        }

        /// <summary>
        /// String handler removal, acting on the same StringEvents table that connStrObjToFunc
        /// fills.
        /// </summary>
        public void disconnectStringObjectFromFunction(string objectName, EventHandler<VCommon.StringIndexEventArgs> del)
        {
            if (!StringEvents.ContainsKey(objectName))
            {
                return;
            }
            StringEvents[objectName] = (EventHandler<VCommon.StringIndexEventArgs>)Delegate.Remove(StringEvents[objectName], del);
        }

        public void SetFaderStripGEQType(int faderIndex, bool geqFader)
        {
        }

        /// <summary>
        /// Reports whether a console link exists. bRetVal starts false and nothing changes it
        /// before the return, so every call yields false.
        /// </summary>
        public bool IsConnectedToConsole()
        {
            bool bRetVal = false;

            return bRetVal;
        }
    }
}
