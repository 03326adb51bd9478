/*
 * Runs the example report with its data taken from PostgreSQL instead of the XML data file. Before
 * every test, the constructor uses psql to run the project's dbreportguid script, empty that
 * table, and rebuild a small sales table and a sales_over function. SqlTask rewrites the report
 * metadata to add an SQL statement, optionally after other statements, and extra parameters, and
 * rewrites the task's connection and R1's parameters. The tests check the rows in the PDF, the
 * keys that top-N statements write to dbreportguid, stored procedure calls, date parameters, and
 * faults with their error codes.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace GardeVan.Tests
{
    /// <summary>
    /// Report data from SQL through the OLE DB stand-in on the local PostgreSQL. GARDEVAN_PG holds
    /// its connection (default: the database and user that .ci/run creates).
    /// </summary>
    public class SqlTests
    {
        private static readonly string Connection = Environment.GetEnvironmentVariable("GARDEVAN_PG")
            ?? "Host=localhost;Port=5432;Database=gardevan;Username=gardevan;Password=gardevan";

        private static string Sql(string sql)
        {
            // The connection string is parsed so psql gets host, port, user and database as flags
            // and the password through PGPASSWORD. The builder's indexer throws if one of these
            // keys is missing.
            var b = new System.Data.Common.DbConnectionStringBuilder { ConnectionString = Connection };
            // -q, -A and -t make a query return bare unaligned values, and ON_ERROR_STOP makes a
            // failing statement end psql with a nonzero exit code.
            var psi = new ProcessStartInfo("psql", string.Format("-qAt -h {0} -p {1} -U {2} -d {3} -v ON_ERROR_STOP=1", b["Host"], b["Port"], b["Username"], b["Database"]));
            psi.EnvironmentVariables["PGPASSWORD"] = (string)b["Password"];
            psi.UseShellExecute = false;
            psi.RedirectStandardInput = psi.RedirectStandardOutput = true;
            using (Process p = Process.Start(psi))
            {
                p.StandardInput.Write(sql);
                // Closing stdin ends the script so psql can exit. The output is read to the end
                // before WaitForExit, so a full pipe cannot block the process.
                p.StandardInput.Close();
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                Assert.Equal(0, p.ExitCode);
                return output;
            }
        }

        public SqlTests()
        {
            // TRUNCATE empties dbreportguid so the assertions see only the keys written by this
            // test's own run. sales_over returns the quoted columns Product and Amount for amounts
            // above its argument, ordered by amount ascending.
            Sql(File.ReadAllText(Path.Combine(Run.Repo, "AlmeZo.GardeVan", "dbreportguid.sql")) +
                "TRUNCATE dbreportguid; DROP TABLE IF EXISTS sales; DROP FUNCTION IF EXISTS sales_over(int);" +
                "CREATE TABLE sales (id int, product text, amount int, day timestamp);" +
                "INSERT INTO sales VALUES (1,'Apples',12,'2026-12-01'),(2,'Pears',7,'2026-12-02'),(3,'Plums',30,'2026-12-03');" +
                "CREATE FUNCTION sales_over(m int) RETURNS TABLE(\"Product\" text, \"Amount\" int) AS " +
                "'SELECT product, amount FROM sales WHERE amount > m ORDER BY amount' LANGUAGE sql;");
        }

        /// <summary>
        /// The example task with its data from one SQL statement (after the SQL elements in
        /// <paramref name="before"/>), and R1's parameters.
        /// </summary>
        private static string SqlTask(string statement, string commandType, string parameters, string connection = null, string before = "")
        {
            string dir = Run.Examples();
            ReportTests.SetConfig(dir, "DebugLogLevel", "0");
            string meta = Path.Combine(dir, "Sales.xml");
            // The DataBank holding the SQL goes just before Schema, and the DateFrom and DateTo
            // parameters are declared after Title.
            File.WriteAllText(meta, File.ReadAllText(meta)
                .Replace("<Schema>", "<DataBank>" + before + "<SQL type=\"SQL92\" tblname=\"Sales\" command_type=\"" + commandType + "\">" + statement + "</SQL></DataBank><Schema>")
                .Replace("<Parameter name=\"Title\" />", "<Parameter name=\"Title\" /><Parameter name=\"DateFrom\" /><Parameter name=\"DateTo\" />"));
            string task = Path.Combine(dir, "task.xml");
            // The task's XML data provider is swapped for the PostgreSQL provider plus a
            // connection string, and R1's extra parameters go right after its Title element.
            File.WriteAllText(task, File.ReadAllText(task)
                .Replace("Provider=XMLDATA;Data Source=SalesData.xml", "Provider=PostgreSQL;" + (connection ?? Connection))
                .Replace("</Title>", "</Title>" + parameters));
            return dir;
        }

        /// <summary>
        /// The aliases are quoted so the column names keep the capitals that the report fields use.
        /// </summary>
        private const string Select = "SELECT id, product AS \"Product\", amount AS \"Amount\" FROM sales";

        [Theory]
        [InlineData("speed", "2", "Plums\n30\nApples\n12\nEnd")]
        [InlineData("size", "2", "Plums\n30\nApples\n12\nEnd")]
        [InlineData("speed", "ALL", "Plums\n30\nApples\n12\nPears\n7\nEnd")]
        public void TopNRowsMakeTheReportAndTheirKeysLandInDbreportguid(string optimization, string topN, string rows)
        {
            // The statement carries a {ID_TOP_N} placeholder and a {PK=id} key marker. With 2, the
            // two largest amounts are kept: Plums 30 and Apples 12.
            string dir = SqlTask(Select + " ORDER BY amount DESC /* {ID_TOP_N} */ {PK=id}", "Text", "<ID_TOP_N>" + topN + "</ID_TOP_N>");
            ReportTests.SetConfig(dir, "Optimization", optimization);
            Assert.Equal(0, ReportTests.MakeReports(dir));
            Assert.Contains(rows, File.ReadAllText(Path.Combine(dir, "R1.PDF")));
            // Ordered by amount descending, the ids are 3, 1 and 2. With top 2 the expected keys
            // are 3,1 recorded twice; with ALL they are 3,1,2 recorded twice.
            Assert.Equal(topN == "2" ? "3,1,3,1" : "3,1,2,3,1,2", Sql("SELECT string_agg(uid, ',') FROM dbreportguid;").Trim());
        }

        [Theory]
        [InlineData("speed")]
        [InlineData("size")]
        public void EveryStatementKeepsItsOwnRowsAndClosesItsKeyConnection(string optimization)
        {
            // A pool of two connections with a three-second timeout means a key connection kept
            // open after its statement would soon starve the next one. The Keys statement is
            // placed first.
            string dir = SqlTask(Select + " ORDER BY amount DESC /* {ID_TOP_N} */ {PK=id}", "Text", "<ID_TOP_N>2</ID_TOP_N>",
                Connection + ";Maximum Pool Size=2;Timeout=3", "<SQL type=\"SQL92\" tblname=\"Keys\" command_type=\"Text\">SELECT id FROM sales ORDER BY id {PK=id}</SQL>");
            ReportTests.SetConfig(dir, "Optimization", optimization);
            Assert.Equal(0, ReportTests.MakeReports(dir));
            Assert.Contains("Fruit sales\nPlums\n30\nApples\n12\nEnd", File.ReadAllText(Path.Combine(dir, "R1.PDF")));
            // The expected value is the Keys statement's 1,2,3 followed by the top-2 statement's
            // 3,1, with that sequence appearing twice.
            Assert.Equal("1,2,3,3,1,1,2,3,3,1", Sql("SELECT string_agg(uid, ',') FROM dbreportguid;").Trim());
        }

        [Fact]
        public void DateFromAndDateToComeFromTheTaskParameters()
        {
            // The comparison operators are escaped because the statement sits inside XML. The task
            // values fill {DateFrom} and {DateTo} and select ids 2 and 3, which are Pears and
            // Plums.
            string dir = SqlTask(Select + " WHERE day &gt;= '{DateFrom}' AND day &lt;= '{DateTo}' ORDER BY id", "Text",
                "<DateFrom>2026-12-02T00:00:00</DateFrom><DateTo>2026-12-03T00:00:00</DateTo>");
            Assert.Equal(0, ReportTests.MakeReports(dir));
            Assert.Contains("Fruit sales\nPears\n7\nPlums\n30\nEnd", File.ReadAllText(Path.Combine(dir, "R1.PDF")));
        }

        [Theory]
        [InlineData("{sales_over}{@MinAmount}")]
        [InlineData("{sales_over}{@Unset}{@MinAmount}")]
        public void StoredProcedureIsCalledWithItsParameter(string statement)
        {
            string dir = SqlTask(statement, "StoredProcedure", "<MinAmount>10</MinAmount>");
            Assert.Equal(0, ReportTests.MakeReports(dir));
            Assert.Contains("Fruit sales\nApples\n12\nPlums\n30\nEnd", File.ReadAllText(Path.Combine(dir, "R1.PDF")));
        }

        /// <summary>
        /// A negative top-N must give InvalidParameterValue, leaving DateFrom unset must give
        /// ParameterMissing, and a connection to port 1 must fail to connect.
        /// </summary>
        [Theory]
        [InlineData("<ID_TOP_N>-1</ID_TOP_N>", "", "InvalidParameterValue")]
        [InlineData("", "", "ParameterMissing")]
        [InlineData("", "Host=localhost;Port=1;Database=none;Username=none;Password=none", "DataManager_ODBC_ConnectionFail")]
        public void SqlFaultsFailTheReportWithTheirCode(string parameters, string connection, string code)
        {
            // An empty connection argument means the default connection is used.
            string dir = SqlTask(Select + " WHERE day &gt;= '{DateFrom}'", "Text", parameters, connection == "" ? null : connection);
            Assert.Equal(1, ReportTests.MakeReports(dir));
            Assert.Equal("FAIL", (string)ReportTests.Report(dir, "result.xml", "R1").Element("State"));
            Assert.Contains("ErrorCode: " + code, Run.Log(dir));
        }
    }
}
