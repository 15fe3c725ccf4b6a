namespace FWUpdate
{
    /// <summary>
    /// Firmware applicability result codes; 6 means the versions are equal.
    /// </summary>
    static class GlobalVar
    {
        /// <summary>
        /// 0 for Firmware is applicable 
        /// </summary>
        public static int APPLICABLE = 0;

        /// <summary>
        /// 1 for Firmware is not applicable 
        /// </summary>
        public static int NOT_APPLICABLE = 1;
        // 6 for Firmware version is Same
        public static int EQUAL_VERSION = 6;
    }
}
