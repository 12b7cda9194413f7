// Stand-in for Spire.Doc (not served here): tables, rows and cells as WordprocessingML elements.
using System.Collections.Generic;
using System.Linq;
using Spire.Doc.Documents;
using Spire.Doc.Formatting;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Spire.Doc
{
    public class Table : DocumentObject
    {
        internal Table(bool showBorder) : base(new W.Table(new W.TableProperties()))
        {
            if (showBorder)
            {
                Element.GetFirstChild<W.TableProperties>().TableBorders = new W.TableBorders(
                    new W.TopBorder { Val = W.BorderValues.Single, Size = 4 },
                    new W.LeftBorder { Val = W.BorderValues.Single, Size = 4 },
                    new W.BottomBorder { Val = W.BorderValues.Single, Size = 4 },
                    new W.RightBorder { Val = W.BorderValues.Single, Size = 4 },
                    new W.InsideHorizontalBorder { Val = W.BorderValues.Single, Size = 4 },
                    new W.InsideVerticalBorder { Val = W.BorderValues.Single, Size = 4 });
            }
        }

        /// <summary>
        /// Rows is a plain list that only mirrors the rows ResetCells builds, so adding or removing
        /// entries here leaves the table's XML unchanged; in Spire.Doc the Rows collection changes
        /// the table itself.
        /// </summary>
        public List<TableRow> Rows { get; } = new List<TableRow>();

        /// <summary>
        /// Replaces all rows with rowsNum empty rows of columnsNum cells, the columns sharing the
        /// width between the margins.
        /// </summary>
        public void ResetCells(int rowsNum, int columnsNum)
        {
            Element.RemoveAllChildren<W.TableGrid>();
            Element.RemoveAllChildren<W.TableRow>();
            Rows.Clear();
            Element.Append(new W.TableGrid(Enumerable.Range(0, columnsNum).Select(i => new W.GridColumn { Width = (9026 / columnsNum).ToString() })));
            for (int i = 0; i < rowsNum; i++)
            {
                TableRow row = new TableRow(columnsNum);
                Rows.Add(row);
                Element.Append(row.Element);
            }
        }
    }

    public class TableRow : DocumentObject
    {
        internal TableRow(int columnsNum) : base(new W.TableRow(new W.TableRowProperties()))
        {
            for (int i = 0; i < columnsNum; i++)
            {
                TableCell cell = new TableCell();
                Cells.Add(cell);
                Element.Append(cell.Element);
            }
        }

        /// <summary>
        /// As with Rows, changing this list leaves the row's XML cells untouched, unlike Spire.Doc,
        /// whose Cells collection edits the row.
        /// </summary>
        public List<TableCell> Cells { get; } = new List<TableCell>();

        /// <summary>
        /// The least height of the row, in points.
        /// </summary>
        public float Height
        {
            set
            {
                W.TableRowProperties properties = Element.GetFirstChild<W.TableRowProperties>();
                properties.RemoveAllChildren<W.TableRowHeight>();
                properties.Append(new W.TableRowHeight { Val = (uint)(value * 20) });
            }
        }

        /// <summary>
        /// Whether the row repeats at the top of each page that the table runs onto.
        /// </summary>
        public bool IsHeader
        {
            set
            {
                W.TableRowProperties properties = Element.GetFirstChild<W.TableRowProperties>();
                properties.RemoveAllChildren<W.TableHeader>();
                if (value) properties.Append(new W.TableHeader());
            }
        }
    }

    public class TableCell : DocumentObject
    {
        internal TableCell() : base(new W.TableCell(new W.TableCellProperties()))
        {
            CellFormat = new CellFormat(Element.GetFirstChild<W.TableCellProperties>());
        }

        public CellFormat CellFormat { get; }

        /// <summary>
        /// The width of the cell, in points.
        /// </summary>
        public float Width
        {
            set { Element.GetFirstChild<W.TableCellProperties>().TableCellWidth = new W.TableCellWidth { Width = ((int)(value * 20)).ToString(), Type = W.TableWidthUnitValues.Dxa }; }
        }

        public Paragraph AddParagraph()
        {
            Paragraph paragraph = new Paragraph();
            Element.Append(paragraph.Element);
            return paragraph;
        }
    }
}
