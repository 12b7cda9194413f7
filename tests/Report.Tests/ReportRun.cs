using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;
using DocumentFormat.OpenXml.Packaging;
using UglyToad.PdfPig;
using Xunit;
using W = DocumentFormat.OpenXml.Wordprocessing;

// Every test writes wjm.dat beside Report.exe, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Report.Tests
{
    /// <summary>
    /// Writes a report's inputs and the wjm.dat that names them, runs an export through Form1,
    /// and reads what it wrote.
    /// </summary>
    static class ReportRun
    {
        /// <summary>
        /// A data file of a table with a heading row and a two-column table, which has none.
        /// </summary>
        public const string TwoTables = @"kkkk
2
3
SYSTEM DATA
Item
Value
Unit
Flow
12
m3/h
kkkk
2
2
PUMP
Name
泵P-1
Head
30
";

        /// <summary>
        /// A data file of a PIPING RESULTS DATA block with two Pipe SCH values.
        /// </summary>
        public const string SeveralPipeSch = @"kkkk
4
3
PIPING RESULTS DATA
Pipe
Pipe SCH
Flow
1
Sch40
2
2
Sch80
3
3
Sch40
4
";

        /// <summary>
        /// A new folder with the data file and the template as data.dat, template.doc and
        /// template.pdf, and wjm.dat in programDir naming them and the report R.doc in the folder.
        /// </summary>
        public static string Inputs(string data, string programDir)
        {
            string dir = Path.Combine(Path.GetTempPath(), "report-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "data.dat"), data.Replace("\r", ""));
            using (WordprocessingDocument template = WordprocessingDocument.Create(Path.Combine(dir, "template.doc"), DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
            {
                template.AddMainDocumentPart().Document = new W.Document(new W.Body(
                    new W.Paragraph(new W.Run(new W.Text("Template notes"))),
                    new W.Table(new W.TableRow(new W.TableCell(new W.Paragraph(new W.Run(new W.Text("Template cell"))))))));
            }
            iTextSharp.text.Document pdf = new iTextSharp.text.Document(iTextSharp.text.PageSize.A4);
            iTextSharp.text.pdf.PdfWriter.GetInstance(pdf, new FileStream(Path.Combine(dir, "template.pdf"), FileMode.Create));
            pdf.Open();
            pdf.Add(new iTextSharp.text.Paragraph("Template page one"));
            pdf.NewPage();
            pdf.Add(new iTextSharp.text.Paragraph("Template page two"));
            pdf.Close();
            File.WriteAllLines(Path.Combine(programDir, "wjm.dat"), new[] { dir + "/data.dat", dir + "/template.dat", dir + "/R.doc" });
            return dir;
        }

        /// <summary>
        /// Runs the Word (SpireWord) or PDF (Pdf) export of a new Form1, closing each message box
        /// that it shows; returns how many it closed. It runs on a thread of its own, as under Mono
        /// the Application.Exit that ends an export ends every later message loop of its thread.
        /// </summary>
        public static int Export(bool word)
        {
            int boxes = 0;
            Thread thread = new Thread(() =>
            {
                using (Form1 form1 = new Form1())
                using (Timer closer = new Timer { Interval = 100 })
                {
                    closer.Tick += (sender, e) =>
                    {
                        foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f != form1).ToList())
                        {
                            form.Close();
                            boxes++;
                        }
                    };
                    closer.Start();
                    if (word) form1.SpireWord();
                    else form1.Pdf();
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            return boxes;
        }

        /// <summary>
        /// The folder of Report.exe, where the program reads wjm.dat.
        /// </summary>
        public static string ProgramDir
        {
            get { using (Form1 form1 = new Form1()) return form1.GetPathNow(); }
        }

        /// <summary>
        /// The body of a Word package: a paragraph as its text, a table row as "H " (heading row)
        /// or "T " and its cells joined by "|".
        /// </summary>
        public static List<string> WordBody(string path)
        {
            using (WordprocessingDocument document = WordprocessingDocument.Open(path, false))
            {
                return document.MainDocumentPart.Document.Body.ChildElements.SelectMany(e =>
                    e is W.Table table
                        ? table.Elements<W.TableRow>().Select(r => (r.Descendants<W.TableHeader>().Any() ? "H " : "T ") + string.Join("|", r.Elements<W.TableCell>().Select(c => c.InnerText)))
                        : e is W.Paragraph ? new[] { e.InnerText } : new string[0]).ToList();
            }
        }

        /// <summary>
        /// The words of each page of a PDF, joined by spaces.
        /// </summary>
        public static List<string> PdfPages(string path)
        {
            using (PdfDocument document = PdfDocument.Open(path))
            {
                return document.GetPages().Select(p => string.Join(" ", p.GetWords().Select(w => w.Text))).ToList();
            }
        }
    }
}
