using System;
using System.Windows.Forms;

namespace Report
{
    public partial class Form1main : Form
    {
        public Form1main()
        {
            InitializeComponent();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Form1 reads the choices of this window when it loads and runs the export.
            Form1 form1 = new Form1();
            form1.formmain = this;
            form1.Show();
        }
    }
}
