using System.Collections.Generic;
using Newtonsoft.Json;

namespace Common.Business.Global.Elster.VdbVvw.Models;

/// <summary>
/// The custom converter chooses the concrete subclass, using mandatorType as the discriminator,
/// since an abstract type cannot be created directly.
/// </summary>
[JsonConverter(typeof(BaseMandatorConverter))]
public abstract class BaseMandator
{
    /// <summary>
    ///     Discriminant property indicating the subtype of Mandator that's being transmitted
    /// </summary>
    [JsonProperty("mandatorType")]
    public string? MandatorType { get; set; }

    /// <summary>
    ///     The mandator number assigned in the tax consulting organization
    /// </summary>
    [JsonProperty("mandatorNumberInOrganization")]
    public int? MandatorNumberInOrganization { get; set; }

    /// <summary>
    ///     The mandator's tax-consulting economy ID
    /// </summary>
    /// <example>eSteuerberater-67a14954-54180694</example>
    [JsonProperty("economyId")]
    public string? EconomyId { get; set; }
}

/// <summary>
/// A natural person as client, identified by name, date of birth and tax ID.
/// </summary>
public class NaturalMandator : BaseMandator
{
    /// <summary>
    ///     The mandator's first name
    /// </summary>
    [JsonProperty("firstname")]
    public string? Firstname { get; set; }

    /// <summary>
    ///     The mandator's last name
    /// </summary>
    [JsonProperty("lastname")]
    public string? Lastname { get; set; }

    /// <summary>
    ///     The mandator's title
    /// </summary>
    [JsonProperty("title")]
    public string? Title { get; set; }

    /// <summary>
    ///     The mandator's date of birth
    /// </summary>
    [JsonProperty("dateOfBirth")]
    public PartialDate? DateOfBirth { get; set; }

    /// <summary>
    ///     The mandator's tax-ID
    /// </summary>
    /// <example>25 765 234 987</example>
    [JsonProperty("taxId")]
    public string? TaxId { get; set; }
}

/// <summary>
/// A company as client, identified by name and VAT ID.
/// </summary>
public class CompanyMandator : BaseMandator
{
    /// <summary>
    ///     The mandator's company name
    /// </summary>
    [JsonProperty("companyName")]
    public string? CompanyName { get; set; }

    /// <summary>
    ///     The mandator's VAT-ID
    /// </summary>
    /// <example>DE 235 985 456</example>
    [JsonProperty("vatId")]
    public string? VatId { get; set; }
}

/// <summary>
/// Fields that may change on an already transmitted natural-person client; there is no tax ID or
/// birth date.
/// </summary>
public class UpdateTransmittedNaturalMandator : BaseMandator
{
    /// <summary>
    ///     The transmitted mandator's updated first name
    /// </summary>
    [JsonProperty("firstname")]
    public string? Firstname { get; set; }

    /// <summary>
    ///     The transmitted mandator's updated last name
    /// </summary>
    [JsonProperty("lastname")]
    public string? Lastname { get; set; }

    /// <summary>
    ///     The transmitted mandator's updated title
    /// </summary>
    [JsonProperty("title")]
    public string? Title { get; set; }
}

/// <summary>
/// Adds nothing beyond the base fields, so updating a transmitted company only sends mandatorType,
/// number and economy ID.
/// </summary>
public class UpdateTransmittedCompanyMandator : BaseMandator
{
}






/// <summary>
/// The tax office is a non-nullable int, so an unset value serializes as 0 instead of being left
/// out.
/// </summary>
public class NewTaxNumberData
{
    /// <summary>
    ///     Financial office the tax number belongs to
    /// </summary>
    /// <example>1161</example>
    [JsonProperty("taxOfficeId")]
    public int TaxOfficeId { get; set; }

    /// <summary>
    ///     Tax number
    /// </summary>
    /// <example>0123456789</example>
    [JsonProperty("taxNumber")]
    public string? TaxNumber { get; set; }
}

/// <summary>
/// Same shape as NewTaxNumberData, kept as its own type per operation.
/// </summary>
public class UpdateTaxNumberData
{
    /// <summary>
    ///     Financial office the tax number belongs to
    /// </summary>
    /// <example>1161</example>
    [JsonProperty("taxOfficeId")]
    public int TaxOfficeId { get; set; }

    /// <summary>
    ///     Tax number
    /// </summary>
    /// <example>0123456789</example>
    [JsonProperty("taxNumber")]
    public string? TaxNumber { get; set; }
}

/// <summary>
/// Same shape again, used inside UpdateTransmittedTaxPowerOfAttorney.
/// </summary>
public class UpdateTransmittedTaxNumberData
{
    /// <summary>
    ///     Financial office the tax number belongs to
    /// </summary>
    /// <example>1161</example>
    [JsonProperty("taxOfficeId")]
    public int TaxOfficeId { get; set; }

    /// <summary>
    ///     Tax number
    /// </summary>
    /// <example>0123456789</example>
    [JsonProperty("taxNumber")]
    public string? TaxNumber { get; set; }
}

/// <summary>
/// A tax number as the service returns it, with the status of the power of attorney behind it.
/// </summary>
public class TaxNumberData
{
    /// <summary>
    ///     Tax number
    /// </summary>
    /// <example>0123456789</example>
    [JsonProperty("taxNumber")]
    public string? TaxNumber { get; set; }

    /// <summary>
    ///     Verbose status text of the underlying power of attorney
    /// </summary>
    [JsonProperty("statusText")]
    public string? StatusText { get; set; }

    /// <summary>
    ///     The underlying power of attorney's value of Tax account retrieval
    /// </summary>
    [JsonProperty("taxAccountRetrievalStatus")]
    public TaxAccountRetrievalType TaxAccountRetrievalStatus { get; set; }

    /// <summary>
    ///     Financial office the tax number belongs to
    /// </summary>
    /// <example>1161</example>
    [JsonProperty("taxOfficeId")]
    public int TaxOfficeId { get; set; }

    /// <summary>
    /// Where this tax number came from.
    /// </summary>
    [JsonProperty("source")]
    public TaxNumberSource Source { get; set; }
}

/// <summary>
/// Both acceptance flags are non-nullable and are always sent; the digital flag and address ID are
/// left out of requests only when null, subject to serializer settings.
/// </summary>
public class TaxPoaAnnouncementScope
{
    /// <summary>
    ///     Whether taxpayer authorizes to speak about his/her taxes with the tax consultant.
    /// </summary>
    [JsonProperty("acceptanceOfTaxAssessmentNotices")]
    public bool AcceptanceOfTaxAssessmentNotices { get; set; }

    /// <summary>
    ///     Whether taxpayer authorizes to speak about his/her taxes with the tax consultant.
    /// </summary>
    [JsonProperty("acceptanceOfEnforcementNotices")]
    public bool AcceptanceOfEnforcementNotices { get; set; }

    /// <summary>
    ///     Whether digital power of attorney is enabled
    /// </summary>
    [JsonProperty("digitalAnnouncementEnabled")]
    public bool? DigitalAnnouncementEnabled { get; set; }

    /// <summary>
    ///     Announcement address ID to be used for power of attorney transmission;
    /// </summary>
    [JsonProperty("announcementAddressId")]
    public int? AnnouncementAddressId { get; set; }
}

/// <summary>
/// Both values are plain strings; this class does not check the date format.
/// </summary>
public class Signature
{
    [JsonProperty("city")]
    public string City { get; set; }

    [JsonProperty("date")]
    public string Date { get; set; }
}

/// <summary>
/// When EndYear is null, no end year is sent, e.g. 2024 with no end.
/// </summary>
public class ValidityPeriod
{
    /// <summary>
    ///     Beginning year for validity period
    /// </summary>
    /// <example>2024</example>
    [JsonProperty("startYear")]
    public int StartYear { get; set; }

    /// <summary>
    ///     End year for validity period
    /// </summary>
    /// <example>2028</example>
    [JsonProperty("endYear")]
    public int? EndYear { get; set; }
}

/// <summary>
///     Matching announcement address format for the select2 dropdown
/// </summary>
public class BaseAnnouncementAddress
{
    /// <summary>
    /// Optional alternative address such as a post office box or a major-customer address.
    /// </summary>
    [JsonProperty("furtherAddress")]
    public BaseFurtherAddress FurtherAddress { get; set; }

    [JsonProperty("postalCode")]
    public string PostalCode { get; set; }

    [JsonProperty("countryCode")]
    public string CountryCode { get; set; }
}

/// <summary>
/// Base contact details that web requests use; OrgContactDetail adds phone and fax.
/// </summary>
public class WebOrgContactDetail
{
    /// <summary>
    ///     Email address to send power of attorney payload
    /// </summary>
    [JsonProperty("emailAddress")]
    public string EmailAddress { get; set; }

    /// <summary>
    ///     Email address to send digital power of attorney payload
    /// </summary>
    [JsonProperty("emailAddressDigital")]
    public string? EmailAddressDigital { get; set; }

    /// <summary>
    ///     E-mail domain
    /// </summary>
    [JsonProperty("domain")]
    public string Domain { get; set; }
}

/// <summary>
/// Adds phone and fax to the web contact details.
/// </summary>
public class OrgContactDetail : WebOrgContactDetail
{
    /// <summary>
    ///     Phone number
    /// </summary>
    [JsonProperty("phoneNumber")]
    public string? PhoneNumber { get; set; }

    /// <summary>
    ///     Fax number
    /// </summary>
    [JsonProperty("faxNumber")]
    public string? FaxNumber { get; set; }
}

/// <summary>
/// An address the service returns; Id is the value that announcementAddressId fields point to.
/// </summary>
public class AnnouncementAddress : BaseAnnouncementAddress
{
    [JsonProperty("id")]
    public int Id { get; set; }

    [JsonProperty("shortAddressStreet")]
    public string ShortAddressStreet { get; set; }

    [JsonProperty("shortCity")]
    public string ShortCity { get; set; }

    [JsonProperty("orgContactDetail")]
    public OrgContactDetail OrgContactDetail { get; set; }
}

/// <summary>
/// Wrapper for the JSON property "announcementAddresses".
/// </summary>
public class AnnouncementAddresses
{
    /// <summary>
    ///     Available announcement addresses
    /// </summary>
    [JsonProperty("announcementAddresses")]
    public List<AnnouncementAddress> Addresses { get; set; }
}






/// <summary>
/// Postal codes are strings so leading zeros are kept, e.g. 04109.
/// </summary>
public class BaseFurtherAddress
{
    /// <summary>
    ///     Postal Code
    /// </summary>
    /// <example>04109</example>
    [JsonProperty("postalCode")]
    public string PostalCode { get; set; }

    /// <summary>
    ///     City
    /// </summary>
    /// <example>Leipzig</example>
    [JsonProperty("city")]
    public string City { get; set; }
}

/// <summary>
/// The type is not preset here, unlike MajorCustomerFurtherAddress, so it must be set to
/// POSTOFFICEBOX explicitly.
/// </summary>
public class PostOfficeBoxFurtherAddress : BaseFurtherAddress
{
    /// <summary>
    ///     Post office box furtherAddressType
    /// </summary>
    /// <example>POSTOFFICEBOX</example>
    [JsonProperty("furtherAddressType")]
    public FurtherAddressType FurtherAddressType { get; set; }

    /// <summary>
    ///     Post office box
    /// </summary>
    /// <example>123512</example>
    [JsonProperty("postOfficeBox")]
    public string PostOfficeBox { get; set; }
}

/// <summary>
/// Preset to MAJORCUSTOMER, so a new instance already has the right type.
/// </summary>
public class MajorCustomerFurtherAddress : BaseFurtherAddress
{
    [JsonProperty("furtherAddressType")]
    public FurtherAddressType FurtherAddressType { get; set; } = FurtherAddressType.MAJORCUSTOMER;
}

/// <summary>
/// Fields shared by create, update and read models. Each subclass declares its own Mandator and
/// TaxNumbers because the element types differ.
/// </summary>
public abstract class BaseTaxPowerOfAttorney
{
    /// <summary>
    ///     Announcement scope
    /// </summary>
    [JsonProperty("announcementScope")]
    public TaxPoaAnnouncementScope AnnouncementScope { get; set; }

    /// <summary>
    ///     Shows wether the power of attorney includes delegated authorities
    /// </summary>
    [JsonProperty("delegatedAuthorities")]
    public bool DelegatedAuthorities { get; set; }

    /// <summary>
    ///     Shows wether the previous authorization shall be deleted and the power of attorney shall be handled as a new one.
    /// </summary>
    [JsonProperty("deleteCurrentAuthorizations")]
    public bool DeleteCurrentAuthorizations { get; set; }

    /// <summary>
    ///     Interest groups that are explicitly excluded from this power of attorney. Only processed if the delegatedAuthorities flag is set to true
    /// </summary>
    [JsonProperty("exclusions")]
    public List<TaxPowerOfAttorneyExclusion>? Exclusions { get; set; }

    /// <summary>
    ///     Signature
    /// </summary>
    [JsonProperty("signature")]
    public Signature Signature { get; set; }

    /// <summary>
    /// When true, the client allows data retrieval without restriction.
    /// </summary>
    [JsonProperty("unrestrictedDataRetrievalAllowed")]
    public bool UnrestrictedDataRetrievalAllowed { get; set; }

    /// <summary>
    ///     Validity period for power of attorney
    /// </summary>
    [JsonProperty("validityPeriod")]
    public ValidityPeriod? ValidityPeriod { get; set; }
}

/// <summary>
/// Request body for creating a power of attorney; Mandator must be a concrete subtype so the
/// converter can write it.
/// </summary>
public class NewTaxPowerOfAttorney : BaseTaxPowerOfAttorney
{
    /// <summary>
    ///     Mandator data
    /// </summary>
    [JsonProperty("mandator")]
    public BaseMandator Mandator { get; set; }

    /// <summary>
    ///     Tax numbers that shall be authorized
    /// </summary>
    [JsonProperty("taxNumbers")]
    public List<NewTaxNumberData> TaxNumbers { get; set; }
}

/// <summary>
/// Request body for editing a power of attorney that has not yet been transmitted.
/// </summary>
public class UpdateTaxPowerOfAttorney : BaseTaxPowerOfAttorney
{
    /// <summary>
    ///     Mandator data
    /// </summary>
    [JsonProperty("mandator")]
    public BaseMandator Mandator { get; set; }

    [JsonProperty("taxNumbers")]
    public List<UpdateTaxNumberData> TaxNumbers { get; set; }
}

/// <summary>
/// A power of attorney as the service returns it, including ID, status and transmission data.
/// </summary>
public class TaxPowerOfAttorney : BaseTaxPowerOfAttorney
{
    /// <summary>
    ///     ID of power of attorney
    /// </summary>
    /// <example>8246</example>
    [JsonProperty("id")]
    public int Id { get; set; }

    /// <summary>
    ///     Organization ID of power of attorney
    /// </summary>
    /// <example>8246</example>
    [JsonProperty("organizationId")]
    public int OrganizationId { get; set; }

    /// <summary>
    ///     Mandator data
    /// </summary>
    [JsonProperty("mandator")]
    public BaseMandator Mandator { get; set; }

    /// <summary>
    ///     Indicates if a call to the prepopulated tax return has been initiated
    /// </summary>
    [JsonProperty("prepopulatedTaxReturnCall")]
    public PrepopulatedTaxReturnRetrieval? PrepopulatedTaxReturnCall { get; set; }

    /// <summary>
    /// Each entry carries its own status and its source.
    /// </summary>
    [JsonProperty("taxNumbers")]
    public List<TaxNumberData> TaxNumbers { get; set; }

    /// <summary>
    /// Machine-readable status; StatusText is the readable form.
    /// </summary>
    [JsonProperty("status")]
    public TaxPoaStatus Status { get; set; }

    [JsonProperty("statusText")]
    public string? StatusText { get; set; }

    /// <summary>
    ///     ISO 8601 date of transmission if available
    /// </summary>
    [JsonProperty("transmissionDate")]
    public string? TransmissionDate { get; set; }

    /// <summary>
    /// Reference number; it may be null.
    /// </summary>
    [JsonProperty("referenceNumber")]
    public string? ReferenceNumber { get; set; }
}

/// <summary>
/// One page of search results. TotalElements is a long while the page values are ints, e.g. 25
/// elements at size 10 gives 3 pages.
/// </summary>
public class TaxPowerOfAttorneyList
{
    /// <summary>
    ///     Tax powers of attorney list
    /// </summary>
    [JsonProperty("taxPowersOfAttorney")]
    public List<TaxPowerOfAttorney> TaxPowersOfAttorney { get; set; }

    /// <summary>
    ///     Total power of attorney count
    /// </summary>
    [JsonProperty("totalElements")]
    public long TotalElements { get; set; }

    /// <summary>
    ///     Total amount of pages
    /// </summary>
    [JsonProperty("totalPages")]
    public int TotalPages { get; set; }

    /// <summary>
    ///     Current page number
    /// </summary>
    [JsonProperty("currentPage")]
    public int CurrentPage { get; set; }
}

/// <summary>
/// Nullable fields, so the update can leave out the part that does not change.
/// </summary>
public class UpdateTransmittedDigitalAnnouncement
{
    /// <summary>
    ///     Whether digital power of attorney is enabled
    /// </summary>
    [JsonProperty("digitalAnnouncementEnabled")]
    public bool? DigitalAnnouncementEnabled { get; set; }

    /// <summary>
    ///     Announcement address ID to be used for power of attorney transmission;
    /// </summary>
    [JsonProperty("announcementAddressId")]
    public int? AnnouncementAddressId { get; set; }
}

/// <summary>
/// Changes to an already transmitted power of attorney: tax numbers, client data and digital
/// announcement.
/// </summary>
public class UpdateTransmittedTaxPowerOfAttorney
{
    [JsonProperty("taxNumbers")]
    public List<UpdateTransmittedTaxNumberData>? TaxNumbers { get; set; }

    /// <summary>
    ///     Mandator data
    /// </summary>
    [JsonProperty("mandator")]
    public BaseMandator Mandator { get; set; }

    [JsonProperty("updateDigitalAnnouncement")]
    public UpdateTransmittedDigitalAnnouncement? UpdateDigitalAnnouncement { get; set; }
}

/// <summary>
/// Every filter is nullable; null means the filter does not apply.
/// </summary>
public class TaxPowersOfAttorneyFilter
{
    /// <summary>
    ///     Filter by delegated authority allowed
    /// </summary>
    [JsonProperty("delegatedAuthorityAllowed")]
    public bool? DelegatedAuthorityAllowed { get; set; }

    /// <summary>
    /// Filter by the tax account retrieval value.
    /// </summary>
    [JsonProperty("taxAccountRetrieval")] public TaxAccountRetrievalType? TaxAccountRetrieval { get; set; }

    /// <summary>
    ///     Filter by tax ID prefix
    /// </summary>
    [JsonProperty("taxIdPrefix")]
    public string? TaxIdPrefix { get; set; }

    /// <summary>
    ///     Filter by mandator number (e.g &apos;400&apos;)
    /// </summary>
    [JsonProperty("mandatorNumberPrefix")]
    public int? MandatorNumberPrefix { get; set; }

    /// <summary>
    ///     Filter by tax number (e.g. &apos;111/222/3333&apos;)
    /// </summary>
    [JsonProperty("taxNumberPrefix")]
    public string? TaxNumberPrefix { get; set; }

    /// <summary>
    ///     Filter by notification type (e.g physical, digital, any)
    /// </summary>
    [JsonProperty("notificationType")]
    public NotificationType? NotificationType { get; set; }

    /// <summary>
    ///     Filter by the presence of an assigned announcement address
    /// </summary>
    [JsonProperty("hasAnnouncementAddress")]
    public bool? HasAnnouncementAddress { get; set; }

    /// <summary>
    ///     Filter by announcement address ID
    /// </summary>
    [JsonProperty("announcementAddressId")]
    public int? AnnouncementAddressId { get; set; }

    /// <summary>
    ///     Search by based in elements (search term in mandator name, tax ID and mandator number &amp; email address or full tax number notation with &apos;/&apos; as separator)
    /// </summary>
    [JsonProperty("searchTerm")]
    public string? SearchTerm { get; set; }

    /// <summary>
    ///     Filter by a zoned date time string
    /// </summary>
    [JsonProperty("modifiedSince")]
    public string? ModifiedSince { get; set; }
}

/// <summary>
/// Page size defaults to 10. Page starts at 0, so a new instance asks for the first page under
/// 0-based paging.
/// </summary>
public class SearchTaxPowersOfAttorneyRequest : TaxPowersOfAttorneyFilter
{
    /// <summary>
    ///     Number of results per page
    /// </summary>
    [JsonProperty("size")]
    public int Size { get; set; } = 10;

    /// <summary>
    ///     Index of fetched page
    /// </summary>
    [JsonProperty("page")]
    public int Page { get; set; }

    /// <summary>
    ///     Sort value for results
    /// </summary>
    [JsonProperty("sort")]
    public TaxPoaSort? Sort { get; set; }

    /// <summary>
    ///     Sort direction
    /// </summary>
    [JsonProperty("sortDirection")]
    public SortDirection SortDirection { get; set; }

    /// <summary>
    ///     Shows all power of attorney according to category
    /// </summary>
    [JsonProperty("category")]
    public CategoryType? Category { get; set; }
}

/// <summary>
/// Same filters without paging or sorting, used to fetch the category counts.
/// </summary>
public class SearchTaxPowersOfAttorneyCountRequest : TaxPowersOfAttorneyFilter
{
}

/// <summary>
/// Number of matches in each category.
/// </summary>
public class TaxPoaCategoryCount
{
    [JsonProperty("draftCount")]
    public long DraftCount { get; set; }

    [JsonProperty("transmittedCount")]
    public long TransmittedCount { get; set; }

    [JsonProperty("errorCount")]
    public long ErrorCount { get; set; }
}

/// <summary>
/// The IDs of the powers of attorney that a bulk action applies to.
/// </summary>
public class BulkActionSelectionBase
{
    /// <summary>
    ///     Selection of tax power of attorney ids to be acted on
    /// </summary>
    [JsonProperty("powerOfAttorneyIds")]
    public List<int> PowerOfAttorneyIds { get; set; }
}

/// <summary>
/// Only the ID selection is needed.
/// </summary>
public class BulkActionDeletionRequest : BulkActionSelectionBase
{
}

/// <summary>
/// Only the ID selection is needed.
/// </summary>
public class BulkActionTransmissionRequest : BulkActionSelectionBase
{
}

/// <summary>
/// Sets the same delegated-authority flag on every selected power of attorney.
/// </summary>
public class BulkActionEditDelegatedAuthorityRequest : BulkActionSelectionBase
{
    /// <summary>
    ///     Sets the allowance of delegated authorities for the specified selection
    /// </summary>
    [JsonProperty("delegatedAuthorities")]
    public bool DelegatedAuthorities { get; set; }
}

/// <summary>
/// Sets the same announcement scope on all selected items; unlike the nullable fields, both
/// acceptance flags are always sent.
/// </summary>
public class BulkActionEditAnnouncementScopeRequest : BulkActionSelectionBase
{
    /// <summary>
    ///     Whether taxpayer authorizes to speak about his/her taxes with the tax consultant.
    /// </summary>
    [JsonProperty("acceptanceOfTaxAssessmentNotices")]
    public bool AcceptanceOfTaxAssessmentNotices { get; set; }

    /// <summary>
    ///     Whether taxpayer authorizes to speak about his/her taxes with the tax consultant.
    /// </summary>
    [JsonProperty("acceptanceOfEnforcementNotices")]
    public bool AcceptanceOfEnforcementNotices { get; set; }

    /// <summary>
    ///     Whether digital power of attorney is enabled
    /// </summary>
    [JsonProperty("digitalAnnouncementEnabled")]
    public bool? DigitalAnnouncementEnabled { get; set; }

    /// <summary>
    ///     Announcement address ID to be used for power of attorney transmission;
    /// </summary>
    [JsonProperty("announcementAddressId")]
    public int? AnnouncementAddressId { get; set; }
}

/// <summary>
/// A non-nullable ID, so every selected item gets an address.
/// </summary>
public class BulkActionEditAnnouncementAddressRequest : BulkActionSelectionBase
{
    /// <summary>
    ///     Sets announcement address id for the specified selection
    /// </summary>
    [JsonProperty("announcementAddressId")]
    public int AnnouncementAddressId { get; set; }
}

/// <summary>
/// Sets one digital-acceptance value for all selected items.
/// </summary>
public class BulkActionEditDigitalAcceptanceRequest : BulkActionSelectionBase
{
    /// <summary>
    ///     Sets the allowance of digital acceptance for the specified selection
    /// </summary>
    [JsonProperty("digitalAcceptance")]
    public bool DigitalAcceptance { get; set; }
}

/// <summary>
/// Short identification of an item in bulk results.
/// </summary>
public class BulkActionItem
{
    /// <summary>
    ///     Id of the tax power of attorney
    /// </summary>
    [JsonProperty("id")]
    public int Id { get; set; }

    /// <summary>
    ///     Displayed name of the mandator
    /// </summary>
    [JsonProperty("name")]
    public string Name { get; set; }

    /// <summary>
    ///     Tax id of the mandator
    /// </summary>
    [JsonProperty("taxId")]
    public string? TaxId { get; set; }

    /// <summary>
    ///     Economy id of the mandator
    /// </summary>
    [JsonProperty("economyId")]
    public string? EconomyId { get; set; }
}

/// <summary>
/// One error; Code together with DetailValues lets the client build a localized message.
/// </summary>
public class BulkActionErrorDetail
{
    /// <summary>
    ///     detailed error code - can be used for building error message
    /// </summary>
    [JsonProperty("code")]
    public string? Code { get; set; }

    /// <summary>
    ///     message describing failure reason
    /// </summary>
    [JsonProperty("detail")]
    public string Detail { get; set; }

    /// <summary>
    ///     map of values to be built into a message
    /// </summary>
    [JsonProperty("detailValues")]
    public Dictionary<string, string>? DetailValues { get; set; }

    /// <summary>
    ///     path to the property where the error occurred
    /// </summary>
    [JsonProperty("pointer")]
    public string? Pointer { get; set; }
}

/// <summary>
/// One item that the action completed on.
/// </summary>
public class BulkActionSuccessResult
{
    /// <summary>
    ///     The tax power of attorney that was successfully acted on
    /// </summary>
    [JsonProperty("item")]
    public BulkActionItem Item { get; set; }
}

/// <summary>
/// One failed item with its errors; a single item can have several.
/// </summary>
public class BulkActionFailureResult
{
    /// <summary>
    ///     The tax power of attorney that was not successfully acted on
    /// </summary>
    [JsonProperty("item")]
    public BulkActionItem Item { get; set; }

    /// <summary>
    ///     the occured errors
    /// </summary>
    [JsonProperty("errors")]
    public List<BulkActionErrorDetail> Errors { get; set; }
}

/// <summary>
/// Results for each item, split into success and failure, so a bulk action can partly succeed.
/// </summary>
public class BulkActionResponse
{
    /// <summary>
    ///     Successfull bulk actions.
    /// </summary>
    [JsonProperty("success")]
    public List<BulkActionSuccessResult> Success { get; set; }

    /// <summary>
    ///     Failed bulk actions.
    /// </summary>
    [JsonProperty("failure")]
    public List<BulkActionFailureResult> Failure { get; set; }
}
