/*
 * Protobuf-net contracts for the German block of a frame. FrameDe carries the on-premise flag and
 * a FiscalYear and a CalendarYear. FiscalYear holds the bookkeeping periods and the annual
 * accounts settings. CalendarYear holds the periods of the recurring tax work. Each period list
 * holds entries made of a period enum and the date the entry applies from. Only the field numbers
 * shape the binary form, so a writer and a reader must agree on them. Nothing in these classes
 * checks the values.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace eldetec.cpm.api.proto3.frameDe
{
  /// <summary>
  /// The German block of a frame: a frame is either a fiscal year or a calendar year.
  /// </summary>
  [global::ProtoBuf.ProtoContract()]
  public class FrameDe : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Protobuf-net stores fields it does not know here and writes them back on serialization, so a
    /// message from a newer writer can pass through this contract without losing them.
    /// </summary>
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    /// <summary>
    /// True for a frame the service keeps that the on-premise data does not have.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name = @"missing_in_on_premise")]
    public bool MissingInOnPremise { get; set; }

    /// <summary>
    /// Fields 2 and 3 are separate members, so the contract does not make them exclusive; a message
    /// may carry both or neither, and an absent one reads back as null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name = @"fiscal_year")]
    public FiscalYear FiscalYear { get; set; }

    [global::ProtoBuf.ProtoMember(3, Name = @"calendar_year")]
    public CalendarYear CalendarYear { get; set; }
  }

  [global::ProtoBuf.ProtoContract()]
  public class FiscalYear : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    /// <summary>
    /// No Name is given here, and the binary form depends only on the number 1.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1)]
    public BookkeepingSettings bookkeeping_settings { get; set; }

    [global::ProtoBuf.ProtoMember(2)]
    public AnnualAccountsSettings annual_accounts_settings { get; set; }

    /// <summary>
    /// This enum is declared inside FiscalYear but is used by
    /// AnnualAccountsSettings.TypeOfAnnualAccounts; an absent field decodes to 0, so a missing type
    /// reads as AnnualAccountTypeUnspecified.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public enum AnnualAccountsType
    {
      [global::ProtoBuf.ProtoEnum(Name = @"ANNUAL_ACCOUNT_TYPE_UNSPECIFIED")]
      AnnualAccountTypeUnspecified = 0,
      [global::ProtoBuf.ProtoEnum(Name = @"ANNUAL_ACCOUNT_TYPE_TRADE_N_TAX_BALANCE")]
      AnnualAccountTypeTradeNTaxBalance = 1,
      [global::ProtoBuf.ProtoEnum(Name = @"ANNUAL_ACCOUNT_TYPE_CASH_BASIS")]
      AnnualAccountTypeCashBasis = 2,
    }

    /// <summary>
    /// The periods in which bookkeeping is done, each valid from its date on.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class BookkeepingSettings : global::ProtoBuf.IExtensible
    {
      private global::ProtoBuf.IExtension __pbn__extensionData;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

      /// <summary>
      /// The list has only a getter, so the deserializer appends into this instance; it is never
      /// null, it is empty when no entries came, and it keeps wire order without sorting or
      /// checking the From dates.
      /// </summary>
      [global::ProtoBuf.ProtoMember(1, Name = @"bookkeeping_periods")]
      public global::System.Collections.Generic.List<BookkeepingPeriodEntry> BookkeepingPeriods { get; } = new global::System.Collections.Generic.List<BookkeepingPeriodEntry>();

      [global::ProtoBuf.ProtoContract()]
      public class BookkeepingPeriodEntry : global::ProtoBuf.IExtensible
      {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoContract()]
        public enum BookkeepingPeriod
        {
          [global::ProtoBuf.ProtoEnum(Name = @"UNSPECIFIED")]
          Unspecified = 0,
          [global::ProtoBuf.ProtoEnum(Name = @"MONTHLY")]
          Monthly = 1,
          [global::ProtoBuf.ProtoEnum(Name = @"QUARTERLY")]
          Quarterly = 2,
          [global::ProtoBuf.ProtoEnum(Name = @"YEARLY")]
          Yearly = 3,
        }

        /// <summary>
        /// An absent field reads back as 0, which is Unspecified.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"bookkeeping_period")]
        public BookkeepingPeriod bookkeepingPeriod { get; set; }

        /// <summary>
        /// This is null when the field is absent; the text inside is not parsed or checked here.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"from")]
        public eldetec.cpm.api.proto3.LocalDate From { get; set; }
      }
    }

    [global::ProtoBuf.ProtoContract()]
    public class AnnualAccountsSettings : global::ProtoBuf.IExtensible
    {
      private global::ProtoBuf.IExtension __pbn__extensionData;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

      /// <summary>
      /// The deadline for drawing up the annual accounts (Aufstellungsfrist).
      /// </summary>
      [global::ProtoBuf.ProtoContract()]
      public enum AnnualAccountsDeadline
      {
        /// <summary>
        /// NoDeadline is the zero value, so an absent field and an explicit "no deadline" read back
        /// the same.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"NO_DEADLINE")]
        NoDeadline = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"THREE_MONTHS")]
        ThreeMonths = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"SIX_MONTHS")]
        SixMonths = 2,
      }

      [global::ProtoBuf.ProtoMember(1)]
      public AnnualAccountsDeadline annual_accounts_deadline { get; set; }

      [global::ProtoBuf.ProtoMember(2, Name = @"type_of_annual_accounts")]
      public AnnualAccountsType TypeOfAnnualAccounts { get; set; }
    }
  }

  [global::ProtoBuf.ProtoContract()]
  public class CalendarYear : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    /// <summary>
    /// This is null when field 1 is absent, in which case there are no tax periods to read.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1)]
    public RecurringTaxConsultingSettings recurring_tax_consulting_settings { get; set; }

    /// <summary>
    /// The periods of the recurring tax work (advance returns), each valid from its date on.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class RecurringTaxConsultingSettings : global::ProtoBuf.IExtensible
    {
      private global::ProtoBuf.IExtension __pbn__extensionData;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

      /// <summary>
      /// Like the bookkeeping periods, this getter-only list is filled by appending, is empty
      /// rather than null without entries, and keeps wire order.
      /// </summary>
      [global::ProtoBuf.ProtoMember(1, Name = @"tax_consulting_period_list")]
      public global::System.Collections.Generic.List<TaxConsultingPeriodEntry> TaxConsultingPeriodLists { get; } = new global::System.Collections.Generic.List<TaxConsultingPeriodEntry>();

      [global::ProtoBuf.ProtoContract()]
      public class TaxConsultingPeriodEntry : global::ProtoBuf.IExtensible
      {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoContract()]
        public enum TaxConsultingPeriod
        {
          [global::ProtoBuf.ProtoEnum(Name = @"UNSPECIFIED")]
          Unspecified = 0,
          [global::ProtoBuf.ProtoEnum(Name = @"MONTHLY")]
          Monthly = 1,
          [global::ProtoBuf.ProtoEnum(Name = @"QUARTERLY")]
          Quarterly = 2,
          [global::ProtoBuf.ProtoEnum(Name = @"YEARLY")]
          Yearly = 3,
        }

        /// <summary>
        /// Zero is Unspecified, which is also what an absent field yields.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1)]
        public TaxConsultingPeriod tax_consulting_period { get; set; }

        [global::ProtoBuf.ProtoMember(2, Name = @"from")]
        public eldetec.cpm.api.proto3.LocalDate From { get; set; }
      }
    }
  }
}
