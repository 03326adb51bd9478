/*
 * Holds four distinct, fixed lock names as static readonly fields, so every caller reads the same
 * string for a given resource.
 */
using System.Resources;
using System.CodeDom;
using System.CodeDom.Compiler;

namespace AlmeZo.GardeVan
{
    #region Locker for Resource Accessing
    public class GlobalLockerNames
    {
        public static readonly string MetaData = "GardeVanMetaData";
        public static readonly string GardeVanCfg = "GardeVanCfg";
        public static readonly string ConfigXml = "GardeVan";
        public static readonly string OutXml = "GardeVanOutputXml";
    }
    #endregion
}
