// Stand-in for Spire.Doc (not served here): the document, its sections and the objects in them.
// SaveToFile always writes a Word (WordprocessingML) package through DocumentFormat.OpenXml,
// whatever the FileFormat; new Document(path) reads one, and its pictures and links go with the
// objects copied from it. All sections are written as one Word section whose header and footer
// are those of the first.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using Spire.Doc.Documents;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Spire.Doc
{
    public enum FileFormat { Doc }

    public class Document
    {
        public Document()
        {
        }

        /// <summary>
        /// Reads the body of a Word package into one section. The package is read from a copy in
        /// memory and stays open, so that SaveToFile can copy the parts that the body refers to.
        /// </summary>
        public Document(string fileName)
        {
            Section section = AddSection();
            WordprocessingDocument package = WordprocessingDocument.Open(new MemoryStream(File.ReadAllBytes(fileName)), false);
            foreach (OpenXmlElement element in package.MainDocumentPart.Document.Body.ChildElements)
            {
                if (!(element is W.SectionProperties)) section.Body.ChildObjects.Add(new DocumentObject(element.CloneNode(true), package.MainDocumentPart));
            }
        }

        public List<Section> Sections { get; } = new List<Section>();

        public Section LastSection => Sections.Last();

        public Section AddSection()
        {
            Section section = new Section();
            Sections.Add(section);
            return section;
        }

        public void SaveToFile(string fileName, FileFormat fileFormat)
        {
            using (WordprocessingDocument package = WordprocessingDocument.Create(fileName, WordprocessingDocumentType.Document))
            {
                MainDocumentPart main = package.AddMainDocumentPart();
                W.Body body = new W.Body(Sections.SelectMany(s => s.Body.ChildObjects).Select(o => o.CopyTo(main)));
                // Word needs a paragraph in every cell, also in the cells that a short block leaves empty.
                foreach (W.TableCell cell in body.Descendants<W.TableCell>().Where(c => !c.Elements<W.Paragraph>().Any())) cell.Append(new W.Paragraph());
                W.SectionProperties properties = new W.SectionProperties();
                HeadersFooters headersFooters = Sections[0].HeadersFooters;
                if (headersFooters.Header.ChildObjects.Count > 0)
                {
                    HeaderPart part = main.AddNewPart<HeaderPart>();
                    part.Header = new W.Header(headersFooters.Header.ChildObjects.Select(o => o.Element.CloneNode(true)));
                    properties.Append(new W.HeaderReference { Type = W.HeaderFooterValues.Default, Id = main.GetIdOfPart(part) });
                }
                if (headersFooters.Footer.ChildObjects.Count > 0)
                {
                    FooterPart part = main.AddNewPart<FooterPart>();
                    part.Footer = new W.Footer(headersFooters.Footer.ChildObjects.Select(o => o.Element.CloneNode(true)));
                    properties.Append(new W.FooterReference { Type = W.HeaderFooterValues.Default, Id = main.GetIdOfPart(part) });
                }
                // A4 with one-inch margins.
                properties.Append(new W.PageSize { Width = 11906, Height = 16838 });
                properties.Append(new W.PageMargin { Top = 1440, Right = 1440, Bottom = 1440, Left = 1440, Header = 720, Footer = 720, Gutter = 0 });
                body.Append(properties);
                main.Document = new W.Document(body);
            }
        }

        public void Close()
        {
        }
    }

    public class Section
    {
        public Body Body { get; } = new Body();

        public HeadersFooters HeadersFooters { get; } = new HeadersFooters();

        public Paragraph AddParagraph()
        {
            return Body.AddParagraph();
        }

        /// <summary>
        /// Adds an empty table; ResetCells gives it its rows and cells.
        /// </summary>
        public Table AddTable(bool showBorder)
        {
            Table table = new Table(showBorder);
            Body.ChildObjects.Add(table);
            return table;
        }
    }

    /// <summary>
    /// The objects of a section body, a header or a footer, in order.
    /// </summary>
    public class Body
    {
        public List<DocumentObject> ChildObjects { get; } = new List<DocumentObject>();

        public Paragraph AddParagraph()
        {
            Paragraph paragraph = new Paragraph();
            ChildObjects.Add(paragraph);
            return paragraph;
        }
    }

    public class HeaderFooter : Body
    {
    }

    /// <summary>
    /// The header and the footer shown on every page.
    /// </summary>
    public class HeadersFooters
    {
        public HeaderFooter Header { get; } = new HeaderFooter();

        public HeaderFooter Footer { get; } = new HeaderFooter();
    }

    /// <summary>
    /// A paragraph, table or other body object, held as its WordprocessingML element.
    /// </summary>
    public class DocumentObject
    {
        internal readonly OpenXmlElement Element;

        /// <summary>
        /// The part of the read document whose relationships the element's ids name, else null.
        /// </summary>
        private readonly MainDocumentPart source;

        internal DocumentObject(OpenXmlElement element, MainDocumentPart source = null)
        {
            Element = element;
            this.source = source;
        }

        public DocumentObject Clone()
        {
            return new DocumentObject(Element.CloneNode(true), source);
        }

        /// <summary>
        /// A copy of the element for the package of main, with the pictures, links and other
        /// parts that it names in the document it was read from.
        /// </summary>
        internal OpenXmlElement CopyTo(MainDocumentPart main)
        {
            OpenXmlElement copy = Element.CloneNode(true);
            if (source == null) return copy;
            foreach (OpenXmlElement element in copy.Descendants().Prepend(copy))
            {
                foreach (OpenXmlAttribute attribute in element.GetAttributes().Where(a => a.NamespaceUri == "http://schemas.openxmlformats.org/officeDocument/2006/relationships").ToList())
                {
                    string id = attribute.Value;
                    ReferenceRelationship link = source.HyperlinkRelationships.Cast<ReferenceRelationship>().Concat(source.ExternalRelationships).FirstOrDefault(r => r.Id == id);
                    if (link is HyperlinkRelationship) id = main.AddHyperlinkRelationship(link.Uri, link.IsExternal).Id;
                    else if (link != null) id = main.AddExternalRelationship(link.RelationshipType, link.Uri).Id;
                    else id = main.GetIdOfPart(main.AddPart(source.GetPartById(id)));
                    element.SetAttribute(new OpenXmlAttribute(attribute.Prefix, attribute.LocalName, attribute.NamespaceUri, id));
                }
            }
            return copy;
        }
    }
}
