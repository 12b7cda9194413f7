/*
 * Checks the Word report that ReportRun.Export builds from a data text and a template. Each test
 * writes inputs through ReportRun.Inputs, runs the export, then reads RYW.doc back with
 * ReportRun.WordBody or the Open XML SDK. In the WordBody lists, plain entries are paragraphs, and
 * entries starting with H or T are table rows whose cells are joined by '|'.
 */
using System;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using Xunit;
using A = DocumentFormat.OpenXml.Drawing;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Report.Tests
{
    public class WordReportTests
    {
        [Fact]
        public void TablesThenTemplateWithHeaderAndPageFields()
        {
            string dir = ReportRun.Inputs(ReportRun.TwoTables, ReportRun.ProgramDir);

            Assert.Equal(1, ReportRun.Export(true));   // the open fails here (NOTES.md)

            string report = Path.Combine(dir, "RYW.doc");
            // The data tables come first, in input order, and the template's own paragraph and
            // table follow them.
            Assert.Equal(new[] { "SYSTEM DATA", "H Item|Value|Unit", "T Flow|12|m3/h", "PUMP", "T Name|泵P-1", "T Head|30", "Template notes", "T Template cell" }, ReportRun.WordBody(report));
            using (WordprocessingDocument document = WordprocessingDocument.Open(report, false))
            {
                // The header has a leading space and two spaces before today's date in yyyy-MM-dd
                // form.
                Assert.Equal(" HYDRAULIC CALCULATIONS REPORTS  " + DateTime.Now.ToString("yyyy-MM-dd"), document.MainDocumentPart.HeaderParts.Single().Header.InnerText);
                // The footer must hold exactly one PAGE field and then one NUMPAGES field.
                Assert.Equal(new[] { " PAGE ", " NUMPAGES " }, document.MainDocumentPart.FooterParts.Single().Footer.Descendants<DocumentFormat.OpenXml.Wordprocessing.SimpleField>().Select(f => f.Instruction.Value));
            }
            // An ordinal sort keeps the expected order fixed. Any file the export left behind,
            // other than these four, would fail the test.
            Assert.Equal(new[] { "RYW.doc", "data.dat", "template.doc", "template.pdf" }, Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(f => f, StringComparer.Ordinal));
        }

        /// <summary>
        /// With a single SCH value, that column leaves every table and goes into a Pipe Data table,
        /// paired with the All Pipes scope. Numbers are normalised, so 2.50 becomes 2.5 and 1E3
        /// becomes 1000. A block cut short by the next kkkk keeps its declared size and pads with
        /// empty cells, as in "T ||". A path keeps only its file name.
        /// </summary>
        [Fact]
        public void OnePipeSchValueGivesPipeDataTableAndCellsFollowTheirRules()
        {
            // The second block's Pipe SCH heading has a space before it; the fourth has no
            // Pipe SCH and is cut short by the fifth.
            string dir = ReportRun.Inputs(@"kkkk
3
4
PIPING RESULTS DATA
Pipe
Pipe SCH
Flow
Velocity
1
Sch40
2.50
1.2
2
Sch40
3
1E3
kkkk
2
3
PIPING RESULTS DATA
Pipe
 Pipe SCH
Flow
3
Sch40
4
kkkk
3
3
PIPING RESULTS DATA
Pipe
Flow
Velocity
7
0.50
2
kkkk
3
3
FILES
Kind
Path
Note
Input
C:\in\pipe.dat
kkkk
1
2
END
Last
Row
", ReportRun.ProgramDir);

            // The return value is not checked here; only the body is compared.
            ReportRun.Export(true);

            Assert.Equal(new[]
            {
                "Pipe Data", "T Pipe Type|Sch40", "T Scope|All Pipes",
                "PIPING RESULTS DATA", "H Pipe|Flow|Velocity", "T 1|2.5|1.2", "T 2|3|1000",
                "PIPING RESULTS DATA", "T Pipe|Flow", "T 3|4",
                "PIPING RESULTS DATA", "H Pipe|Flow|Velocity", "T 7|0.5|2", "T ||",
                "FILES", "H Kind|Path|Note", "T Input|pipe.dat|", "T ||",
                "END", "T Last|Row",
                "Template notes", "T Template cell",
            }, ReportRun.WordBody(Path.Combine(dir, "RYW.doc")));
        }

        /// <summary>
        /// Each distinct SCH value gets a letter in order of first appearance, Sch40 as A and Sch80
        /// as B. The Pipe Code column then takes the place of the SCH column.
        /// </summary>
        [Fact]
        public void SeveralPipeSchValuesAreCodedWithLetters()
        {
            string dir = ReportRun.Inputs(ReportRun.SeveralPipeSch, ReportRun.ProgramDir);

            ReportRun.Export(true);

            Assert.Equal(new[]
            {
                "Pipe Data", "H Pipe Type|Pipe Code", "T Sch40|A", "T Sch80|B",
                "PIPING RESULTS DATA", "H Pipe|Pipe Code|Flow", "T 1|A|2", "T 2|B|3", "T 3|A|4",
                "Template notes", "T Template cell",
            }, ReportRun.WordBody(Path.Combine(dir, "RYW.doc")));
        }

        [Fact]
        public void TemplatePictureAndLinkGoWithItIntoTheReport()
        {
            string dir = ReportRun.Inputs(ReportRun.TwoTables, ReportRun.ProgramDir);
            byte[] picture = { 0x89, 0x50, 0x4E, 0x47, 1, 2, 3 };
            // Replaces the template with one holding an embedded image part and an external
            // hyperlink relationship.
            using (WordprocessingDocument template = WordprocessingDocument.Create(Path.Combine(dir, "template.doc"), DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
            {
                MainDocumentPart part = template.AddMainDocumentPart();
                ImagePart image = part.AddImagePart(ImagePartType.Png);
                image.FeedData(new MemoryStream(picture));
                part.Document = new W.Document(new W.Body(
                    new W.Paragraph(new W.Run(new W.Drawing(new DocumentFormat.OpenXml.Drawing.Wordprocessing.Inline(new A.Graphic(new A.GraphicData(new DocumentFormat.OpenXml.Drawing.Pictures.Picture(new DocumentFormat.OpenXml.Drawing.Pictures.BlipFill(new A.Blip { Embed = part.GetIdOfPart(image) })))))))),
                    new W.Paragraph(new W.Hyperlink(new W.Run(new W.Text("site"))) { Id = part.AddHyperlinkRelationship(new Uri("http://example.com/site"), true).Id })));
            }

            ReportRun.Export(true);

            using (WordprocessingDocument report = WordprocessingDocument.Open(Path.Combine(dir, "RYW.doc"), false))
            {
                MainDocumentPart part = report.MainDocumentPart;
                // ReadBytes(100) reads past the seven bytes, so equality shows the copied part
                // holds exactly the same data.
                Assert.Equal(picture, new BinaryReader(part.GetPartById(part.Document.Body.Descendants<A.Blip>().Single().Embed).GetStream()).ReadBytes(100));
                // The report's hyperlink id must resolve to a relationship with the same target.
                Assert.Equal(new Uri("http://example.com/site"), part.HyperlinkRelationships.Single(r => r.Id == part.Document.Body.Descendants<W.Hyperlink>().Single().Id).Uri);
            }
        }

        [Fact]
        public void RowCountThatIsNoNumberEndsInAMessageAndNoReport()
        {
            // Here the second line, "three", is not a number, so export returns 1 and RYW.doc must
            // not be written.
            string dir = ReportRun.Inputs("kkkk\nthree\n2\nSYSTEM DATA\nA\nB\n", ReportRun.ProgramDir);

            Assert.Equal(1, ReportRun.Export(true));

            Assert.False(File.Exists(Path.Combine(dir, "RYW.doc")));
        }
    }
}
