using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Report
{
    /// <summary>
    /// Page size, font, header and page number of the PDF report. Pdf builds its paragraphs and
    /// cells through AddParagraph; mergePDFFiles draws the header and "n / N" on each page of the
    /// merged report through OnStartPage1 and OnEndPage1, and the total through OnCloseDocument1.
    /// The page events of the base class are left as they are, so the tables PDF gets no header
    /// of its own and the merged report has one per page.
    /// </summary>
    public class HeaderAndFooterEvent : PdfPageEventHelper
    {
        /// <summary>
        /// Page size of the tables PDF and of the merged report.
        /// </summary>
        public static Rectangle rect = PageSize.A4;
        /// <summary>
        /// Placed after "n / " on every page; the page count is written into it at the close.
        /// </summary>
        public static PdfTemplate tpl;
        public static bool PAGE_NUMBER = false;   //是否输出页码
        public static string HeaderRight = "";    //页眉文字
        private static readonly BaseFont baseFont = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, false);
        // For what Helvetica can't show, such as Chinese text of the data file: a Chinese font that
        // the library knows (not embedded; the viewer supplies it).
        private static readonly BaseFont chineseFont = BaseFont.CreateFont("STSong-Light", "UniGB-UCS2-H", BaseFont.NOT_EMBEDDED);
        private static Font font = new Font(baseFont, 12, Font.NORMAL, BaseColor.Black);

        /// <summary>
        /// Sets the font of every later AddParagraph, and the size, style and colour of its Chinese
        /// font.
        /// </summary>
        public static void SetFont(BaseColor color, float size, int style)
        {
            font = new Font(baseFont, size, style, color);
        }

        public static Paragraph AddParagraph(string text)
        {
            FontSelector selector = new FontSelector();
            selector.AddFont(font);
            selector.AddFont(new Font(chineseFont, font.Size, font.Style, font.Color));
            Paragraph paragraph = new Paragraph("", font);
            paragraph.Add(selector.Process(text));
            return paragraph;
        }

        /// <summary>
        /// A paragraph with its alignment, the space above and below it, and its line height as
        /// a multiple of the font size: titles use 1.5, the blank line under a title 0.5.
        /// </summary>
        public static Paragraph AddParagraph(string text, int alignment, float spacingBefore, float spacingAfter, float multipliedLeading)
        {
            Paragraph paragraph = AddParagraph(text);
            paragraph.Alignment = alignment;
            paragraph.SpacingBefore = spacingBefore;
            paragraph.SpacingAfter = spacingAfter;
            paragraph.SetLeading(0f, multipliedLeading);
            return paragraph;
        }

        /// <summary>
        /// The header at the top right of the current page.
        /// </summary>
        public static void OnStartPage1(PdfWriter writer, Document document)
        {
            ColumnText.ShowTextAligned(writer.DirectContent, Element.ALIGN_RIGHT, new Phrase(HeaderRight, font), rect.Right - document.RightMargin, rect.Top - 25, 0);
        }

        /// <summary>
        /// "n / " and the total pages template at the bottom of the current page.
        /// </summary>
        public static void OnEndPage1(PdfWriter writer, Document document)
        {
            if (!PAGE_NUMBER) return;
            string text = writer.PageNumber + " / ";
            float x = rect.Width / 2;
            float y = rect.Bottom + 20;
            PdfContentByte cb = writer.DirectContent;
            cb.BeginText();
            cb.SetFontAndSize(baseFont, 10);
            cb.SetTextMatrix(x, y);
            cb.ShowText(text);
            cb.EndText();
            cb.AddTemplate(tpl, x + baseFont.GetWidthPoint(text, 10), y);
        }

        /// <summary>
        /// Writes the page count into tpl. Called after the last page is filled and before the
        /// document is closed.
        /// </summary>
        public static void OnCloseDocument1(PdfWriter writer, Document document)
        {
            tpl.BeginText();
            tpl.SetFontAndSize(baseFont, 10);
            tpl.SetTextMatrix(0, 0);
            tpl.ShowText(writer.PageNumber.ToString());
            tpl.EndText();
        }
    }
}
