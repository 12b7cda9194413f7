// Stand-in for Spire.Doc (not served here): the paragraph, its text, breaks and fields, and the
// enums that go with them.
using System.Collections.Generic;
using Spire.Doc.Fields;
using Spire.Doc.Formatting;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Spire.Doc.Documents
{
    public enum BreakType { LineBreak }

    public enum FieldType { FieldPage, FieldNumPages }

    public enum HorizontalAlignment { Center, Right }

    public enum VerticalAlignment { Middle }

    public class Paragraph : DocumentObject
    {
        public Paragraph() : base(new W.Paragraph(new W.ParagraphProperties()))
        {
            Format = new ParagraphFormat(Element.GetFirstChild<W.ParagraphProperties>());
        }

        public ParagraphFormat Format { get; }

        /// <summary>
        /// The text ranges, breaks and fields appended, in order.
        /// </summary>
        public List<DocumentObject> Items { get; } = new List<DocumentObject>();

        public TextRange AppendText(string text)
        {
            TextRange textRange = new TextRange(text);
            Append(textRange);
            return textRange;
        }

        public void AppendBreak(BreakType breakType)
        {
            Append(new DocumentObject(new W.Run(new W.Break())));
        }

        /// <summary>
        /// Appends a field that Word updates when it lays out the page: the page number or the
        /// number of pages.
        /// </summary>
        public void AppendField(string fieldName, FieldType fieldType)
        {
            string instruction = fieldType == FieldType.FieldPage ? " PAGE " : " NUMPAGES ";
            Append(new DocumentObject(new W.SimpleField(new W.Run(new W.Text("1"))) { Instruction = instruction }));
        }

        private void Append(DocumentObject item)
        {
            Items.Add(item);
            Element.Append(item.Element);
        }
    }
}
