/*
 * Plain data record describing one virtual physical I/O device: its module and expansion-card
 * type, the expansion slot it sits in, a short name and description, serial and version numbers,
 * and four input and four output range-enable flags. It has no behaviour; every property is a
 * freely settable auto-property with no validation.
 */
using System;

namespace VirtualSix
{
    public class VirtualPhysDevOBJ
    {
        public nsIOModuleDatabase.EIOModuleType ModuleType
        {
            get;
            set;
        }

        public nsIOModuleDatabase.EEmmaExpansionCardType ExpansionCardType
        {
            get;
            set;
        }

        /// <summary>
        /// UInt16, so slot, serial and version values range from 0 to 65535.
        /// </summary>
        public UInt16 ExpansionSlotIndex
        {
            get;
            set;
        }

        public string ShortName
        {
            get;
            set;
        }
        public string Description
        {
            get;
            set;
        }

        public UInt16 SerialNumber
        {
            get;
            set;
        }
        public UInt16 VersionNumber
        {
            get;
            set;
        }

        /// <summary>
        /// The input and output range flags are numbered 1 to 4 as separate properties rather than
        /// a collection.
        /// </summary>
        public bool InRangeEnabled1
        {
            get;
            set;
        }
        public bool InRangeEnabled2
        {
            get;
            set;
        }
        public bool InRangeEnabled3
        {
            get;
            set;
        }
        public bool InRangeEnabled4
        {
            get;
            set;
        }
        public bool OutRangeEnabled1
        {
            get;
            set;
        }
        public bool OutRangeEnabled2
        {
            get;
            set;
        }
        public bool OutRangeEnabled3
        {
            get;
            set;
        }
        public bool OutRangeEnabled4
        {
            get;
            set;
        }

    }
}
