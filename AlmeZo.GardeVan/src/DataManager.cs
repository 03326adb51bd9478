/*
 * Runs the SQL definitions from a report's metadata against an OLE DB source and puts the rows
 * either into a caller's DataSet or, through the nested exporter, into an XML file. The
 * four-argument constructor reads top-N and date values from the config. GenerateDataSet then
 * loads the metadata schema, opens one connection and, for each definition, either binds stored
 * procedure parameters from the config or replaces placeholder tokens in the text. A key column
 * named by a {PK=...} token has its values inserted into dbreportguid. GenerateDataSet(string)
 * sets the file flag that the shared path reads, and _iTopN is cleared once a statement has
 * applied it.
 */
using System.Diagnostics;
using System;
using System.IO;
using System.Data;
using System.Xml;
using System.Text;
using System.Text.RegularExpressions;
using System.Data.OleDb; 
using System.Data.Common;

namespace AlmeZo.GardeVan
{
	public class DataManager
	{
		///////////////////////////////////////////////
		// SQL Preproces set:
		private readonly string PK_UID="uid";
		/// <summary>
		/// Tokens that metadata statements may carry; the parsing methods find them with Regex and
		/// swap them for text built from the config.
		/// </summary>
		private readonly string ID_TOP_N = "{ID_TOP_N}";
		private readonly string ID_GROUP_BY = "{ID_GROUP_BY}";
		private readonly string ID_DATE_TO = "{DateTo}";
		private readonly string ID_DATE_FROM = "{DateFrom}";
		/// <summary>
		/// Replacement formats: with _TopN "25" the top-N token becomes "top 25".
		/// </summary>
		private readonly string ID_TOP_N_FORMATTING = "top {0}";
		private readonly string ID_GROUP_BY_FORMATTING = "group by {0}";
		

		private string _ConnectionString;
		/// <summary>
		/// Set while the current statement carries a {PK=...} token, and cleared after that
		/// statement so the next one is checked afresh.
		/// </summary>
		private string _PKKeyName = null;
		private bool _IsPKValue = false;

		private string _GroupByWho = null;
		private string _TopN = null;
		private SQLDefList _SQLDefList;
		/// <summary>
		/// Row limit from the config. 0 means no limit, from "ALL" or "0", and it is set back to 0
		/// once a statement has used it.
		/// </summary>
		private int _iTopN = 0;
		private string _DateTo = null;
		private string _DateFrom = null;

		private string _Schema;

		private System.DateTime _StartDMTime;
		private ReportConfig _myConfig;
		internal System.Diagnostics.FormosaDebug dbg = System.Diagnostics.FormosaDebug.Instance;
		/// <summary>
		/// Set only by GenerateDataSet(string), which switches to file output; nothing clears it,
		/// so later calls on this instance also write the file.
		/// </summary>
		private bool _outputFileFlag = false;
		private string _outputFileName = null;

		/// <summary>
		/// Result of ProcessStoreProcedure: the procedure name plus a parameter array whose
		/// unfilled slots stay null.
		/// </summary>
		public class StoreProcedureObject
		{
			public string StoreProcedureName;
			public OleDbParameter[] _myParams;
		}

		/// <summary>
		/// Stores only the connection string and schema; DSType is not kept, and config, SQL list
		/// and limits stay at their defaults.
		/// </summary>
		public DataManager(string connectionstr, string DSType, string MetaSchema)
		{
			_ConnectionString = connectionstr;
			_Schema = MetaSchema;
		}

		/// <summary>
		/// Runs at finalization, so the stop lines are logged whenever the garbage collector
		/// collects the object, not when generation ends.
		/// </summary>
		~DataManager()
		{
			dbg.DbgUsr("Data Manager Stop.");
			dbg.DbgUsr("--------------------------------------------------");
		}

		/// <summary>
		/// Parase the connect string to help us decided whether we need do
		/// Encrypt Password Part.
		/// </summary>
		private bool IsNeedPassword(string ConnectionStringInfo)
		{
			// True when the text holds the literal token {PASSWORD} anywhere.
			Regex r = new Regex("{PASSWORD}");
			Match m = r.Match(ConnectionStringInfo);
			return m.Success;
		}

		public DataManager(string Dsn, string encryptPassword, MetaWrapper myMetaObj, ReportConfig myConfig)
		{
			// Capacity 1024 and maximum 2048, so a DSN or password longer than 2048 characters
			// makes Append throw ArgumentOutOfRangeException before any field is set.
			StringBuilder sb1 = new StringBuilder(1024, 2048);
			StringBuilder sb2 = new StringBuilder(1024, 2048);
			sb1.Append(Dsn);
			sb2.Append(encryptPassword);
			string myDsn = sb1.ToString();
			string myEncryptPassword = sb2.ToString();

			_StartDMTime = DateTime.Now;
			dbg.DbgUsr("Data Manager Start.");
			dbg.DbgUsr("--------------------------------------------------");
			dbg.DbgSec("Start Time:" + _StartDMTime.ToString());
			_ConnectionString = myDsn;
			_Schema = myMetaObj.Schema;
		
			_myConfig = myConfig;

			try
			{
				if (myConfig.Parameters.Contains("ID_TOP_N"))
				{				
					_TopN=myConfig.Parameters["ID_TOP_N"].ToString();
					// Upper-casing makes "all" match too. Example: "25" gives _iTopN 25, while
					// "ALL" or "0" both give 0, meaning no limit.
					_TopN = _TopN.ToUpper();
					if (_TopN != "ALL")
					{
						_iTopN = int.Parse(_TopN);

						// This throw sits inside the try, so the catch below wraps it again with
						// it as the inner exception; a FormatException from int.Parse on
						// non-numeric text ends up there as well.
						if (_iTopN < 0)
						{
							dbg.DbgEpn("ID_TOP_N should not be negative.");
							ErrorCode result = ErrorCode.InvalidParameterValue;
							string myError = ResReader.GetString(result.ToString());
							throw new GardeVanException(result, myError);							
						}
					}
					else    // _TopN == ALL
					{
						_iTopN = 0;
					}
				}	
			}
			catch(Exception ex)
			{
				dbg.DbgEpn("ID_TOP_N Numerical transfer error: " + ex.Message);
				dbg.DbgEpn("Generate Report Stop!");
				ErrorCode result = ErrorCode.InvalidParameterValue;
				string myError = ResReader.GetString(result.ToString());
				throw new GardeVanException(result, myError, ex);
			}
			
			// A date is read only when the metadata lists it; a listed but missing value is only
			// logged here, and ParsingDateTo or ParsingDateFrom throws later if a statement holds
			// its token.
			if (myMetaObj.ParameterList.Contains("DateTo"))
			{
				if (myConfig.Parameters.Contains("DateTo"))
					_DateTo = myConfig.Parameters["DateTo"].ToString();
				else
					dbg.DbgImp("Report Meta define DateTo, But config file don't have [DateTo] parameter.");
			}

			if (myMetaObj.ParameterList.Contains("DateFrom"))
			{
				if (myConfig.Parameters.Contains("DateFrom"))
					_DateFrom = myConfig.Parameters["DateFrom"].ToString();
				else
					dbg.DbgImp("Report Meta define Date From Define, But config file don't have [DateFrom] parameter.");
			}

			dbg.DbgXml(myMetaObj.Schema + ToString());
			_SQLDefList = myMetaObj.SqlDefList;
			dbg.DbgMsg( _SQLDefList.Count.ToString()  + ToString());
		}

		/// <summary>
		/// Reports whether the token occurs and always hands back the current _iTopN, matched or
		/// not. Callers pass the unparsed statement because ParsingTopN has already removed the
		/// token from the working copy.
		/// </summary>
		private bool IsTopNStmt(string SQLStatement, out int iTopN)
		{
			Regex r = new Regex(ID_TOP_N);
			Match m = r.Match(SQLStatement);
			
			iTopN = _iTopN;
			return m.Success;
		}

		/// <summary>
		/// Record PKEY value into Temp DB, for Intermediated DataSet.
		/// </summary>
		public void InsertPKIntoTempDB(string strPKKey, int TopN, string TableName, DataSet ds)
		{
			OleDbConnection cnn = new OleDbConnection();
			OleDbCommand cmd = new OleDbCommand();
			try
			{
				cnn.ConnectionString = _ConnectionString;
				cnn.Open();
				int TableSize = ds.Tables[TableName].Rows.Count;
				for (int i=0; i< TableSize; i++)
				{
					DataRow dr = ds.Tables[TableName].Rows[i];					
					string uidstr = dr[strPKKey].ToString();
					cmd.CommandText = "INSERT INTO dbreportguid(uid) VALUES (?)";

					cmd.Connection = cnn;
					OleDbParameter myPMT_uid = cmd.Parameters.AddWithValue(PK_UID, uidstr);

					cmd.ExecuteNonQuery();
					cmd.Parameters.Remove(myPMT_uid);
				}
			}
			catch(Exception ex)
			{
				dbg.DbgEpn(ex.Message);
				throw;
			}		
			finally
			{
				cnn.Close();
				cmd.Dispose();
				cnn.Dispose();
			}
		}

		/// <summary>
		/// FilterByTopN
		/// </summary>
		private void FilterByTopN(DataSet ds, string TableName, int TopN)
		{
			int TableSize=0;
			if (_iTopN != 0)
				TableSize = ds.Tables[TableName].Rows.Count;

			for(int i=TopN; i<TableSize; i++)
			{
				ds.Tables[TableName].Rows[i].Delete();
			}
			ds.Tables[TableName].AcceptChanges();
		}


		/// <summary>
		/// Parase the DateTo part.
		/// </summary>
		private void ParsingDateTo(ref string SQLStatement)
		{
			Regex r = new Regex(ID_DATE_TO);
			Match m = r.Match(SQLStatement);
			
			if (m.Success && _DateTo == null)
			{
				ErrorCode result = ErrorCode.DataManager_ODBC_ConnectionFail;
				string myError = ResReader.GetString(result.ToString());
				throw new GardeVanException(result, myError);
			}
			if (_DateTo != null && m.Success)
			{
				SQLStatement = SQLStatement.Replace(ID_DATE_TO, _DateTo.Replace("T"," ").Replace("'", "''"));
			}			
			else
			{
				SQLStatement = SQLStatement.Replace(ID_DATE_TO, "");
			}			
		}

		/// <summary>
		/// Same substitution as ParsingDateTo, but a missing value uses the ParameterMissing code,
		/// and any exception is logged and rethrown unchanged.
		/// </summary>
		private void ParsingDateFrom(ref string SQLStatement)
		{
			try
			{
				Regex r = new Regex(ID_DATE_FROM);
				Match m = r.Match(SQLStatement);
			
				if (m.Success && _DateFrom == null)
				{
					ErrorCode result = ErrorCode.ParameterMissing;
					string myError = ResReader.GetString(result.ToString());
					throw new GardeVanException(result, myError);
				}
				if (_DateFrom != null && m.Success)
				{
					SQLStatement = SQLStatement.Replace(ID_DATE_FROM, _DateFrom.Replace("T"," ").Replace("'", "''"));
				}
				else
				{
					SQLStatement = SQLStatement.Replace(ID_DATE_FROM, "");
				}
			}
			catch(Exception ex)
			{
				dbg.DbgEpn("No DateFrom Tag, pls check your configuration.");
				dbg.DbgEpn(ex.Message);
				throw;
			}
		}

		/// <summary>
		/// Puts "top " plus the config text where the token is, e.g. "top 25". When _iTopN is 0,
		/// from ALL, 0 or an earlier statement having used the limit, the token is just removed and
		/// the query is not limited.
		/// </summary>
		public void ParsingTopN(ref string SQLStatement)
		{
			Regex r = new Regex(ID_TOP_N);
			Match m = r.Match(SQLStatement);
			
			if (!m.Success)
				return;

			if (_iTopN != 0)
			{
				// Client want define TopN statement iTopN.
				// let replace inside define "ID_TOP_N" as iTopN expression in SQL Stmt
				SQLStatement = SQLStatement.Replace(ID_TOP_N, String.Format(ID_TOP_N_FORMATTING, _TopN));
			}
			else
				// Client don't define ID_TOP_N in SQL Stmt
				SQLStatement = SQLStatement.Replace(ID_TOP_N,"");
		}

		/// <summary>
		/// With the token present it becomes "group by " followed by _GroupByWho; the else branch
		/// replaces a token that is not there, so the text stays as it was.
		/// </summary>
		public void ParsingGroupBy(ref string SQLStatement)
		{
			Regex r = new Regex(ID_GROUP_BY);
			Match m = r.Match(SQLStatement);
			
			if (m.Success)
				SQLStatement = SQLStatement.Replace(ID_GROUP_BY, String.Format(ID_GROUP_BY_FORMATTING, _GroupByWho));
			else
				SQLStatement = SQLStatement.Replace(ID_GROUP_BY, "");		
		}

		private StoreProcedureObject ProcessStoreProcedure(ref string SQLStmt)
		{
			string PMTR_NAME;
			StoreProcedureObject returnSP = new StoreProcedureObject();

			try
			{
				// get Execute StoreProcedure Name.
				Regex r = new Regex("{(?<SP_NAME>[^{}]+)}");
				Match m = r.Match(SQLStmt);
			 
				if (m.Success)
				{
					returnSP.StoreProcedureName = m.Groups["SP_NAME"].Value;
				}
			
				// get StoredProcedure in-param.
				r = new Regex("{@(?<PMTR_NAME>[^{}]+)}");
				// Each {@name} token is looked up by name, without the "@", in the config
				// parameters.
				MatchCollection oMC = r.Matches(SQLStmt);
				// The array is sized to all matches, so each skipped name leaves a null slot at
				// the end, which the caller does not add. Errors here are logged, and a partly
				// built object is still returned.
				returnSP._myParams = new OleDbParameter[oMC.Count];
				int i=0;
				foreach(Match om in oMC)
				{
					if (om.Success)
					{
						PMTR_NAME=om.Groups["PMTR_NAME"].Value;
						dbg.DbgMsg(om.Value);
						if (!_myConfig.Parameters.Contains(PMTR_NAME))
						{
							dbg.DbgFal("No Parameter:" + om.Value + "Exist, pls check your Config.xml.");
						}
						else
						{
							// The "@" is added back because the group leaves it out; i moves only
							// when a name is found, so the parameters found are packed at the
							// front of the array.
							returnSP._myParams[i] = new OleDbParameter("@" + PMTR_NAME, _myConfig.Parameters[PMTR_NAME]);
							i++;
						}

					}
				}
			}
			catch(Exception e)
			{
				dbg.DbgEpn(e.Message);
			}
			finally
			{
				;
			}
			return returnSP;
		}
		/// <summary>
		/// The greedy .+ runs to the last "}" on the line, so {PK=name} must be the last brace
		/// token there, or the key name takes in the text up to that brace. strPKEY is written even
		/// when nothing matches.
		/// </summary>
		private bool IsPKExist(ref string SQLStatement,ref string strPKEY)
		{
			Regex r = new Regex("{PK=(?<PKEY>.+)}");
			Match m = r.Match(SQLStatement);
			strPKEY = m.Groups["PKEY"].Value;
			return m.Success;
		}

		/// <summary>
		/// Call only after IsPKExist returned true: with no match m.Value is empty, and
		/// String.Replace throws ArgumentException for an empty old value.
		/// </summary>
		private void RemovePK(ref string SQLStatement)
		{
			Regex r = new Regex("{PK=(?<PKEY>.+)}");
			Match m = r.Match(SQLStatement);
			SQLStatement = SQLStatement.Replace(m.Value, "");
		}

		/// <summary>
		/// Turns on file mode before the shared path; the "Dummy" DataSet only receives the schema
		/// and is never handed back.
		/// </summary>
		public void GenerateDataSet(string DataSetFileName)
		{
			_outputFileFlag = true;
			_outputFileName = DataSetFileName;
			DataSet SchemaDS = new DataSet("Dummy");
			GenerateDataSet(SchemaDS);
		}

		/// <summary>
		/// True only when the text matches "Provider=...;Data Source=..." and the provider is
		/// exactly "XMLDATA", case-sensitive; DataSrc gets the rest of the line. Example:
		/// "Provider=XMLDATA;Data Source=report.xml" gives true and "report.xml".
		/// </summary>
		private bool IsNormeDex_XMLProvider(string ConnectionStringInfo, ref string DataSrc)
		{
			bool ret = false;
			string provider = "";
			Regex r = new Regex("Provider=(?<Provider>.+);Data Source=(?<DataSrc>.+)");
			Match m = r.Match(ConnectionStringInfo);

			if (m.Success)
			{
				provider = m.Groups["Provider"].Value;
				DataSrc = m.Groups["DataSrc"].Value;
				if (provider == "XMLDATA")
					ret = true;
				else
					ret = false;
			}
			else
			{
				ret = false;
			}
			return ret;
		}

		public void GenerateDataSet(DataSet ds)
		{
			string xmlSrc="";
			StringReader SchemaWr = new StringReader(_Schema);
			
			// This path skips the metadata schema and all SQL: in DataSet mode schema and rows
			// come from the XML source itself, and in file mode the source is copied over the
			// output file.
			if (IsNormeDex_XMLProvider(_ConnectionString, ref xmlSrc))
			{
				dbg.DbgMsg("IsNormeDex_XMLProvider");
				if (_outputFileFlag == false)
				{
					try
					{
						ds.ReadXmlSchema(xmlSrc);
						ds.ReadXml(xmlSrc);
					}
					catch(Exception ex)
					{
						dbg.DbgEpn(ex.Message);
						throw;
					}
				}
					// Execuse Copy
				else
				{					
					File.Copy(xmlSrc, _outputFileName, true);
				}

				// Speed mode:
				return; // do nothing.
			}

			// 1. Set Schema into DataSet

			// Prepare XML Stream to Set DataSet schema.
			ds.ReadXmlSchema(SchemaWr);
			dbg.DbgXml("The Template Schema:" + _Schema);
			
			// 3. Open DB.
			OleDbConnection cnn = new OleDbConnection();
			OleDbCommand myCmd = new OleDbCommand();

			myCmd.CommandTimeout = 0; // no timeout.
			
			try
			{
				// Prepare Connection to Query.
				DateTime F1 = DateTime.Now;
				
				myCmd.Connection = cnn;
				cnn.ConnectionString = _ConnectionString;
				cnn.Open();
				

				TimeSpan timespan1 = (DateTime.Now - F1);
				dbg.DbgSec("Connect to DB Used (Milliseconds):" + timespan1.TotalMilliseconds.ToString());
			}
			catch(InvalidOperationException myExp)
			{
				ErrorCode result = ErrorCode.DataManager_ODBC_ConnectionFail;
				string myError = ResReader.GetString(result.ToString());
				throw new GardeVanException(result, myError, myExp);
			}
			catch(OleDbException myDBExp)
			{
				ErrorCode result = ErrorCode.DataManager_ODBC_ConnectionFail;
				string myError = ResReader.GetString(result.ToString());
				throw new GardeVanException(result, myError, myDBExp);
			}
			catch(ArgumentException myAE)
			{
				ErrorCode result = ErrorCode.DataManager_ODBC_ConnectionFail;
				string myError = ResReader.GetString(result.ToString());
				throw new GardeVanException(result, myError, myAE);
			}
			catch(Exception)
			{
				throw;
			}
			finally
			{
				;
			}

			try
			{
				// Prepare DataSet.
				dbg.DbgXml("Before Set:DataSet Schema:" + ds.GetXmlSchema());

				// Made in both modes; in DataSet mode _outputFileName is null, so no file is
				// opened, and only the file branches below call into it.
				ExportQueryResultToDiskCB myExport = new ExportQueryResultToDiskCB(_outputFileName);

				// If it is Export to Disk Mode
				if (_outputFileFlag == true)
				{
					myExport.AddSchema(_Schema);
					myExport.Begin();
				}

				foreach (SQLDef mySQLDef in _SQLDefList)
				{
					string SQLStmt = mySQLDef.SqlStmt;
					dbg.DbgSql("SQL Stmt:(Before Parse)" + SQLStmt);

					// One command object serves every definition, so parameters from a previous
					// stored procedure are cleared first.
					myCmd.Parameters.Clear();

					// Is StoreProcedure or Dynamic SQL Statement?
					if (mySQLDef.CmdType == "StoredProcedure")
					{
						StoreProcedureObject myStoreProcedureObj = ProcessStoreProcedure(ref SQLStmt);
						myCmd.CommandType = CommandType.StoredProcedure;
						myCmd.CommandText = myStoreProcedureObj.StoreProcedureName;

						int l = myStoreProcedureObj._myParams.Length;
						dbg.DbgMsg("_myParams.Length= " + myStoreProcedureObj._myParams.Length.ToString());
						for (int j=0;j<l;j++)
						{
							if (myStoreProcedureObj._myParams[j] != null)
								myCmd.Parameters.Add(myStoreProcedureObj._myParams[j]);
						}
					}
					else
					{
						ParsingTopN(ref SQLStmt);
						ParsingDateTo(ref SQLStmt);
						ParsingDateFrom(ref SQLStmt);

						// Runs after the other tokens are replaced, so fewer braces are left for
						// the greedy key pattern to run into; the key name stays in _PKKeyName
						// after the token is stripped.
						if (IsPKExist(ref SQLStmt,ref _PKKeyName))
						{
							dbg.DbgUsr("Got PKEY, Prepare to insert DB.");
							_IsPKValue = true;
							RemovePK(ref SQLStmt);
						}			
						dbg.DbgSql("SQL TBName:" + mySQLDef.TableName);
						myCmd.CommandText = SQLStmt;
					}

					OleDbDataAdapter PrepareDSAdtor = new OleDbDataAdapter();			
					PrepareDSAdtor.SelectCommand = myCmd;
					dbg.DbgUsr("Start To fill data to dataSet. this command may need few secs.");
					dbg.DbgUsr("using SQL:" + SQLStmt);

					SectionProfile mySP = new SectionProfile("FillData");
					mySP.Begin();
									
					PrepareDSAdtor.FillError += new FillErrorEventHandler(PrepareDSAdtor_FillError);
					// File mode streams rows from a reader into the XML writer without filling the
					// DataSet; a key column gets its own export connection for this table.
					if (_outputFileFlag == true)
					{
						myExport.SetTableName(mySQLDef.TableName);
						if (_IsPKValue == true)
							myExport.SetExportPKToTempDB(_PKKeyName, _ConnectionString);
						dbg.DbgUsr("using Size Mode: Output data to File.");
						OleDbDataReader DTReader = myCmd.ExecuteReader();
						// As in the speed path, only a statement holding the top-N placeholder is
						// limited.
						int iTopN=0;
						if (IsTopNStmt(mySQLDef.SqlStmt, out iTopN) && iTopN != 0)
						{
							int oN=0;
							while (DTReader.Read() && oN<_iTopN)
							{
								myExport.Operate(ref DTReader);
								oN++;
							}
							dbg.DbgUsr("Out Put Data Statistic:");
							dbg.DbgUsr("-------------------------------------");
							dbg.DbgUsr("Output To Table [" + mySQLDef.TableName +"]: " + oN.ToString());
							// After this, later statements with the token get neither the "top"
							// clause nor the row limit.
							_iTopN= 0;
						}
						else
						{
							int j=0;
							while (DTReader.Read())
							{
								j++;
								myExport.Operate(ref DTReader);
							}
							dbg.DbgUsr("Out Put Data Statistic:");
							dbg.DbgUsr("-------------------------------------");
							dbg.DbgUsr("Output To Table [" + mySQLDef.TableName +"]: " + j.ToString());
						}
						
						DTReader.Close();
						myExport.TurnOffPKKeyFlag();
					}
					else
					{
						dbg.DbgUsr("using Speed Mode: Output data to DataSet.");
						// Fills the table named by the definition, using the columns from the
						// schema read earlier.
						PrepareDSAdtor.Fill(ds,mySQLDef.TableName); // update it into dataset.
						int i=ds.Tables[mySQLDef.TableName].Rows.Count;
						dbg.DbgUsr("Out Put Data Statistic:");
						dbg.DbgUsr("-------------------------------------");
						dbg.DbgMsg("The Output table Recs [" + mySQLDef.TableName +"]:" + i.ToString());

						// TopN UDF by Client run-time define
						int iTopN=0;
						if (IsTopNStmt(mySQLDef.SqlStmt, out iTopN))
						{
							FilterByTopN(ds, mySQLDef.TableName, iTopN);
							_iTopN = 0;
						}
						// Runs after FilterByTopN, so only the kept rows' keys reach dbreportguid.
						if (_IsPKValue == true)
						{
							InsertPKIntoTempDB(_PKKeyName, iTopN ,mySQLDef.TableName, ds);
						}
					}
					if (_IsPKValue == true)
					{
						_PKKeyName = null;
						_IsPKValue = false;
					}

					mySP.End();
					dbg.DbgUsr("Finish fill data.");
				}
				if (_outputFileFlag == true)
				{
					// Closes the root element and the file once, after every table has been
					// written.
					myExport.End();
				}
				dbg.DbgXml("DataSet Schema:" + ds.GetXmlSchema());
				dbg.DbgUsr("Data Manager Stop.");
				TimeSpan totalTime = (DateTime.Now - _StartDMTime);
				dbg.DbgSec("End Time" + DateTime.Now.ToString()  + "Total Used(milliseconds):" + totalTime.TotalMilliseconds.ToString());
			}
			catch(OleDbException myOE)
			{
				ErrorCode result = ErrorCode.DataManager_SQL_STMT_Error;
				string myError = ResReader.GetString(result.ToString());
				throw new GardeVanException(result, myError, myOE);
			}
			catch(FormatException myFE)
			{
				ErrorCode result = ErrorCode.SchemaNotMatch;
				string myError = ResReader.GetString(result.ToString());
				throw new GardeVanException(result, myError, myFE);			
			}
			catch(InvalidOperationException myExp)
			{
				ErrorCode result = ErrorCode.DataManager_ODBC_ConnectionFail;
				string myError = ResReader.GetString(result.ToString());
				throw new GardeVanException(result, myError, myExp);			
			}
			catch(Exception)
			{
				throw;
			}
			finally
			{
				cnn.Close();
				myCmd.Dispose();
				cnn.Dispose();
			}

		}
		/// <summary>
		/// Logs the failing Fill's message; e.Values.Length, the number of values in the failing
		/// row, is logged as the error count. Continue is left false, so Fill still throws
		/// afterwards.
		/// </summary>
		private void PrepareDSAdtor_FillError(object sender, FillErrorEventArgs e)
		{
			int ColumnWithError = e.Values.Length;
			dbg.DbgFal("The Error Count:" + ColumnWithError);
			dbg.DbgFal(e.Errors.Message);
			dbg.DbgFal("The error happen on Fill data.");
			dbg.DbgFal("The error Data Source: ");
			dbg.DbgFal(e.Errors.Message);
		}
		/// <summary>
		/// Writes rows as XML elements under a "GardeVan" root that starts with the raw schema. It
		/// can also insert one column's values into dbreportguid over a connection it holds open.
		/// </summary>
		public class ExportQueryResultToDiskCB : DataManager.IExportRecordToFile
		{
			/// <summary>
			/// Three writers over one file: the StreamWriter, the same object seen as a TextWriter,
			/// and the XmlTextWriter wrapping it.
			/// </summary>
			private StreamWriter _wr;
			private TextWriter _TextWriter;
			private XmlTextWriter _TextXMLWriter;
			private string _schemaString;
			private string _TableName;
			private string _KeyName;

			private OleDbConnection _oleFXPROConnection;
			private OleDbCommand _oleQueryDBCommand;
			private readonly string PK_UID="uid";

			private FormosaDebug dbg = FormosaDebug.Instance;

			/// <summary>
			/// Counts rows across all tables, only to flush every 1000th.
			/// </summary>
			private int iRecordCount = 0;
			private bool _IsNeedExportKeyToDB = false;
			private string _ConnectionString = null;

			public void TurnOffPKKeyFlag()
			{
				// Each table opens its own key connection, so it is closed with the table.
				if (_IsNeedExportKeyToDB)
					_oleFXPROConnection.Close();
				_IsNeedExportKeyToDB = false;
			}
			/// <summary>
			/// Opens a new connection on each call, so every call must be followed by
			/// TurnOffPKKeyFlag or End before the next table.
			/// </summary>
			public void SetExportPKToTempDB(string strKeyName, string ConnectionStringValue)
			{
				try
				{
					_ConnectionString = ConnectionStringValue;
					_KeyName = strKeyName;
					_IsNeedExportKeyToDB = true;
					_oleFXPROConnection = new OleDbConnection();
					_oleQueryDBCommand = new OleDbCommand();

					_oleFXPROConnection.ConnectionString = _ConnectionString;
					_oleFXPROConnection.Open();
				}
				catch(Exception ex)
				{
					dbg.DbgEpn(ex.Message);
					throw;
				}
			}
			public void SetTableName(string TableName)
			{
				_TableName = TableName;
			}
			/// <summary>
			/// With a null name no writer is created, and Begin, Operate and End need one.
			/// </summary>
			public ExportQueryResultToDiskCB(string Filename)
			{
					if (Filename != null)
					{
						// Overwrites, so a file left from an earlier run holds only the new
						// document.
						_wr = File.CreateText(Filename);
						_TextWriter = _wr;
						_TextXMLWriter = new XmlTextWriter(_TextWriter);
					}
			}
			public void AddSchema(string schemaString)
			{
				_schemaString = schemaString;
			}

			/// <summary>
			/// Uses the connection opened by SetExportPKToTempDB, with the same add, execute and
			/// remove pattern for the single parameter.
			/// </summary>
			public void InsertPKIntoTempDB(string PKValue)
			{
				try
				{
					_oleQueryDBCommand.CommandText = "INSERT INTO dbreportguid(uid) VALUES (?)";

					_oleQueryDBCommand.Connection = _oleFXPROConnection;
					OleDbParameter myPMT_uid = _oleQueryDBCommand.Parameters.AddWithValue(PK_UID, PKValue);

					_oleQueryDBCommand.ExecuteNonQuery();
					_oleQueryDBCommand.Parameters.Remove(myPMT_uid);
				}
				catch(Exception ex)
				{
					dbg.DbgEpn(ex.Message);
					throw;
				}
			}

			/// <summary>
			/// AddSchema must come first; the schema text is written raw, unescaped, right after
			/// the root start tag. Errors here are only logged, so they show up on a later write.
			/// </summary>
			public void Begin()
			{
				try
				{
					// Output Start Tag
					_TextXMLWriter.WriteStartDocument();
					_TextXMLWriter.WriteStartElement("GardeVan");
					// Output Schema.
					_TextXMLWriter.WriteRaw(this._schemaString);
				}
				catch(Exception e)
				{
					dbg.DbgEpn(e.Message);
				}
			}
			/// <summary>
			/// Flushes on the 1000th, 2000th and later rows to bound buffered output. A DBNull
			/// column gets no element, DateTime values carry seven fraction digits and an offset,
			/// and booleans are lower-cased, so "True" becomes "true". The key check runs for every
			/// column, null or not.
			/// </summary>
			public void Operate(ref OleDbDataReader DT_Reader)
			{
				iRecordCount++;
				if (iRecordCount % 1000 == 0)
					_TextXMLWriter.Flush();

				try
				{
					_TextXMLWriter.WriteStartElement(_TableName);
					int FieldCount=DT_Reader.FieldCount;
					for(int i=0; i<FieldCount;i++)
					{
						if (DT_Reader.GetValue(i).GetType() != typeof(System.DBNull) )
						{
							if (DT_Reader.GetFieldType(i) == typeof(System.DateTime))
							{
								_TextXMLWriter.WriteElementString(DT_Reader.GetName(i), DT_Reader.GetDateTime(i).ToString("yyyy-MM-ddTHH:mm:ss.fffffffzzz"));
							}
							else if (DT_Reader.GetFieldType(i) == typeof(System.Boolean))
							{
								_TextXMLWriter.WriteElementString(DT_Reader.GetName(i), DT_Reader.GetValue(i).ToString().Trim().ToLower());
							}
							else
							{
								_TextXMLWriter.WriteElementString(DT_Reader.GetName(i), DT_Reader.GetValue(i).ToString().Trim());
							}
						}
						if (_IsNeedExportKeyToDB && DT_Reader.GetName(i) == _KeyName)
						{
							
							InsertPKIntoTempDB(DT_Reader.GetValue(i).ToString().Trim());
						}
					}
					_TextXMLWriter.WriteEndElement();
				}
				catch(Exception e)
				{
					dbg.DbgEpn(e.Message);
					throw;
				}

			}
			/// <summary>
			/// Closes root and document, flushes and closes the writers, resets the count, and
			/// closes a key connection still flagged open.
			/// </summary>
			public void End()
			{
				try
				{
					_TextXMLWriter.WriteEndElement();
					_TextXMLWriter.WriteEndDocument();
					_TextXMLWriter.Flush();
					_TextXMLWriter.Close();
					_TextWriter.Close();
					_wr.Close();
					iRecordCount = 0;
					if (_IsNeedExportKeyToDB)
						_oleFXPROConnection.Close();
				}
				catch(Exception ex)
				{
					dbg.DbgEpn(ex.Message);
					throw;
				}
			}
		}
		/// <summary>
		/// Order of use: Begin once, Operate once per row, End once.
		/// </summary>
		private interface IExportRecordToFile
		{
			void Begin();
			void Operate(ref OleDbDataReader DT_Reader);
			void End();
		}

	}
}
