// Stand-in for ComponentOne's C1.Win.C1Report.C1Report, only the members LumberAid calls.
// Load reads one <Report Name=".."> of a plain XML definition (src/Reports): Field (a caption and
// the value of the first row), Column (a table of all rows) and Subreport (a nested report with its
// own recordset). The report is laid out as monospaced text pages, in points, that Document prints
// and Render draws into PageImages (Letter, 100 dpi: Mono draws an image's pixels as printer units of
// 1/100 inch). Fonts are sized in world units: Mono's printer graphics scale point-sized fonts by 4/3.
// Values are formatted with the definition's Format in en-US ("C": $1,234.56).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace C1.Win.C1Report
{
	public class C1Report : Component, ISupportInitialize
	{
		const int LinesPerPage = 60, Margin = 36, LineHeight = 10;
		static readonly CultureInfo Culture = new CultureInfo("en-US");
		XElement definition;

		public string ReportName { get; set; }
		public DataSource DataSource { get; private set; } = new DataSource();
		public Dictionary<string, Field> Fields { get; } = new Dictionary<string, Field>();
		public List<Image> PageImages { get; } = new List<Image>();

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		public void Load(string fileName, string reportName)
		{
			XElement report = XDocument.Load(fileName.Replace('\\', Path.DirectorySeparatorChar)).Root.Elements("Report")
				.FirstOrDefault(r => (string)r.Attribute("Name") == reportName);
			if (report == null)
			{
				throw new ArgumentException("Report '" + reportName + "' not found in " + fileName);
			}
			Define(report);
			ReportName = reportName;
		}

		void Define(XElement report)
		{
			definition = report;
			DataSource = new DataSource();
			Fields.Clear();
			foreach (XElement s in report.Elements("Subreport"))
			{
				C1Report sub = new C1Report();
				sub.Define(s);
				Fields[(string)s.Attribute("Name")] = new Field { Subreport = sub };
			}
		}

		public PrintDocument Document
		{
			get
			{
				PrintDocument doc = new PrintDocument();
				doc.DocumentName = ReportName;
				List<List<string>> pages = null;
				int next = 0;
				doc.BeginPrint += delegate { pages = Pages(); next = 0; };
				doc.PrintPage += delegate(object sender, PrintPageEventArgs e)
				{
					e.Graphics.PageUnit = GraphicsUnit.Point;
					Draw(e.Graphics, pages, next++);
					e.HasMorePages = next < pages.Count;
				};
				return doc;
			}
		}

		public void Render()
		{
			List<List<string>> pages = Pages();
			PageImages.Clear();
			for (int i = 0; i < pages.Count; i++)
			{
				Bitmap page = new Bitmap(850, 1100);
				page.SetResolution(100, 100);
				using (Graphics g = Graphics.FromImage(page))
				{
					g.Clear(Color.White);
					g.ScaleTransform(100f / 72, 100f / 72);
					Draw(g, pages, i);
				}
				PageImages.Add(page);
			}
		}

		void Draw(Graphics g, List<List<string>> pages, int index)
		{
			using (Font font = new Font("DejaVu Sans Mono", 7.5f, GraphicsUnit.World))
			{
				string head = (string)definition.Attribute("Title") + "    Page " + (index + 1) + " of " + pages.Count;
				g.DrawString(head, font, Brushes.Black, Margin, Margin);
				for (int i = 0; i < pages[index].Count; i++)
				{
					g.DrawString(pages[index][i], font, Brushes.Black, Margin, Margin + (i + 2) * LineHeight);
				}
			}
		}

		// Splits the lines into pages; a page that starts inside a table repeats its column captions.
		List<List<string>> Pages()
		{
			List<string[]> lines = new List<string[]>();
			Lay(lines);
			List<List<string>> pages = new List<List<string>> { new List<string>() };
			foreach (string[] line in lines)
			{
				if (pages[pages.Count - 1].Count >= LinesPerPage)
				{
					pages.Add(new List<string>());
					if (line[1] != null)
					{
						pages[pages.Count - 1].Add(line[1]);
					}
				}
				pages[pages.Count - 1].Add(line[0]);
			}
			return pages;
		}

		// Adds { text, captions of the table the line belongs to } for the fields, the rows and the subreports.
		void Lay(List<string[]> lines)
		{
			DataTable table = DataSource.Recordset;
			List<DataRow> rows = table == null ? new List<DataRow>() : table.Rows.Cast<DataRow>().ToList();
			foreach (XElement f in definition.Elements("Field"))
			{
				lines.Add(new[] { ((string)f.Attribute("Caption") + ":").PadRight(20) + (rows.Count > 0 ? Text(rows[0], f) : ""), null });
			}
			List<XElement> cols = definition.Elements("Column").ToList();
			if (cols.Count > 0)
			{
				int[] width = cols.Select(c => rows.Select(r => Text(r, c).Length).Concat(new[] { ((string)c.Attribute("Caption")).Length }).Max()).ToArray();
				bool[] right = cols.Select(c => table != null && IsNumber(table.Columns[(string)c.Attribute("Name")].DataType)).ToArray();
				string captions = Line(cols.Select(c => (string)c.Attribute("Caption")), width, right);
				lines.Add(new[] { captions, null });
				foreach (DataRow r in rows)
				{
					lines.Add(new[] { Line(cols.Select(c => Text(r, c)), width, right), captions });
				}
			}
			foreach (XElement s in definition.Elements("Subreport"))
			{
				lines.Add(new[] { "", null });
				lines.Add(new[] { (string)s.Attribute("Title"), null });
				Fields[(string)s.Attribute("Name")].Subreport.Lay(lines);
			}
		}

		static string Line(IEnumerable<string> cells, int[] width, bool[] right)
		{
			return string.Join("  ", cells.Select((c, i) => right[i] ? c.PadLeft(width[i]) : c.PadRight(width[i])));
		}

		static string Text(DataRow row, XElement item)
		{
			object value = row[(string)item.Attribute("Name")];
			string format = (string)item.Attribute("Format");
			return string.Format(Culture, format == null ? "{0}" : "{0:" + format + "}", value);
		}

		static bool IsNumber(Type t)
		{
			return t == typeof(decimal) || t == typeof(int) || t == typeof(long) || t == typeof(double);
		}
	}

	public class DataSource
	{
		public DataTable Recordset { get; set; }
	}

	public class Field
	{
		public C1Report Subreport { get; set; }
	}
}
