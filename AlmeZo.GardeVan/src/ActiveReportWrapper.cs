using System.Diagnostics;
using System;
using System.IO;
using System.Data;
using System.Xml;
using System.Collections;
using System.Text;
using System.Reflection;
using System.Threading;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Export.Xls;
using DataDynamics.ActiveReports.Export.Rtf;
using DataDynamics.ActiveReports.Export.Pdf;
using DataDynamics.ActiveReports.Export.Html;
using DataDynamics.ActiveReports.Export.Tiff;
using DataDynamics.ActiveReports.Document;

namespace AlmeZo.GardeVan
{
	public class ActiveReportWrapper : IReportWrapper
	{
		private delegate void DbgOut(string message);

		/// <summary>
		/// Rendered means _doc holds the output of a completed Run; exports in that state reuse it
		/// instead of running again.
		/// </summary>
		private enum EngineState {Inited, Opened, Rendered, Closed}

		private const string ElementType_SubReport = "SubReport";
		private const string ElementType_Label = "Label";
		private const string ElementType_CheckBox = "CheckBox";
		private const string ElementType_TextBox = "TextBox";
		/// <summary>
		/// A Label or TextBox whose Tag starts with this prefix is a parameter slot, and the rest
		/// of the Tag is the key looked up in _parameters.
		/// </summary>
		private const string ARParamPrefix = "GardeVan.Params.";

		/// <summary>
		/// Paths from Path.GetTempFileName made by the data source transforms; Close deletes each
		/// one.
		/// </summary>
		private ArrayList _tmpFiles = null;
		/// <summary>
		/// Kept only when at least one report reads through an XmlDataReader; otherwise null.
		/// </summary>
		private string _dataXml = null;
		private string _indentation = new String(' ', 4);
		/// <summary>
		/// Each delegate is bound to FormosaDebug.Instance when the wrapper is constructed, not at
		/// each call.
		/// </summary>
		private DbgOut _dbgFunIn = new DbgOut(FormosaDebug.Instance.DbgFunIn);
		private DbgOut _dbgFunOut = new DbgOut(FormosaDebug.Instance.DbgFunOut);
		private DbgOut _dbgFal = new DbgOut(FormosaDebug.Instance.DbgFal);
		private DbgOut _dbgMsg = new DbgOut(FormosaDebug.Instance.DbgMsg);

		/// <summary>
		/// Maps parameter key to value; Open replaces it with an empty table, so values must be set
		/// after Open.
		/// </summary>
		private Hashtable _parameters;
		private ActiveReport _rpt;

		private EngineState _state = EngineState.Inited;
		private bool _isSubreport = false;
		private String _reportName = String.Empty;
		/// <summary>
		/// Maps each ActiveReport object, the main one and every nested subreport, to its _Table;
		/// event handlers use the sender to find their table here.
		/// </summary>
		private Hashtable _reports;
		/// <summary>
		/// Every Label or TextBox across all nested reports whose Tag carries the parameter prefix.
		/// </summary>
		private ArrayList _paramControls;
		/// <summary>
		/// The same _Table objects as _reports, in the order _TraverseTemplate finishes them:
		/// subreports before the report that holds them.
		/// </summary>
		private ArrayList _tables;
		/// <summary>
		/// SubReport controls whose Tag contains "OnDemand"; their Report is detached before a
		/// render that removes drill-down links.
		/// </summary>
		private ArrayList _onDemandSubReports;

		/// <summary>
		/// Built only for reports marked UseDataSet, from a temporary ADO.NET XML file.
		/// </summary>
		private DataSet _dataSet = null;

		/// <summary>
		/// Set from _rpt.Document after the one Run; every exporter reads from it.
		/// </summary>
		private Document _doc;

		/// <summary>
		/// Per-report binding record: the report's DataMember, the data fields its controls need,
		/// its subreport name, and where its rows come from.
		/// </summary>
		private class _Table
		{
			/// <summary>
			/// The report's DataMember, replaced by "" when null so the checks can call Trim on it.
			/// </summary>
			public string _name;
			/// <summary>
			/// DataField names of bound Labels and TextBoxes, excluding "=" expressions and
			/// parameter slots.
			/// </summary>
			public ArrayList _fields;
			/// <summary>
			/// Name of the SubReport control, or null for the main report.
			/// </summary>
			public string _rptName;
			/// <summary>
			/// Created only for non-DataSet reports with a non-blank DataMember; null otherwise.
			/// </summary>
			public XmlDataReader _xdr;
			/// <summary>
			/// Its UseDataSet flag decides between DataSet binding and the XmlDataReader path.
			/// </summary>
			public ARUserData _userData;
		}

		public ActiveReportWrapper()
		{
			// Open replaces this instance, and OpenSubReport overwrites it on the wrapper it
			// returns.
			_rpt = new ActiveReport();
		}

		public void Open(string templateName)
		{
			_dbgFunIn(_indentation + "Open(" + templateName + ")");

			// Rebuilt on every Open, so reopening after Close starts from empty collections.
			_parameters = new Hashtable();
			_reports = new Hashtable();
			_paramControls = new ArrayList();
			_tables = new ArrayList();
			_onDemandSubReports = new ArrayList();
			_tmpFiles = new ArrayList();

			// The extension test ignores case, so "Report.DLL" also loads as a compiled assembly.
			if ( templateName.ToLower().EndsWith(".dll") )
			{
				_rpt = _LoadCompiledTemplateFile(templateName);
				// The transition comes after loading, so a failed load leaves the state unchanged
				// and Open can be retried.
				_StateTransition(EngineState.Opened);
			}
			else
			{
				_rpt = _LoadTemplateFile(templateName);
				_StateTransition(EngineState.Opened);
			}

			// The main report is recorded with a null name, which _VerifyDataSource passes into
			// its DataMemberMissing message.
			_TraverseTemplate(_rpt, null);

			_dbgFunOut(_indentation + "Open(" + templateName + ")");
		}

		public void Close()
		{
			_dbgFunIn(_indentation + "Close()");
			// Closing from Inited or Closed throws here before anything is cleared.
			_StateTransition(EngineState.Closed);

			if ( _parameters != null )
			{
				_parameters = null;
			}
			if ( _reports != null )
			{
				_reports = null;
			}
			if ( _paramControls != null )
			{
				_paramControls = null;
			}
			if ( _tables != null )
			{
				_tables = null;
			}
			if ( _onDemandSubReports != null )
			{
				_onDemandSubReports = null;
			}

			GC.Collect();
			GC.WaitForPendingFinalizers();

			_dataXml = null;
			_dataSet = null;

			// Only the temporary files made here are listed; a subreport wrapper has none.
			if ( _tmpFiles != null )
			{
				foreach (string file in _tmpFiles)
				{
					File.Delete(file);
				}
				_tmpFiles = null;
			}

			_dbgFunOut(_indentation + "Close()");
		}

		public void SetDataSource(DataSet dataSet)
		{
			_dbgFunIn(_indentation + "SetDataSource(DataSet)");
			// Verification runs before any data is bound, so a schema mismatch leaves earlier
			// bindings in place.
			if ( _state != EngineState.Opened )
			{
				throw new GardeVanImpException(ErrorCode.InvalidCallingSequence);
			}

			_VerifyDataSource(dataSet);
			_SetDataSource(dataSet);
			_dbgFunOut(_indentation + "SetDataSource(DataSet)");
		}

		public void SetDataSource(string dataXml)
		{
			_dbgFunIn(_indentation + "SetDataSource(string)");

			DataSet ds = new DataSet();
			// ReadXmlSchema takes dataXml as a file name or URI, and only its schema is read to
			// verify against the template; the data itself goes to _SetDataSource.
			ds.ReadXmlSchema(dataXml);
			_VerifyDataSource(ds);
			_SetDataSource(dataXml);
			_dbgFunOut(_indentation + "SetDataSource(string)");
		}

		public void ExportToDisk(ExportFormatType formatType, string fileName)
		{
			_dbgFunIn(_indentation + "ExportToDisk(" + formatType + ", " + fileName + ")");

			// Both states are allowed because later exports reuse the document from the first one
			// instead of running again.
			if ( _state != EngineState.Opened && _state != EngineState.Rendered )
			{
				throw new GardeVanImpException(ErrorCode.InvalidCallingSequence);
			}

			// ThreadAbortException and GardeVanImpException propagate unchanged; anything else is
			// wrapped as ExportingFailed with the original as inner exception.
			try
			{
				switch( formatType )
				{
					case ExportFormatType.PDF:
						_ExportToPDF(fileName);
						break;
					case ExportFormatType.RTF:
						_ExportToRTF(fileName);
						break;
					case ExportFormatType.HTM:
						_ExportToHTM(fileName);
						break;
					case ExportFormatType.RDF:
						_ExportToRDF(fileName);
						break;
					case ExportFormatType.XLS:
						_ExportToXLS(fileName);
						break;
					case ExportFormatType.TIFF:
						_ExportToTIFF(fileName);
						break;
					case ExportFormatType.TEXT:
						_ExportToTEXT(fileName);
						break;
					case ExportFormatType.MHT:
						_ExportToMHT(fileName);
						break;
					default:
						string strErrorCode = ResReader.GetString(ErrorCode.InvalidExportOptions.ToString());
						throw new GardeVanImpException(ErrorCode.InvalidExportOptions, strErrorCode);
				}
			}
			catch ( ThreadAbortException )
			{
				throw;
			}
			catch ( GardeVanImpException )
			{
				throw;
			}
			catch ( Exception ex )
			{
				throw new GardeVanImpException(ErrorCode.ExportingFailed, ex);
			}

			_dbgFunOut(_indentation + "ExportToDisk(" + formatType + ", " + fileName + ")");
		}

		public IReportWrapper OpenSubReport(string subReportName)
		{
			_dbgFunIn(_indentation + "OpenSubReport(" + subReportName + ")");

			// Only controls placed directly in this report's sections are searched; subreports
			// nested inside subreports are not found.
			foreach( Section sec in _rpt.Sections )
			{
				foreach( ARControl ctrl in sec.Controls )
				{
					if(ctrl.GetType().Name == ElementType_SubReport && ctrl.Name == subReportName)
					{
						ActiveReportWrapper subRpt = new ActiveReportWrapper();
						// The returned wrapper shares this ActiveReport object with the parent, so
						// changes made through its ReportDoc show up when the parent renders.
						subRpt._rpt = ((SubReport)ctrl).Report;
						subRpt._reportName = ctrl.Name;
						subRpt._isSubreport = true;
						// The state is set directly rather than through Open, so no template walk
						// or collections are set up on the returned wrapper.
						subRpt._state = EngineState.Opened;

						_dbgFunOut(_indentation + "OpenSubReport(" + subReportName + ")");
						return subRpt;
					}
				}
			}

			string strErrorCode = ResReader.GetString(ErrorCode.OpenSubreportFailed.ToString());
			throw new GardeVanImpException(ErrorCode.OpenSubreportFailed, strErrorCode);
		}

		public ArrayList RequiredParameters
		{
			get
			{
				ArrayList parameters = new ArrayList();
				foreach( ARControl ctrl in _paramControls )
				{
					// The prefix is cut off, so a Tag of "GardeVan.Params.Title" yields "Title".
					string param = ctrl.Tag.ToString().Substring(ARParamPrefix.Length);
					parameters.Add(param);
				}
				return parameters;
			}
		}

		public Hashtable Parameters
		{
			get{return _parameters;}
			// Replaces the whole table; keys must match the Tag suffixes exactly, since Hashtable
			// lookup is case-sensitive by default.
			set{_parameters = value;}
		}

		public string Name
		{
			get{return _reportName;}
		}

		public bool IsOpen
		{
			get{return (_state == EngineState.Opened || _state == EngineState.Rendered);}
		}

		public bool IsSubreport
		{
			get
			{
				if ( _state != EngineState.Opened && _state != EngineState.Rendered )
				{
					throw new GardeVanImpException(ErrorCode.InvalidCallingSequence);
				}
				return _isSubreport;
			}
		}

		public ReportGeneratorType EngineType
		{
			get{ return ReportGeneratorType.ActiveReport; }
		}

		public object ReportDoc
		{
			get
			{
				if ( _state != EngineState.Opened && _state != EngineState.Rendered )
				{
					throw new GardeVanImpException(ErrorCode.InvalidCallingSequence);
				}
				return _rpt;
			}
		}

		/// <summary>
		/// Allowed moves are Inited to Opened, Opened to Rendered or Closed, Rendered to Closed,
		/// and Closed to Opened; every other pair throws InvalidCallingSequence, so a wrapper can be reopened
		/// only after Close.
		/// </summary>
		private void _StateTransition(EngineState state)
		{
			switch(_state)
			{
				case EngineState.Inited:
					switch(state)
					{
						case EngineState.Inited:
							throw new GardeVanImpException(ErrorCode.InvalidCallingSequence);
						case EngineState.Opened:
							_state = state;
							break;
						case EngineState.Rendered:
							throw new GardeVanImpException(ErrorCode.InvalidCallingSequence);
						case EngineState.Closed:
							throw new GardeVanImpException(ErrorCode.InvalidCallingSequence);
					}
					break;
				case EngineState.Opened:
					switch(state)
					{
						case EngineState.Inited:
							throw new GardeVanImpException(ErrorCode.InvalidCallingSequence);
						case EngineState.Opened:
							throw new GardeVanImpException(ErrorCode.InvalidCallingSequence);
						case EngineState.Rendered:
							_state = state;
							break;
						case EngineState.Closed:
							_state = state;
							break;
					}
					break;
				case EngineState.Rendered:
					switch(state)
					{
						case EngineState.Inited:
							throw new GardeVanImpException(ErrorCode.InvalidCallingSequence);
						case EngineState.Opened:
							throw new GardeVanImpException(ErrorCode.InvalidCallingSequence);
						case EngineState.Rendered:
							throw new GardeVanImpException(ErrorCode.InvalidCallingSequence);
						case EngineState.Closed:
							_state = state;
							break;
					}
					break;
				case EngineState.Closed:
					switch(state)
					{
						case EngineState.Inited:
							throw new GardeVanImpException(ErrorCode.InvalidCallingSequence);
						case EngineState.Opened:
							_state = state;
							break;
						case EngineState.Rendered:
							throw new GardeVanImpException(ErrorCode.InvalidCallingSequence);
						case EngineState.Closed:
							throw new GardeVanImpException(ErrorCode.InvalidCallingSequence);
					}
					break;
			}
		}

		private ActiveReport _LoadCompiledTemplateFile(string compiledTemplateFile)
		{
			// Exceptions from LoadFrom itself are raised before the try and reach the caller
			// without being wrapped.
			Assembly assembly = Assembly.LoadFrom(compiledTemplateFile);
			try
			{
				// With throwOnError true, a missing "ARTemplate.Main" raises TypeLoadException,
				// which is caught below as InvalidTemplate.
				Type compiledARType = assembly.GetType("ARTemplate.Main", true, false);
				// Only the direct base type is checked, so a class two levels below ActiveReport
				// is rejected.
				if (compiledARType.BaseType.FullName!="DataDynamics.ActiveReports.ActiveReport")
				{
					throw new GardeVanImpException(ErrorCode.InvalidTemplate);
				}
				return (ActiveReport)Activator.CreateInstance(compiledARType);
			}
			catch (GardeVanImpException)
			{
				throw;
			}
			catch (TypeLoadException e)
			{
				throw new GardeVanImpException(ErrorCode.InvalidTemplate, e);
			}
			catch( TargetInvocationException ex )
			{
				// TargetInvocationException here means the template's constructor threw, so its
				// inner exception is the one passed on.
				throw new GardeVanImpException(ErrorCode.InvalidTemplate, ex.InnerException);
			}
			catch (ThreadAbortException)
			{
				throw;
			}
			catch(Exception e)
			{
				throw new GardeVanImpException(ErrorCode.OpenReportFailed, e);
			}
		}

		private ActiveReport _LoadTemplateFile(string templateFile)
		{
			FileInfo fi = new FileInfo(templateFile);

			// Loads Layout via XML file.
			ActiveReport rpt = new ActiveReport();
			try
			{
				XmlTextReader reader = new XmlTextReader(templateFile);
				// With no resolver, external DTDs and entities referenced by the layout are not
				// fetched.
				reader.XmlResolver = null;
				rpt.LoadLayout(reader);
				reader.Close();
			}
			catch (ThreadAbortException)
			{
				throw;
			}
			catch( Exception ex )
			{
				throw new GardeVanImpException(ErrorCode.InvalidTemplate, ResReader.GetString(ErrorCode.InvalidTemplate.ToString()), ex);
			}

			// Load SubReport
			foreach (Section sec in rpt.Sections)
			{
				foreach( ARControl ctrl in sec.Controls )
				{
					if(ctrl.GetType().Name == ElementType_SubReport)
					{
						// Each subreport layout is expected beside the parent file and named after
						// the control, so a SubReport control "Detail1" loads "Detail1.rpx"; the
						// recursion loads nested subreports from the same folder.
						String subRptFile = fi.DirectoryName + @"\" + ctrl.Name + ".rpx";
						((SubReport)ctrl).Report = _LoadTemplateFile(subRptFile);
					}
				}
			}

			return rpt;
		}

		private bool _IsParam(DataDynamics.ActiveReports.ARControl control)
		{
			// For example, a Tag of "GardeVan.Params.Title" is a parameter, while a null Tag or
			// "Title" is not.
			if ( control.Tag == null || ! control.Tag.ToString().StartsWith(ARParamPrefix) )
			{
				return false;
			}
			return true;
		}

		private bool _IsDataField(ARControl control)
		{
			// A DataField starting with "=" is an expression rather than a column, so it is not
			// checked against the schema.
			if ( control.DataField == null || control.DataField.StartsWith("=") )
			{
				return false;
			}
			return true;
		}

		private void _TraverseTemplate(ActiveReport rpt, string rptName)
		{
			_dbgFunIn("_TraverseTemplate");

			_Table table = new _Table();
			table._name = rpt.DataMember;
			table._fields = new ArrayList();
			table._rptName = rptName;
			table._userData = new ARUserData(rpt.UserData);

			// The ActiveReport object itself is the key, which is how event handlers find this
			// record from their sender.
			_reports[rpt] = table;

			foreach( Section sec in rpt.Sections )
			{
				foreach( ARControl ctrl in sec.Controls )
				{
					switch( ctrl.GetType().Name )
					{
						case ElementType_SubReport:
							SubReport subRpt = (SubReport)ctrl;
							// The on-demand report is still walked and recorded, so its fields are
							// verified and it is bound like any other report.
							if (subRpt.Tag != null && subRpt.Tag.ToString().IndexOf("OnDemand") >= 0)
							{
								_onDemandSubReports.Add(ctrl);
							}
							_TraverseTemplate(subRpt.Report, subRpt.Name);
							break;
						case ElementType_Label:
						case ElementType_TextBox:
							// A control whose Tag marks it as a parameter is never also counted as
							// a data field, even if it has a DataField.
							if ( _IsParam(ctrl) )
							{
								_paramControls.Add(ctrl);
							}
							else if ( _IsDataField(ctrl) )
							{
								table._fields.Add(ctrl.DataField);
							}
							break;
					}
				}
			}

			// The null check comes after the walk; the _Table was already stored in _reports and
			// is the same object, so both see "".
			if ( table._name == null )
			{
				table._name = "";
			}
			_tables.Add(table);

			_dbgFunOut("_TraverseTemplate");
		}

		private void _VerifyDataSource(DataSet dataSet)
		{
			foreach( _Table table in _tables )
			{
				// A report with no DataMember may not bind fields; if it does, the first one is
				// named in the error.
				if ( table._name.Trim() == "" )
				{
					if ( table._fields.Count > 0 )
					{
						string fieldname = (string)table._fields[0];
						string strErrorMsg = string.Format(ResReader.GetString(ErrorCode.DataMemberMissing.ToString()), fieldname, table._rptName);
						throw new GardeVanImpException(ErrorCode.SchemaNotMatch, strErrorMsg);
					}
				}
				else if( ! dataSet.Tables.Contains(table._name) )
				{
					// For a missing column the message gets "table/field", for example
					// "Orders/Qty" when table "Orders" lacks column "Qty".
					throw new GardeVanImpException(ErrorCode.SchemaNotMatch, string.Format(ResReader.GetString(ErrorCode.SchemaNotMatch.ToString()), table._name));
				}
				else
				{
					foreach (string fieldName in table._fields)
					{
						if ( ! dataSet.Tables[table._name].Columns.Contains(fieldName) )
						{
							throw new GardeVanImpException(ErrorCode.SchemaNotMatch, string.Format(ResReader.GetString(ErrorCode.SchemaNotMatch.ToString()), table._name + "/" + fieldName));
						}
					}
				}
			}
		}

		private void _SetDataSource(string dataXml)
		{
			_DataSourceTransform(dataXml);
			_DataSourcePopulation();
		}

		private void _DataSourcePopulation()
		{
			foreach (ActiveReport rpt in _reports.Keys)
			{
				// Cleared first so a second SetDataSource does not leave an earlier DataSet
				// attached to a report that now reads XML.
				rpt.DataSource = null;

				_Table table = (_Table) _reports[rpt];
				// A report with a blank DataMember gets neither a DataSet nor a reader and
				// produces no rows from this wrapper.
				if ( table._userData.UseDataSet )
				{
					if ( rpt.DataMember != null && rpt.DataMember.Trim() != "" )
					{
						rpt.DataSource = _dataSet;
					}
				}
				else
				{
					if ( rpt.DataMember != null && rpt.DataMember.Trim() != "" )
					{
						// A new reader per report, each opened on the same dataXml but positioned
						// to its own DataMember.
						table._xdr = new XmlDataReader(_dataXml, rpt.DataMember);
					}
				}
			}
		}

		private void _DataSourceTransform(string dataXml)
		{
			ArrayList tableNamesDS = new ArrayList();
			ArrayList tableNamesXml = new ArrayList();
			_DetermineDataSourceType(tableNamesDS, tableNamesXml);

			// Tables with blank names are also counted, so one blank non-DataSet report is enough
			// to keep dataXml.
			if ( tableNamesXml.Count > 0 )
			{
				_dataXml = dataXml;
			}
			else
			{
				_dataXml = null;
			}

			if ( tableNamesDS.Count > 0 )
			{
				// The temp file is listed before it is written, so Close deletes it even if the
				// extraction throws.
				string tmpAdoFile = Path.GetTempFileName();
				_tmpFiles.Add(tmpAdoFile);
				AdoNetXml.ExtractTables(dataXml, tableNamesDS, tmpAdoFile);
				_dbgMsg("Temporary Ado.NET Xml file = " + tmpAdoFile);

				// Only the tables named for DataSet reports are in this file, so _dataSet holds
				// just those.
				_dataSet = new DataSet();
				_dataSet.ReadXml(tmpAdoFile);
			}
			else
			{
				_dataSet = null;
			}
		}

		private void _DataSourceTransform(DataSet dataSet)
		{
			string strAdoXml = Path.GetTempFileName();
			_tmpFiles.Add(strAdoXml);
			// The schema is written with the data so ReadXml rebuilds the same columns; the string
			// overload then reads this file as its source.
			dataSet.WriteXml(strAdoXml, XmlWriteMode.WriteSchema);

			_DataSourceTransform(strAdoXml);
		}

		private void _DetermineDataSourceType(ArrayList tableNamesDS, ArrayList tableNamesXml)
		{
			foreach( _Table table in _tables )
			{
				if ( table._userData.UseDataSet )
				{
					tableNamesDS.Add(table._name);
				}
				else
				{
					tableNamesXml.Add(table._name);
				}
			}
		}

		private void _SetDataSource(DataSet dataSet)
		{
			_DataSourceTransform(dataSet);
			_DataSourcePopulation();
		}

		private void _FillInParameters()
		{
			foreach( ARControl ctrl in _paramControls )
			{
				string parameter = ctrl.Tag.ToString().Substring(ARParamPrefix.Length);
				// Every parameter control needs a value; a missing key stops rendering with
				// ParameterMissing.
				if ( ! _parameters.Contains(parameter) )
				{
					throw new GardeVanImpException(ErrorCode.ParameterMissing, string.Format(ResReader.GetString(ErrorCode.ParameterMissing.ToString()), parameter));
				}

				// A control that is neither Label nor TextBox is skipped after the key check, and
				// its value is left unused.
				Label label = ctrl as Label;
				if ( label != null )
				{
					label.Text = _parameters[parameter].ToString();
					continue;
				}

				TextBox textBox = ctrl as TextBox;
				if ( textBox != null )
				{
					textBox.Text = _parameters[parameter].ToString();
					continue;
				}
			}
		}

		private void _RemoveDrillDownLink(ARControl control)
		{
			TextBox textBox = control as TextBox;
			if ( textBox != null )
			{
				if (textBox.HyperLink != null && textBox.HyperLink.StartsWith("toc://"))
				{
					textBox.HyperLink = "";
					return;
				}
			}

			Label label = control as Label;
			if ( label != null )
			{
				if( label.HyperLink != null && label.HyperLink.StartsWith("toc://") )
				{
					label.HyperLink = "";
					return;
				}
			}
		}

		private void _RenderReport(bool RemoveDrillDownLink)
		{
			_dbgFunIn("_RenderReport");

			if ( _state != EngineState.Opened && _state != EngineState.Rendered )
			{
				throw new GardeVanImpException(ErrorCode.InvalidCallingSequence);
			}

			// From Rendered nothing is redone, so parameter changes after the first export have no
			// effect until Close and Open.
			if ( _state == EngineState.Opened )
			{
				_FillInParameters();

				if ( RemoveDrillDownLink )
				{
					_HookEvent_BeforePrint();

					// Detaching the report drops on-demand subreport content from the rendered
					// output.
					foreach (SubReport subRpt in _onDemandSubReports)
					{
						subRpt.Report = null;
					}
				}

				// Handlers are attached to every report in _reports, subreports included, and
				// detached after Run, even a failed one, so a later Run is not fed twice.
				_HookEvent_DataInitialize();
				_HookEvent_FetchData();

				try
				{
					SnapShotProfile.Dump();
					_rpt.Run();
					SnapShotProfile.Dump();
				}
				finally
				{
					if ( RemoveDrillDownLink )
					{
						_UnhookEvent_BeforePrint();
					}
					_UnhookEvent_DataInitialize();
					_UnhookEvent_FetchData();
				}

				// Reached only when Run returns normally; if Run throws, the state stays Opened
				// and a retry fills parameters and runs again.
				_doc = _rpt.Document;

				_StateTransition(EngineState.Rendered);
			}

			_dbgFunOut("_RenderReport");
		}

		private string _FolderChartFX()
		{
			return EnvSetting.ExeFolder;
		}

		#region DataInitialize Event
		private void _HookEvent_DataInitialize()
		{
			foreach (ActiveReport rpt in _reports.Keys)
			{
				// Every recorded report is hooked, including subreports, and each handler finds
				// its table through the sender.
				rpt.DataInitialize += new EventHandler(_ReportEvent_DataInitialize);
			}
		}

		private void _UnhookEvent_DataInitialize()
		{
			foreach (ActiveReport rpt in _reports.Keys)
			{
				// Removal works with a fresh delegate because delegates to the same method and
				// target compare equal.
				rpt.DataInitialize -= new EventHandler(_ReportEvent_DataInitialize);
			}
		}

		private void _ReportEvent_DataInitialize(object sender, EventArgs args)
		{
			_dbgFunIn("_ReportEvent_DataInitialize");

			ActiveReport rpt = (ActiveReport)sender;
			_Table table = (_Table)_reports[rpt];
			_dbgMsg("Table: " + table._name);
			if ( !table._userData.UseDataSet )
			{
				if ( table._xdr != null ) // in case table._name == "", table._xdr is null.
				{
					XmlDataReader xdr = table._xdr;
					// This first MoveNext puts the reader on the first record, so the first
					// FetchData call can copy it.
					xdr.MoveNext();
					string[] strFields = xdr.FieldNames;
					for (int i = 0; i < strFields.Length; ++i)
					{
						string strField = strFields[i];
						// Field names are trimmed when added; DataSet-bound reports skip this
						// because their fields come from the DataSource.
						rpt.Fields.Add(strField.Trim());
						_dbgMsg("Field: " + strField.Trim());
					}
				}
			}

			_dbgFunOut("_ReportEvent_DataInitialize");
		}
		#endregion

		#region FetchData Event
		private void _HookEvent_FetchData()
		{
			foreach (ActiveReport rpt in _reports.Keys)
			{
				rpt.FetchData += new ActiveReport.FetchEventHandler(_ReportEvent_FetchData);
			}
		}

		private void _UnhookEvent_FetchData()
		{
			foreach (ActiveReport rpt in _reports.Keys)
			{
				rpt.FetchData -= new ActiveReport.FetchEventHandler(_ReportEvent_FetchData);
			}
		}

		private void _ReportEvent_FetchData(object sender, ActiveReport.FetchEventArgs args)
		{
			ActiveReport rpt = (ActiveReport)sender;
			_Table table = (_Table)_reports[rpt];

			if ( !table._userData.UseDataSet && table._xdr != null )
			{
				XmlDataReader xdr = table._xdr;

				// Each call copies the current record and then advances; the engine is told EOF
				// once the reader reports it, which ends this report's rows.
				if ( xdr.EOF )
				{
					args.EOF = true;
				}
				else
				{
					args.EOF = false;
					string[] strFields = xdr.FieldNames;
					for (int i = 0; i < strFields.Length; ++i)
					{
						string strField = strFields[i];
						rpt.Fields[strField].Value = xdr.Fields[strField];
						// A null field is replaced with an empty string, so controls show blank
						// text rather than a null value.
						if ( xdr.Fields[strField] == null )
						{
							rpt.Fields[strField].Value = "";
						}
					}
					xdr.MoveNext();
				}
			}
		}
		#endregion

		#region BeforePrint Event
		private void _HookEvent_BeforePrint()
		{
			foreach (ActiveReport rpt in _reports.Keys)
			{
				foreach (Section sec in rpt.Sections)
				{
					// Every section of every recorded report is hooked, so links are stripped in
					// subreports too.
					sec.BeforePrint += new EventHandler(_SectionEvent_BeforePrint);
				}
			}
		}

		private void _UnhookEvent_BeforePrint()
		{
			foreach (ActiveReport rpt in _reports.Keys)
			{
				foreach (Section sec in rpt.Sections)
				{
					sec.BeforePrint -= new EventHandler(_SectionEvent_BeforePrint);
				}
			}
		}

		private void _SectionEvent_BeforePrint(object sender, EventArgs args)
		{
			Section section = (Section)sender;
			// Runs before each section prints, so links are cleared on the controls as they are
			// about to be drawn.
			foreach( ARControl ctrl in section.Controls )
			{
				_RemoveDrillDownLink(ctrl);
			}
		}
		#endregion

		#region Export Engine
		private void _ExportToPDF(string fileName)
		{
			_dbgFunIn("_ExportToPDF");

			PdfExport pdf = new PdfExport();
			// Image settings are set before rendering and affect only the PDF writer.
			pdf.ImageQuality = ImageQuality.Highest;
			pdf.ImageResolution = 2400;

			_RenderReport(true);
			pdf.Export(_doc, fileName);

			_dbgFunOut("_ExportToPDF");
		}

		private void _ExportToRTF(string fileName)
		{
			_dbgFunIn("_ExportToRTF");

			RtfExport rtf = new RtfExport();

			_RenderReport(true);
			// RTF, XLS, TIFF and TEXT receive the full path resolved against the current
			// directory; PDF, HTM and MHT receive fileName as given.
			rtf.Export(_doc, new FileInfo(fileName).FullName);

			_dbgFunOut("_ExportToRTF");
		}

		private void _ExportToHTM(string fileName)
		{
			_dbgFunIn("_ExportToHTM");

			HtmlExport htm = new HtmlExport();

			_RenderReport(true);
			htm.Export(_doc, fileName);

			_dbgFunOut("_ExportToHTM");
		}

		private void _ExportToRDF(string fileName)
		{
			_dbgFunIn("_ExportToRDF");

			_RenderReport(false);
			// RDF renders with links kept and saves the document in the engine's own format
			// without a separate exporter.
			_doc.Save(fileName, RdfFormat.ARNet);

			_dbgFunOut("_ExportToRDF");
		}

		private void _ExportToXLS(string fileName)
		{
			_dbgFunIn("_ExportToXLS");

			XlsExport xls = new XlsExport();

			_RenderReport(true);
			xls.Export(_doc, new FileInfo(fileName).FullName);

			_dbgFunOut("_ExportToXLS");
		}

		private void _ExportToTIFF(string fileName)
		{
			_dbgFunIn("_ExportToTIFF");

			TiffExport tiff = new TiffExport();

			_RenderReport(true);
			// Compression is set after rendering, which is fine because it is read only when
			// Export runs.
			tiff.CompressionScheme = CompressionScheme.None;
			tiff.Export(_doc, new FileInfo(fileName).FullName);

			_dbgFunOut("_ExportToTIFF");
		}

		private void _ExportToTEXT(string fileName)
		{
			_dbgFunIn("_ExportToTEXT");

			DataDynamics.ActiveReports.Export.Text.TextExport text = new DataDynamics.ActiveReports.Export.Text.TextExport();

			_RenderReport(true);
			text.Export(_doc, new FileInfo(fileName).FullName);

			_dbgFunOut("_ExportToTEXT");
		}

		private void _ExportToMHT(string fileName)
		{
			_dbgFunIn("_ExportToMHT");

			HtmlExport htm = new HtmlExport();

			_RenderReport(true);
			htm.Export(_doc, fileName);

			_dbgFunOut("_ExportToMHT");
		}
		#endregion
	}
}
