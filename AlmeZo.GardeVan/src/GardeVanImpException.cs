using System;

namespace AlmeZo.GardeVan
{
    /// <summary>
    /// Only used for internal implementation.
    /// When implementing our system, use this class to throw exceptions.
    /// </summary>
    public class GardeVanImpException : GardeVanBaseException
    {
        /// <summary>
        /// Each overload hands the error code, and the message or inner exception when given, to
        /// the matching base constructor.
        /// </summary>
        public GardeVanImpException(ErrorCode errCode) : base(errCode) { }
        public GardeVanImpException(ErrorCode errCode, string errMsg) : base(errCode, errMsg) { }
        public GardeVanImpException(ErrorCode errCode, Exception e) : base(errCode, e) { }
        public GardeVanImpException(ErrorCode errCode, string errMsg, Exception e) : base(errCode, errMsg, e) { }
    }
}
