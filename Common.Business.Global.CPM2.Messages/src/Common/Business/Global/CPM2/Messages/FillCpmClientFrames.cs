/*
 * Builds the Frames message for a client: one Frame per fiscal year (Wirtschaftsjahr), then one
 * per calendar year (Kalenderjahr). Each group is sorted by Beginn. Each Frame takes its Id from
 * the year's GUID and its Start and End from the year's dates. FrameDe is marked
 * MissingInOnPremise false and carries either a FiscalYear or a CalendarYear. With
 * mitEinstellungen, fiscal years get annual-accounts settings and, when the period maps,
 * bookkeeping settings, and calendar years get tax-consulting settings when their period maps.
 * Without it, both year objects stay empty but are still attached. The two private methods map the
 * RConnect Periode onto the matching period enums.
 */
using RConnect.Definitions;
using System.Linq;
using eldetec.cpm.api.proto3;
using frameDe = eldetec.cpm.api.proto3.frameDe;

namespace Common.Business.Global.CPM2.Messages
{
    /// <summary>
    /// Die Rahmen eines Mandanten: ein Frame je Wirtschaftsjahr und je Kalenderjahr.
    /// </summary>
    public static class FillCpmClientFrames
    {
        /// <summary>
        /// Wirtschaftsjahre zuerst, jeweils nach Beginn sortiert. Mit mitEinstellungen tragen sie
        /// Buchführungszeitraum und Abschlussart bzw. den Voranmeldungszeitraum. Ohne Stammdaten
        /// eine leere Liste.
        /// </summary>
        public static Frames GetClientFrames(IMandant mandant, IMandantenDaten mandantenDaten, bool mitEinstellungen)
        {
            // An empty Frames object, not null, is returned when there is no master data, so
            // callers can assign the result directly.
            Frames frames = new Frames();
            if (mandantenDaten == null)
            {
                return frames;
            }

            // A null list counts as empty. LINQ OrderBy is stable, so years with equal Beginn keep
            // their source order.
            foreach (MandantWirtschaftsjahr wirtschaftsjahr in (mandantenDaten.Wirtschaftsjahre ?? new System.Collections.Generic.List<MandantWirtschaftsjahr>()).OrderBy(w => w.Beginn))
            {
                // This is created even without settings, so every fiscal-year frame carries a
                // FiscalYear in FrameDe and can be told apart from calendar years.
                frameDe.FiscalYear fiscalYear = new frameDe.FiscalYear();
                if (mitEinstellungen)
                {
                    // Only Monatlich, Vierteljaehrlich and Jaehrlich map to a period. Any other
                    // value gives Unspecified, and then no bookkeeping settings are written.
                    var periode = GetBookkeepingPeriod(wirtschaftsjahr.Buchfuehrung);
                    if (periode != frameDe.FiscalYear.BookkeepingSettings.BookkeepingPeriodEntry.BookkeepingPeriod.Unspecified)
                    {
                        fiscalYear.bookkeeping_settings = new frameDe.FiscalYear.BookkeepingSettings
                        {
                            BookkeepingPeriods =
                            {
                                new frameDe.FiscalYear.BookkeepingSettings.BookkeepingPeriodEntry
                                {
                                    // There is a single entry, valid from the fiscal year's
                                    // Beginn. For example, a year starting on 1 July with
                                    // Periode.Monatlich yields Monthly from 1 July.
                                    bookkeepingPeriod = periode,
                                    From = FillCommandHelper.DateTimeToCPMDate(wirtschaftsjahr.Beginn)
                                }
                            }
                        };
                    }
                    // These settings are set whenever mitEinstellungen is true, even if the
                    // bookkeeping period was Unspecified. EUeR maps to cash basis, and every other
                    // Gewinnermittlung maps to trade and tax balance.
                    fiscalYear.annual_accounts_settings = new frameDe.FiscalYear.AnnualAccountsSettings
                    {
                        TypeOfAnnualAccounts = wirtschaftsjahr.Gewinnermittlung == Gewinnermittlung.EUeR
                            ? frameDe.FiscalYear.AnnualAccountsType.AnnualAccountTypeCashBasis
                            : frameDe.FiscalYear.AnnualAccountsType.AnnualAccountTypeTradeNTaxBalance
                    };
                }
                // The frame's Id is the fiscal year's GUID, so each year keeps the same id on
                // every sync.
                frames.FramesLists.Add(new Frame
                {
                    Id = new Uuid { Value = wirtschaftsjahr.GUID.ToString() },
                    Start = FillCommandHelper.DateTimeToCPMDate(wirtschaftsjahr.Beginn),
                    End = FillCommandHelper.DateTimeToCPMDate(wirtschaftsjahr.Ende),
                    FrameDe = new frameDe.FrameDe { MissingInOnPremise = false, FiscalYear = fiscalYear }
                });
            }

            // Calendar years come after all fiscal years and are sorted on their own. A null list
            // counts as empty.
            foreach (MandantKalenderjahr kalenderjahr in (mandantenDaten.Kalenderjahre ?? new System.Collections.Generic.List<MandantKalenderjahr>()).OrderBy(k => k.Beginn))
            {
                frameDe.CalendarYear calendarYear = new frameDe.CalendarYear();
                // The period is looked up even without mitEinstellungen but is only used when that
                // flag is true.
                var periode = GetTaxConsultingPeriod(kalenderjahr.Voranmeldung);
                if (mitEinstellungen && periode != frameDe.CalendarYear.RecurringTaxConsultingSettings.TaxConsultingPeriodEntry.TaxConsultingPeriod.Unspecified)
                {
                    calendarYear.recurring_tax_consulting_settings = new frameDe.CalendarYear.RecurringTaxConsultingSettings
                    {
                        TaxConsultingPeriodLists =
                        {
                            new frameDe.CalendarYear.RecurringTaxConsultingSettings.TaxConsultingPeriodEntry
                            {
                                // As for fiscal years, there is one entry, starting at the
                                // calendar year's Beginn.
                                tax_consulting_period = periode,
                                From = FillCommandHelper.DateTimeToCPMDate(kalenderjahr.Beginn)
                            }
                        }
                    };
                }
                // This frame carries a CalendarYear instead of a FiscalYear, which marks it as a
                // calendar-year frame.
                frames.FramesLists.Add(new Frame
                {
                    Id = new Uuid { Value = kalenderjahr.GUID.ToString() },
                    Start = FillCommandHelper.DateTimeToCPMDate(kalenderjahr.Beginn),
                    End = FillCommandHelper.DateTimeToCPMDate(kalenderjahr.Ende),
                    FrameDe = new frameDe.FrameDe { MissingInOnPremise = false, CalendarYear = calendarYear }
                });
            }

            return frames;
        }

        /// <summary>
        /// Monatlich, Vierteljaehrlich and Jaehrlich map to Monthly, Quarterly and Yearly. Every
        /// other value maps to Unspecified, and the caller then writes no settings.
        /// </summary>
        private static frameDe.FiscalYear.BookkeepingSettings.BookkeepingPeriodEntry.BookkeepingPeriod GetBookkeepingPeriod(Periode periode)
        {
            switch (periode)
            {
                case Periode.Monatlich: return frameDe.FiscalYear.BookkeepingSettings.BookkeepingPeriodEntry.BookkeepingPeriod.Monthly;
                case Periode.Vierteljaehrlich: return frameDe.FiscalYear.BookkeepingSettings.BookkeepingPeriodEntry.BookkeepingPeriod.Quarterly;
                case Periode.Jaehrlich: return frameDe.FiscalYear.BookkeepingSettings.BookkeepingPeriodEntry.BookkeepingPeriod.Yearly;
                default: return frameDe.FiscalYear.BookkeepingSettings.BookkeepingPeriodEntry.BookkeepingPeriod.Unspecified;
            }
        }

        /// <summary>
        /// This is the same mapping as GetBookkeepingPeriod, but onto the tax-consulting period
        /// enum of calendar years.
        /// </summary>
        private static frameDe.CalendarYear.RecurringTaxConsultingSettings.TaxConsultingPeriodEntry.TaxConsultingPeriod GetTaxConsultingPeriod(Periode periode)
        {
            switch (periode)
            {
                case Periode.Monatlich: return frameDe.CalendarYear.RecurringTaxConsultingSettings.TaxConsultingPeriodEntry.TaxConsultingPeriod.Monthly;
                case Periode.Vierteljaehrlich: return frameDe.CalendarYear.RecurringTaxConsultingSettings.TaxConsultingPeriodEntry.TaxConsultingPeriod.Quarterly;
                case Periode.Jaehrlich: return frameDe.CalendarYear.RecurringTaxConsultingSettings.TaxConsultingPeriodEntry.TaxConsultingPeriod.Yearly;
                default: return frameDe.CalendarYear.RecurringTaxConsultingSettings.TaxConsultingPeriodEntry.TaxConsultingPeriod.Unspecified;
            }
        }
    }
}
