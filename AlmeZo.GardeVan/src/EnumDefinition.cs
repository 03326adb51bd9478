/*
 * Declares two small enumerations: an optimization goal, and the report engine kind that
 * IReportWrapper.EngineType reports for a loaded report.
 */
using System.Drawing.Printing;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security;
using System.Security.Permissions;


namespace AlmeZo.GardeVan
{
    #region OptimizationType
    public enum OptimizationType
    {
        speed, size
    }   
    #endregion

    #region ReportGeneratorType
    public enum ReportGeneratorType //for factory design pattern
    {
        CrystalReport, 
        ActiveReport
    }
    #endregion
}
