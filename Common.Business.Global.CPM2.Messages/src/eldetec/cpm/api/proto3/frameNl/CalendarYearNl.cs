/*
 * Defines protobuf-net message contracts for one calendar year of Dutch period settings. The root
 * CalendarYearNl message holds five optional settings messages (payroll, payroll tax, turnover
 * tax, ICP and OSS) plus an income tax deadline type. Each settings message carries a repeated
 * list of entries, and each entry pairs a From date with a period enum, so one year can hold
 * several period rules that take effect on different dates. Every class keeps unrecognised wire
 * fields in a private extension slot, so data from newer writers survives a read and write round
 * trip. The classes only hold data; reading, writing and interpreting entry order are left to the
 * serializer and the calling code.
 */
namespace eldetec.cpm.api.proto3.frameNl 
{
    using global::System;
    using global::System.Collections.Generic;
    using global::ProtoBuf;
    
    /// <summary>
    /// The ProtoMember tag numbers on the properties below are the wire identity of each field, so
    /// renumbering a tag breaks compatibility with data already written. Renaming a C# property
    /// does not.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class CalendarYearNl : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Holds the fields the reader found on the wire but has no property for. It stays null
        /// until protobuf-net asks for it with createIfMissing set, so messages without unknown
        /// fields pay nothing.
        /// </summary>
        private global::ProtoBuf.IExtension __pbn__extensionData;
        /// <summary>
        /// Implemented explicitly, so it is reachable only through the IExtensible interface.
        /// Extensible.GetExtensionObject takes the field by ref so that it can create and store the
        /// slot on first use.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        
        /// <summary>
        /// Details how payrolls are handled
        /// for a dutch company
        /// </summary>
        [global::ProtoBuf.ProtoContract()]
        public class PayrollPeriodSettings : global::ProtoBuf.IExtensible
        {
            /// <summary>
            /// This is the same lazily created unknown-field slot as on the root message, but it is
            /// separate per instance, so unknown fields stay with the nested message they came
            /// from.
            /// </summary>
            private global::ProtoBuf.IExtension __pbn__extensionData;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
                => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
            
            /// <summary>
            /// A payroll period has a
            /// start date
            /// and a payroll period
            /// </summary>
            [global::ProtoBuf.ProtoContract()]
            public class PayrollPeriodEntry : global::ProtoBuf.IExtensible
            {
                /// <summary>
                /// Each entry has its own period enum. For example, FourWeekly is 2 here but 1 in
                /// PayrollTaxPeriod, so values must never be cast from one of these enums to
                /// another.
                /// </summary>
                [global::ProtoBuf.ProtoContract()]
                public enum PayrollPeriod
                {
                    
                    /// <summary>
                    /// By protobuf convention, zero is the default, so a reader gets NotSet when
                    /// the field was never set or was absent on the wire.
                    /// </summary>
                    [global::ProtoBuf.ProtoEnum(Name=@"NOT_SET")]
                    NotSet = 0,
                    
                    [global::ProtoBuf.ProtoEnum(Name=@"WEEKLY")]
                    Weekly = 1,
                    
                    [global::ProtoBuf.ProtoEnum(Name=@"FOUR_WEEKLY")]
                    FourWeekly = 2,
                    
                    [global::ProtoBuf.ProtoEnum(Name=@"MONTHLY")]
                    Monthly = 3,
                }

                /// <summary>
                /// Keeps the unknown fields of one payroll period entry, so each element of the
                /// repeated list round-trips its own unknown data.
                /// </summary>
                private global::ProtoBuf.IExtension __pbn__extensionData;
                global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
                    => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
                
                /// <summary>
                /// This is a nested message reference, so it is null when the sender omitted it.
                /// Code reading an entry must check for null before using the date.
                /// </summary>
                [global::ProtoBuf.ProtoMember(1, Name=@"from")]
                public eldetec.cpm.api.proto3.frameNl.LocalDate From { get; set; }
                
                /// <summary>
                /// Without a Name argument, protobuf-net takes the schema name from the property
                /// name. The wire value is the enum's number, for example Monthly is written as 3.
                /// </summary>
                [global::ProtoBuf.ProtoMember(2)]
                public eldetec.cpm.api.proto3.frameNl.CalendarYearNl.PayrollPeriodSettings.PayrollPeriodEntry.PayrollPeriod payroll_period { get; set; }
                
            }
        
            /// <summary>
            /// Declaration order does not matter on the wire: this field is tag 2 even though it
            /// appears before tag 1. False is the default value, so false and absent read back the
            /// same.
            /// </summary>
            [global::ProtoBuf.ProtoMember(2, Name=@"use_payment_day")]
            public bool UsePaymentDay { get; set; }
            
            /// <summary>
            /// Written as a plain int32 varint. Nothing here checks the range, and a negative value
            /// takes ten bytes on the wire, for example -1. Zero reads back the same as absent.
            /// </summary>
            [global::ProtoBuf.ProtoMember(3, Name=@"salary_payday")]
            public int SalaryPayday { get; set; }
            
            /// <summary>
            /// This list is get-only and created with the object, so it is never null. protobuf-net
            /// appends each decoded entry to it in wire order. Deserializing into an instance that
            /// already has entries adds to them rather than replacing them, and an empty list
            /// writes nothing.
            /// </summary>
            [global::ProtoBuf.ProtoMember(1, Name=@"payroll_period_entry")]
            public List<eldetec.cpm.api.proto3.frameNl.CalendarYearNl.PayrollPeriodSettings.PayrollPeriodEntry> PayrollPeriodEntries { get; } = new List<eldetec.cpm.api.proto3.frameNl.CalendarYearNl.PayrollPeriodSettings.PayrollPeriodEntry>();
        
        }
        
        /// <summary>
        /// Details how payroll taxes and social
        /// securities are handled
        /// </summary>
        [global::ProtoBuf.ProtoContract()]
        public class PayrollTaxPeriodSettings : global::ProtoBuf.IExtensible
        {
            /// <summary>
            /// Holds the unknown fields for the payroll tax settings message, created on first use.
            /// </summary>
            private global::ProtoBuf.IExtension __pbn__extensionData;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
                => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
            
            /// <summary>
            /// A payroll tax period has a
            /// start date
            /// and a payroll tax period
            /// </summary>
            [global::ProtoBuf.ProtoContract()]
            public class PayrollTaxPeriodEntry : global::ProtoBuf.IExtensible
            {
                /// <summary>
                /// This enum has fewer values than the payroll period enum, because it has no
                /// weekly value, and its numbering starts over. FourWeekly is 1 and Monthly is 2.
                /// </summary>
                [global::ProtoBuf.ProtoContract()]
                public enum PayrollTaxPeriod
                {
                    
                    [global::ProtoBuf.ProtoEnum(Name=@"NOT_SET")]
                    NotSet = 0,
                    
                    [global::ProtoBuf.ProtoEnum(Name=@"FOUR_WEEKLY")]
                    FourWeekly = 1,
                    
                    [global::ProtoBuf.ProtoEnum(Name=@"MONTHLY")]
                    Monthly = 2,
                }

                /// <summary>
                /// Holds the unknown fields for a single payroll tax entry.
                /// </summary>
                private global::ProtoBuf.IExtension __pbn__extensionData;
                global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
                    => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
                
                /// <summary>
                /// Null when absent on the wire. Entries carry no ordering rule of their own, so
                /// any sorting by date is up to the caller.
                /// </summary>
                [global::ProtoBuf.ProtoMember(1, Name=@"from")]
                public eldetec.cpm.api.proto3.frameNl.LocalDate From { get; set; }
                
                [global::ProtoBuf.ProtoMember(2)]
                public eldetec.cpm.api.proto3.frameNl.CalendarYearNl.PayrollTaxPeriodSettings.PayrollTaxPeriodEntry.PayrollTaxPeriod payroll_tax_period { get; set; }
                
            }
        
            /// <summary>
            /// This is the only field of this settings message, at tag 1. The list is never null
            /// and keeps entries in the order they arrived.
            /// </summary>
            [global::ProtoBuf.ProtoMember(1, Name=@"payroll_tax_period_entry")]
            public List<eldetec.cpm.api.proto3.frameNl.CalendarYearNl.PayrollTaxPeriodSettings.PayrollTaxPeriodEntry> PayrollTaxPeriodEntries { get; } = new List<eldetec.cpm.api.proto3.frameNl.CalendarYearNl.PayrollTaxPeriodSettings.PayrollTaxPeriodEntry>();
        
        }
        
        /// <summary>
        /// Details how turnovers are handled
        /// </summary>
        [global::ProtoBuf.ProtoContract()]
        public class TurnoverTaxPeriodSettings : global::ProtoBuf.IExtensible
        {
            /// <summary>
            /// Holds the unknown fields for the turnover tax settings message, created on first
            /// use.
            /// </summary>
            private global::ProtoBuf.IExtension __pbn__extensionData;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
                => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
            
            /// <summary>
            /// A turnover tax period has a
            /// start date
            /// and a turnover tax period
            /// </summary>
            [global::ProtoBuf.ProtoContract()]
            public class TurnoverTaxPeriodEntry : global::ProtoBuf.IExtensible
            {
                /// <summary>
                /// The numbers here line up with IcpPeriod (Monthly 1, Quarterly 2, Yearly 3), but
                /// they are still distinct types and each must be mapped by name.
                /// </summary>
                [global::ProtoBuf.ProtoContract()]
                public enum TurnoverTaxPeriod
                {
                    
                    [global::ProtoBuf.ProtoEnum(Name=@"NOT_SET")]
                    NotSet = 0,
                    
                    [global::ProtoBuf.ProtoEnum(Name=@"MONTHLY")]
                    Monthly = 1,
                    
                    [global::ProtoBuf.ProtoEnum(Name=@"QUARTERLY")]
                    Quarterly = 2,
                    
                    [global::ProtoBuf.ProtoEnum(Name=@"YEARLY")]
                    Yearly = 3,
                }

                /// <summary>
                /// Holds the unknown fields for a single turnover tax entry.
                /// </summary>
                private global::ProtoBuf.IExtension __pbn__extensionData;
                global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
                    => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
                
                [global::ProtoBuf.ProtoMember(1, Name=@"from")]
                public eldetec.cpm.api.proto3.frameNl.LocalDate From { get; set; }
                
                /// <summary>
                /// Defaults to NotSet (0) when the entry carries no period.
                /// </summary>
                [global::ProtoBuf.ProtoMember(2)]
                public eldetec.cpm.api.proto3.frameNl.CalendarYearNl.TurnoverTaxPeriodSettings.TurnoverTaxPeriodEntry.TurnoverTaxPeriod turnover_tax_period { get; set; }
                
            }
        
            /// <summary>
            /// This list is never null. An empty list and a missing field read back the same way.
            /// </summary>
            [global::ProtoBuf.ProtoMember(1, Name=@"turnover_tax_period_entry")]
            public List<eldetec.cpm.api.proto3.frameNl.CalendarYearNl.TurnoverTaxPeriodSettings.TurnoverTaxPeriodEntry> TurnoverTaxPeriodEntries { get; } = new List<eldetec.cpm.api.proto3.frameNl.CalendarYearNl.TurnoverTaxPeriodSettings.TurnoverTaxPeriodEntry>();
        
        }
        
        /// <summary>
        /// Details how icp statements are handled
        /// </summary>
        [global::ProtoBuf.ProtoContract()]
        public class IcpPeriodSettings : global::ProtoBuf.IExtensible
        {
            /// <summary>
            /// Holds the unknown fields for the ICP settings message, created on first use.
            /// </summary>
            private global::ProtoBuf.IExtension __pbn__extensionData;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
                => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
            
            /// <summary>
            /// An ICP period has a
            /// start date
            /// and an ICP period
            /// </summary>
            [global::ProtoBuf.ProtoContract()]
            public class IcpPeriodEntry : global::ProtoBuf.IExtensible
            {
                [global::ProtoBuf.ProtoContract()]
                public enum IcpPeriod
                {
                    
                    [global::ProtoBuf.ProtoEnum(Name=@"NOT_SET")]
                    NotSet = 0,
                    
                    [global::ProtoBuf.ProtoEnum(Name=@"MONTHLY")]
                    Monthly = 1,
                    
                    [global::ProtoBuf.ProtoEnum(Name=@"QUARTERLY")]
                    Quarterly = 2,
                    
                    [global::ProtoBuf.ProtoEnum(Name=@"YEARLY")]
                    Yearly = 3,
                }

                /// <summary>
                /// Holds the unknown fields for a single ICP entry.
                /// </summary>
                private global::ProtoBuf.IExtension __pbn__extensionData;
                global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
                    => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
                
                [global::ProtoBuf.ProtoMember(1, Name=@"from")]
                public eldetec.cpm.api.proto3.frameNl.LocalDate From { get; set; }
                
                /// <summary>
                /// Defaults to NotSet (0) when the entry carries no period.
                /// </summary>
                [global::ProtoBuf.ProtoMember(2)]
                public eldetec.cpm.api.proto3.frameNl.CalendarYearNl.IcpPeriodSettings.IcpPeriodEntry.IcpPeriod icp_period { get; set; }
                
            }
        
            /// <summary>
            /// Entries are appended in wire order, and duplicates are kept as they are.
            /// </summary>
            [global::ProtoBuf.ProtoMember(1, Name=@"icp_period_entry")]
            public List<eldetec.cpm.api.proto3.frameNl.CalendarYearNl.IcpPeriodSettings.IcpPeriodEntry> IcpPeriodEntries { get; } = new List<eldetec.cpm.api.proto3.frameNl.CalendarYearNl.IcpPeriodSettings.IcpPeriodEntry>();
        
        }
        
        /// <summary>
        /// Details how OSS is handled:
        /// - Only quarterly periods supported
        /// </summary>
        [global::ProtoBuf.ProtoContract()]
        public class OssPeriodSettings : global::ProtoBuf.IExtensible
        {
            /// <summary>
            /// Holds the unknown fields for the OSS settings message, created on first use.
            /// </summary>
            private global::ProtoBuf.IExtension __pbn__extensionData;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
                => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
            
            /// <summary>
            /// An OSS period has a
            /// start date
            /// and an OSS period
            /// </summary>
            [global::ProtoBuf.ProtoContract()]
            public class OssPeriodEntry : global::ProtoBuf.IExtensible
            {
                /// <summary>
                /// This enum has only one real value besides NotSet, so Quarterly is written as 1.
                /// </summary>
                [global::ProtoBuf.ProtoContract()]
                public enum OssPeriod
                {
                    
                    [global::ProtoBuf.ProtoEnum(Name=@"NOT_SET")]
                    NotSet = 0,
                    
                    [global::ProtoBuf.ProtoEnum(Name=@"QUARTERLY")]
                    Quarterly = 1,
                }

                /// <summary>
                /// Holds the unknown fields for a single OSS entry.
                /// </summary>
                private global::ProtoBuf.IExtension __pbn__extensionData;
                global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
                    => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
                
                [global::ProtoBuf.ProtoMember(1, Name=@"from")]
                public eldetec.cpm.api.proto3.frameNl.LocalDate From { get; set; }
                
                [global::ProtoBuf.ProtoMember(2)]
                public eldetec.cpm.api.proto3.frameNl.CalendarYearNl.OssPeriodSettings.OssPeriodEntry.OssPeriod oss_period { get; set; }
                
            }
        
            /// <summary>
            /// Repeated field at tag 1. The list is never null, and it stays empty when no entries
            /// were sent.
            /// </summary>
            [global::ProtoBuf.ProtoMember(1, Name=@"oss_period_entry")]
            public List<eldetec.cpm.api.proto3.frameNl.CalendarYearNl.OssPeriodSettings.OssPeriodEntry> OssPeriodEntries { get; } = new List<eldetec.cpm.api.proto3.frameNl.CalendarYearNl.OssPeriodSettings.OssPeriodEntry>();
        
        }
        
        /// <summary>
        /// Standard is the zero value, so a message that never sets this field reads back as
        /// Standard rather than as an unset marker. This enum has no NotSet value of its own.
        /// </summary>
        [global::ProtoBuf.ProtoContract()]
        public enum IncomeTaxDeadlineType
        {
            
            [global::ProtoBuf.ProtoEnum(Name=@"STANDARD")]
            Standard = 0,
            
            [global::ProtoBuf.ProtoEnum(Name=@"DEFERMENT")]
            Deferment = 1,
            
            [global::ProtoBuf.ProtoEnum(Name=@"INDIVIDUAL_DEFERMENT")]
            IndividualDeferment = 2,
        }

        /// <summary>
        /// The settings properties at tags 4 to 8 are nested message references, and each is null
        /// when the sender left it out. Code must null-check each one before reading its entry
        /// list.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4)]
        public eldetec.cpm.api.proto3.frameNl.CalendarYearNl.PayrollPeriodSettings payroll_period_settings { get; set; }
        
        [global::ProtoBuf.ProtoMember(5)]
        public eldetec.cpm.api.proto3.frameNl.CalendarYearNl.PayrollTaxPeriodSettings payroll_tax_period_settings { get; set; }
        
        [global::ProtoBuf.ProtoMember(6)]
        public eldetec.cpm.api.proto3.frameNl.CalendarYearNl.TurnoverTaxPeriodSettings turnover_tax_period_settings { get; set; }
        
        [global::ProtoBuf.ProtoMember(7)]
        public eldetec.cpm.api.proto3.frameNl.CalendarYearNl.IcpPeriodSettings icp_period_settings { get; set; }
        
        [global::ProtoBuf.ProtoMember(8)]
        public eldetec.cpm.api.proto3.frameNl.CalendarYearNl.OssPeriodSettings oss_period_settings { get; set; }
        
        /// <summary>
        /// This is an enum, not a message, so it is never null. It falls back to Standard (0) when
        /// absent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(9)]
        public eldetec.cpm.api.proto3.frameNl.CalendarYearNl.IncomeTaxDeadlineType income_tax_deadline_type { get; set; }
        
    }
}
