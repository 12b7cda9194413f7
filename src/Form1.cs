/*
 * Builds a hydraulic calculation report, as a Word .doc through Spire.Doc or as a PDF through
 * iTextSharp, while a small topmost window shows progress. Form1_Load reads the chosen format from
 * the main form and starts timer1. Its tick runs SpireWord or Pdf, may start an external program
 * for a sketch, and then ends the process. Both exporters take their paths from wjm.dat beside the
 * executable and copy the inputs. They turn a line stream of "kkkk"-introduced tables into
 * document tables, place these ahead of a second document, add a header and page numbers, open the
 * result and delete the work copies.
 */
using iTextSharp.text.pdf;
using iTextSharp.text;  //VS没有这个引用，请自行在VS 中把这个dll引用进去。
using Microsoft.Win32;
using Spire.Doc;
using Spire.Doc.Documents;
using Spire.Doc.Fields;
using Spire.Doc.Formatting;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Document = Spire.Doc.Document;
using Section = Spire.Doc.Section;
using Paragraph = Spire.Doc.Documents.Paragraph;
using HeaderFooter = Spire.Doc.HeaderFooter;
using HorizontalAlignment = Spire.Doc.Documents.HorizontalAlignment;
using Color = System.Drawing.Color;

namespace Report
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Set once, in Form1_Load, from the main form: 0 when radioButton1 is checked, which
        /// selects SpireWord, and 1 otherwise, which selects Pdf. timer1_Tick only reads it.
        /// </summary>
        public int outputFormat = 0;    //输出word或pdf
        /// <summary>
        /// Main form whose radioButton1, checkBox1 and comboBox1 are read in Form1_Load and
        /// timer1_Tick. It must be assigned before this form loads, because Form1_Load uses it
        /// without a null check and a null value would throw there.
        /// </summary>
        public Form1main formmain;
        /// <summary>
        /// Only builds the controls. No export starts until Form1_Load starts timer1 and its first
        /// Tick arrives.
        /// </summary>
        public Form1()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Returns the folder of the executing assembly's first module, with no trailing separator,
        /// so every caller appends a leading "\\" before a file name. For example, a module at
        /// C:\app\Report.exe gives C:\app. The path is worked out again on each call, and the
        /// exporters and the sketch step call it several times.
        /// </summary>
        public string GetPathNow()
        {
            System.Reflection.Module pathModule = System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0];
            string pathM = pathModule.FullyQualifiedName;
            pathM = pathM.Substring(0, pathM.LastIndexOf(Path.DirectorySeparatorChar));
            return pathM;
        }
        /// <summary>
        /// The export is not run here. Starting timer1 lets the Load handler return so the form can
        /// appear first; the first Tick then does all the work on the UI thread.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            if (formmain.radioButton1.Checked) outputFormat = 0;
            else outputFormat = 1;
            timer1.Start();
        }

        /// <summary>
        /// Every path through this handler ends in Environment.Exit(0), whether it goes through the
        /// normal flow or through the outer catch. The job therefore runs on the first Tick only,
        /// and nothing returns control to the main form.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            try
            {
                // outputFormat is fixed in Form1_Load. Both exporters catch their own exceptions and
                // return, so the sketch step below still runs after a failed export, unless the
                // exporter has already ended the process.
                if (outputFormat == 0) SpireWord();
                else Pdf();
                //简图
                try
                {
                    // The sketch step runs only when checkBox1 on the main form is ticked. It
                    // works out the sketch PDF name, writes it to fcadini\towordpath.dat and
                    // starts the external program chosen by version. Any exception in this block,
                    // including one from a missing or short wjm.dat, shows the sketch error
                    // message instead.
                    if (formmain.checkBox1.Checked==true)
                    {
                        string SetDat = GetPathNow() + "\\fcadini\\flieqtjtSet.dat";
                        if (File.Exists(SetDat)) File.Delete(SetDat);  //存在则删除
                        string wjm = "";
                        // Only the third line of wjm.dat, the report path, is used here. The first
                        // two ReadLine calls just move the reader forward. ReadLine returns null
                        // past the end of the file, so a file with fewer than three lines makes
                        // Trim throw, and the catch below handles it.
                        if (File.Exists(GetPathNow() + "\\wjm.dat"))
                        {
                            //判断文件
                            StreamReader sr = new StreamReader(GetPathNow() + "\\wjm.dat", System.Text.Encoding.Default, false);
                            sr.ReadLine().Trim();   //管道数据和配管表数据
                            sr.ReadLine().Trim(); //支吊架数据表
                            wjm = sr.ReadLine().Trim();   //生成报告名称
                            sr.Close();
                            sr.Dispose();
                        }
                        // Drops the last four characters, a dot and a three-letter extension, and
                        // adds the sketch suffix. For example, C:\o\R.pdf becomes
                        // C:\o\R(计算简图).pdf. If wjm.dat was missing, wjm is still empty,
                        // Substring(0, -4) throws, and the sketch error message is shown.
                        wjm = wjm.Substring(0, wjm.Length - 4) + "(计算简图).pdf";
                       
                        try
                        {
                            // A sketch file with the same name is removed so the new one can take
                            // its place. If the delete throws, for example because the file is
                            // open elsewhere, the catch switches to a new name instead.
                            if (File.Exists(wjm)) File.Delete(wjm);  //存在则删除
                        }
                        catch
                        {
                            // Fallback name with a timestamp down to ten-thousandths of a second.
                            // For example, C:\o\R(计算简图).pdf becomes C:\o\R(计算简图) followed by the
                            // yyyyMMddHHmmssffff digits and .pdf, so the new output does not meet
                            // the file that could not be deleted.
                            string wjnam1 = wjm.Substring(0, wjm.Length - 4);
                            DateTime dtime = DateTime.Now;
                            wjm = wjnam1 + dtime.ToString("yyyyMMddHHmmssffff") + ".pdf";
                        }
                        //取CAD版本
                        StreamWriter sw = new StreamWriter(GetPathNow() + "\\fcadini\\towordpath.dat");
                        // The sketch path is the file's only line. The writer is closed before
                        // Process.Start below, so the content is on disk when the other program
                        // starts.
                        sw.WriteLine(wjm);
                        sw.Close();
                        sw.Dispose();
                        // Maps the version text in comboBox1 to an executable suffix. 2011 and
                        // 2012 both use the 2010 executable and 2020 uses the 2019 one. Any other
                        // text is used as typed, so 2018 gives the folder plus \exelsp2018. An
                        // empty selection gives a path that ends in exelsp.
                        string vercad = formmain.comboBox1.Text.Trim();
                        if (vercad.Equals("2012") || vercad.Equals("2011")) vercad = "2010";
                        else if (vercad.Equals("2020")) vercad = "2019";
                        string cadstring = GetPathNow() + "\\exelsp" + vercad;
                        // Argument string: a load expression for jszzglcad.lsp in the program
                        // folder, a call of jszzglcad with that folder, and then plotTest, each
                        // followed by a newline.
                        string cadcanstr = "(load  \"" + GetPathNow() + "\\jszzglcad.lsp\")\n(jszzglcad      \"" + GetPathNow() + "\")\nplotTest\n";
                        // Turns every backslash in the arguments into a forward slash, including
                        // those inside the paths. For example, C:\app yields (load
                        // "C:/app/jszzglcad.lsp") and (jszzglcad      "C:/app").
                        cadcanstr = cadcanstr.Replace("\\", "/");
                        // Process.Start returns without waiting for the started program. The
                        // message box that follows holds this process open until the user
                        // dismisses it, and only then does the handler go on to exit.
                        Process.Start(cadstring, cadcanstr);
                        MessageBox.Show("请切换到CAD中框出简图 ");
                        
                    }
                    // Reached whether or not the sketch step ran, so the window shows 100% just
                    // before the process ends. Refresh repaints at once because the UI thread is
                    // still busy in this handler.
                    progressBar1.Value = 100;
                    label1.Text = "100%";
                    label1.Refresh();
                    progressBar1.Refresh();
                }
                catch
                {
                    // Only sketch-step failures land here. Export failures were already handled
                    // inside SpireWord and Pdf.
                    MessageBox.Show("简图输出错误!");
                }
                // Exit code 0 is used here and in the outer catch, even after a failed export or
                // sketch step that was reported by a message box.
                Environment.Exit(0);  //杀掉自己
                if (formmain != null) formmain.Dispose();  //关闭主页面窗体
            }
            catch
            {
                Environment.Exit(0);
            }
            
        }
        
        /// <summary>
        /// Word export. It copies the table stream to &lt;report&gt;jj.dat and the second-line
        /// document to &lt;report&gt;hb.doc, and builds every table into a new Spire document saved
        /// as &lt;report&gt;zw1ab.doc. It then reopens that file, appends the body of hb.doc after
        /// the tables, adds a header and a page-number footer, saves &lt;report&gt;YW.doc, opens
        /// it, and deletes the three work files. The bar moves from 1 to 15 during setup and then
        /// by one for each pass of the read loop, up to 95.
        /// </summary>
        public void SpireWord()
        {
            //文件导出word
            string jjFileName = null;    //简短文件
            // Holds the second line of wjm.dat with its extension changed to doc. The file it
            // names is copied to the hb work file, whose body ends up after the tables.
            string spoolFilename = null;   //管道回路数据 Hydraulic
            string wjm = null;   // .dat 中第三行 word路径   
            string SKspoolFilename = null;  //数据文件
            String HBspoolFilename = null;  //模板文件
            int titleCount = 0;
            int pipeDataDone = 0;   //Pipe Data表是否已输出
            //进度条初始
            progressBar1.Minimum = 0;
            progressBar1.Maximum = 100;
            progressBar1.Value = 1;
            label1.Text = "0%";
            //判断文件

            try
            {
                // wjm.dat has three trimmed lines: the table stream file, the document placed
                // after the tables, and the report path from which every output and work-file name
                // is derived. A shorter file makes ReadLine return null, so Trim throws into the
                // catch below.
                if (File.Exists(GetPathNow() + "\\wjm.dat"))
                {
                    //判断文件
                    StreamReader sr = new StreamReader(GetPathNow() + "\\wjm.dat", System.Text.Encoding.Default, false);
                    jjFileName = sr.ReadLine().Trim();   //管道数据和配管表数据
                    spoolFilename = sr.ReadLine().Trim(); //支吊架数据表
                    if (!String.IsNullOrEmpty(spoolFilename))
                    {
                        // Swaps the last three characters for doc and keeps the dot. For example,
                        // C:\d\T.pdf becomes C:\d\T.doc, so the copy below reads the .doc file
                        // that sits beside the named one.
                        spoolFilename = spoolFilename.Substring(0, spoolFilename.Length - 3) + "doc";
                    }
                    
                    wjm = sr.ReadLine().Trim();   //生成报告名称
                    if (!String.IsNullOrEmpty(wjm))
                    {
                        // The same swap applies to the report path: C:\o\R.pdf becomes C:\o\R.doc,
                        // which is the base for every name below.
                        wjm = wjm.Substring(0, wjm.Length - 3) + "doc";
                    }                        
                    sr.Close();
                    // Work-file names drop the last four characters and add a suffix: C:\o\R.doc
                    // gives C:\o\Rjj.dat and C:\o\Rhb.doc. An empty report line makes Substring(0,
                    // -4) throw here, which ends in the catch.
                    SKspoolFilename = wjm.Substring(0, wjm.Length - 4) + "jj.dat";
                    HBspoolFilename = wjm.Substring(0, wjm.Length - 4) + "hb.doc";      //原始文件路径
                    // Both copies overwrite any file already at the target. Only the copies are
                    // read later and deleted at the end, and the source files are only read by
                    // these copy calls.
                    File.Copy(spoolFilename,HBspoolFilename,true); //复制替换
                    File.Copy(jjFileName,SKspoolFilename, true);
                }               
                else 
                {
                    // Without wjm.dat there is nothing to export, so the timer stops and the
                    // process ends at once with exit code 0 and no message.
                    timer1.Stop();
                    progressBar1.Value = 0;
                    label1.Text = "0%";
                    Environment.Exit(0);
                    return;
                }
            }
            catch (Exception e)
            {
                // A missing input file, too few lines in wjm.dat or a locked target shows the
                // exception message, and then the process ends with exit code 0.
                timer1.Stop();
                progressBar1.Value = 0;
                label1.Text = "0%";
                MessageBox.Show(e.Message);
                Environment.Exit(0);
                Process[] exceProcess = Process.GetProcessesByName("WINWORD");

                foreach (Process process in exceProcess)
                {
                    process.Kill();
                }
                return;
            }
            // An empty first or second line leaves the bar at 0 and returns to timer1_Tick without
            // building anything.
            if (String.IsNullOrEmpty(jjFileName) || String.IsNullOrEmpty(spoolFilename) || String.IsNullOrEmpty(wjm))
            {
                timer1.Stop();
                progressBar1.Value = 0;
                label1.Text = "0%";
                return;
            }
            //获取文件名
            // Temporary document holding only the generated tables. For example, "C:\o\R.doc"
            // gives "C:\o\Rzw1ab.doc". It is deleted after the merge.
            string wjname2 = wjm.Substring(0,wjm.Length-4) + "zw1ab.doc";      //生成表格的临时word文件名
            

            //判断wjname2是否存在，存在则删除
            try
            {
                // A temporary table document with the same name is deleted before the new one is
                // saved. If the delete fails, the exception goes to the outer catch and no report
                // is built.
                if (File.Exists(wjname2))
                {
                    File.Delete(wjname2);
                }
                progressBar1.Value = 3;
                label1.Text = "1%";
                Document lastDoc = new Document();  //存储文档                     
                Section w1Sec = lastDoc.AddSection();  //添加一个节
                
                // The first title is written into this paragraph. Later titles open their own
                // paragraphs, as controlled by titleCount.
                Paragraph w1Para = w1Sec.AddParagraph();
                // Refresh forces an immediate repaint. The export holds the UI thread, so the form
                // would otherwise not redraw until the handler returns.
                progressBar1.Value = 5;
                label1.Text = "3%";
                label1.Refresh();
                progressBar1.Refresh();
                progressBar1.Value = 10;
                label1.Text = "5%";
                label1.Refresh();
                progressBar1.Refresh();
                progressBar1.Value = 15;
                label1.Text = "10%";
                label1.Refresh();
                progressBar1.Refresh();
                //循环创建表格
                StreamReader re = new StreamReader(SKspoolFilename, Encoding.Default); //读取文件
                // lineStr holds either the last line read at the top level or a "kkkk" marker
                // handed back by a cell loop that ran into the next table.
                string lineStr = "";
                String progressText = "10%";
                int progress = 15;
                // Each table gets a new Spire table here. The variable only holds the table being
                // filled.
                Spire.Doc.Table dataTable1 = null;
                // Stream format: a line "kkkk", then the row count, the column count and the
                // title, then rows × columns cell lines read row by row. Counts are parsed as
                // doubles and floored, so "3.0" gives 3. Top-level lines that are not "kkkk" are
                // read and skipped. Peek returns -1 at the end of the file, which ends the loop.
                while (re.Peek() > 0)                    
                {             
                    // When a cell loop stopped on "kkkk", the marker is already in lineStr and no
                    // new line is read. If a line were read here, the marker would be lost and the
                    // next table's row count would be skipped as an ordinary line.
                    if (lineStr != "kkkk") lineStr = re.ReadLine();
                    // Every pass, including passes over skipped lines, moves progress on by one
                    // until it reaches 95. progressText keeps the value from before the step, so
                    // the first pass gives "15%" and progress 16.
                    if (progress != 95)
                    {
                        progressText = progress + "%";
                        progress++;
                    }                        
                    if (lineStr == "kkkk")
                    {
                        // Clears the marker, so the next pass reads a fresh line unless a cell
                        // loop stores "kkkk" again.
                        lineStr = ""; //先跳过此次读取
                        // double.Parse follows the current culture. A count line that is not a
                        // number throws, and the outer catch ends the export; 2.9 would give 2
                        // after Floor.
                        int x = (int)Math.Floor(double.Parse(re.ReadLine().ToString()));   //行                    
                        int y = (int)Math.Floor(double.Parse(re.ReadLine().ToString()));   //列
                        string biaoti1 = re.ReadLine().ToString();   //表格名称
                        // Column widths for Spire. Only a PIPING RESULTS DATA table with 10 or 13
                        // columns gets an array here, and it is applied only where the Pipe Code
                        // column is shown. Other tables start with an empty array, which means no
                        // widths are set.
                        float[] widthe1 = new float[0];
                        // PIPING RESULTS DATA is buffered before anything is written. Row 1 goes
                        // to lb as headings and rows 2 to x go to dt, so the layout can depend on
                        // whether a Pipe SCH heading exists.
                        if (biaoti1.Equals("PIPING RESULTS DATA"))
                        {
                            if (y == 10) widthe1 = new float[] { 30f, 30f, 30f, 40f, 35f, 35f, 40f, 40f, 55f, 55f };
                            else if (y == 13) widthe1 = new float[] { 25f, 25f, 25f, 37f, 30f, 40f, 40f, 40f, 35f, 35f, 50f, 50f, 50f };

                            // lb collects the heading texts of row 1, in column order.
                            List<string> lb = new List<string>();
                            // dt gets y columns named "0", "1" and so on. Only positions are used
                            // afterwards.
                            DataTable dt = new DataTable();  //数据
                                                             //创建表头
                            for (int i = 0; i < y; i++)
                            {
                                dt.Columns.Add(i.ToString());
                            }
                            //继续创建明细
                            for (int j = 1; j <= x; j++)
                            {
                                DataRow newRow = dt.NewRow();
                                for (int z1 = 1; z1 <= y; z1++)
                                {
                                    // If the stream ends inside a table, the remaining cells are
                                    // skipped and stay DBNull, which prints as an empty cell
                                    // later.
                                    if (re.Peek() > 0)
                                    {
                                        string str = re.ReadLine().ToString();
                                        try
                                        {
                                            // Numeric cells are normalised through double.Parse
                                            // and ToString, so "1.50" becomes "1.5" and "007"
                                            // becomes "7", both in the current culture. Text that
                                            // does not parse, including "kkkk", stays as it was.
                                            str = double.Parse(str).ToString();
                                        }
                                        catch
                                        {

                                        }
                                        // A "kkkk" cell means the next table starts before this
                                        // one was filled. Both loops end and the marker goes to
                                        // the outer loop through lineStr. Because j is moved past
                                        // x, the check below still adds the row being filled, with
                                        // the cells read so far.
                                        if (str == "kkkk")
                                        {
                                            lineStr = str; //复制这些数据
                                            z1 = y + 1;
                                            j = x + 1;  //跳出二次循环j
                                            break;
                                        }
                                        // Row 1 values are headings, so they are collected in lb
                                        // instead of being put in a data row.
                                        if (j == 1)
                                        {
                                            //表头插入
                                            lb.Add(str);
                                        }
                                        else
                                        {
                                            //正常插入
                                            newRow[z1 - 1] = str;
                                        }
                                    }
                                }
                                // Skips row 1, whose values are already in lb as headings.
                                if (j != 1) dt.Rows.Add(newRow);  //添加行
                            }
                            //数据全部读取完成，开始判断是否有Pipw SCH
                            bool hasPipeSch = lb.Exists(t => t.Trim().Equals("Pipe SCH"));
                            if (hasPipeSch)
                            {
                                //解析数据
                                int pipeSchIndex = lb.FindIndex(t => t.Trim().Equals("Pipe SCH"));
                                List<string> pipeTypes = new List<string>();                            
                                foreach (DataRow dtRow in dt.Rows)
                                {
                                    // Unset cells hold DBNull rather than null, so they give ""
                                    // and are left out of pipeTypes.
                                    string pipeType = dtRow[pipeSchIndex] == null ? "" : dtRow[pipeSchIndex].ToString();
                                    if (!String.IsNullOrEmpty(pipeType)) pipeTypes.Add(pipeType);                              
                                }
                                // Distinct keeps the first occurrence of each type, in row order:
                                // P1, P2, P1 gives [P1, P2]. That order decides the letter codes
                                // below.
                                pipeTypes = pipeTypes.Distinct().ToList();
                                // Exactly one type: the Pipe Data table states it for All Pipes
                                // and the results table leaves out the Pipe SCH column. When every
                                // cell is empty there are zero types, and the else branch writes a
                                // Pipe Data table with only its heading row.
                                if (pipeTypes.Count == 1)
                                {
                                    //如果相同则进入
                                    
                                    if (pipeDataDone == 0)
                                    {
                                        // pipeDataDone is shared by both branches. The Pipe Data
                                        // table therefore appears only once, before the first
                                        // PIPING RESULTS DATA table that has a Pipe SCH column.
                                        // Later tables of that kind add only their results table.
                                        pipeDataDone = 1;
                                        // titleCount counts titles already written. The first title goes
                                        // into the paragraph created with the section; each later
                                        // one gets a new paragraph that starts with a line break.
                                        if (titleCount != 0)
                                        {
                                            w1Para = w1Sec.AddParagraph();
                                            w1Para.AppendBreak(BreakType.LineBreak);
                                        }
                                        w1Para.AppendText("Pipe Data");
                                        titleCount++;
                                        // Sets the font and size on every text range of the title
                                        // paragraph. That paragraph holds only the title, plus a
                                        // line break for later titles, so only the title is
                                        // affected.
                                        foreach (object item1 in w1Para.Items)
                                        {
                                            if (item1 is TextRange)
                                            {
                                                (item1 as TextRange).CharacterFormat.FontSize = 12;
                                                (item1 as TextRange).CharacterFormat.FontName = "等线";
                                            }
                                        }
                                        // A 2 × 2 table: Pipe Type next to the single type, then
                                        // Scope next to All Pipes. It has no gray heading row and
                                        // no repeating header.
                                        dataTable1 = w1Sec.AddTable(true); //创建boole格式表               
                                        dataTable1.ResetCells(2, 2);//行列
                                        for (int xs = 0; xs < 2; xs++)
                                        {
                                            dataTable1.Rows[xs].Height = 13;
                                            for (int ys = 0; ys < 2; ys++)
                                            {
                                                string cellText = "";
                                                if (xs == 0 && ys == 0) cellText = "Pipe Type";
                                                if (xs == 0 && ys == 1) cellText = pipeTypes[0];
                                                if (xs == 1 && ys == 0) cellText = "Scope";
                                                if (xs == 1 && ys == 1) cellText = "All Pipes";
                                                w1Para = dataTable1.Rows[xs].Cells[ys].AddParagraph();
                                                TextRange text = w1Para.AppendText(cellText);
                                                text.CharacterFormat.FontSize = 12;
                                                dataTable1.Rows[xs].Cells[ys].CellFormat.VerticalAlignment = VerticalAlignment.Middle; //垂直居中
                                                w1Para.Format.HorizontalAlignment = HorizontalAlignment.Center; //设置段落的水平对齐方式
                                                text.CharacterFormat.FontName = "等线";
                                            }
                                        }
                                    }
                                    if (titleCount != 0)
                                    {
                                        w1Para = w1Sec.AddParagraph();
                                        w1Para.AppendBreak(BreakType.LineBreak);
                                    }
                                    w1Para.AppendText(biaoti1);
                                    titleCount++;
                                    foreach (object item1 in w1Para.Items)
                                    {
                                        if (item1 is TextRange)
                                        {
                                            (item1 as TextRange).CharacterFormat.FontSize = 12;
                                            (item1 as TextRange).CharacterFormat.FontName = "等线";
                                        }
                                    }
                                    dataTable1 = w1Sec.AddTable(true); //创建boole格式表               

                                    // One column fewer than the stream gives, because Pipe SCH is
                                    // left out. The table has x rows: one heading row and x - 1
                                    // data rows. Table rows beyond those filled from dt stay empty
                                    // when the table was cut short.
                                    dataTable1.ResetCells(x, y - 1);//行列
                                    // columnsIndex moves only for kept headings. For example,
                                    // headings A, Pipe SCH, B fill columns 0 and 1 with A and B.
                                    int columnsIndex = 0;
                                    for (int i = 0; i < lb.Count; i++)
                                    {
                                        if (!lb[i].Trim().Equals("Pipe SCH"))
                                        {
                                            dataTable1.Rows[0].Height = 13;
                                            w1Para = dataTable1.Rows[0].Cells[columnsIndex].AddParagraph();
                                            TextRange text = w1Para.AppendText(lb[i]);
                                            text.CharacterFormat.FontSize = 12;
                                            dataTable1.Rows[0].Cells[columnsIndex].CellFormat.VerticalAlignment = VerticalAlignment.Middle; //垂直居中
                                            w1Para.Format.HorizontalAlignment = HorizontalAlignment.Center; //设置段落的水平对齐方式
                                            text.CharacterFormat.FontName = "等线";
                                            // Tables that end up with exactly two columns keep a
                                            // plain first row, with no gray fill, no white bold
                                            // text and no repeating header. Here that means a
                                            // stream table of three columns.
                                            if (y - 1 != 2)
                                            {
                                                dataTable1.Rows[0].Cells[columnsIndex].CellFormat.BackColor = Color.Gray;
                                                text.CharacterFormat.TextColor = Color.White;
                                                text.CharacterFormat.Bold = true;  //加粗
                                                // IsHeader makes Word repeat this row at the top of
                                                // each page the table spans.
                                                dataTable1.Rows[0].IsHeader = true;  //是否重复标题行
                                            }

                                            columnsIndex++;
                                        }
                                    }

                                    // Data rows start at table row 1. Each dt column goes to the
                                    // next free table column unless it is the Pipe SCH column,
                                    // which keeps rows in line with the headings.
                                    for (int i = 0; i < dt.Rows.Count; i++)
                                    {

                                        columnsIndex = 0;
                                        dataTable1.Rows[i + 1].Height = 13;
                                        for (int j = 0; j < dt.Columns.Count; j++)
                                        {
                                            if (j != pipeSchIndex)
                                            {
                                                string cellText = dt.Rows[i][j] == null ? "" : dt.Rows[i][j].ToString();
                                                w1Para = dataTable1.Rows[i + 1].Cells[columnsIndex].AddParagraph();
                                                TextRange text = w1Para.AppendText(cellText);
                                                text.CharacterFormat.FontSize = 12;
                                                dataTable1.Rows[i + 1].Cells[columnsIndex].CellFormat.VerticalAlignment = VerticalAlignment.Middle; //垂直居中
                                                w1Para.Format.HorizontalAlignment = HorizontalAlignment.Center; //设置段落的水平对齐方式
                                                text.CharacterFormat.FontName = "等线";
                                                columnsIndex++;
                                            }
                                        }


                                    }
                                }
                                else
                                {
                                    //如果不相同进入
                                    
                                    string[] letters = new string[] { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O", "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z" };
                                    // Codes follow the order in pipeTypes: the first distinct value
                                    // gets "A", the second "B", and so on. For example, P1, P2, P1
                                    // maps P1 to A and P2 to B. More than 26 distinct values makes
                                    // letters[i] throw IndexOutOfRangeException, which ends the
                                    // export in the catch at the bottom.
                                    Dictionary<string, string> pipeCodes = new Dictionary<string, string>();
                                    for (int i = 0; i < pipeTypes.Count; i++)
                                    {
                                        // Dictionary.Add would throw on a repeated key, but
                                        // pipeTypes has already been made distinct.
                                        pipeCodes.Add(pipeTypes[i], letters[i]);
                                    }
                                    // The same once-only rule as in the single-type branch
                                    // applies. Here the Pipe Data table lists every type next to
                                    // its letter.
                                    if (pipeDataDone == 0)
                                    {
                                        pipeDataDone = 1;
                                        if (titleCount != 0)
                                        {
                                            w1Para = w1Sec.AddParagraph();
                                            w1Para.AppendBreak(BreakType.LineBreak);
                                        }
                                        w1Para.AppendText("Pipe Data");
                                        titleCount++;
                                        foreach (object item1 in w1Para.Items)
                                        {
                                            if (item1 is TextRange)
                                            {
                                                (item1 as TextRange).CharacterFormat.FontSize = 12;
                                                (item1 as TextRange).CharacterFormat.FontName = "等线";
                                            }
                                        }
                                        dataTable1 = w1Sec.AddTable(true); //创建boole格式表               
                                        // One heading row plus one row per distinct type, so two
                                        // types give a 3 × 2 table. Zero types give a heading row
                                        // only.
                                        dataTable1.ResetCells(1 + pipeTypes.Count, 2);//行列
                                        dataTable1.Rows[0].Height = 13;
                                        for (int xs = 0; xs < 2; xs++)
                                        {
                                            string cellText = "";
                                            if (xs == 0) cellText = "Pipe Type";
                                            else cellText = "Pipe Code";
                                            w1Para = dataTable1.Rows[0].Cells[xs].AddParagraph();
                                            TextRange text = w1Para.AppendText(cellText);
                                            text.CharacterFormat.FontSize = 12;
                                            dataTable1.Rows[0].Cells[xs].CellFormat.VerticalAlignment = VerticalAlignment.Middle; //垂直居中
                                            w1Para.Format.HorizontalAlignment = HorizontalAlignment.Center; //设置段落的水平对齐方式
                                            text.CharacterFormat.FontName = "等线";
                                            dataTable1.Rows[0].Cells[xs].CellFormat.BackColor = Color.Gray;
                                            text.CharacterFormat.TextColor = Color.White;
                                            text.CharacterFormat.Bold = true;  //加粗
                                            dataTable1.Rows[0].IsHeader = true;  //是否重复标题行
                                        }
                                        int indexRow = 1;
                                        // Rows are filled in the order pipeCodes enumerates,
                                        // starting just below the heading row.
                                        foreach (KeyValuePair<string, string> var in pipeCodes)
                                        {
                                            string cellText = var.Key;
                                            w1Para = dataTable1.Rows[indexRow].Cells[0].AddParagraph();
                                            TextRange text = w1Para.AppendText(cellText);
                                            text.CharacterFormat.FontSize = 12;
                                            dataTable1.Rows[indexRow].Cells[0].CellFormat.VerticalAlignment = VerticalAlignment.Middle; //垂直居中
                                            w1Para.Format.HorizontalAlignment = HorizontalAlignment.Center; //设置段落的水平对齐方式
                                            text.CharacterFormat.FontName = "等线";
                                            cellText = var.Value;
                                            w1Para = dataTable1.Rows[indexRow].Cells[1].AddParagraph();
                                            text = w1Para.AppendText(cellText);
                                            text.CharacterFormat.FontSize = 12;
                                            dataTable1.Rows[indexRow].Cells[1].CellFormat.VerticalAlignment = VerticalAlignment.Middle; //垂直居中
                                            w1Para.Format.HorizontalAlignment = HorizontalAlignment.Center; //设置段落的水平对齐方式
                                            text.CharacterFormat.FontName = "等线";
                                            indexRow++;
                                        }
                                    }
                                    if (titleCount != 0)
                                    {
                                        w1Para = w1Sec.AddParagraph();
                                        w1Para.AppendBreak(BreakType.LineBreak);
                                    }
                                    w1Para.AppendText(biaoti1);
                                    titleCount++;
                                    foreach (object item1 in w1Para.Items)
                                    {
                                        if (item1 is TextRange)
                                        {
                                            (item1 as TextRange).CharacterFormat.FontSize = 12;
                                            (item1 as TextRange).CharacterFormat.FontName = "等线";
                                        }
                                    }
                                    dataTable1 = w1Sec.AddTable(true); //创建boole格式表               

                                    // Here the Pipe SCH column is kept, so the table has all y
                                    // columns. Its heading becomes Pipe Code and its values become
                                    // letters.
                                    dataTable1.ResetCells(x, y);//行列
                                    
                                    for (int i = 0; i < lb.Count; i++)
                                    {
                                        // widthe1 has an entry only when y is 10 or 13, and it
                                        // then has exactly y entries, so column i gets entry i.
                                        // With any other y the array is empty and Spire chooses
                                        // the widths.
                                        if (widthe1.Length > 0)
                                            dataTable1.Rows[0].Cells[i].Width = widthe1[i];
                                        dataTable1.Rows[0].Height = 13;
                                        w1Para = dataTable1.Rows[0].Cells[i].AddParagraph();
                                        string heading = lb[i];
                                        if (lb[i].Trim().Equals("Pipe SCH")) heading = "Pipe Code";
                                        TextRange text = w1Para.AppendText(heading);
                                        text.CharacterFormat.FontSize = 12;
                                        dataTable1.Rows[0].Cells[i].CellFormat.VerticalAlignment = VerticalAlignment.Middle; //垂直居中
                                        w1Para.Format.HorizontalAlignment = HorizontalAlignment.Center; //设置段落的水平对齐方式
                                        text.CharacterFormat.FontName = "等线";
                                        // Two-column tables get a plain heading row, as in the
                                        // other branches.
                                        if (y != 2)
                                        {
                                            dataTable1.Rows[0].Cells[i].CellFormat.BackColor = Color.Gray;
                                            text.CharacterFormat.TextColor = Color.White;
                                            text.CharacterFormat.Bold = true;  //加粗
                                            dataTable1.Rows[0].IsHeader = true;  //是否重复标题行
                                        }
                                    }

                                    for (int i = 0; i < dt.Rows.Count; i++)
                                    {
                                        dataTable1.Rows[i + 1].Height = 13;
                                        for (int j = 0; j < dt.Columns.Count; j++)
                                        {
                                            if (widthe1.Length > 0)
                                                dataTable1.Rows[i + 1].Cells[j].Width = widthe1[j];
                                            // DBNull cells give "" and stay empty, including in
                                            // the Pipe SCH column.
                                            string cellText = dt.Rows[i][j] == null ? "" : dt.Rows[i][j].ToString();
                                            // Every non-empty value in this column is a key in
                                            // pipeCodes, because pipeTypes was collected from the same
                                            // column. The lookup can therefore only fail for an
                                            // empty cell, and empty cells are skipped.
                                            if (j == pipeSchIndex && !String.IsNullOrEmpty(cellText))
                                                cellText = pipeCodes[cellText];
                                            w1Para = dataTable1.Rows[i + 1].Cells[j].AddParagraph();
                                            TextRange text = w1Para.AppendText(cellText);
                                            text.CharacterFormat.FontSize = 12;
                                            dataTable1.Rows[i + 1].Cells[j].CellFormat.VerticalAlignment = VerticalAlignment.Middle; //垂直居中
                                            w1Para.Format.HorizontalAlignment = HorizontalAlignment.Center; //设置段落的水平对齐方式
                                            text.CharacterFormat.FontName = "等线";
                                        }
                                    }
                                }

                            }
                            //开始输出表格
                            else
                            {
                                // No Pipe SCH column: the buffered headings and rows are written
                                // unchanged, y columns wide. The widths in widthe1 are not applied
                                // here.
                                if (titleCount != 0)
                                {
                                    w1Para = w1Sec.AddParagraph();
                                    w1Para.AppendBreak(BreakType.LineBreak);
                                }
                                w1Para.AppendText(biaoti1);
                                titleCount++;
                                foreach (object item1 in w1Para.Items)
                                {
                                    if (item1 is TextRange)
                                    {
                                        (item1 as TextRange).CharacterFormat.FontSize = 12;
                                        (item1 as TextRange).CharacterFormat.FontName = "等线";
                                    }
                                }
                                dataTable1 = w1Sec.AddTable(true); //创建boole格式表               
                                dataTable1.ResetCells(x, y);//行列
                                // lb[i - 1] is read for every column, so this needs a full heading
                                // row. A shorter one throws ArgumentOutOfRangeException into the
                                // outer catch.
                                for (int i = 1; i <= y; i++)
                                {

                                    dataTable1.Rows[0].Height = 13;
                                    w1Para = dataTable1.Rows[0].Cells[i - 1].AddParagraph();
                                    TextRange text = w1Para.AppendText(lb[i - 1]);
                                    text.CharacterFormat.FontSize = 12;
                                    dataTable1.Rows[0].Cells[i - 1].CellFormat.VerticalAlignment = VerticalAlignment.Middle; //垂直居中
                                    w1Para.Format.HorizontalAlignment = HorizontalAlignment.Center; //设置段落的水平对齐方式
                                    text.CharacterFormat.FontName = "等线";
                                    if (y != 2)
                                    {
                                        dataTable1.Rows[0].Cells[i - 1].CellFormat.BackColor = Color.Gray;
                                        text.CharacterFormat.TextColor = Color.White;
                                        text.CharacterFormat.Bold = true;  //加粗
                                        dataTable1.Rows[0].IsHeader = true;  //是否重复标题行
                                    }
                                }

                                for (int i = 0; i < dt.Rows.Count; i++)
                                {
                                    dataTable1.Rows[i + 1].Height = 13;
                                    for (int j = 0; j < dt.Columns.Count; j++)
                                    {
                                        string cellText = dt.Rows[i][j] == null ? "" : dt.Rows[i][j].ToString();
                                        w1Para = dataTable1.Rows[i + 1].Cells[j].AddParagraph();
                                        TextRange text = w1Para.AppendText(cellText);
                                        text.CharacterFormat.FontSize = 12;
                                        dataTable1.Rows[i + 1].Cells[j].CellFormat.VerticalAlignment = VerticalAlignment.Middle; //垂直居中
                                        w1Para.Format.HorizontalAlignment = HorizontalAlignment.Center; //设置段落的水平对齐方式
                                        text.CharacterFormat.FontName = "等线";
                                    }
                                }
                            }




                        }
                        else
                        {
                            // Every other table is written straight from the stream without
                            // buffering. Row 1 is styled as the heading unless the table has two
                            // columns, and rows are 20 high instead of 13.
                            if (titleCount != 0)
                            {
                                w1Para = w1Sec.AddParagraph();
                                w1Para.AppendBreak(BreakType.LineBreak);
                            }
                            w1Para.AppendText(biaoti1);
                            titleCount++;
                            foreach (object item1 in w1Para.Items)
                            {
                                if (item1 is TextRange)
                                {
                                    (item1 as TextRange).CharacterFormat.FontSize = 12;
                                    (item1 as TextRange).CharacterFormat.FontName = "等线";
                                }
                            }
                            dataTable1 = w1Sec.AddTable(true); //创建boole格式表
                            dataTable1.ResetCells(x, y);//行列
                            // EQUIVALENT LENGTH with 9 columns gets fixed widths. For every other
                            // table widthe1 is still empty here, so no widths are set.
                            if (biaoti1.Equals("EQUIVALENT LENGTH") && y == 9)
                            {

                                widthe1 = new float[] { 40f, 35f, 90f, 35f, 90f, 35f, 90f, 50f, 50f };
                            }

                            for (int j = 1; j <= x; j++)
                            {
                                TableRow tr1 = dataTable1.Rows[j - 1];
                                tr1.Height = 20;
                                for (int z1 = 1; z1 <= y; z1++)
                                {
                                    if (widthe1.Length > 0)
                                        tr1.Cells[z1 - 1].Width = widthe1[z1 - 1];
                                    // Cells past the end of the stream are left empty.
                                    if (re.Peek() > 0)
                                    {
                                        string str = re.ReadLine().ToString();  //表内容
                                        try
                                        {
                                            str = double.Parse(str).ToString();
                                        }
                                        catch
                                        {

                                        }
                                        // A "kkkk" cell ends this table early and is handed on
                                        // through lineStr. The rest of the x × y table stays
                                        // empty.
                                        if (str == "kkkk")
                                        {
                                            lineStr = str; //复制这些数据
                                            z1 = y + 1;
                                            j = x + 1;  //跳出二次循环j
                                            break;
                                        }
                                        // A cell containing ".dat" is cut to the text after its
                                        // last backslash, so C:\d\run1.dat gives run1.dat. A value
                                        // with no backslash is kept whole.
                                        if (str.Contains(".dat"))
                                        {
                                            string[] strarray = str.Split('\\');
                                            str = strarray[strarray.Length - 1];
                                        }
                                        
                                        w1Para = tr1.Cells[z1 - 1].AddParagraph();
                                        TextRange text = w1Para.AppendText(str);
                                        text.CharacterFormat.FontSize = 12;
                                        tr1.Cells[z1 - 1].CellFormat.VerticalAlignment = VerticalAlignment.Middle; //垂直居中
                                        w1Para.Format.HorizontalAlignment = HorizontalAlignment.Center; //设置段落的水平对齐方式
                                        text.CharacterFormat.FontName = "等线";
                                        if (y != 2 && j == 1)
                                        {
                                            tr1.Cells[z1 - 1].CellFormat.BackColor = Color.Gray;
                                            text.CharacterFormat.TextColor = Color.White;
                                            text.CharacterFormat.Bold = true;  //加粗
                                            tr1.IsHeader = true;  //是否重复标题行
                                        }
                                        
                                    }
                                }
                            }
                        }
                        // The bar is updated only after a whole table has been written. Progress
                        // has moved on for every pass, including skipped lines, so the bar can
                        // jump by several steps at once.
                        progressBar1.Value = progress;
                        label1.Text = progressText;
                        label1.Refresh();
                        progressBar1.Refresh();
                        
                    }
                }
                progressBar1.Value = 95;
                label1.Text = progressText;
                label1.Refresh();
                progressBar1.Refresh();
                re.Close();

                // The tables are saved as a .doc and closed, then reopened from that file below.
                // The merge works on the saved copy, not on lastDoc.
                lastDoc.SaveToFile(wjname2, Spire.Doc.FileFormat.Doc);  //保存
                lastDoc.Close();

                //最后合成文档
                Document doc1 = new Document(wjname2);
                // The hb work copy, not the file named in wjm.dat, supplies the content placed
                // after the tables.
                Document doc2 = new Document(HBspoolFilename);

                Section docSec = doc1.LastSection;

                // Every body object of every section of hb.doc, such as paragraphs and tables, is
                // cloned into the last section of the table document. The added content follows
                // the tables and uses that section's layout. Only Body children are copied, so
                // hb.doc's own headers and footers are not carried over.
                foreach (Section wsec in doc2.Sections)
                {
                    foreach (DocumentObject wsecdocobj in wsec.Body.ChildObjects)
                    {
                        docSec.Body.ChildObjects.Add(wsecdocobj.Clone());
                    }
                }

                //页眉页脚分页
                if (doc1.Sections != null)
                {
                    // The header and footer go on the first section only. The header shows the
                    // report title and today's date as yyyy-MM-dd, right-aligned at 10 pt.
                    if (doc1.Sections.Count > 0)
                    {
                        Section firstSec = doc1.Sections[0];
                        HeaderFooter header = firstSec.HeadersFooters.Header;
                        Paragraph headerParagraph = header.AddParagraph();
                        TextRange textRange = headerParagraph.AppendText(" HYDRAULIC CALCULATIONS REPORTS  " + DateTime.Now.ToString("yyyy-MM-dd"));
                        textRange.CharacterFormat.FontSize = 10;
                        headerParagraph.Format.HorizontalAlignment = HorizontalAlignment.Right;

                        HeaderFooter footer = firstSec.HeadersFooters.Footer;
                        Paragraph footerParagraph = footer.AddParagraph();
                        // Page and NumPages fields around " / " are updated by Word, so the third
                        // of twelve pages reads 3 / 12.
                        footerParagraph.AppendField("Page", FieldType.FieldPage);
                        textRange = footerParagraph.AppendText(" / ");
                        textRange.CharacterFormat.FontSize = 10;
                        footerParagraph.AppendField("totalPage", FieldType.FieldNumPages);
                        footerParagraph.Format.HorizontalAlignment = HorizontalAlignment.Center; //设置段落的水平对齐方式
                        
                    }
                }





                progressBar1.Value = 100;
                label1.Text = "95%";
                label1.Refresh();
                progressBar1.Refresh();
                string reportFileName=wjm.Substring(0,wjm.Length-4) + "YW.doc";
                // The final name drops the last four characters of the report path: C:\o\R.doc
                // gives C:\o\RYW.doc.
                doc1.SaveToFile(reportFileName, Spire.Doc.FileFormat.Doc);  //保存
                doc1.Close();
                // With the timer off, no Tick can fire while a message box, which processes
                // messages, is open later in this method or in timer1_Tick.
                timer1.Enabled = false;
                try
                {
                    if (File.Exists(reportFileName))
                    {

                        // Process.Start with a file path hands the file to the program registered
                        // for .doc and returns without waiting.
                        Process.Start(reportFileName);
                    }
                }
                catch
                {
                    // If opening fails, the report file stays where it is. Application.Exit
                    // returns normally here, so the work files below are still deleted and
                    // timer1_Tick continues.
                    MessageBox.Show("文件已输出成功，未能成功打开。");
                    timer1.Enabled = false;
                    progressBar1.Value = 0;
                    label1.Text = "0%";
                    Application.Exit();
                }

                // The work files are removed only when this point is reached. The catch below
                // deletes nothing.
                GC.Collect();   //清理内存
                //清除生成的临时文档
                if (File.Exists(wjname2))
                {
                    File.Delete(wjname2);
                }
                if (File.Exists(HBspoolFilename))
                {
                    File.Delete(HBspoolFilename);
                }
                if (File.Exists(SKspoolFilename))
                {
                    File.Delete(SKspoolFilename);
                }

            }
            catch (Exception e)
            {
                // Any exception while building or saving shows its message here, for example bad
                // counts, a locked output file or more than 26 pipe types. This includes the
                // letter-table overflow described above.
                timer1.Enabled = false;
                MessageBox.Show(e.Message);
                progressBar1.Value = 0;
                label1.Text = "0%";
                Application.Exit();
            }

        }



        /// <summary>
        /// PDF export with the same steps and file naming as SpireWord, with .pdf in place of .doc.
        /// Tables go straight into &lt;report&gt;zw1ab.pdf through iTextSharp as they are read.
        /// mergePDFFiles then puts its pages before those of the &lt;report&gt;hb.pdf copy in
        /// &lt;report&gt;YW.pdf and adds the header and page numbers there. Every table is locked
        /// to 500 points wide, and title spacing and widths differ from the Word output.
        /// </summary>
        public void Pdf()
        {
            //文件导出pdf
            string jjFileName = null;    //简短文件
            string spoolFilename = null;   //管道回路数据 Hydraulic
            string wjm = null;   // .dat 中第三行 输出路径   
            string SKspoolFilename = null;  //数据文件
            String HBspoolFilename = null;  //模板文件
            int pipeDataDone = 0;   //Pipe Data表是否已输出
            //进度条初始
            progressBar1.Minimum = 0;
            progressBar1.Maximum = 100;
            progressBar1.Value = 1;
            label1.Text = "0%";
            //判断文件

            try
            {
                // Reads the three wjm.dat lines in the same way as SpireWord. A missing or short
                // file ends in the catch or in the immediate exit below.
                if (File.Exists(GetPathNow() + "\\wjm.dat"))
                {
                    //判断文件
                    StreamReader sr = new StreamReader(GetPathNow() + "\\wjm.dat", System.Text.Encoding.Default, false);
                    jjFileName = sr.ReadLine().Trim();   //管道数据和配管表数据
                    spoolFilename = sr.ReadLine().Trim(); //支吊架数据表
                    if (!String.IsNullOrEmpty(spoolFilename))
                    {
                        // The same extension swap as SpireWord, but to pdf: C:\d\T.doc becomes
                        // C:\d\T.pdf.
                        spoolFilename = spoolFilename.Substring(0, spoolFilename.Length - 3) + "pdf";
                    }

                    wjm = sr.ReadLine().Trim();   //生成报告名称
                    if (!String.IsNullOrEmpty(wjm))
                    {
                        wjm = wjm.Substring(0, wjm.Length - 3) + "pdf";
                    }
                    sr.Close();
                    // C:\o\R.pdf gives C:\o\Rjj.dat and C:\o\Rhb.pdf. Together with the names
                    // below, the other outputs end in zw1ab.pdf and YW.pdf.
                    SKspoolFilename = wjm.Substring(0, wjm.Length - 4) + "jj.dat";
                    HBspoolFilename = wjm.Substring(0, wjm.Length - 4) + "hb.pdf";      //原始文件路径
                     File.Copy(spoolFilename, HBspoolFilename, true); //复制替换
                    File.Copy(jjFileName, SKspoolFilename, true);
                }
                else
                {
                    // With no wjm.dat the process ends at once, as in SpireWord.
                    timer1.Stop();
                    progressBar1.Value = 0;
                    label1.Text = "0%";
                    Environment.Exit(0);
                    return;
                }
            }
            catch (Exception e)
            {
                // Read or copy failures show the exception message, and then the process ends with
                // exit code 0.
                timer1.Stop();
                progressBar1.Value = 0;
                label1.Text = "0%";
                MessageBox.Show(e.Message);
                Environment.Exit(0);
                foreach (Process process in Process.GetProcessesByName("WINWORD"))
                {
                    process.Kill();
                }
                return;
            }
            // An empty first or second line returns to timer1_Tick with no output.
            if (String.IsNullOrEmpty(jjFileName) || String.IsNullOrEmpty(spoolFilename) || String.IsNullOrEmpty(wjm))
            {
                timer1.Stop();
                progressBar1.Value = 0;
                label1.Text = "0%";
                return;
            }
            //获取文件名
            string wjname2 = wjm.Substring(0, wjm.Length - 4) + "zw1ab.pdf";      //生成表格的临时pdf文件名


            //判断wjname2是否存在，存在则删除
            try
            {
                // C:\o\R.pdf gives C:\o\RYW.pdf. mergePDFFiles creates it from the table file and
                // the hb copy.
                string reportFileName = wjm.Substring(0, wjm.Length - 4) + "YW.pdf";
                if (File.Exists(wjname2))
                {
                    File.Delete(wjname2);
                }
                progressBar1.Value = 3;
                label1.Text = "1%";

                // Uses the page rectangle in HeaderAndFooterEvent.rect, the same one mergePDFFiles
                // uses for the merged report.
                iTextSharp.text.Document pdfDocument = new iTextSharp.text.Document(HeaderAndFooterEvent.rect);
                FileStream pdfStream = new FileStream(wjname2, FileMode.Create);
                PdfWriter pdfWriter = PdfWriter.GetInstance(pdfDocument, pdfStream);
                pdfDocument.Open();
                // The page event is attached after Open, so it takes part in the pages this writer
                // produces from here on.
                HeaderAndFooterEvent eventObj = new HeaderAndFooterEvent();
                pdfWriter.PageEvent = eventObj;

                progressBar1.Value = 5;
                label1.Text = "3%";
                label1.Refresh();
                progressBar1.Refresh();


                //创建模板
                progressBar1.Value = 10;
                label1.Text = "5%";
                label1.Refresh();
                progressBar1.Refresh();

                // HeaderAndFooterEvent.tpl is a static template made on this writer's direct
                // content. mergePDFFiles replaces it with one made on its own writer before it
                // writes any page.
                HeaderAndFooterEvent.tpl = pdfWriter.DirectContent.CreateTemplate(500, 500);

                progressBar1.Value = 15;
                label1.Text = "10%";
                label1.Refresh();
                progressBar1.Refresh();
                //循环创建表格
                StreamReader re = new StreamReader(SKspoolFilename, Encoding.Default); //读取文件
                string lineStr = "";
                String progressText = "10%";
                int progress = 15;
                // Black, 12 pt, normal is the state that titles and ordinary cells are built with.
                // Heading cells switch to white only while they are being built.
                HeaderAndFooterEvent.SetFont(BaseColor.BLACK, 12, iTextSharp.text.Font.NORMAL); //应使用在写入之前
                iTextSharp.text.pdf.PdfPTable dataTable1 = null;
                // This is the same stream walk as in SpireWord: "kkkk" markers, floored counts,
                // titles and cells, with top-level lines that are not markers skipped. Here each
                // table is added to the PDF as soon as it is built.
                while (re.Peek() > 0)
                {
                    if (lineStr != "kkkk") lineStr = re.ReadLine();
                    if (progress != 95)
                    {
                        progressText = progress + "%";
                        progress++;
                    }
                    if (lineStr == "kkkk")
                    {
                        lineStr = ""; //先跳过此次读取
                        int x = (int)Math.Floor(double.Parse(re.ReadLine().ToString()));   //行                    
                        int y = (int)Math.Floor(double.Parse(re.ReadLine().ToString()));   //列
                        string biaoti1 = re.ReadLine().ToString();   //表格名称
                        if (biaoti1.Equals("PIPING RESULTS DATA"))
                        {
                            lineStr = "";  //开始读表格
                            //此数据再用List存储
                            float[] widthe1 = new float[0];
                            // SetWidths treats these numbers as relative weights and shares the
                            // locked 500 points among the columns in that proportion. This array
                            // is applied only in the plain branch, and only when its length equals
                            // the column count; the Pipe SCH branches set their own arrays.
                            if (y == 10) widthe1 = new float[] { 38f, 38f, 38f, 55f, 55f, 55f, 80f, 80f, 55f, 80f };
                            else if (y == 13) widthe1 = new float[] { 38f, 38f, 38f, 55f, 55f, 85f, 80f, 115f, 55f, 65f, 80f, 80f, 80f };

                            List<string> lb = new List<string>();
                            DataTable dt = new DataTable();  //数据
                                                             //创建表头
                            for (int i = 0; i < y; i++)
                            {
                                dt.Columns.Add(i.ToString());
                            }
                            //继续创建明细
                            for (int j = 1; j <= x; j++)
                            {
                                DataRow newRow = dt.NewRow();
                                for (int z1 = 1; z1 <= y; z1++)
                                {
                                    if (re.Peek() > 0)
                                    {
                                        string str = re.ReadLine().ToString();
                                        try
                                        {
                                            str = double.Parse(str).ToString();
                                        }
                                        catch
                                        {

                                        }
                                        if (str == "kkkk")
                                        {
                                            lineStr = str; //复制这些数据
                                            z1 = y + 1;
                                            j = x + 1;  //跳出二次循环j
                                            break;
                                        }
                                        if (j == 1)
                                        {
                                            //表头插入
                                            lb.Add(str);
                                        }
                                        else
                                        {
                                            //正常插入
                                            newRow[z1 - 1] = str;
                                        }
                                    }
                                }
                                if (j != 1) dt.Rows.Add(newRow);  //添加行
                            }
                            //数据全部读取完成，开始判断是否有Pipw SCH
                            bool hasPipeSch = lb.Exists(t => t.Trim().Equals("Pipe SCH"));
                            if (hasPipeSch)
                            {
                                //解析数据
                                int pipeSchIndex = lb.FindIndex(t => t.Trim().Equals("Pipe SCH"));
                                List<string> pipeTypes = new List<string>();
                                foreach (DataRow dtRow in dt.Rows)
                                {
                                    string pipeType = dtRow[pipeSchIndex] == null ? "" : dtRow[pipeSchIndex].ToString();
                                    if (!String.IsNullOrEmpty(pipeType)) pipeTypes.Add(pipeType);
                                }
                                pipeTypes = pipeTypes.Distinct().ToList();
                                // One type: a 2 × 2 Pipe Data table, then the results table
                                // without the Pipe SCH column. Zero or several types go to the
                                // letter-code branch.
                                if (pipeTypes.Count == 1)
                                {
                                    //如果相同则进入
                                    if (pipeDataDone == 0)
                                    {
                                        pipeDataDone = 1;
                                        if (pipeDataDone != 0)
                                        {
                                            // Each title is its own paragraph, indented with
                                            // spaces. A paragraph of spaces then separates it from
                                            // the table.
                                            pdfDocument.Add(HeaderAndFooterEvent.AddParagraph("   Pipe Data", iTextSharp.text.Element.ALIGN_LEFT, 0f, 0f, 1.5f));
                                            pdfDocument.Add(HeaderAndFooterEvent.AddParagraph("     ", iTextSharp.text.Element.ALIGN_LEFT, 0f, 0f, 0.5f));
                                        }
                                        dataTable1 = null;
                                        // SplitLate = false lets a row that does not fit start on
                                        // the current page and break there. SplitRows = true
                                        // allows rows to be split across pages. LockedWidth fixes
                                        // the table at 500 points.
                                        dataTable1 = new iTextSharp.text.pdf.PdfPTable(2);  //表格
                                        dataTable1.SplitLate = false;
                                        dataTable1.SplitRows = true;
                                        dataTable1.TotalWidth = 500f; //表格总宽度
                                        dataTable1.LockedWidth = true; //锁定总宽度
                                        for (int xs = 0; xs < 2; xs++)
                                        {
                                            for (int ys = 0; ys < 2; ys++)
                                            {
                                                string cellText = "";
                                                if (xs == 0 && ys == 0) cellText = "Pipe Type";
                                                if (xs == 0 && ys == 1) cellText = pipeTypes[0];
                                                if (xs == 1 && ys == 0) cellText = "Scope";
                                                if (xs == 1 && ys == 1) cellText = "All Pipes";
                                                dataTable1.AddCell(PdfCell(cellText, iTextSharp.text.Element.ALIGN_CENTER, iTextSharp.text.Element.ALIGN_CENTER, 4.0f, 6f, BaseColor.WHITE, 1, 1));
                                            }
                                        }
                                        // HeaderRows = 1 repeats the first row on each page the
                                        // table covers. A table that holds only one row gets no
                                        // header row.
                                        dataTable1.HeadersInEvent = false; //重复表头
                                        if (dataTable1.Rows.Count != 1) dataTable1.HeaderRows = 1;
                                        pdfDocument.Add(dataTable1);  //添加进PDF

                                        dataTable1 = null;
                                    }
                                    if (pipeDataDone != 0)
                                    {
                                        pdfDocument.Add(HeaderAndFooterEvent.AddParagraph("   " + biaoti1, iTextSharp.text.Element.ALIGN_LEFT, 0f, 0f, 1.5f));
                                        pdfDocument.Add(HeaderAndFooterEvent.AddParagraph("     ", iTextSharp.text.Element.ALIGN_LEFT, 0f, 0f, 0.5f));
                                    }
                                    dataTable1 = null;
                                    // y - 1 columns because Pipe SCH is left out. For y = 13 the
                                    // 12 weights below apply; other counts share the 500 points
                                    // equally.
                                    dataTable1 = new iTextSharp.text.pdf.PdfPTable(y - 1);  //表格
                                    dataTable1.SplitLate = false;
                                    dataTable1.SplitRows = true;
                                    dataTable1.TotalWidth = 500f; //表格总宽度
                                    dataTable1.LockedWidth = true; //锁定总宽度
                                    if (y == 13)
                                    {
                                        widthe1 = new float[] { 38f, 38f, 38f, 55f, 55f, 55f, 80f, 55f, 80f, 80f, 80f, 80f };
                                        dataTable1.SetWidths(widthe1);
                                    }

                                    for (int i = 0; i < lb.Count; i++)
                                    {
                                        if (!lb[i].Trim().Equals("Pipe SCH"))
                                        {
                                            // Two-column tables get a white heading row in the
                                            // default font, and all others a gray one with white
                                            // text.
                                            if (y - 1 != 2)
                                            {
                                                HeaderAndFooterEvent.SetFont(BaseColor.WHITE, 12, iTextSharp.text.Font.NORMAL); //应使用在写入之前
                                                // Only this cell is built while SetFont is set to
                                                // white. The switch back to black comes before any
                                                // other cell is built, so later data cells are
                                                // black.
                                                PdfPCell headingCell = PdfCell(lb[i], iTextSharp.text.Element.ALIGN_CENTER, iTextSharp.text.Element.ALIGN_CENTER, 4.0f, 6f, BaseColor.GRAY, 1, 1);
                                                HeaderAndFooterEvent.SetFont(BaseColor.BLACK, 12, iTextSharp.text.Font.NORMAL); //应使用在写入之前
                                                dataTable1.AddCell(headingCell);
                                            }
                                            else dataTable1.AddCell(PdfCell(lb[i], iTextSharp.text.Element.ALIGN_CENTER, iTextSharp.text.Element.ALIGN_CENTER, 4.0f, 6f, BaseColor.WHITE, 1, 1));
                                        }
                                    }

                                    // PdfPTable starts a new row after every y - 1 cells, so
                                    // skipping the Pipe SCH column here keeps each row in line
                                    // with the headings.
                                    for (int i = 0; i < dt.Rows.Count; i++)
                                    {

                                        for (int j = 0; j < dt.Columns.Count; j++)
                                        {
                                            if (j != pipeSchIndex)
                                            {
                                                string cellText = dt.Rows[i][j] == null ? "" : dt.Rows[i][j].ToString();
                                                dataTable1.AddCell(PdfCell(cellText, iTextSharp.text.Element.ALIGN_CENTER, iTextSharp.text.Element.ALIGN_CENTER, 4.0f, 6f, BaseColor.WHITE, 1, 1));
                                            }
                                        }


                                    }
                                    dataTable1.HeadersInEvent = false; //重复表头
                                    if (dataTable1.Rows.Count != 1) dataTable1.HeaderRows = 1;
                                    pdfDocument.Add(dataTable1);  //添加进PDF
                                    dataTable1 = null;
                                }
                                else
                                {
                                    //如果不相同进入
                                    string[] letters = new string[] { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O", "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z" };
                                    // Same letter mapping as in SpireWord: the first distinct type
                                    // gets A and the second gets B. More than 26 types make
                                    // letters[i] throw IndexOutOfRangeException into the outer
                                    // catch.
                                    Dictionary<string, string> pipeCodes = new Dictionary<string, string>();
                                    for (int i = 0; i < pipeTypes.Count; i++)
                                    {
                                        pipeCodes.Add(pipeTypes[i], letters[i]);
                                    }
                                    if (pipeDataDone == 0)
                                    {
                                        pipeDataDone = 1;
                                        if (pipeDataDone != 0)
                                        {
                                            pdfDocument.Add(HeaderAndFooterEvent.AddParagraph("   Pipe Data", iTextSharp.text.Element.ALIGN_LEFT, 0f, 0f, 1.5f));
                                            pdfDocument.Add(HeaderAndFooterEvent.AddParagraph("     ", iTextSharp.text.Element.ALIGN_LEFT, 0f, 0f, 0.5f));
                                        }
                                        dataTable1 = null;
                                        // The Pipe Data table is built as one gray heading row
                                        // followed by one row per type, two cells each.
                                        dataTable1 = new iTextSharp.text.pdf.PdfPTable(2);  //表格
                                        dataTable1.SplitLate = false;
                                        dataTable1.SplitRows = true;
                                        dataTable1.TotalWidth = 500f; //表格总宽度
                                        dataTable1.LockedWidth = true;
                                        for (int xs = 0; xs < 2; xs++)
                                        {
                                            string cellText = "";
                                            if (xs == 0) cellText = "Pipe Type";
                                            else cellText = "Pipe Code";
                                            HeaderAndFooterEvent.SetFont(BaseColor.WHITE, 12, iTextSharp.text.Font.NORMAL); //应使用在写入之前
                                            PdfPCell headingCell = PdfCell(cellText, iTextSharp.text.Element.ALIGN_CENTER, iTextSharp.text.Element.ALIGN_CENTER, 4.0f, 6f, BaseColor.GRAY, 1, 1);
                                            HeaderAndFooterEvent.SetFont(BaseColor.BLACK, 12, iTextSharp.text.Font.NORMAL); //应使用在写入之前
                                            dataTable1.AddCell(headingCell);
                                        }
                                        foreach (KeyValuePair<string, string> var in pipeCodes)
                                        {
                                            dataTable1.AddCell(PdfCell(var.Key, iTextSharp.text.Element.ALIGN_CENTER, iTextSharp.text.Element.ALIGN_CENTER, 4.0f, 6f, BaseColor.WHITE, 1, 1));
                                            dataTable1.AddCell(PdfCell(var.Value, iTextSharp.text.Element.ALIGN_CENTER, iTextSharp.text.Element.ALIGN_CENTER, 4.0f, 6f, BaseColor.WHITE, 1, 1));
                                        }
                                        dataTable1.HeadersInEvent = false; //重复表头
                                        if (dataTable1.Rows.Count != 1) dataTable1.HeaderRows = 1;
                                        pdfDocument.Add(dataTable1);  //添加进PDF


                                        dataTable1 = null;

                                    }
                                    if (pipeDataDone != 0)
                                    {
                                        pdfDocument.Add(HeaderAndFooterEvent.AddParagraph("   " + biaoti1, iTextSharp.text.Element.ALIGN_LEFT, 0f, 0f, 1.5f));
                                        pdfDocument.Add(HeaderAndFooterEvent.AddParagraph("     ", iTextSharp.text.Element.ALIGN_LEFT, 0f, 0f, 0.5f));
                                    }
                                    dataTable1 = null;
                                    // Keeps all y columns. For y = 13 a 13-entry weight array is
                                    // set; other counts share the width equally.
                                    dataTable1 = new iTextSharp.text.pdf.PdfPTable(y);  //表格
                                    dataTable1.SplitLate = false;
                                    dataTable1.SplitRows = true;
                                    dataTable1.TotalWidth = 500f; //表格总宽度
                                    dataTable1.LockedWidth = true; //锁定总宽度
                                    if (y == 13)
                                    {
                                        widthe1 = new float[] { 38f, 38f, 38f, 55f, 55f, 85f, 80f, 80f, 55f, 65f, 80f, 80f, 80f };
                                        dataTable1.SetWidths(widthe1);
                                    }
                                    // Every heading in this branch is gray, with no exception for
                                    // two-column tables as the other branches make.
                                    for (int i = 0; i < lb.Count; i++)
                                    {
                                        string heading = lb[i];
                                        if (lb[i].Trim().Equals("Pipe SCH")) heading = "Pipe Code";
                                        HeaderAndFooterEvent.SetFont(BaseColor.WHITE, 12, iTextSharp.text.Font.NORMAL); //应使用在写入之前
                                        PdfPCell headingCell = PdfCell(heading, iTextSharp.text.Element.ALIGN_CENTER, iTextSharp.text.Element.ALIGN_CENTER, 4.0f, 6f, BaseColor.GRAY, 1, 1);
                                        HeaderAndFooterEvent.SetFont(BaseColor.BLACK, 12, iTextSharp.text.Font.NORMAL); //应使用在写入之前
                                        dataTable1.AddCell(headingCell);

                                    }

                                    for (int i = 0; i < dt.Rows.Count; i++)
                                    {
                                        for (int j = 0; j < dt.Columns.Count; j++)
                                        {
                                            string cellText = dt.Rows[i][j] == null ? "" : dt.Rows[i][j].ToString();
                                            // Non-empty Pipe SCH values are always keys in
                                            // pipeCodes, because the keys came from this same
                                            // column. Empty cells stay empty.
                                            if (j == pipeSchIndex && !String.IsNullOrEmpty(cellText))
                                                cellText = pipeCodes[cellText];
                                            dataTable1.AddCell(PdfCell(cellText, iTextSharp.text.Element.ALIGN_CENTER, iTextSharp.text.Element.ALIGN_CENTER, 4.0f, 6f, BaseColor.WHITE, 1, 1));
                                        }


                                    }
                                    dataTable1.HeadersInEvent = false; //重复表头
                                    if (dataTable1.Rows.Count != 1) dataTable1.HeaderRows = 1;
                                    pdfDocument.Add(dataTable1);  //添加进PDF
                                    dataTable1 = null;
                                }

                            }
                            //开始输出表格
                            else
                            {
                                // No Pipe SCH column: the buffered headings and rows are written
                                // unchanged, with the widths from above when their count fits.
                                pdfDocument.Add(HeaderAndFooterEvent.AddParagraph("   " + biaoti1, iTextSharp.text.Element.ALIGN_LEFT, 0f, 0f, 1.5f));
                                pdfDocument.Add(HeaderAndFooterEvent.AddParagraph("     ", iTextSharp.text.Element.ALIGN_LEFT, 0f, 0f, 0.5f));
                                dataTable1 = null;
                                dataTable1 = new iTextSharp.text.pdf.PdfPTable(y);  //表格
                                dataTable1.SplitLate = false;
                                dataTable1.SplitRows = true;
                                dataTable1.TotalWidth = 500f; //表格总宽度
                                dataTable1.LockedWidth = true; //锁定总宽度
                                if (widthe1.Length == y) dataTable1.SetWidths(widthe1);
                                // lb[i] is read for every column, so a heading row cut short by a
                                // "kkkk" cell throws ArgumentOutOfRangeException into the outer
                                // catch.
                                for (int i = 0; i < y; i++)
                                {
                                    if (y != 2)
                                    {
                                        HeaderAndFooterEvent.SetFont(BaseColor.WHITE, 12, iTextSharp.text.Font.NORMAL); //应使用在写入之前
                                        PdfPCell headingCell = PdfCell(lb[i], iTextSharp.text.Element.ALIGN_CENTER, iTextSharp.text.Element.ALIGN_CENTER, 4.0f, 6f, BaseColor.GRAY, 1, 1);
                                        HeaderAndFooterEvent.SetFont(BaseColor.BLACK, 12, iTextSharp.text.Font.NORMAL); //应使用在写入之前
                                        dataTable1.AddCell(headingCell);
                                    }
                                    else dataTable1.AddCell(PdfCell(lb[i], iTextSharp.text.Element.ALIGN_CENTER, iTextSharp.text.Element.ALIGN_CENTER, 4.0f, 6f, BaseColor.WHITE, 1, 1));
                                }

                                for (int j = 0; j < dt.Rows.Count; j++)
                                {
                                    for (int z1 = 0; z1 < dt.Columns.Count; z1++)
                                    {
                                        string str = dt.Rows[j][z1] == null ? "" : dt.Rows[j][z1].ToString();
                                        dataTable1.AddCell(PdfCell(str, iTextSharp.text.Element.ALIGN_CENTER, iTextSharp.text.Element.ALIGN_CENTER, 4.0f, 6f, BaseColor.WHITE, 1, 1));
                                    }
                                }
                                dataTable1.HeadersInEvent = false; //重复表头
                                if (dataTable1.Rows.Count != 1) dataTable1.HeaderRows = 1;
                                pdfDocument.Add(dataTable1);  //添加进PDF

                                dataTable1 = null;
                            }




                        }
                        else
                        {
                            // Other tables are written cell by cell as they are read. The first
                            // row is the heading, gray unless the table has two columns, and
                            // titles here are indented by two spaces instead of three.
                            pdfDocument.Add(HeaderAndFooterEvent.AddParagraph("  " + biaoti1, iTextSharp.text.Element.ALIGN_LEFT, 0f, 0f, 1.5f));
                            pdfDocument.Add(HeaderAndFooterEvent.AddParagraph("     ", iTextSharp.text.Element.ALIGN_LEFT, 0f, 0f, 0.5f));
                            dataTable1 = null;
                            dataTable1 = new iTextSharp.text.pdf.PdfPTable(y);  //表格
                            dataTable1.SplitLate = false;
                            dataTable1.SplitRows = true;
                            dataTable1.TotalWidth = 500f; //表格总宽度
                            dataTable1.LockedWidth = true;

                            // Only EQUIVALENT LENGTH with 9 columns gets weights. This widthe1
                            // belongs to the block and is separate from the one in the PIPING
                            // RESULTS DATA branch.
                            if (biaoti1.Equals("EQUIVALENT LENGTH"))
                            {
                                float[] widthe1 = new float[] { };

                                if (y == 9)
                                {
                                    widthe1 = new float[] { 70f, 50f, 155f, 50f, 155f, 50f, 155f, 90f, 90f };
                                    dataTable1.SetWidths(widthe1);
                                }

                            }


                            for (int j = 1; j <= x; j++)
                            {
                                for (int z1 = 1; z1 <= y; z1++)
                                {
                                    if (re.Peek() > 0)
                                    {
                                        string str = re.ReadLine().ToString();  //表内容
                                        try
                                        {
                                            str = double.Parse(str).ToString();
                                        }
                                        catch
                                        {

                                        }
                                        if (str == "kkkk")
                                        {
                                            lineStr = str; //复制这些数据
                                            // If the marker arrives mid-row, empty cells fill the
                                            // rest of that row, because PdfPTable lays out only
                                            // rows whose cells cover every column. With y = 4 and
                                            // the marker at z1 = 3, two empty cells are added; at
                                            // z1 = 1 nothing is added.
                                            if (z1 != 1)
                                            {
                                                for (int z2 = z1; z2 <= y; z2++)
                                                {
                                                    dataTable1.AddCell(PdfCell("", iTextSharp.text.Element.ALIGN_CENTER, iTextSharp.text.Element.ALIGN_CENTER, 4.0f, 6f, BaseColor.WHITE, 1, 1));
                                                }
                                            }
                                            z1 = y + 1;
                                            j = x + 1;  //跳出二次循环j
                                            break;
                                        }
                                        // A cell containing ".dat" is cut to the text after its
                                        // last backslash, as in SpireWord.
                                        if (str.Contains(".dat"))
                                        {
                                            string[] strarray = str.Split('\\');
                                            str = strarray[strarray.Length - 1];
                                        }

                                        // Row 1 is the heading unless the table has two columns.
                                        // Its cells are built with the white font and a gray
                                        // background.
                                        if (y != 2 && j == 1)
                                        {
                                            HeaderAndFooterEvent.SetFont(BaseColor.WHITE, 12, iTextSharp.text.Font.NORMAL); //应使用在写入之前
                                            PdfPCell headingCell = PdfCell(str, iTextSharp.text.Element.ALIGN_CENTER, iTextSharp.text.Element.ALIGN_CENTER, 4.0f, 6f, BaseColor.GRAY, 1, 1);
                                            HeaderAndFooterEvent.SetFont(BaseColor.BLACK, 12, iTextSharp.text.Font.NORMAL); //应使用在写入之前
                                            dataTable1.AddCell(headingCell);
                                        }
                                        else dataTable1.AddCell(PdfCell(str, iTextSharp.text.Element.ALIGN_CENTER, iTextSharp.text.Element.ALIGN_CENTER, 4.0f, 6f, BaseColor.WHITE, 1, 1));
                                    }
                                }

                            }
                            dataTable1.HeadersInEvent = false; //重复表头
                            if (dataTable1.Rows.Count != 1) dataTable1.HeaderRows = 1;
                            pdfDocument.Add(dataTable1);  //添加进PDF
                            dataTable1 = null;
                        }
                        // As in SpireWord, the bar moves only after a whole table has been added.
                        progressBar1.Value = progress;
                        label1.Text = progressText;
                        label1.Refresh();
                        progressBar1.Refresh();
                    }
                }
                if (dataTable1 != null && dataTable1.Rows.Count > 0) pdfDocument.Add(dataTable1);  //添加进PDF
                re.Close();
                re.Dispose();
                // Flush pushes pending output to the stream before the document is closed.
                pdfWriter.Flush();
                // The temporary file must be closed here, because mergePDFFiles opens it again
                // with PdfReader and it is deleted at the end. Document.Close leaves the FileStream
                // open, even with CloseStream set, so it is closed after it.
                pdfWriter.CloseStream = true;
                pdfDocument.Close();
                pdfStream.Close();

                // Order matters: the tables file comes first, so its pages come before those of
                // the hb copy in the report.
                string[] fileList = new[] { wjname2, HBspoolFilename };
                mergePDFFiles(fileList, reportFileName); //合并pdf

                progressBar1.Value = 95;
                label1.Text = progressText;
                label1.Refresh();
                progressBar1.Refresh();
                // Stops further Ticks before Process.Start and any message box below.
                timer1.Enabled = false;
                try
                {
                    if (File.Exists(reportFileName))
                    {
                        // Opens the merged PDF in the program registered for .pdf, without waiting
                        // for it.
                        Process.Start(reportFileName);
                    }
                }
                catch
                {
                    // The report stays on disk. Application.Exit returns normally, so cleanup
                    // still runs and timer1_Tick continues.
                    MessageBox.Show("Fail to open the created file");
                    timer1.Enabled = false;
                    progressBar1.Value = 0;
                    label1.Text = "0%";
                    Application.Exit();
                }

                // The work files, including the temporary table PDF used in the merge, are deleted
                // only when this point is reached. The catch below leaves them.
                GC.Collect();   //清理内存
                //清除生成的临时文档
                if (File.Exists(HBspoolFilename))
                {
                    File.Delete(HBspoolFilename);
                }
                if (File.Exists(SKspoolFilename))
                {
                    File.Delete(SKspoolFilename);
                }
                if (File.Exists(wjname2))
                {
                    File.Delete(wjname2);
                }

            }
            catch (Exception e)
            {
                // Any exception while writing or merging shows its message. The bar and label go
                // back to 0%.
                timer1.Enabled = false;
                MessageBox.Show(e.Message);
                progressBar1.Value = 0;
                label1.Text = "0%";
                Application.Exit();
            }
        }
        /// <summary>
        /// Copies every page of each file in fileList, in array order, into outMergeFile. Each one
        /// becomes a fresh page of HeaderAndFooterEvent.rect size with the page methods of
        /// HeaderAndFooterEvent called around it. For example, 3 table pages and 5 hb pages give 8
        /// pages, with the tables on pages 1 to 3.
        /// </summary>
        public void mergePDFFiles(string[] fileList, string outMergeFile)
        {


            // A new PdfReader is opened for each input file, and its pages stay in use until they
            // are drawn below.
            PdfReader reader;
            iTextSharp.text.Document pdfDocument = new iTextSharp.text.Document(HeaderAndFooterEvent.rect);
            FileStream pdfStream = new FileStream(outMergeFile, FileMode.Create);
            PdfWriter pdfWriter = PdfWriter.GetInstance(pdfDocument, pdfStream);
            pdfDocument.Open();
            // All imported pages are drawn through this writer's direct content.
            PdfContentByte cb = pdfWriter.DirectContent;
            // The static template, page-number switch and header text are set before any page is
            // written. The header reads the report title and today's date as yyyy-MM-dd.
            HeaderAndFooterEvent.tpl = pdfWriter.DirectContent.CreateTemplate(500, 500);
            HeaderAndFooterEvent.PAGE_NUMBER = true;
            HeaderAndFooterEvent.HeaderRight = " HYDRAULIC CALCULATIONS REPORTS  " + DateTime.Now.ToString("yyyy-MM-dd");
            // All pages are imported before any is written, so the page loop below runs over one
            // flat list.
            List<PdfImportedPage> listPages = new List<PdfImportedPage>();
            for (int i = 0; i < fileList.Length; i++)
            {
                reader = new PdfReader(fileList[i]);
                int n = reader.NumberOfPages;
                for (int j = 1; j <= n; j++)
                {
                    PdfImportedPage page = pdfWriter.GetImportedPage(reader, j);
                    listPages.Add(page);
                }
            }
            // Black, 12 pt, normal is set once before the page loop starts.
            HeaderAndFooterEvent.SetFont(BaseColor.BLACK, 12, iTextSharp.text.Font.NORMAL); //应使用在写入之前
            for (int i = 0; i < listPages.Count; i++)
            {

                // Order for each page: NewPage, then OnEndPage1 and OnStartPage1, then the
                // imported page drawn at (0, 0) without scaling.
                pdfDocument.NewPage();
                HeaderAndFooterEvent.OnEndPage1(pdfWriter, pdfDocument);
                HeaderAndFooterEvent.OnStartPage1(pdfWriter, pdfDocument);
                PdfImportedPage page2 = listPages[i];                               
                cb.AddTemplate(page2, 0, 0);
            }
            // Called once after the last page and before Close, while the writer is still open.
            HeaderAndFooterEvent.OnCloseDocument1(pdfWriter, pdfDocument);
            pdfDocument.Close();
            // Document.Close leaves the FileStream open, and with it the report locked.
            pdfStream.Close();

        }


        /// <summary>
        /// Builds a cell around HeaderAndFooterEvent.AddParagraph(text). The paragraph is made
        /// inside this call, which is why callers switch SetFont just before it and back just
        /// after. Every caller here passes ALIGN_CENTER for both alignments and 1 for rowspan and
        /// colspan.
        /// </summary>
        private PdfPCell PdfCell(string text, int verticalalignment, int horizontalaignment, float padding, float paddingbottom, iTextSharp.text.BaseColor color, int rowplan, int colplan)
        {
            //文字
            PdfPCell cell = new PdfPCell(HeaderAndFooterEvent.AddParagraph(text));
            
            cell.VerticalAlignment = verticalalignment; //垂直对齐
            cell.HorizontalAlignment = horizontalaignment; //水平对齐
            // Padding sets all four sides, 4 for every caller here, and PaddingBottom then changes
            // the bottom to 6. Swapping these two lines would reset the bottom to 4.
            cell.Padding = padding;  //左右上下文字 四边间距
            cell.PaddingBottom = paddingbottom; //下文字间距
            cell.BackgroundColor = color; //背景色
            cell.Colspan = colplan; //跨列数
            cell.Rowspan = rowplan; //跨行数
            return cell;

        }

        /// <summary>
        /// Builds a fixed 4-column sample table in fonts made from c:\windows\fonts\simkai.ttf with
        /// IDENTITY_H encoding and without embedding. CreateFont throws if that file is missing.
        /// </summary>
        private PdfPTable PDFTable2()
        {
            BaseFont bf = BaseFont.CreateFont("c:\\windows\\fonts\\simkai.ttf", BaseFont.IDENTITY_H, false);
            Font NormalFont15 = new Font(bf, 12, iTextSharp.text.Font.NORMAL);  //可以修改字体字号和加粗
            Font fontN = new Font(bf, 10);   //字号
            Font font6 = new Font(bf, 8);
            Font a11 = new Font(bf, 12, iTextSharp.text.Font.ITALIC, BaseColor.RED);
            //表格
            PdfPTable table_11 = new PdfPTable(4);

            // The first row holds 1 across two columns, 2 spanning two rows and 3 on gray. The red
            // italic 4 starts the second row, where the column under 2 is already taken.
            PdfPCell cell_11 = new PdfPCell(new Phrase(Convert.ToString(1), fontN));
            cell_11.HorizontalAlignment = 1;
            cell_11.Colspan = 2;
            table_11.AddCell(cell_11);
            cell_11 = new PdfPCell(new Phrase(Convert.ToString(2), font6));
            cell_11.HorizontalAlignment = 1;
            cell_11.Rowspan = 2;
            table_11.AddCell(cell_11);
            cell_11 = new PdfPCell(new Phrase(Convert.ToString(3), fontN));
            cell_11.BackgroundColor = BaseColor.GRAY;
            table_11.AddCell(cell_11);
            cell_11 = new PdfPCell(new Phrase(Convert.ToString(4), a11));
            table_11.AddCell(cell_11);
            //插入数据
            for (int i = 0; i < 16; i++)
            {
                // AddCell with a string fills the next free cell with a number from 1 to 16, using
                // the table's default cell.
                table_11.AddCell((i + 1).ToString());
            }
            return table_11;
        }



        private void button1_Click(object sender, EventArgs e)
        {
        }
    }
}
