using System;

namespace AlmeZo.GardeVan
{
	/// <summary>
	/// Summary description for ReportFactory.
	/// </summary>
	public class ReportFactory
	{
		/// <summary>
		/// Create GeneralReporter object by ReportWrapper engine type.
		/// </summary>
		/// <param name="repGenType">Type used for decide what kind of ReportWrapper engine will be used.</param>
		/// <returns>GeneralReporter object</returns>
		public static GeneralReporter CreateGenerator(ReportGeneratorType repGenType)
		{
			// Only the ActiveReports engine is supported; any other enum value throws instead of
			// returning a reporter without a wrapper.
			IReportWrapper reportWrapper = null;
			switch (repGenType)
			{
				case ReportGeneratorType.ActiveReport:
					reportWrapper = new ActiveReportWrapper();
					break;
				default:
					throw new GardeVanException(ErrorCode.EngineNotSupport, 
                                                  ResReader.GetString(ErrorCode.EngineNotSupport.ToString()));
			}
			// Every reporter owns exactly one wrapper, and all of its calls go through it.
			return new GeneralReporter(reportWrapper);
		}
	}
}
