// Stand-in for the report library (not the real library, and no renderer): a layout names the
// report's title, its columns (field and caption) and the rows of a page; Fill takes the data and
// GetPages cuts it into pages of those columns, as text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using jp.co.systembase.report.data;

namespace jp.co.systembase.report
{
    public class Report
    {
        private readonly IDictionary<string, object> layout;
        private DataTable data;

        public Report(object layout)
        {
            this.layout = layout as IDictionary<string, object> ?? throw new ArgumentException("帳票定義がありません。");
        }

        public void Fill(ReportDataSource dataSource) => data = dataSource.Table;

        public ReportPages GetPages()
        {
            var columns = ((IEnumerable)layout["columns"]).Cast<IList>().Select(x => (field: (string)x[0], caption: (string)x[1])).ToList();
            int rows = Convert.ToInt32(layout["rows"]);
            var pages = new ReportPages { Title = (string)layout["title"] };
            var sourceRows = data?.Rows.Cast<DataRow>().ToList() ?? new List<DataRow>();
            for (int start = 0; start < sourceRows.Count; start += rows)
            {
                var page = new DataTable();
                foreach (var column in columns) page.Columns.Add(column.caption);
                foreach (DataRow row in sourceRows.Skip(start).Take(rows))
                {
                    page.Rows.Add(columns.Select(c => row.Table.Columns.Contains(c.field) ? Text(row[c.field]) : "").ToArray());
                }
                pages.Add(page);
            }
            return pages;
        }

        private static object Text(object value) => value is DateTime date ? date.ToString("yyyy/MM/dd") : value?.ToString();
    }

    /// <summary>The pages of a filled report, each a table of the layout's columns.</summary>
    public class ReportPages : List<DataTable>
    {
        public string Title { get; set; }
    }
}

namespace jp.co.systembase.report.data
{
    public class ReportDataSource
    {
        public ReportDataSource(DataTable table) => Table = table;

        public DataTable Table { get; }
    }
}
