/*
 * Defines plain enumerations without explicit values, so each member is numbered by its position
 * from 0 and the first member is the default of its type. Enum.ToString and Enum.Parse use these
 * exact upper snake case spellings, so renaming or reordering members changes the text or number a
 * value maps to.
 */
namespace Common.Business.Global.Elster.VdbVvw.Models
{
    /// <summary>
    /// Its only named member, MERKBLATT_VOLLMACHTEN_STEUERSACHEN, is 0 and therefore also the
    /// default value.
    /// </summary>
    public enum BlankDocumentId
    {
        MERKBLATT_VOLLMACHTEN_STEUERSACHEN
    }

    public enum CategoryType
    {
        DRAFT,
        TRANSMITTED,
        ERROR
    }

    public enum ChamberType
    {
        CHAMBER_OF_TAX_CONSULTANTS,
        CHAMBER_OF_PUBLIC_ACCOUNTANTS,
        BAR_ASSOCIATION
    }

    public enum ContentNodeType
    {
        BOLD,
        LINE_BREAK,
        LINK,
        LIST,
        LIST_ITEM,
        PARAGRAPH,
        TEXT
    }

    public enum ContractDocumentType
    {
        NDA,
        DATA_PROCESSING_AGREEMENT,
        DATA_PROCESSING_AGREEMENT_REGISTERED_MAIL,
        USER_AGREEMENT,
        USER_AGREEMENT_BSTBK,
        SEPA,
        SEPA_BSTBK
    }

    /// <summary>
    /// Sixteen members in alphabetical order, from BB as 0 through TH as 15.
    /// </summary>
    public enum FederalStateShortCode
    {
        BB,
        BE,
        BW,
        BY,
        HB,
        HE,
        HH,
        MV,
        NI,
        NW,
        RP,
        SH,
        SL,
        SN,
        ST,
        TH
    }

    public enum FurtherAddressType
    {
        POSTOFFICEBOX,
        MAJORCUSTOMER
    }

    public enum InfoDialogMessageType
    {
        INFO,
        WARNING
    }

    public enum LoginType
    {
        SMARTCARD,
        ELECTRONIC_ID
    }

    /// <summary>
    /// The default value is BY_POST (0), not NOT_SPECIFIED, which is 2.
    /// </summary>
    public enum NotificationType
    {
        BY_POST,
        DIGITAL,
        NOT_SPECIFIED,
        TO_BE_CONFIRMED
    }

    public enum PoaCsvDocumentId
    {
        TABLE
    }

    /// <summary>
    /// The default is NO (0), and IN_VALIDATION is 2.
    /// </summary>
    public enum PrepopulatedTaxReturnRetrieval
    {
        NO,
        YES,
        IN_VALIDATION
    }

    public enum SortDirection
    {
        ASC,
        DESC
    }

    /// <summary>
    /// YES comes first here, unlike PrepopulatedTaxReturnRetrieval, so YES is 0 and the default
    /// while NO is 1.
    /// </summary>
    public enum TaxAccountRetrievalType
    {
        YES,
        NO,
        EXPIRED,
        NO_STATUS
    }

    public enum TaxNumberSource
    {
        MANUALLY,
        IMPORT,
        TAX_OFFICE
    }

    public enum TaxPoaSort
    {
        DELEGATED_AUTHORITIES,
        TAX_ACCOUNT_RETRIEVAL,
        MANDATOR_NR,
        TAX_ID,
        PREPOPULATED_TAX_RETURN_CALL,
        NOTIFICATION_TYPE,
        NAME,
        STATUS,
        ECONOMY_ID
    }

    /// <summary>
    /// MARKED_FOR_TRANSMISSION is 0 and the default, and MARKED_FOR_DELETION is 9.
    /// </summary>
    public enum TaxPoaStatus
    {
        MARKED_FOR_TRANSMISSION,
        NOT_TRANSMITTABLE,
        TRANSMITTABLE,
        CREATION_REJECTED,
        REJECTED,
        CANCELLED,
        PARTIALLY_VALID,
        SUCCESSFULLY_TRANSMITTED,
        MARKED_FOR_RETRANSMISSION,
        MARKED_FOR_DELETION
    }

    /// <summary>
    /// Nineteen members numbered 0 to 18, ending with RETRIEVAL_OF_TAX_DATA as 18.
    /// </summary>
    public enum TaxPowerOfAttorneyExclusion
    {
        INCOME_TAX,
        VALUE_ADDED_TAX,
        TRADE_TAX,
        DETERMINATION_PROCEDURE,
        CORPORATE_INCOME_TAX,
        WAGE_TAX,
        REAL_ESTATE_TAX,
        REAL_ESTATE_TRANSFER_TAX,
        MINIMUM_TAX,
        INHERITANCE_AND_GIFT_TAX,
        PRELIMINARY_VALUE_ADDED_TAX_RETURN_PROCEDURE,
        WAGE_TAX_REDUCTION_PROCEDURE,
        INVESTMENT_SUBSIDY,
        ASSESSMENT_PROCEDURE,
        COLLECTION_PROCEDURE,
        REPRESENTATION_IN_OUT_OF_COURT_PROCEEDINGS,
        REPRESENTATION_IN_TAX_COURT_PROCEEDINGS,
        REPRESENTATION_IN_PROCEEDINGS_RELATING_TO_CRIMINAL_LAW_AND_ADMINISTRATIVE_FINES_TAX,
        RETRIEVAL_OF_TAX_DATA
    }

    public enum UserType
    {
        AUTHORIZED_REPRESENTATIVE,
        EMPLOYEE
    }
}
