// Does the host editor's part: a main window that loads the label panel of one heading label.
using System;
using System.Linq;
using System.Windows.Forms;
using LMHypKernelWrp11;
using LMLabel;

namespace Example
{
    public class MainForm : Form
    {
        // The pencil button of the panel calls this on the first open form.
        public void ribWebHeaders_Click(object sender, EventArgs e)
        {
            Console.WriteLine("host: the headers editor would open here");
        }

        [STAThread]
        static void Main(string[] args)
        {
            LMWebCreatorCommon.Context.CoreCtx.IsMobile = args.Contains("--mobile");
            CLMKernel kernel = new CLMKernel();
            OBJLabel label = new OBJLabel { m_heading = 2, m_text = "Welcome", ObjectName = "Label1" };
            TabLabel panel = new TabLabel(label, new CLMObject(kernel));
            MainForm form = new MainForm { Text = "Heading label", ClientSize = panel.Size };
            form.Controls.Add(panel);
            panel.Init();
            Application.Run(form);
        }
    }
}
