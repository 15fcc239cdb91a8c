/*
 * Plain data holders that the create action reads: the agreement with its processes, an optional
 * series pattern, and the fiscal year with its bookkeeping and annual-accounts data.
 */
using System;
using System.Collections.Generic;
using frameDe = eldetec.cpm.api.proto3.frameDe;

namespace Common.Business.Global.CPM2.Messages {
    public class ServiceAgreement {
        public string Id { get; set; } = null;
        public string ClientId { get; set; } = null;
        public string TemplateId { get; set; } = null;
        public Guid? BusinessUnitId { get; set; }
        public List<Process> Processes { get; set; } = new List<Process>();
        public SerienmusterCpm Serienmuster { get; set; }
    }

    /// <summary>
    /// An Unspecified period or a Serienstart of DateTime.MinValue makes the matching update in the
    /// create action skip the pattern.
    /// </summary>
    public class SerienmusterCpm {
        public DateTime Serienstart { get; set; }
        public frameDe.FiscalYear.BookkeepingSettings.BookkeepingPeriodEntry.BookkeepingPeriod BookkeepingPeriod { get; set; }
        public frameDe.CalendarYear.RecurringTaxConsultingSettings.TaxConsultingPeriodEntry.TaxConsultingPeriod TaxConsultingPeriod { get; set; }
    }

    public class Process {
        public string Id { get; set; } = null;
        /// <summary>
        /// These defaults equal DateTime.MinValue, which the create action sends as an unset date.
        /// </summary>
        public DateTime StartDate { get; set; } = new DateTime();
        public DateTime FirmDeliveryDate { get; set; } = new DateTime();
        public DateTime ClientDeliveryDate { get; set; } = new DateTime();
        public string Name { get; set; }
    }

    public class Wirtschaftsjahr {
        public Guid GUID { get; set; }
        public DateTime Start { get; set; } = new DateTime();
        public DateTime End { get; set; } = new DateTime();
        public frameDe.FiscalYear.BookkeepingSettings.BookkeepingPeriodEntry.BookkeepingPeriod FibuPeriode { get; set; }
        public DateTime FibuPeriodeStart { get; set; } = new DateTime();
        /// <summary>
        /// Only when this is true does the create action use FristAufstellungHandelsbilanz; when
        /// false, annual-accounts settings that are not cash basis are dropped.
        /// </summary>
        public bool SetFristAufstellungHandelsbilanz { get; set; } = false;
        public frameDe.FiscalYear.AnnualAccountsSettings.AnnualAccountsDeadline FristAufstellungHandelsbilanz { get; set; }
    }
}
