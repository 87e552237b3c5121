// Stand-in for the ComponentOne C1FlexGrid grid, written from its caller in src/ (cLedgerForm's
// fgLedger); only the members it uses. Row 0 is the fixed header row holding the column captions;
// data rows start at 1. Columns come from ColumnInfo (Name, Caption, Visible, Width, Format).
// The grid draws its visible columns and rows from TopRow, scrolls, and selects the row the user
// clicks, raising AfterSelChange with the old and the new range.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
	public enum AllowDraggingEnum { None }
	public enum AllowMergingEnum { Nodes }
	public enum AllowSortingEnum { None }
	public enum SelectionModeEnum { Row }
	[Flags]
	public enum TreeStyleFlags { Lines = 1 }

	public struct CellRange
	{
		public int r1;
		public int c1;
	}

	public delegate void RangeEventHandler(object sender, RangeEventArgs e);

	public class RangeEventArgs : EventArgs
	{
		public readonly CellRange OldRange;
		public readonly CellRange NewRange;

		public RangeEventArgs(CellRange oldRange, CellRange newRange)
		{
			OldRange = oldRange;
			NewRange = newRange;
		}
	}

	public class CellStyle
	{
		public Color BackColor = Color.Empty;
	}

	/// <summary>
	/// Kept for the designer only: the grid draws with the system colours these styles name.
	/// </summary>
	public class CellStyleCollection
	{
		public CellStyleCollection(string styles)
		{
		}
	}

	public class GridTree
	{
		public int Column;
		public DashStyle LineStyle;
		public TreeStyleFlags Style;
	}

	public class Column
	{
		public string Name, Caption = "", Format;
		public bool Visible = true;
		public int Width;
		public readonly CellStyle Style = new CellStyle();
	}

	public class ColumnCollection
	{
		internal List<Column> List = new List<Column>();

		public Column this[string name]
		{
			get { return List[IndexOf(name)]; }
		}

		internal int IndexOf(string name)
		{
			int i = List.FindIndex(delegate(Column c) { return c.Name == name; });
			if (i < 0)
				throw new ArgumentException("No column named " + name);
			return i;
		}
	}

	public class RowCollection
	{
		private C1FlexGrid grid;

		internal RowCollection(C1FlexGrid grid)
		{
			this.grid = grid;
		}

		public int Count
		{
			get { return grid.Data.Count; }
			set { grid.SetRowCount(value); }
		}

		public void Add()
		{
			Count = Count + 1;
		}
	}

	public class C1FlexGrid : Control, ISupportInitialize
	{
		public AllowDraggingEnum AllowDragging;
		public AllowMergingEnum AllowMerging;
		public AllowSortingEnum AllowSorting;
		public SelectionModeEnum SelectionMode;
		/// <summary>
		/// AllowEditing and ShowSort, like AllowDragging, AllowMerging and AllowSorting above, are
		/// stored but never read, so a click only selects and there is no cell editor, sorting or
		/// dragging, where C1FlexGrid honours these settings.
		/// </summary>
		public bool AllowEditing, ExtendLastCol, ShowSort;
		public CellStyleCollection Styles;
		/// <summary>
		/// Tree is only stored and nothing here reads it, so no outline tree is drawn, while
		/// C1FlexGrid draws tree lines in Tree.Column for node rows.
		/// </summary>
		public readonly GridTree Tree = new GridTree();
		public readonly RowCollection Rows;
		public readonly ColumnCollection Cols = new ColumnCollection();
		public event RangeEventHandler AfterSelChange;

		internal List<object[]> Data = new List<object[]>();
		private string columnInfo;
		private int row = -1, col = -1, topRow = 1;
		private VScrollBar vsb = new VScrollBar();

		public C1FlexGrid()
		{
			Rows = new RowCollection(this);
			Data.Add(new object[0]);
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
			vsb.Dock = DockStyle.Right;
			vsb.Visible = false;
			vsb.ValueChanged += delegate { topRow = vsb.Value + 1; Invalidate(); };
			Controls.Add(vsb);
		}

		void ISupportInitialize.BeginInit()
		{
		}

		void ISupportInitialize.EndInit()
		{
		}

		/// <summary>
		/// "count,fixed,0,0,0,defaultWidth,Columns:i{Key:Value;...}\t..."; row 0 gets the captions.
		/// </summary>
		public string ColumnInfo
		{
			get { return columnInfo; }
			set
			{
				columnInfo = value;
				int at = value.IndexOf("Columns:");
				string[] head = value.Substring(0, at).Split(',');
				Cols.List.Clear();
				for (int i = 0; i < int.Parse(head[0]); i++)
				{
					Column c = new Column();
					c.Width = int.Parse(head[5]);
					Cols.List.Add(c);
				}
				foreach (string spec in value.Substring(at + 8).Split('\t'))
				{
					int brace = spec.IndexOf('{');
					if (brace < 0)
						continue;
					Column c = Cols.List[int.Parse(spec.Substring(0, brace))];
					foreach (string item in spec.Substring(brace + 1).TrimEnd('}').Split(';'))
					{
						int colon = item.IndexOf(':');
						string key = colon < 0 ? "" : item.Substring(0, colon), val = item.Substring(colon + 1).Trim('"');
						if (key == "Name")
							c.Name = val;
						else if (key == "Caption")
							c.Caption = val;
						else if (key == "Visible")
							c.Visible = bool.Parse(val);
						else if (key == "Width")
							c.Width = int.Parse(val);
						else if (key == "Format")
							c.Format = val;
					}
				}
				for (int r = 0; r < Data.Count; r++)
				{
					object[] cells = Data[r];
					Array.Resize(ref cells, Cols.List.Count);
					Data[r] = cells;
				}
				for (int i = 0; i < Cols.List.Count; i++)
					Data[0][i] = Cols.List[i].Caption;
				Changed();
			}
		}

		public object this[int row, string colName]
		{
			get { return Data[row][Cols.IndexOf(colName)]; }
			set
			{
				Data[row][Cols.IndexOf(colName)] = value;
				Invalidate();
			}
		}

		public int Row
		{
			get { return row; }
		}

		public int TopRow
		{
			get { return topRow; }
			set
			{
				topRow = value;
				Changed();
			}
		}

		public void Select(int row, int col)
		{
			CellRange oldRange = new CellRange(), newRange = new CellRange();
			oldRange.r1 = this.row;
			oldRange.c1 = this.col;
			newRange.r1 = this.row = row;
			newRange.c1 = this.col = col;
			Invalidate();
			if ((oldRange.r1 != row || oldRange.c1 != col) && AfterSelChange != null)
				AfterSelChange(this, new RangeEventArgs(oldRange, newRange));
		}

		public void RemoveItem(int row)
		{
			Data.RemoveAt(row);
			Changed();
		}

		internal void SetRowCount(int count)
		{
			if (count < Data.Count)
				Data.RemoveRange(count, Data.Count - count);
			while (Data.Count < count)
				Data.Add(new object[Cols.List.Count]);
			Changed();
		}

		private int RowHeight
		{
			get { return Font.Height + 4; }
		}

		/// <summary>
		/// Keeps the selection and TopRow inside the rows and the scroll bar in step, then repaints.
		/// </summary>
		private void Changed()
		{
			row = Math.Min(row, Data.Count - 1);
			int fit = Math.Max(1, ClientSize.Height / RowHeight - 1);
			topRow = Math.Max(1, Math.Min(topRow, Data.Count - fit));
			vsb.Visible = Data.Count - 1 > fit;
			vsb.Maximum = Math.Max(0, Data.Count - 2);
			vsb.LargeChange = fit;
			vsb.Value = topRow - 1;
			Invalidate();
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			Changed();
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			TopRow -= e.Delta / 40;
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			Focus();
			int r = topRow + e.Y / RowHeight - 1;
			if (e.Button != MouseButtons.Left || e.Y < RowHeight || r >= Data.Count)
				return;
			int x = 0, c = -1;
			for (int i = 0; i < Cols.List.Count && x <= e.X; i++)
			{
				if (Cols.List[i].Visible && Cols.List[i].Width > 0)
				{
					c = i;
					x += Cols.List[i].Width;
				}
			}
			Select(r, c);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			int rh = RowHeight, width = ClientSize.Width - (vsb.Visible ? vsb.Width : 0);
			int last = Cols.List.FindLastIndex(delegate(Column c) { return c.Visible && c.Width > 0; });
			StringFormat left = new StringFormat(StringFormatFlags.NoWrap), right = new StringFormat(StringFormatFlags.NoWrap);
			left.LineAlignment = right.LineAlignment = StringAlignment.Center;
			right.Alignment = StringAlignment.Far;
			g.Clear(SystemColors.AppWorkspace);
			for (int r = 0, y = 0; r < Data.Count && y < ClientSize.Height; r = r == 0 ? topRow : r + 1, y += rh)
			{
				for (int i = 0, x = 0; i <= last; i++)
				{
					Column c = Cols.List[i];
					if (!c.Visible || c.Width <= 0)
						continue;
					Rectangle cell = new Rectangle(x, y, i == last && ExtendLastCol ? Math.Max(c.Width, width - x) : c.Width, rh);
					x += cell.Width;
					Color back = r == 0 ? SystemColors.Control : r == row ? SystemColors.Highlight : c.Style.BackColor.IsEmpty ? BackColor : c.Style.BackColor;
					object v = Data[r][i];
					string text = v == null ? "" : r > 0 && c.Format != null && v is IFormattable ? ((IFormattable)v).ToString(c.Format, null) : v.ToString();
					using (Brush b = new SolidBrush(back))
						g.FillRectangle(b, cell);
					using (Pen p = new Pen(r == 0 ? SystemColors.ControlDark : SystemColors.Control))
						g.DrawRectangle(p, cell.X, cell.Y, cell.Width - 1, cell.Height - 1);
					using (Brush b = new SolidBrush(r > 0 && r == row ? SystemColors.HighlightText : ForeColor))
						g.DrawString(text, Font, b, new RectangleF(cell.X + 2, cell.Y, cell.Width - 4, cell.Height), r > 0 && v is IFormattable && !(v is DateTime) ? right : left);
				}
			}
			left.Dispose();
			right.Dispose();
		}
	}
}
