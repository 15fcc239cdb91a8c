using System;

namespace Common.Business.ReWe.ExportTool.Accounting
{
    /// <summary>
    /// Scheduler settings of a client's accounting sync: the active targets, whether a target
    /// still waits for its first full transfer (onboarding) and the export reference date.
    /// </summary>
    internal class ReweSchedulerSetting
    {
        public bool SdnTargetSmartConnect { get; set; }
        public bool SdnTargetSmartBox { get; set; }
        public bool OnboardingSmartConnect { get; set; }
        public bool OnboardingSmartBox { get; set; }
        /// <summary>Export up to this date; null = today.</summary>
        public DateTime? Stichtag { get; set; }

        /// <summary>Onboarding counts only for an active target.</summary>
        public bool IsOnboardingSmartConnect()
        {
            return SdnTargetSmartConnect && OnboardingSmartConnect;
        }

        public bool IsOnboardingSmartBox()
        {
            return SdnTargetSmartBox && OnboardingSmartBox;
        }
    }
}
