/*
 * Runs Form1's PDF export on generated inputs and checks the words on each page of RYW.pdf. The
 * table pages come first, then the template PDF's pages, and every page carries the dated header
 * and "n / N". The first test also checks that one message box was shown, which files the folder
 * holds afterwards, and that the report can be opened exclusively. The second test checks that
 * Pipe SCH values are replaced by letters, with Sch40 as A and Sch80 as B.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Report.Tests
{
    public class PdfReportTests
    {
        private static readonly string header = "HYDRAULIC CALCULATIONS REPORTS " + DateTime.Now.ToString("yyyy-MM-dd");

        [Fact]
        public void TablePagesThenTemplatePagesEachWithHeaderAndPageNumber()
        {
            string dir = ReportRun.Inputs(ReportRun.TwoTables, ReportRun.ProgramDir);

            Assert.Equal(1, ReportRun.Export(false));   // the open fails here (NOTES.md)

            var pages = ReportRun.PdfPages(Path.Combine(dir, "RYW.pdf"));
            Assert.Equal(new[]
            {
                header + " SYSTEM DATA Item Value Unit Flow 12 m3/h PUMP Name 泵P-1 Head 30 1 / 3",
                header + " Template page one 2 / 3",
                header + " Template page two 3 / 3",
            }, pages);
            // Ordinal order puts the upper-case RYW.pdf ahead of the lower-case names.
            Assert.Equal(new[] { "RYW.pdf", "data.dat", "template.doc", "template.pdf" }, Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(f => f, StringComparer.Ordinal));
            File.Open(Path.Combine(dir, "RYW.pdf"), FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();   // closed, not locked
        }

        [Fact]
        public void SeveralPipeSchValuesAreCodedWithLetters()
        {
            string dir = ReportRun.Inputs(ReportRun.SeveralPipeSch, ReportRun.ProgramDir);

            ReportRun.Export(false);

            Assert.Equal(header + " Pipe Data Pipe Type Pipe Code Sch40 A Sch80 B PIPING RESULTS DATA Pipe Pipe Code Flow 1 A 2 2 B 3 3 A 4 1 / 3", ReportRun.PdfPages(Path.Combine(dir, "RYW.pdf"))[0]);
        }
    }
}
