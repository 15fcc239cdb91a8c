/*
 * Defines the protobuf-net contract for a business-year message whose fields 4 to 13 carry
 * per-area period settings and two submission-deadline choices. Each settings class wraps one
 * repeated list of entries, and each entry pairs a From date with a period enum declared inside
 * that entry. The two deadline fields are plain enums nested in holder classes that have no fields
 * of their own. Every class implements IExtensible, so fields a reader does not declare are kept
 * in its extension object and written back out on serialization. Wire compatibility rests only on
 * ProtoMember tags and enum numbers, not on C# names.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace eldetec.cpm.api.proto3.frameNl
{
    /// <summary>
    /// Tags 1 to 3 are not declared on this class; data arriving under them is kept in the
    /// extension store rather than dropped, so declaring one of those tags here would start reading
    /// that data into the new member.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class BusinessYearNl : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Store for undeclared fields; it stays null until GetExtensionObject is called with
        /// createIfMissing set to true, for example when deserialization meets a tag this class
        /// does not declare.
        /// </summary>
        private global::ProtoBuf.IExtension __pbn__extensionData;
        /// <summary>
        /// Implemented explicitly, so the extension store is reachable only through the IExtensible
        /// interface and never appears as a public member of the message.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Tag 4. A null reference leaves the field absent and nothing is written, while a non-null
        /// settings object with an empty list is still written as an empty nested message.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4)]
        public BookkeepingPeriodSettings bookkeeping_period_settings { get;set; }

        [global::ProtoBuf.ProtoMember(5)]
        public CreditManagementPeriodSettings credit_management_period_settings { get;set; }

        [global::ProtoBuf.ProtoMember(6)]
        public PlanningPeriodSettings planning_period_settings { get;set; }

        [global::ProtoBuf.ProtoMember(7)]
        public ReportingPeriodSettings reporting_period_settings { get;set; }

        /// <summary>
        /// Tag 8 holds the enum value directly as a varint; AnnualAccountSettings is only the
        /// enclosing scope of this enum and is never itself a field of this message. The Name keeps
        /// the snake_case schema name while the C# member uses PascalCase.
        /// </summary>
        [global::ProtoBuf.ProtoMember(8, Name=@"annual_account_submission_deadline")]
        public eldetec.cpm.api.proto3.frameNl.BusinessYearNl.AnnualAccountSettings.AnnualAccountSubmissionDeadline AnnualAccountSubmissionDeadline { get;set; }

        /// <summary>
        /// Tag 9 has the same shape as tag 8 but uses the corporate-income-tax enum, which has a
        /// value 3 that the annual-account enum lacks, so numbers cannot be copied from this field
        /// into tag 8 without checking.
        /// </summary>
        [global::ProtoBuf.ProtoMember(9, Name=@"corporate_income_tax_submission_deadline")]
        public eldetec.cpm.api.proto3.frameNl.BusinessYearNl.CorporateIncomeTaxSettings.CorporateIncomeTaxSubmissionDeadline CorporateIncomeTaxSubmissionDeadline { get;set; }

        /// <summary>
        /// Tags 10 to 13 hold four settings groups whose period enums share one numbering (Weekly
        /// 1, BiWeekly 2, Monthly 3, Quarterly 4, Yearly 5), unlike the groups at tags 4 to 7,
        /// which each order their values differently.
        /// </summary>
        [global::ProtoBuf.ProtoMember(10)]
        public ProcessingIncomingInvoicesPeriodSettings processing_incoming_invoices_period_settings { get;set; }

        [global::ProtoBuf.ProtoMember(11)]
        public ProcessingOutgoingInvoicesPeriodSettings processing_outgoing_invoices_period_settings { get;set; }

        [global::ProtoBuf.ProtoMember(12)]
        public ProcessingBankTransactionsPeriodSettings processing_bank_transactions_period_settings { get;set; }

        [global::ProtoBuf.ProtoMember(13)]
        public CashBookProcessingPeriodSettings cash_book_processing_period_settings { get;set; }

        /// <summary>
        /// Wraps the repeated bookkeeping entries so the list sits inside its own nested message
        /// under tag 4 instead of directly on the business-year message.
        /// </summary>
        [global::ProtoBuf.ProtoContract()]
        public class BookkeepingPeriodSettings : global::ProtoBuf.IExtensible
        {
            private global::ProtoBuf.IExtension __pbn__extensionData;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
                => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

            /// <summary>
            /// The list instance is created with the object and never replaced; there is no setter,
            /// so the collection is never null and deserialization appends entries to this same
            /// instance.
            /// </summary>
            private readonly global::System.Collections.Generic.List<BookkeepingPeriodEntry> _bookkeepingPeriodEntries = new global::System.Collections.Generic.List<BookkeepingPeriodEntry>();
            /// <summary>
            /// Repeated tag 1: each element is written as its own length-delimited entry in list
            /// order, and an empty list writes nothing at all.
            /// </summary>
            [global::ProtoBuf.ProtoMember(1, Name=@"bookkeeping_period_entry")]
            public global::System.Collections.Generic.List<BookkeepingPeriodEntry> BookkeepingPeriodEntries
            {
                get { return _bookkeepingPeriodEntries; }
            }

            /// <summary>
            /// Pairs a start date with a bookkeeping period; the enclosing list can hold several
            /// such entries, each with its own From value.
            /// </summary>
            [global::ProtoBuf.ProtoContract()]
            public class BookkeepingPeriodEntry : global::ProtoBuf.IExtensible
            {
                private global::ProtoBuf.IExtension __pbn__extensionData;
                global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
                    => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

                /// <summary>
                /// Numbering here is Weekly 1, Monthly 2, Quarterly 3, Yearly 4, BiWeekly 5, which
                /// matches none of the other period enums in this file. Casting by number changes
                /// meaning: Monthly 2 cast to CreditManagementPeriod becomes Quarterly.
                /// </summary>
                [global::ProtoBuf.ProtoContract()]
                public enum BookkeepingPeriod
                {
                    /// <summary>
                    /// Zero is what a reader gets when the field is missing, so NotSet also covers
                    /// an entry whose period was never written.
                    /// </summary>
                    [global::ProtoBuf.ProtoEnum(Name = @"NOT_SET")]
                    NotSet = 0,
                    [global::ProtoBuf.ProtoEnum(Name = @"WEEKLY")]
                    Weekly = 1,
                    [global::ProtoBuf.ProtoEnum(Name = @"MONTHLY")]
                    Monthly = 2,
                    [global::ProtoBuf.ProtoEnum(Name = @"QUARTERLY")]
                    Quarterly = 3,
                    [global::ProtoBuf.ProtoEnum(Name = @"YEARLY")]
                    Yearly = 4,
                    [global::ProtoBuf.ProtoEnum(Name = @"BI_WEEKLY")]
                    BiWeekly = 5,
                }

                /// <summary>
                /// Tag 1 is a nested LocalDate message; leaving it null omits the date from the
                /// wire entirely.
                /// </summary>
                [global::ProtoBuf.ProtoMember(1, Name=@"from")]
                public LocalDate From { get;set; }

                /// <summary>
                /// Tag 2 has no explicit Name, so the schema name is the member name itself, which
                /// is already snake_case.
                /// </summary>
                [global::ProtoBuf.ProtoMember(2)]
                public eldetec.cpm.api.proto3.frameNl.BusinessYearNl.BookkeepingPeriodSettings.BookkeepingPeriodEntry.BookkeepingPeriod bookkeeping_period { get;set; }
            }

        }

        /// <summary>
        /// Same list-of-entries layout as the bookkeeping settings, used at tag 5 of the
        /// business-year message with its own entry type and enum.
        /// </summary>
        [global::ProtoBuf.ProtoContract()]
        public class CreditManagementPeriodSettings : global::ProtoBuf.IExtensible
        {
            private global::ProtoBuf.IExtension __pbn__extensionData;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
                => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

            /// <summary>
            /// Created once with no setter, so incoming entries are appended to this instance and
            /// callers add entries rather than assigning a new list.
            /// </summary>
            private readonly global::System.Collections.Generic.List<CreditManagementPeriodEntry> _creditManagementPeriodEntries = new global::System.Collections.Generic.List<CreditManagementPeriodEntry>();
            [global::ProtoBuf.ProtoMember(1, Name=@"credit_management_period_entry")]
            public global::System.Collections.Generic.List<CreditManagementPeriodEntry> CreditManagementPeriodEntries
            {
                get { return _creditManagementPeriodEntries; }
            }

            [global::ProtoBuf.ProtoContract()]
            public class CreditManagementPeriodEntry : global::ProtoBuf.IExtensible
            {
                private global::ProtoBuf.IExtension __pbn__extensionData;
                global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
                    => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

                /// <summary>
                /// Order here is Monthly 1, Quarterly 2, Weekly 3, BiWeekly 4, Yearly 5;
                /// ReportingPeriod uses the same numbers, but the bookkeeping and planning enums do
                /// not.
                /// </summary>
                [global::ProtoBuf.ProtoContract()]
                public enum CreditManagementPeriod
                {
                    [global::ProtoBuf.ProtoEnum(Name = @"NOT_SET")]
                    NotSet = 0,
                    [global::ProtoBuf.ProtoEnum(Name = @"MONTHLY")]
                    Monthly = 1,
                    [global::ProtoBuf.ProtoEnum(Name = @"QUARTERLY")]
                    Quarterly = 2,
                    [global::ProtoBuf.ProtoEnum(Name = @"WEEKLY")]
                    Weekly = 3,
                    [global::ProtoBuf.ProtoEnum(Name = @"BI_WEEKLY")]
                    BiWeekly = 4,
                    [global::ProtoBuf.ProtoEnum(Name = @"YEARLY")]
                    Yearly = 5,
                }

                [global::ProtoBuf.ProtoMember(1, Name=@"from")]
                public LocalDate From { get;set; }

                [global::ProtoBuf.ProtoMember(2)]
                public eldetec.cpm.api.proto3.frameNl.BusinessYearNl.CreditManagementPeriodSettings.CreditManagementPeriodEntry.CreditManagementPeriod credit_management_period { get;set; }
            }

        }

        /// <summary>
        /// Tag 6 of the business-year message; same shape as the other period settings, with a
        /// planning-specific entry type.
        /// </summary>
        [global::ProtoBuf.ProtoContract()]
        public class PlanningPeriodSettings : global::ProtoBuf.IExtensible
        {
            private global::ProtoBuf.IExtension __pbn__extensionData;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
                => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

            /// <summary>
            /// Read-only list, never null; deserialization and callers both add to this one
            /// instance.
            /// </summary>
            private readonly global::System.Collections.Generic.List<PlanningPeriodEntry> _planningPeriodEntries = new global::System.Collections.Generic.List<PlanningPeriodEntry>();
            [global::ProtoBuf.ProtoMember(1, Name=@"planning_period_entry")]
            public global::System.Collections.Generic.List<PlanningPeriodEntry> PlanningPeriodEntries
            {
                get { return _planningPeriodEntries; }
            }

            [global::ProtoBuf.ProtoContract()]
            public class PlanningPeriodEntry : global::ProtoBuf.IExtensible
            {
                private global::ProtoBuf.IExtension __pbn__extensionData;
                global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
                    => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

                /// <summary>
                /// Numbering is Monthly 1, Quarterly 2, Yearly 3, Weekly 4, BiWeekly 5, so 3 means
                /// Yearly here but Weekly in the credit-management and reporting enums and
                /// Quarterly in the bookkeeping enum.
                /// </summary>
                [global::ProtoBuf.ProtoContract()]
                public enum PlanningPeriod
                {
                    [global::ProtoBuf.ProtoEnum(Name = @"NOT_SET")]
                    NotSet = 0,
                    [global::ProtoBuf.ProtoEnum(Name = @"MONTHLY")]
                    Monthly = 1,
                    [global::ProtoBuf.ProtoEnum(Name = @"QUARTERLY")]
                    Quarterly = 2,
                    [global::ProtoBuf.ProtoEnum(Name = @"YEARLY")]
                    Yearly = 3,
                    [global::ProtoBuf.ProtoEnum(Name = @"WEEKLY")]
                    Weekly = 4,
                    [global::ProtoBuf.ProtoEnum(Name = @"BI_WEEKLY")]
                    BiWeekly = 5,
                }

                [global::ProtoBuf.ProtoMember(1, Name=@"from")]
                public LocalDate From { get;set; }

                [global::ProtoBuf.ProtoMember(2)]
                public eldetec.cpm.api.proto3.frameNl.BusinessYearNl.PlanningPeriodSettings.PlanningPeriodEntry.PlanningPeriod planning_period { get;set; }
            }

        }

        /// <summary>
        /// Tag 7 of the business-year message, holding reporting entries in the same
        /// list-of-entries form.
        /// </summary>
        [global::ProtoBuf.ProtoContract()]
        public class ReportingPeriodSettings : global::ProtoBuf.IExtensible
        {
            private global::ProtoBuf.IExtension __pbn__extensionData;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
                => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

            private readonly global::System.Collections.Generic.List<ReportingPeriodEntry> _reportingPeriodEntries = new global::System.Collections.Generic.List<ReportingPeriodEntry>();
            [global::ProtoBuf.ProtoMember(1, Name=@"reporting_period_entry")]
            public global::System.Collections.Generic.List<ReportingPeriodEntry> ReportingPeriodEntries
            {
                get { return _reportingPeriodEntries; }
            }

            [global::ProtoBuf.ProtoContract()]
            public class ReportingPeriodEntry : global::ProtoBuf.IExtensible
            {
                private global::ProtoBuf.IExtension __pbn__extensionData;
                global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
                    => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

                /// <summary>
                /// The numbers match CreditManagementPeriod value for value, yet the two are
                /// distinct types, and moving a value between them needs an explicit cast.
                /// </summary>
                [global::ProtoBuf.ProtoContract()]
                public enum ReportingPeriod
                {
                    [global::ProtoBuf.ProtoEnum(Name = @"NOT_SET")]
                    NotSet = 0,
                    [global::ProtoBuf.ProtoEnum(Name = @"MONTHLY")]
                    Monthly = 1,
                    [global::ProtoBuf.ProtoEnum(Name = @"QUARTERLY")]
                    Quarterly = 2,
                    [global::ProtoBuf.ProtoEnum(Name = @"WEEKLY")]
                    Weekly = 3,
                    [global::ProtoBuf.ProtoEnum(Name = @"BI_WEEKLY")]
                    BiWeekly = 4,
                    [global::ProtoBuf.ProtoEnum(Name = @"YEARLY")]
                    Yearly = 5,
                }

                [global::ProtoBuf.ProtoMember(1, Name=@"from")]
                public LocalDate From { get;set; }

                [global::ProtoBuf.ProtoMember(2)]
                public eldetec.cpm.api.proto3.frameNl.BusinessYearNl.ReportingPeriodSettings.ReportingPeriodEntry.ReportingPeriod reporting_period { get;set; }
            }

        }

        /// <summary>
        /// Declares no fields apart from extension data; it only scopes the
        /// AnnualAccountSubmissionDeadline enum used by tag 8.
        /// </summary>
        [global::ProtoBuf.ProtoContract()]
        public class AnnualAccountSettings : global::ProtoBuf.IExtensible
        {
            private global::ProtoBuf.IExtension __pbn__extensionData;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
                => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

            /// <summary>
            /// Values 0 to 2 (NotSet, Standard, Deferment) mean the same as in the
            /// corporate-income-tax deadline enum.
            /// </summary>
            [global::ProtoBuf.ProtoContract()]
            public enum AnnualAccountSubmissionDeadline
            {
                [global::ProtoBuf.ProtoEnum(Name = @"NOT_SET")]
                NotSet = 0,
                [global::ProtoBuf.ProtoEnum(Name = @"STANDARD")]
                Standard = 1,
                [global::ProtoBuf.ProtoEnum(Name = @"DEFERMENT")]
                Deferment = 2,
            }

        }

        /// <summary>
        /// Like AnnualAccountSettings, a holder with no fields of its own whose nested enum types
        /// tag 9.
        /// </summary>
        [global::ProtoBuf.ProtoContract()]
        public class CorporateIncomeTaxSettings : global::ProtoBuf.IExtensible
        {
            private global::ProtoBuf.IExtension __pbn__extensionData;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
                => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

            [global::ProtoBuf.ProtoContract()]
            public enum CorporateIncomeTaxSubmissionDeadline
            {
                [global::ProtoBuf.ProtoEnum(Name = @"NOT_SET")]
                NotSet = 0,
                [global::ProtoBuf.ProtoEnum(Name = @"STANDARD")]
                Standard = 1,
                [global::ProtoBuf.ProtoEnum(Name = @"DEFERMENT")]
                Deferment = 2,
                /// <summary>
                /// Value 3 exists only in this deadline enum; a 3 placed in the annual-account
                /// field would match no named member there.
                /// </summary>
                [global::ProtoBuf.ProtoEnum(Name = @"AUTHORIZED_REPRESENTATIVE_ARRANGEMENT")]
                AuthorizedRepresentativeArrangement = 3,
            }

        }

        /// <summary>
        /// Tag 10; the first of four settings groups whose entry enums all use the same numbering.
        /// </summary>
        [global::ProtoBuf.ProtoContract()]
        public class ProcessingIncomingInvoicesPeriodSettings : global::ProtoBuf.IExtensible
        {
            private global::ProtoBuf.IExtension __pbn__extensionData;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
                => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

            /// <summary>
            /// Read-only list created with the object; there is no setter, so it is never null.
            /// </summary>
            private readonly global::System.Collections.Generic.List<ProcessingIncomingInvoicesPeriodEntry> _processingIncomingInvoicesPeriodEntries = new global::System.Collections.Generic.List<ProcessingIncomingInvoicesPeriodEntry>();
            [global::ProtoBuf.ProtoMember(1, Name=@"processing_incoming_invoices_period_entry")]
            public global::System.Collections.Generic.List<ProcessingIncomingInvoicesPeriodEntry> ProcessingIncomingInvoicesPeriodEntries
            {
                get { return _processingIncomingInvoicesPeriodEntries; }
            }

            [global::ProtoBuf.ProtoContract()]
            public class ProcessingIncomingInvoicesPeriodEntry : global::ProtoBuf.IExtensible
            {
                private global::ProtoBuf.IExtension __pbn__extensionData;
                global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
                    => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

                /// <summary>
                /// Weekly 1, BiWeekly 2, Monthly 3, Quarterly 4, Yearly 5, shared with the
                /// outgoing-invoice, bank-transaction and cash-book enums, so a number from any of
                /// these four means the same period in the others.
                /// </summary>
                [global::ProtoBuf.ProtoContract()]
                public enum ProcessingIncomingInvoicesPeriod
                {
                    [global::ProtoBuf.ProtoEnum(Name = @"NOT_SET")]
                    NotSet = 0,
                    [global::ProtoBuf.ProtoEnum(Name = @"WEEKLY")]
                    Weekly = 1,
                    [global::ProtoBuf.ProtoEnum(Name = @"BI_WEEKLY")]
                    BiWeekly = 2,
                    [global::ProtoBuf.ProtoEnum(Name = @"MONTHLY")]
                    Monthly = 3,
                    [global::ProtoBuf.ProtoEnum(Name = @"QUARTERLY")]
                    Quarterly = 4,
                    [global::ProtoBuf.ProtoEnum(Name = @"YEARLY")]
                    Yearly = 5,
                }

                /// <summary>
                /// Tag 1 is the entry's start date as a nested message; null omits it.
                /// </summary>
                [global::ProtoBuf.ProtoMember(1, Name=@"from")]
                public LocalDate From { get;set; }

                [global::ProtoBuf.ProtoMember(2)]
                public eldetec.cpm.api.proto3.frameNl.BusinessYearNl.ProcessingIncomingInvoicesPeriodSettings.ProcessingIncomingInvoicesPeriodEntry.ProcessingIncomingInvoicesPeriod processing_incoming_invoices_period { get;set; }
            }

        }

        /// <summary>
        /// Tag 11; mirrors the incoming-invoice settings with its own entry and enum types.
        /// </summary>
        [global::ProtoBuf.ProtoContract()]
        public class ProcessingOutgoingInvoicesPeriodSettings : global::ProtoBuf.IExtensible
        {
            private global::ProtoBuf.IExtension __pbn__extensionData;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
                => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

            /// <summary>
            /// Same read-only, never-null list pattern as the other settings groups.
            /// </summary>
            private readonly global::System.Collections.Generic.List<ProcessingOutgoingInvoicesPeriodEntry> _processingOutgoingInvoicesPeriodEntries = new global::System.Collections.Generic.List<ProcessingOutgoingInvoicesPeriodEntry>();
            [global::ProtoBuf.ProtoMember(1, Name=@"processing_outgoing_invoices_period_entry")]
            public global::System.Collections.Generic.List<ProcessingOutgoingInvoicesPeriodEntry> ProcessingOutgoingInvoicesPeriodEntries
            {
                get { return _processingOutgoingInvoicesPeriodEntries; }
            }

            [global::ProtoBuf.ProtoContract()]
            public class ProcessingOutgoingInvoicesPeriodEntry : global::ProtoBuf.IExtensible
            {
                private global::ProtoBuf.IExtension __pbn__extensionData;
                global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
                    => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

                /// <summary>
                /// Numbers match the incoming-invoice enum value for value, so a cast between the
                /// two keeps the period name.
                /// </summary>
                [global::ProtoBuf.ProtoContract()]
                public enum ProcessingOutgoingInvoicesPeriod
                {
                    [global::ProtoBuf.ProtoEnum(Name = @"NOT_SET")]
                    NotSet = 0,
                    [global::ProtoBuf.ProtoEnum(Name = @"WEEKLY")]
                    Weekly = 1,
                    [global::ProtoBuf.ProtoEnum(Name = @"BI_WEEKLY")]
                    BiWeekly = 2,
                    [global::ProtoBuf.ProtoEnum(Name = @"MONTHLY")]
                    Monthly = 3,
                    [global::ProtoBuf.ProtoEnum(Name = @"QUARTERLY")]
                    Quarterly = 4,
                    [global::ProtoBuf.ProtoEnum(Name = @"YEARLY")]
                    Yearly = 5,
                }

                [global::ProtoBuf.ProtoMember(1, Name=@"from")]
                public LocalDate From { get;set; }

                [global::ProtoBuf.ProtoMember(2)]
                public eldetec.cpm.api.proto3.frameNl.BusinessYearNl.ProcessingOutgoingInvoicesPeriodSettings.ProcessingOutgoingInvoicesPeriodEntry.ProcessingOutgoingInvoicesPeriod processing_outgoing_invoices_period { get;set; }
            }

        }

        /// <summary>
        /// Tag 12; bank-transaction entries in the same list-of-entries form.
        /// </summary>
        [global::ProtoBuf.ProtoContract()]
        public class ProcessingBankTransactionsPeriodSettings : global::ProtoBuf.IExtensible
        {
            private global::ProtoBuf.IExtension __pbn__extensionData;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
                => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

            /// <summary>
            /// Read-only list created with the object, appended to on deserialization.
            /// </summary>
            private readonly global::System.Collections.Generic.List<ProcessingBankTransactionsPeriodEntry> _processingBankTransactionsPeriodEntries = new global::System.Collections.Generic.List<ProcessingBankTransactionsPeriodEntry>();
            [global::ProtoBuf.ProtoMember(1, Name=@"processing_bank_transactions_period_entry")]
            public global::System.Collections.Generic.List<ProcessingBankTransactionsPeriodEntry> ProcessingBankTransactionsPeriodEntries
            {
                get { return _processingBankTransactionsPeriodEntries; }
            }

            [global::ProtoBuf.ProtoContract()]
            public class ProcessingBankTransactionsPeriodEntry : global::ProtoBuf.IExtensible
            {
                private global::ProtoBuf.IExtension __pbn__extensionData;
                global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
                    => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

                /// <summary>
                /// Uses the same numbering as the three other enums under tags 10, 11 and 13.
                /// </summary>
                [global::ProtoBuf.ProtoContract()]
                public enum ProcessingBankTransactionsPeriod
                {
                    [global::ProtoBuf.ProtoEnum(Name = @"NOT_SET")]
                    NotSet = 0,
                    [global::ProtoBuf.ProtoEnum(Name = @"WEEKLY")]
                    Weekly = 1,
                    [global::ProtoBuf.ProtoEnum(Name = @"BI_WEEKLY")]
                    BiWeekly = 2,
                    [global::ProtoBuf.ProtoEnum(Name = @"MONTHLY")]
                    Monthly = 3,
                    [global::ProtoBuf.ProtoEnum(Name = @"QUARTERLY")]
                    Quarterly = 4,
                    [global::ProtoBuf.ProtoEnum(Name = @"YEARLY")]
                    Yearly = 5,
                }

                [global::ProtoBuf.ProtoMember(1, Name=@"from")]
                public LocalDate From { get;set; }

                [global::ProtoBuf.ProtoMember(2)]
                public eldetec.cpm.api.proto3.frameNl.BusinessYearNl.ProcessingBankTransactionsPeriodSettings.ProcessingBankTransactionsPeriodEntry.ProcessingBankTransactionsPeriod processing_bank_transactions_period { get;set; }
            }

        }

        /// <summary>
        /// Tag 13, the last settings group; its member name starts with cash_book rather than
        /// processing, but its layout matches the groups at tags 10 to 12.
        /// </summary>
        [global::ProtoBuf.ProtoContract()]
        public class CashBookProcessingPeriodSettings : global::ProtoBuf.IExtensible
        {
            private global::ProtoBuf.IExtension __pbn__extensionData;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
                => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

            /// <summary>
            /// Read-only list, never null; callers add entries instead of assigning a new list.
            /// </summary>
            private readonly global::System.Collections.Generic.List<CashBookProcessingPeriodEntry> _cashBookProcessingPeriodEntries = new global::System.Collections.Generic.List<CashBookProcessingPeriodEntry>();
            [global::ProtoBuf.ProtoMember(1, Name=@"cash_book_processing_period_entry")]
            public global::System.Collections.Generic.List<CashBookProcessingPeriodEntry> CashBookProcessingPeriodEntries
            {
                get { return _cashBookProcessingPeriodEntries; }
            }

            [global::ProtoBuf.ProtoContract()]
            public class CashBookProcessingPeriodEntry : global::ProtoBuf.IExtensible
            {
                private global::ProtoBuf.IExtension __pbn__extensionData;
                global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
                    => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

                /// <summary>
                /// Same numbering as the incoming-invoice, outgoing-invoice and bank-transaction
                /// enums.
                /// </summary>
                [global::ProtoBuf.ProtoContract()]
                public enum CashBookProcessingPeriod
                {
                    [global::ProtoBuf.ProtoEnum(Name = @"NOT_SET")]
                    NotSet = 0,
                    [global::ProtoBuf.ProtoEnum(Name = @"WEEKLY")]
                    Weekly = 1,
                    [global::ProtoBuf.ProtoEnum(Name = @"BI_WEEKLY")]
                    BiWeekly = 2,
                    [global::ProtoBuf.ProtoEnum(Name = @"MONTHLY")]
                    Monthly = 3,
                    [global::ProtoBuf.ProtoEnum(Name = @"QUARTERLY")]
                    Quarterly = 4,
                    [global::ProtoBuf.ProtoEnum(Name = @"YEARLY")]
                    Yearly = 5,
                }

                [global::ProtoBuf.ProtoMember(1, Name=@"from")]
                public LocalDate From { get;set; }

                /// <summary>
                /// Tag 2 inside the entry; tag numbers restart at 1 in every nested message, so
                /// they are independent of the tags on the business-year message.
                /// </summary>
                [global::ProtoBuf.ProtoMember(2)]
                public eldetec.cpm.api.proto3.frameNl.BusinessYearNl.CashBookProcessingPeriodSettings.CashBookProcessingPeriodEntry.CashBookProcessingPeriod cash_book_processing_period { get;set; }
            }

        }

    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
