using System;
using System.Data;
using System.Collections;


namespace AlmeZo.GardeVan
{
    #region IReportWrapper
    public interface IReportWrapper
    {
        //
        // Summary:
        //     Opens the report given the report path.
        void Open(string templateName);
        //
        // Summary:
        //     Closes and unloads the report.
        void Close();
        //
        // Summary:
        //     Allows you to set a Dataset's DataSource for the specified report.
        //
        // Parameters:
        //   dataSet:
        //     This type is .NET's System.Data.DataSet.
        void SetDataSource(DataSet dataSet);

        /// <summary>
        /// Overload that takes XML data as a string instead of a DataSet.
        /// </summary>
        void SetDataSource(string dataXml);

        void ExportToDisk(ExportFormatType formatType, string fileName);

        /// <summary>
        /// Returns another wrapper, and IsSubreport tells a subreport wrapper apart from a
        /// top-level one.
        /// </summary>
        IReportWrapper OpenSubReport(string subReportName);
        
        /// <summary>
        /// Report parameters as a Hashtable, so keys and values are untyped.
        /// </summary>
        Hashtable Parameters{get; set;}
        
        //
        // Summary:
        //     Gets the name of the loaded report.
        string Name { get; } 
        //
        // Summary:
        //     Gets a System.Boolean that indicates whether a report has been loaded (True)
        //     or not (False).
        bool IsOpen { get; }
        //
        // Summary:
        //     Gets a System.Boolean that indicates whether the object is a subreport (True)
        //     or not (False).
        bool IsSubreport { get; }
        //
        // Summary:
        //     Gets the report generator type - whether ActiveReport or CrystalReport.
        ReportGeneratorType EngineType { get; }

        /// <summary>
        /// The underlying engine's document object, untyped so the interface stays independent of
        /// any one engine.
        /// </summary>
        object ReportDoc { get; }
    }

    #endregion
}
