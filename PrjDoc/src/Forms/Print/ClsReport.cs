/*
 * Supplies, for a ReportName value, the location of its .rrpt layout file and an empty DataTable
 * with the column names and types for that report. GetReportFilePath looks the value up in the
 * static ReportNameDic and joins the file name onto a "report" folder under
 * Application.StartupPath. GetReportDataTable creates a new table and adds the columns returned by
 * GetDataTableColumns, a switch that builds new DataColumn objects on each call. The two lookups
 * are independent, so a value can have a file entry but no column case, and the column lookup then
 * returns null.
 */
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace PrjDoc.Forms.Print
{
    /// <summary>
    /// Holds no per-call state; the only shared data is the file-name dictionary, which is filled
    /// once when the type is initialized and then only read.
    /// </summary>
    internal static class ClsReport
    {
        /// <summary>
        /// Returns null rather than throwing when the value has no file entry, so callers must
        /// check for null before opening the file. The result is built from the name alone; whether
        /// the file exists is not checked.
        /// </summary>
        public static string GetReportFilePath(ReportName reportName)
        {
            // Checking ContainsKey first keeps the indexer below from throwing
            // KeyNotFoundException for a value with no entry.
            if (!ReportNameDic.ContainsKey(reportName))
            {
                return null;
            }

            // For ReportName.基準表 the result is the startup folder, then "report", then "基準表.rrpt",
            // joined with the platform separator. Several values share "ラベル.rrpt", so different
            // identifiers can resolve to the same path.
            return Path.Combine(Application.StartupPath, "report", ReportNameDic[reportName]);
        }

        /// <summary>
        /// Each call returns a new table with columns but no rows. The caller adds rows whose
        /// values must match the column types, because a typed DataColumn rejects values it cannot
        /// convert to its DataType.
        /// </summary>
        public static DataTable GetReportDataTable(ReportName reportName)
        {
            DataTable dtReportData = new DataTable();

            // The columns come from GetDataTableColumns, which returns null for values without a
            // case (for example 修正内容 or 発送文書一覧), so the table's columns for those values depend on
            // how AddRange treats a null array.
            dtReportData.Columns.AddRange(GetDataTableColumns(reportName));

            return dtReportData;
        }

        /// <summary>
        /// Builds the arrays inside the method on every call instead of caching them, because a
        /// DataColumn can belong to only one DataTable. Reusing one instance in a second table
        /// would throw. Column order here is the order of the table's columns.
        /// </summary>
        private static DataColumn[] GetDataTableColumns(ReportName reportName)
        {
            DataColumn[] daColumns;

            // Dates use System.DateTime and numbers such as bango and edaban use int. Every other
            // column is string, so callers filling rows convert codes and dates to match.
            switch (reportName)
            {
                // Ten columns: bango, title, sjyymmdd, hsn, jsn, the three code columns
                // daicd/chucd/shocd, haifusaki, and edaban last.
                case ReportName.受付文書一覧:
                    daColumns = new DataColumn[]
                    {
                        new DataColumn() {ColumnName = "bango", DataType = typeof(int)},
                        new DataColumn() {ColumnName = "title", DataType = typeof(string)},
                        new DataColumn() {ColumnName = "sjyymmdd", DataType = typeof(System.DateTime)},
                        new DataColumn() {ColumnName = "hsn", DataType = typeof(string)},
                        new DataColumn() {ColumnName = "jsn", DataType = typeof(string)},
                        new DataColumn() {ColumnName = "daicd", DataType = typeof(string)},
                        new DataColumn() {ColumnName = "chucd", DataType = typeof(string)},
                        new DataColumn() {ColumnName = "shocd", DataType = typeof(string)},
                        new DataColumn() {ColumnName = "haifusaki", DataType = typeof(string)},
                        new DataColumn() {ColumnName = "edaban", DataType = typeof(int)}
                    };
                    break;
                // The widest schema, with 29 columns. It has four kaigiyymmdd date columns but
                // kaigiKigo only for slots 1 to 3, so code that fills these in a loop has to stop
                // the kaigiKigo index at 3.
                case ReportName.文書件名一覧:
                    daColumns = new DataColumn[]
                    {
                        new DataColumn() {ColumnName = "nendo", DataType = typeof(int)},
                        new DataColumn() {ColumnName = "rsbango", DataType = typeof(string)},
                        new DataColumn() {ColumnName = "rsyymmdd", DataType = typeof(System.DateTime)},
                        new DataColumn() {ColumnName = "sjyymmdd", DataType = typeof(System.DateTime)},
                        new DataColumn() {ColumnName = "bango", DataType = typeof(int)},
                        new DataColumn() {ColumnName = "hsyymmdd", DataType = typeof(System.DateTime)},
                        new DataColumn() {ColumnName = "hsn", DataType = typeof(string)},
                        new DataColumn() {ColumnName = "jsn", DataType = typeof(string)},
                        new DataColumn() {ColumnName = "title", DataType = typeof(string)},
                        new DataColumn() {ColumnName = "daicd", DataType = typeof(string)},
                        new DataColumn() {ColumnName = "chucd", DataType = typeof(string)},
                        new DataColumn() {ColumnName = "shocd", DataType = typeof(string)},
                        new DataColumn() {ColumnName = "hozon", DataType = typeof(string)},
                        new DataColumn() {ColumnName = "ansyymmdd", DataType = typeof(System.DateTime)},
                        new DataColumn() {ColumnName = "kaigiyymmdd1", DataType = typeof(System.DateTime)},
                        new DataColumn() {ColumnName = "kaigiKigo1", DataType = typeof(string)},
                        new DataColumn() {ColumnName = "kaigiyymmdd2", DataType = typeof(System.DateTime)},
                        new DataColumn() {ColumnName = "kaigiKigo2", DataType = typeof(string)},
                        new DataColumn() {ColumnName = "kaigiyymmdd3", DataType = typeof(System.DateTime)},
                        new DataColumn() {ColumnName = "kaigiKigo3", DataType = typeof(string)},
                        new DataColumn() {ColumnName = "kaigiyymmdd4", DataType = typeof(System.DateTime)},
                        new DataColumn() {ColumnName = "basho", DataType = typeof(string)},
                        new DataColumn() {ColumnName = "basho1", DataType = typeof(string)},
                        new DataColumn() {ColumnName = "deai", DataType = typeof(string)},
                        new DataColumn() {ColumnName = "deai1", DataType = typeof(string)},
                        new DataColumn() {ColumnName = "haifusaki", DataType = typeof(string)},
                        new DataColumn() {ColumnName = "haifuyymmdd", DataType = typeof(System.DateTime)},
                        new DataColumn() {ColumnName = "etc", DataType = typeof(string)},
                        new DataColumn() {ColumnName = "edaban", DataType = typeof(int)}
                    };
                    break;
                // Eleven string columns pairing each code (daicd, chucd, shocd) with its name,
                // then boban, bosatuna, hozon, hokanko and biko. It matches the 背ラベル case except
                // for the last column.
                case ReportName.基準表:
                    daColumns = new DataColumn[]
                    {
                        new DataColumn() {ColumnName = "daicd", DataType = typeof(string)},
                        new DataColumn() {ColumnName = "dainame", DataType = typeof(string)},
                        new DataColumn() {ColumnName = "chucd", DataType = typeof(string)},
                        new DataColumn() {ColumnName = "chuname", DataType = typeof(string)},
                        new DataColumn() {ColumnName = "shocd", DataType = typeof(string)},
                        new DataColumn() {ColumnName = "shoname", DataType = typeof(string)},
                        new DataColumn() {ColumnName = "boban", DataType = typeof(string)},
                        new DataColumn() {ColumnName = "bosatuna", DataType = typeof(string)},
                        new DataColumn() {ColumnName = "hozon", DataType = typeof(string)},
                        new DataColumn() {ColumnName = "hokanko", DataType = typeof(string)},
                        new DataColumn() {ColumnName = "biko", DataType = typeof(string)}
                    };
                    break;
                // Same first ten columns as 基準表, but the last column is haiki instead of biko, so
                // a row filler shared by both reports must set the final column by name.
                case ReportName.背ラベル:
                    daColumns = new DataColumn[]
                    {
                        new DataColumn() {ColumnName = "daicd", DataType = typeof(string)},
                        new DataColumn() {ColumnName = "dainame", DataType = typeof(string)},
                        new DataColumn() {ColumnName = "chucd", DataType = typeof(string)},
                        new DataColumn() {ColumnName = "chuname", DataType = typeof(string)},
                        new DataColumn() {ColumnName = "shocd", DataType = typeof(string)},
                        new DataColumn() {ColumnName = "shoname", DataType = typeof(string)},
                        new DataColumn() {ColumnName = "boban", DataType = typeof(string)},
                        new DataColumn() {ColumnName = "bosatuna", DataType = typeof(string)},
                        new DataColumn() {ColumnName = "hozon", DataType = typeof(string)},
                        new DataColumn() {ColumnName = "hokanko", DataType = typeof(string)},
                        new DataColumn() {ColumnName = "haiki", DataType = typeof(string)}
                    };
                    break;
                // A single string column, bosatuna. Several other report values also map to the
                // same ラベル.rrpt file in ReportNameDic, but only this value gets columns here.
                case ReportName.ラベル:
                    daColumns = new DataColumn[]
                    {
                        new DataColumn() {ColumnName = "bosatuna", DataType = typeof(string)}
                    };
                    break;
                // Eight columns, mixing dates (sjyymmdd, ansyymmdd, kaigiyymmdd1) with bango,
                // title, haifusaki, hsn and a trailing edaban.
                case ReportName.回答期限:
                    daColumns = new DataColumn[]
                    {
                        new DataColumn() {ColumnName = "sjyymmdd", DataType = typeof(System.DateTime)},
                        new DataColumn() {ColumnName = "bango", DataType = typeof(int)},
                        new DataColumn() {ColumnName = "title", DataType = typeof(string)},
                        new DataColumn() {ColumnName = "ansyymmdd", DataType = typeof(System.DateTime)},
                        new DataColumn() {ColumnName = "kaigiyymmdd1", DataType = typeof(System.DateTime)},
                        new DataColumn() {ColumnName = "haifusaki", DataType = typeof(string)},
                        new DataColumn() {ColumnName = "hsn", DataType = typeof(string)},
                        new DataColumn() {ColumnName = "edaban", DataType = typeof(int)}
                    };
                    break;
                // Carries all four kaigiyymmdd dates and kaigiKigo1 to kaigiKigo3, but only basho1
                // and not basho, unlike the 文書件名一覧 schema.
                case ReportName.出張予定一覧:
                    daColumns = new DataColumn[]
                    {
                        new DataColumn() {ColumnName = "bango", DataType = typeof(int)},
                        new DataColumn() {ColumnName = "title", DataType = typeof(string)},
                        new DataColumn() {ColumnName = "kaigiyymmdd1", DataType = typeof(System.DateTime)},
                        new DataColumn() {ColumnName = "kaigiKigo1", DataType = typeof(string)},
                        new DataColumn() {ColumnName = "kaigiyymmdd2", DataType = typeof(System.DateTime)},
                        new DataColumn() {ColumnName = "kaigiKigo2", DataType = typeof(string)},
                        new DataColumn() {ColumnName = "kaigiyymmdd3", DataType = typeof(System.DateTime)},
                        new DataColumn() {ColumnName = "kaigiKigo3", DataType = typeof(string)},
                        new DataColumn() {ColumnName = "kaigiyymmdd4", DataType = typeof(System.DateTime)},
                        new DataColumn() {ColumnName = "basho1", DataType = typeof(string)},
                        new DataColumn() {ColumnName = "haifusaki", DataType = typeof(string)},
                        new DataColumn() {ColumnName = "edaban", DataType = typeof(int)}
                    };
                    break;
                // Seven columns keyed by haifusaki, with haifuyymmdd as the only date.
                case ReportName.配布先別文書一覧:
                    daColumns = new DataColumn[]
                    {
                        new DataColumn() {ColumnName = "bango", DataType = typeof(int)},
                        new DataColumn() {ColumnName = "title", DataType = typeof(string)},
                        new DataColumn() {ColumnName = "haifuyymmdd", DataType = typeof(System.DateTime)},
                        new DataColumn() {ColumnName = "hsn", DataType = typeof(string)},
                        new DataColumn() {ColumnName = "jsn", DataType = typeof(string)},
                        new DataColumn() {ColumnName = "haifusaki", DataType = typeof(string)},
                        new DataColumn() {ColumnName = "edaban", DataType = typeof(int)}
                    };
                    break;
                // The two labels fall through to one shared column set, so changing this array
                // changes both reports. Their file names still differ in ReportNameDic.
                case ReportName.発送文書書式:
                case ReportName.回答文書書式:
                    daColumns = new DataColumn[]
                    {
                        new DataColumn() {ColumnName = "bango", DataType = typeof(int)},
                        new DataColumn() {ColumnName = "title", DataType = typeof(string)},
                        new DataColumn() {ColumnName = "hsn", DataType = typeof(string)},
                        new DataColumn() {ColumnName = "rsyymmdd", DataType = typeof(System.DateTime)},
                        new DataColumn() {ColumnName = "rsbango", DataType = typeof(string)},
                        new DataColumn() {ColumnName = "edaban", DataType = typeof(int)}
                    };
                    break;
                // The smallest numbered schema: bango, title and edaban only.
                case ReportName.決済伺い書:
                    daColumns = new DataColumn[]
                    {
                        new DataColumn() {ColumnName = "bango", DataType = typeof(int)},
                        new DataColumn() {ColumnName = "title", DataType = typeof(string)},
                        new DataColumn() {ColumnName = "edaban", DataType = typeof(int)}
                    };
                    break;
                // Any value without a case, including several that have file entries, returns null
                // instead of an empty array.
                default:
                    daColumns = null;
                    break;
            }

            return daColumns;
        }

        /// <summary>
        /// Keys are ReportName values and values are file names relative to the "report" folder.
        /// 発送文書書式 maps to 文書発送かがみ.rrpt, while the ReportName.文書発送かがみ key maps to ラベル.rrpt, so key
        /// names and file names do not always match. A duplicate key in this initializer would
        /// throw during type initialization.
        /// </summary>
        private static Dictionary<ReportName, string> ReportNameDic = new Dictionary<ReportName, string>()
        {
            {ReportName.ラベル, "ラベル.rrpt"},
            {ReportName.修正内容, "ラベル.rrpt"},
            {ReportName.出張予定一覧, "出張予定一覧.rrpt"},
            {ReportName.分類別文書一覧, "ラベル.rrpt"},
            {ReportName.受付文書一覧, "受付文書一覧.rrpt"},
            {ReportName.回答文書書式, "回答文書書式.rrpt"},
            {ReportName.発送文書書式, "文書発送かがみ.rrpt"},
            {ReportName.回答期限, "回答期限一覧.rrpt"},
            {ReportName.基準表, "基準表.rrpt"},
            {ReportName.文書件名一覧, "文書件名一覧.rrpt"},
            {ReportName.文書発送かがみ, "ラベル.rrpt"},
            {ReportName.決済伺い書, "決裁伺書.rrpt"},
            {ReportName.発送文書一覧, "ラベル.rrpt"},
            {ReportName.背ラベル, "背ラベル.rrpt"},
            {ReportName.配布先別文書一覧, "配布先別文書一覧.rrpt"}
        };
    }
}
