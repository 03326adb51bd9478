using System.Diagnostics;
using System;
using System.Collections;
using System.Data;

namespace AlmeZo.GardeVan
{
	/// <summary>
	/// Report general interface.
	/// </summary>
	public class GeneralReporter
	{
		private FormosaDebug dbg=FormosaDebug.Instance;

		///<summary>
		///Customization Event delegation
		///</summary>

		public delegate void CustomizeEventHandler(object sender, CustomizeEventArgs ce);

		/// <summary>
		/// Implemetation of IReportWrapper interface.
		/// </summary>
		private IReportWrapper m_INormeDexImp;

		/// <summary>
		/// Store Customizations
		/// </summary>
		private ArrayList m_customizations;
	
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="reportWrapper"></param>
		public GeneralReporter(IReportWrapper reportWrapper)
		{
			m_INormeDexImp = reportWrapper;
		}

		/// <summary>
		/// Open specified template and make a create report document.
		/// </summary>
		/// <param name="templateName">Template name.</param>
		public void Open(string templateName)
		{
			SectionProfile p = new SectionProfile("GeneralReporter::Open");
			p.Begin();
			try
			{
				m_INormeDexImp.Open(templateName);
			}
			catch (GardeVanImpException ex)
			{
				// Engine errors are rethrown as the module's exception type with the same error
				// code and message; the original stays as the inner exception.
				throw new GardeVanException(ex.ErrorCode, ex.Message, ex);
			}
			finally
			{
				// The profiling section is closed on both success and failure, so timings stay
				// balanced.
				p.End();
			}
		}

		/// <summary>
		/// Close the report document.
		/// </summary>
		public void Close()
		{
			// Close is neither profiled nor wrapped, so engine exceptions from it reach the caller
			// unchanged.
			m_INormeDexImp.Close();
		}
	
		/// <summary>
		/// Set data by data set.
		/// </summary>
		/// <param name="dataSet">The data source used to design report.</param>
		public void SetDataSource(DataSet dataSet)
		{
			SectionProfile p = new SectionProfile("GeneralReporter::SetDataSource");
			p.Begin();
			try
			{
				m_INormeDexImp.SetDataSource(dataSet);
			}
			catch (GardeVanImpException ex)
			{
				throw new GardeVanException(ex.ErrorCode, ex.Message, ex);
			}
			finally
			{
				p.End();
			}
		}
	
		/// <summary>
		/// Set data by Xml string.
		/// </summary>
		/// <param name="dataXml">Xml string.</param>
		public void SetDataSource(string dataXml)
		{
			SectionProfile p = new SectionProfile("GeneralReporter::SetDataSource");
			p.Begin();
			try
			{
				m_INormeDexImp.SetDataSource(dataXml);
			}
			catch (GardeVanImpException ex)
			{
				throw new GardeVanException(ex.ErrorCode, ex.Message, ex);
			}
			finally
			{
				p.End();
			}
		}

		/// <summary>
		/// Export report document to specified file.
		/// </summary>
		/// <param name="formatType">The file type specified to export.</param>
		/// <param name="fileName">File name specified to export.</param>
		public void ExportToDisk(ExportFormatType formatType, string fileName)
		{
			SectionProfile p = new SectionProfile("GeneralReporter::ExportToDisk");
			p.Begin();
			//Call customization
			if(CustomizeEvent!=null){
				dbg.DbgUsr("Customization Start"); 
				// Handlers run on the calling thread and finish before the export starts, so their
				// changes to the report are included in the file.
				CustomizeEvent(this,new CustomizeEventArgs());
				dbg.DbgUsr("End of Customization"); 
			}
			try
			{
				// The export happens only after every customization handler has returned.
				m_INormeDexImp.ExportToDisk(formatType, fileName);
			}
			catch (GardeVanImpException ex)
			{
				throw new GardeVanException(ex.ErrorCode, ex.Message, ex);
			}
			finally
			{
				p.End();
			}
		}

		/// <summary>
		/// Open sub report which is configured in parent report document
		/// </summary>
		/// <param name="subReportName">Sub report name</param>
		/// <returns>GeneralReporter</returns>
		public GeneralReporter OpenSubReport(string subReportName)
		{
			SectionProfile p = new SectionProfile("GeneralReporter::OpenSubReport");
			p.Begin();
			try
			{
				// The sub-report gets its own reporter with no customization handlers or
				// Customizations, so anything set on the parent must be set on it again.
				IReportWrapper subReportWrapper = m_INormeDexImp.OpenSubReport(subReportName);
				return new GeneralReporter(subReportWrapper);
			}
			catch (GardeVanImpException ex)
			{
				throw new GardeVanException(ex.ErrorCode, ex.Message, ex);
			}
			finally
			{
				p.End();
			}
		}
	
		/// <summary>
		/// Parameters which will be passed into report engine.
		/// </summary>
		public Hashtable Parameters
		{
			// Parameters are read and written on the wrapper directly, so the table belongs to the
			// engine and is not copied here.
			get{return m_INormeDexImp.Parameters;}
			set{m_INormeDexImp.Parameters = value;}
		}

		/// <summary>
		/// Report file open event.
		/// </summary>
		public event CustomizeEventHandler CustomizeEvent;

		/// <summary>
		/// Customization property
		/// </summary>
		public ArrayList Customizations
		{
			// This list is only stored here and never read during export; handlers must apply it
			// themselves.
			get{return m_customizations;}
			set{m_customizations=value;}
		}
	
		/// <summary>
		/// Get the name of template file.
		/// </summary>
		public string Name
		{
			get{return m_INormeDexImp.Name;}
		}

		/// <summary>
		/// Indicate the report is opening.
		/// </summary>
		public bool IsOpen
		{
			get{return m_INormeDexImp.IsOpen;}
		}

		/// <summary>
		/// In some cases, user will directly manipulate the report document in ReportGenerator
		/// </summary>
		public object ReportDoc
		{
			// The raw engine document lets callers make engine-specific changes that bypass error
			// wrapping.
			get{return m_INormeDexImp.ReportDoc;}
		}
	
		/// <summary>
		/// Get the ReportWrapper engine type used by a specified ReportWrapper wrapper.
		/// </summary>
		public ReportGeneratorType EngineType
		{
			get{ return m_INormeDexImp.EngineType;}
		}
	}
}
