/*
 * Defines the numeric codes the library uses for export formats and for results. ExportFormatType
 * ties each format to an explicit int from 0 to 8, and MainErrCode gives a three-way outcome.
 * ErrorCode carries detailed failures, and both GardeVanBaseException and ErrorCodes hold its
 * values. ErrorCode values are grouped by thousands, so the block a code falls in identifies the
 * area named by its prefix.
 */
using System.IO;
using System.Drawing;
using System.Drawing.Printing;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security;
using System.Security.Permissions;


namespace AlmeZo.GardeVan
{
	#region ExportFormatType comments from CrystalDecisions.Shared

    /// <summary>
    /// The explicit values keep each name tied to its number when the enum is cast to or from int,
    /// so reordering or inserting members must not change existing numbers.
    /// </summary>
    public enum ExportFormatType : int
    {
        //
        // Summary:
        //     Represents the Portable Document Format.
        PDF = 0,
        //
        // Summary:
        //     Represents the Rich Text Format.
        RTF = 1,
        //
        // Summary:
        //     Represents Microsoft Excel data-only format.
        XLS = 2,
        //
        // Summary:
        //     Represents Hypertext Markup Language format.
        HTM = 3,
        //
        // Summary:
        //     Represents Crystal Reports 8.5 report format.
        RPT = 4,
        //
        // Summary:
        //     Represents Crystal Reports 8.5 record format.
        RDF = 5,
        //
        // Summary:
        //     Represents Tagged Image File Format (TIFF).
        TIFF = 6,
        //
        // Summary:
        //     Represents flat ASCII text format.
        TEXT =  7,
        //
        // Summary:
        //     Represents MIME encapsulated HTML format.
        MHT = 8
    }
    #endregion

    #region MainErrCode
    public enum MainErrCode
    {
        Success = 0,
        Fail = 1,
        Cancel = 2
    };
    #endregion

	#region ErrorCode
	/// <summary>
	/// Success is 0, the same number as MainErrCode.Success. Because 0 is the default of any enum,
	/// default(ErrorCode) is Success, which is also the value GardeVanBaseException starts with.
	/// </summary>
	public enum ErrorCode
	{
        Success = 0,
        TaskAborted = 1,   
        InvalidInputPath = 2,
        InvalidOutputPath = 3,
        InvalidConfigPath = 4,
        InvalidDebugLogPath = 5,    
      
        
        /// <summary>
        /// Codes jump from 5 to 1000, so ints from 6 to 999 name no member. Casting such an int
        /// still compiles and yields an unnamed value, for which Enum.IsDefined returns false; for
        /// example, (ErrorCode)1500 prints as 1500 rather than as a name.
        /// </summary>
        UnExpectedError = 1000,     
        EngineNotSupport = 1001,    
        OpenReportFailed = 1002,
        SchemaNotMatch = 1003,   
        DataMemberMissing = 1004,
        ParameterNotSupport = 1005,   
        ParameterMissing = 1006,
        DataSourceError = 1007,
        ExportingFailed = 1008,
        InvalidExportOptions = 1009, 
        InvalidParameterValue = 1010,
        InvalidFormula = 1011,
        LogOnFailed = 1012,
        OpenSubreportFailed = 1013,
        OutOfLicense = 1014,
        ReportNotOpened = 1015,
        InvalidTemplate = 1016,
        OpenXmlDataSourceFailed = 1017,
        InvalidXmlDataSource = 1018,
        SchemaNotFound = 1019,
        InvalidCallingSequence = 1020,
	
        /// <summary>
        /// Each later area starts a new thousand: 2000 MetaData, 3000 ReportConfig, 4000
        /// DataManager, 5000 ReportMgr, 6000 GardeVanCfg, 7000 EventHandler and 8000
        /// CustomizationHandler. Integer division by 1000 gives the area; for example, 4002 / 1000
        /// = 4 is DataManager.
        /// </summary>
        MetaData_OpenFail = 2000,   
        MetaData_NotWellFormat = 2001,  
		
        ReportConfig_FileIOError = 3000,
        ReportConfig_XmlNotWellFormat = 3001,    
        ReportConfig_ArgumentsError = 3002,
        ReportConfig_OutputFolderNotExist = 3003,
   
        
        DataManager_ODBC_ConnectionFail = 4000, 
        DataManager_ODBC_UnSupportDatabaseType = 4001,  
        DataManager_Over_Limitation = 4002,
        DataManager_OLE_Provider_Error = 4003,
        DataManager_SQL_STMT_Error = 4004,

        ReportMgr_NotInitialize = 5000,
        
        GardeVanCfg_OpenFail = 6000,
        GardeVanCfg_NotWellFormat = 6001,
        GardeVanCfg_MissSaveRoute = 6002,

        EventHandler_OpenFail = 7000,
        EventHandler_InterfaceNotImplemented = 7001,       
       
        CustomizationHandler_NotDefined = 8000,
        CustomizationHandler_OpenFail = 8001,
        CustomizationHandler_InterfaceNotImplemented = 8002
	};
    #endregion
}
