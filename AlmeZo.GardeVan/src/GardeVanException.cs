using System;

namespace AlmeZo.GardeVan
{
    /// <summary>
    /// Only used for system user's portion.
    /// Do not implement our system with this class!
    /// </summary>
    public class GardeVanException : GardeVanBaseException
    {
        /// <summary>
        /// Same overloads as the internal type, so callers tell the two apart by type, while
        /// catching GardeVanBaseException covers both.
        /// </summary>
        public GardeVanException(ErrorCode errCode) : base(errCode) { }
        public GardeVanException(ErrorCode errCode, string errMsg) : base(errCode, errMsg) { }
        public GardeVanException(ErrorCode errCode, Exception e) : base(errCode, e) { }
        public GardeVanException(ErrorCode errCode, string errMsg, Exception e) : base(errCode, errMsg, e) { }
    }
}
