/*
 * Starts Report.exe under Mono as a separate process and drives its window with xdotool: it
 * selects PDF, ticks the sketch box, types CAD version 2020 and presses the button, answering each
 * OK box with Return. It then checks three things: the PDF report exists, fcadini/towordpath.dat
 * holds the sketch path, and the launcher log shows exelsp2019 with the lisp load command followed
 * by that path.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace Report.Tests
{
    public class SketchHandOffTests
    {
        /// <summary>
        /// Report.exe as a user runs it, driven with xdotool: PDF, the sketch ticked, CAD 2020.
        /// </summary>
        [Fact]
        public void PdfReportThenSketchPathHandedToTheCad2019Launcher()
        {
            // The program as the build left it, with the launcher stand-ins and fcadini beside it.
            string programDir = Path.GetFullPath(AppDomain.CurrentDomain.BaseDirectory.Replace(Path.Combine("tests", "Report.Tests"), "src")).TrimEnd(Path.DirectorySeparatorChar);
            string dir = ReportRun.Inputs("kkkk\n2\n2\nPUMP\nName\nP-1\nHead\n30\n", programDir);
            string log = Path.Combine(programDir, "fcadini", "exelsp.log");
            File.Delete(log);
            ProcessStartInfo start = new ProcessStartInfo("mono", "Report.exe") { WorkingDirectory = programDir, UseShellExecute = false };
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            bool ended;
            using (Process program = Process.Start(start))
            {
                // Waits up to 60 s (120 × 500 ms) for a window titled exactly Report; xdotool
                // prints nothing when no window matches.
                for (int i = 0; i < 120 && Xdotool("search --name ^Report$") == ""; i++) Thread.Sleep(500);
                Xdotool("mousemove --window " + Xdotool("search --name ^PDF$") + " 5 5 click 1");
                // From PDF, Tab reaches the sketch box, then the CAD version, then the start button.
                Xdotool("key Tab space Tab");
                Xdotool("type 2020");
                Xdotool("key Tab space");
                // Polls for up to 60 s more, pressing Return whenever a box titled OK is showing,
                // so that the program can run through to its exit.
                for (int i = 0; i < 120 && !program.HasExited; i++)
                {
                    if (Xdotool("search --name ^OK$") != "") Xdotool("key Return");
                    program.WaitForExit(500);
                }
                ended = program.HasExited;
                // The kill only cleans up; ended keeps the timeout for the assert below.
                if (!ended) program.Kill();
            }

            Assert.True(ended);
            Assert.True(File.Exists(Path.Combine(dir, "RYW.pdf")));
            // Expected sketch name: the report name R from wjm.dat, with (计算简图) and .pdf, in the
            // data folder.
            string sketch = dir + "/R(计算简图).pdf";
            Assert.Equal(sketch, File.ReadAllText(Path.Combine(programDir, "fcadini", "towordpath.dat")).Trim());
            Assert.Equal(new[] { "exelsp2019 (load " + programDir + "/jszzglcad.lsp) (jszzglcad " + programDir + ") plotTest", sketch }, File.ReadAllLines(log));
        }

        /// <summary>
        /// Returns xdotool's trimmed standard output; reading it to the end before waiting keeps a
        /// full pipe from blocking the child.
        /// </summary>
        private static string Xdotool(string arguments)
        {
            ProcessStartInfo start = new ProcessStartInfo("xdotool", arguments) { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process xdotool = Process.Start(start))
            {
                string output = xdotool.StandardOutput.ReadToEnd().Trim();
                xdotool.WaitForExit();
                return output;
            }
        }
    }
}
