// Stands in for Syncfusion's MultiColumnComboBox (Syncfusion.Windows.Forms.Tools) and the bits of its list grid and
// styles that FormCustomConfig uses (Syncfusion.Windows.Forms.MetroColorTable, GridVisualStyles,
// Syncfusion.Windows.Forms.Grid.GridQueryCellInfoEventArgs/-Handler), written from those callers only: a box that
// lists its DataSource rows by DisplayMember, drops down a table of the rows' browsable properties, keeps the
// selection and raises SelectedIndexChanged, and asks QueryCellInfo for the text of each cell it shows.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms
{
	/// <summary>Scroll bar colours; this stand-in draws plain scroll bars.</summary>
	public class MetroColorTable
	{
	}

	/// <summary>
	/// Only the one style its callers set; Syncfusion's GridVisualStyles has many more members.
	/// </summary>
	public enum GridVisualStyles { Office2016DarkGray }
}

namespace Syncfusion.Windows.Forms.Grid
{
	public delegate void GridQueryCellInfoEventHandler(object sender, GridQueryCellInfoEventArgs e);

	public class GridCellStyle
	{
		public string Text { get; set; }
	}

	/// <summary>Row 0 is the header row; columns count from 1.</summary>
	public class GridQueryCellInfoEventArgs : EventArgs
	{
		public GridQueryCellInfoEventArgs(int rowIndex, int colIndex, string text)
		{
			RowIndex = rowIndex;
			ColIndex = colIndex;
			Style = new GridCellStyle { Text = text };
		}

		public int RowIndex { get; }
		public int ColIndex { get; }
		public GridCellStyle Style { get; }
		public bool Handled { get; set; }
	}

	/// <summary>The drop-down table: one line per row, one column per browsable property.</summary>
	public class MultiColumnGrid : ListView
	{
		public event GridQueryCellInfoEventHandler QueryCellInfo;

		public MultiColumnGrid()
		{
			View = View.Details;
			FullRowSelect = true;
			MultiSelect = false;
			HideSelection = false;
		}

		private string Cell(int row, int col, string text)
		{
			GridQueryCellInfoEventArgs e = new GridQueryCellInfoEventArgs(row, col, text);
			QueryCellInfo?.Invoke(this, e);
			return e.Style.Text ?? "";
		}

		internal void Fill(IList rows, List<PropertyDescriptor> columns, int selected)
		{
			BeginUpdate();
			Items.Clear();
			Columns.Clear();
			int[] widths = new int[columns.Count];
			string[][] lines = new string[rows.Count + 1][];
			for (int r = 0; r <= rows.Count; r++)
			{
				lines[r] = new string[columns.Count];
				for (int c = 0; c < columns.Count; c++)
				{
					lines[r][c] = Cell(r, c + 1, r == 0 ? columns[c].DisplayName : Convert.ToString(columns[c].GetValue(rows[r - 1])));
					widths[c] = Math.Max(widths[c], TextRenderer.MeasureText(lines[r][c], Font).Width + 12);
				}
			}
			for (int c = 0; c < columns.Count; c++)
				Columns.Add(lines[0][c], widths[c]);
			for (int r = 1; r <= rows.Count; r++)
				Items.Add(new ListViewItem(lines[r]) { Selected = r - 1 == selected });
			EndUpdate();
		}
	}
}

namespace Syncfusion.Windows.Forms.Tools
{
	using Syncfusion.Windows.Forms.Grid;

	public class MultiColumnListBox
	{
		/// <summary>
		/// Stored but never applied: the drop-down keeps the plain ListView look whatever is set,
		/// while Syncfusion draws the grid in the chosen visual style.
		/// </summary>
		public GridVisualStyles GridVisualStyles { get; set; }

		public bool ShowColumnHeader
		{
			get => Grid.HeaderStyle != ColumnHeaderStyle.None;
			set => Grid.HeaderStyle = value ? ColumnHeaderStyle.Nonclickable : ColumnHeaderStyle.None;
		}

		public MultiColumnGrid Grid { get; } = new MultiColumnGrid();
	}

	public class MultiColumnComboBox : Control, ISupportInitialize
	{
		private IList rows = new object[0];
		private int selectedIndex = -1;
		private string displayMember = "";
		private readonly ToolStripDropDown dropDown = new ToolStripDropDown { Padding = Padding.Empty };
		private readonly ToolStripControlHost host;

		public MultiColumnComboBox()
		{
			SetStyle(ControlStyles.Selectable | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
				| ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
			BackColor = SystemColors.Window;
			host = new ToolStripControlHost(ListBox.Grid) { AutoSize = false, Margin = Padding.Empty, Padding = Padding.Empty };
			dropDown.Items.Add(host);
			ListBox.Grid.MouseClick += (sender, e) => { ListViewItem item = ListBox.Grid.GetItemAt(e.X, e.Y); if (item != null) Pick(item.Index); };
			ListBox.Grid.KeyDown += (sender, e) => { if (e.KeyCode == Keys.Enter && ListBox.Grid.SelectedIndices.Count > 0) Pick(ListBox.Grid.SelectedIndices[0]); };
		}

		/// <summary>
		/// AllowFiltering and Filter are kept but never read, so the drop-down always lists every
		/// row; Syncfusion's control narrows the list to rows matching the typed text when
		/// AllowFiltering is true.
		/// </summary>
		public bool AllowFiltering { get; set; }
		public object Filter { get; set; }
		/// <summary>The colour of the border and the drop-down arrow.</summary>
		public Color MetroColor { get; set; } = SystemColors.ControlDark;
		public MetroColorTable ScrollMetroColorTable { get; set; }
		/// <summary>
		/// Kept but ignored: this control has no edit box, so its text changes only through Text or
		/// a pick from the list whatever the style, while in Syncfusion's control, as in a
		/// ComboBox, DropDown lets the user type.
		/// </summary>
		public ComboBoxStyle DropDownStyle { get; set; }
		/// <summary>The columns of the drop-down table: the browsable properties of the rows, found when DataSource is set.</summary>
		public List<PropertyDescriptor> Columns { get; } = new List<PropertyDescriptor>();
		public MultiColumnListBox ListBox { get; } = new MultiColumnListBox();
		public event EventHandler SelectedIndexChanged;

		public object DataSource
		{
			get => rows;
			set
			{
				SelectedIndex = -1;
				rows = (IList)value ?? new object[0];
				Columns.Clear();
				if (rows.Count > 0)
					foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(rows[0]))
						if (property.IsBrowsable) Columns.Add(property);
			}
		}

		public string DisplayMember
		{
			get => displayMember;
			set { displayMember = value ?? ""; base.Text = RowText(selectedIndex); }
		}

		public int SelectedIndex
		{
			get => selectedIndex;
			set
			{
				if (value < -1 || value >= rows.Count) throw new ArgumentOutOfRangeException(nameof(value));
				base.Text = RowText(value);
				if (value == selectedIndex) return;
				selectedIndex = value;
				SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		public object SelectedItem
		{
			get => selectedIndex < 0 ? null : rows[selectedIndex];
			set => SelectedIndex = value == null ? -1 : rows.IndexOf(value);
		}

		/// <summary>Setting the text selects the row shown by that text; a text of no row clears the selection and
		/// is shown as it is.</summary>
		public override string Text
		{
			get => base.Text;
			set
			{
				int row = -1;
				for (int i = 0; i < rows.Count && row < 0; i++)
					if (RowText(i) == value) row = i;
				SelectedIndex = row;
				if (row < 0) base.Text = value;
			}
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		private string RowText(int index)
		{
			if (index < 0) return "";
			object row = rows[index];
			PropertyDescriptor property = TypeDescriptor.GetProperties(row)[displayMember];
			return Convert.ToString(property != null ? property.GetValue(row) : row);
		}

		private void Pick(int index)
		{
			dropDown.Close();
			SelectedIndex = index;
			Focus();
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			Focus();
			if (dropDown.Visible || rows.Count == 0) { dropDown.Close(); return; }
			MultiColumnGrid grid = ListBox.Grid;
			grid.Font = Font;
			grid.Fill(rows, Columns, selectedIndex);
			int width = SystemInformation.VerticalScrollBarWidth + 6;
			foreach (ColumnHeader column in grid.Columns) width += column.Width;
			int line = grid.Font.Height + 8;
			host.Size = grid.Size = new Size(Math.Max(Width, width), (Math.Min(rows.Count, 10) + (ListBox.ShowColumnHeader ? 1 : 0)) * line + 8);
			dropDown.Show(this, 0, Height);
			grid.Focus();
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Rectangle r = ClientRectangle;
			int arrow = r.Height;
			TextRenderer.DrawText(e.Graphics, Text, Font, new Rectangle(3, 0, r.Width - arrow - 3, r.Height), Enabled ? ForeColor : SystemColors.GrayText,
				TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
			using (Pen pen = new Pen(MetroColor))
				e.Graphics.DrawRectangle(pen, 0, 0, r.Width - 1, r.Height - 1);
			using (Brush brush = new SolidBrush(MetroColor))
				e.Graphics.FillPolygon(brush, new[] { new Point(r.Width - arrow * 3 / 4, r.Height * 2 / 5), new Point(r.Width - arrow / 4, r.Height * 2 / 5),
					new Point(r.Width - arrow / 2, r.Height * 3 / 5 + 1) });
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing) dropDown.Dispose();
			base.Dispose(disposing);
		}
	}
}
