// Stand-in for Spire.Doc (not served here): character, cell and paragraph formats, written
// straight into the WordprocessingML properties of their run, cell or paragraph.
using System.Drawing;
using Spire.Doc.Documents;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Spire.Doc.Formatting
{
    public class CharacterFormat
    {
        private readonly W.RunProperties properties;

        internal CharacterFormat(W.RunProperties properties)
        {
            this.properties = properties;
        }

        /// <summary>
        /// In points.
        /// </summary>
        public float FontSize
        {
            set { properties.FontSize = new W.FontSize { Val = ((int)(value * 2)).ToString() }; }
        }

        /// <summary>
        /// These format properties can only be set in this stub; in Spire.Doc they can also be
        /// read.
        /// </summary>
        public string FontName
        {
            set { properties.RunFonts = new W.RunFonts { Ascii = value, HighAnsi = value, EastAsia = value }; }
        }

        public Color TextColor
        {
            set { properties.Color = new W.Color { Val = Hex(value) }; }
        }

        public bool Bold
        {
            set { properties.Bold = value ? new W.Bold() : null; }
        }

        internal static string Hex(Color color)
        {
            return color.R.ToString("X2") + color.G.ToString("X2") + color.B.ToString("X2");
        }
    }

    public class CellFormat
    {
        private readonly W.TableCellProperties properties;

        internal CellFormat(W.TableCellProperties properties)
        {
            this.properties = properties;
        }

        public Color BackColor
        {
            set { properties.Shading = new W.Shading { Val = W.ShadingPatternValues.Clear, Color = "auto", Fill = CharacterFormat.Hex(value) }; }
        }

        /// <summary>
        /// The value is ignored and the cell is always centred vertically; Spire.Doc applies the
        /// alignment it is given.
        /// </summary>
        public VerticalAlignment VerticalAlignment
        {
            set { properties.TableCellVerticalAlignment = new W.TableCellVerticalAlignment { Val = W.TableVerticalAlignmentValues.Center }; }
        }
    }

    public class ParagraphFormat
    {
        private readonly W.ParagraphProperties properties;

        internal ParagraphFormat(W.ParagraphProperties properties)
        {
            this.properties = properties;
        }

        public HorizontalAlignment HorizontalAlignment
        {
            set { properties.Justification = new W.Justification { Val = value == HorizontalAlignment.Center ? W.JustificationValues.Center : W.JustificationValues.Right }; }
        }
    }
}
