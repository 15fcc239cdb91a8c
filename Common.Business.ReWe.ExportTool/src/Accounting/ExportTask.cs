using System;

namespace Common.Business.ReWe.ExportTool.Accounting
{
    /// <summary>
    /// One range to export to the sync partners, read either from the action journal (changes
    /// since TimeStamp) or from the project database.
    /// </summary>
    internal class ExportTask
    {
        internal enum DataAccessMode
        {
            ActionJournal,
            Project
        }

        public DataAccessMode DataAccess { get; set; }
        public DateTime PeriodFrom { get; set; }
        public DateTime PeriodTo { get; set; }
        public DateTime TimeStamp { get; set; }
        public int TimeStampNanoSecondsPart { get; set; }
        /// <summary>Only the postings that belong to SmartConnect.</summary>
        public bool OnlySmartConnectBuchungen { get; set; }

        public override string ToString()
        {
            string text = $"{DataAccess} {PeriodFrom:dd.MM.yyyy}-{PeriodTo:dd.MM.yyyy}";
            if (DataAccess == DataAccessMode.ActionJournal)
            {
                text += $" seit {TimeStamp:dd.MM.yyyy HH:mm:ss}.{TimeStampNanoSecondsPart}";
            }
            if (OnlySmartConnectBuchungen)
            {
                text += " (nur SmartConnect)";
            }
            return text;
        }
    }
}
