namespace FWUpdate
{
    /// <summary>
    /// Exit codes apart from GlobalVar's results
    /// </summary>
    enum ExitCode
    {
        /// <summary>
        /// 2 for required files missing from the package
        /// </summary>
        NOT_SUPPORTED_HW = 2
    }
}
