/*
 * Names two kinds of trial limit, measured in days or runtime minutes, with fixed integer values.
 */
namespace TrialLicensing {
    internal enum TrialLimitType : int {
        Trial_Days = 0,
        Runtime_Minutes = 1
    }
}
