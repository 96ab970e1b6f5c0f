/*
 * A WinForms control that edits a label object's heading level and text. The constructor gets the
 * kernel from the wrapped object and splits the application language. Init then loads the level
 * into the combo box and the text into the text box, and sets a flag that lets later changes to
 * the combo box be recorded. Each committed edit first pushes an undo entry through the kernel,
 * then changes the label's field, then reports the change by object name. Reset swaps in another
 * object and reloads the control.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using LMHypKernelWrp11;
using LMWebCreatorCommon;
using LMWebCreatorKernelRes11;

namespace LMLabel
{
    public class TabLabel : UserControl
    {
        public CLMObject m_objwrp;
        public OBJLabel m_label;
        public CLMKernel m_kernel;
        public string lang;
        public string slang;

        private Button _Button1;
        private ComboBox _headingcbo;
        private TextBox _headertxt;

        internal virtual Panel Panel1 { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }

        internal virtual Panel PanelName { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }

        internal virtual LMWebCreatorKernelRes11.UCManageNameAndAlt UcManageNameAndAlt1 { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }

        internal virtual Label Label1 { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }
        private System.Resources.ResourceManager ResMan;
        /// <summary>
        /// Set at the end of Init. It stops Init from running twice and keeps SelectedIndexChanged
        /// from recording index changes that come from loading; Reset clears it so the next Init
        /// reloads.
        /// </summary>
        private bool m_blnInitDone;
        
        public TabLabel(OBJLabel objmanage, CLMObject obj)
        {
            m_blnInitDone = false;
            ResMan = new System.Resources.ResourceManager("LMLabel.strings", this.GetType().Assembly);
          

            m_label = objmanage;
            m_objwrp = obj;
            object kernel = m_kernel;
            // GetKernel fills a ref argument typed as object, so the result is cast back to
            // CLMKernel.
            obj.GetKernel(ref kernel);
            m_kernel = (CLMKernel)kernel;
            string lng = null;
            string[] split;
            m_kernel.GetAppliactionLanguage(ref lng);
            // The language code must contain a hyphen: "en-US" gives lang "en" and slang "US",
            // while a code without one makes split[1] throw IndexOutOfRangeException.
            split = lng.Split('-');
            lang = split[0];
            slang = split[1];
            InitializeComponent();
            // The name and alt editor is shown only in the mobile context.
            if (!LMWebCreatorCommon.Context.CoreCtx.IsMobile)
            {
                PanelName.Visible = false;
            }

            // changed to use Init Fct for All Labels in LM
            VBHelpers.LMInitControls(this.Controls);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                if (components != null)
                    components.Dispose();
            base.Dispose(disposing);
        }

        internal virtual Label Label2 { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }

        internal virtual Label Label3 { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }

        internal virtual Label Label4 { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }

        /// <summary>
        /// Each setter moves the event handlers from the old control to the new one, so the
        /// assignments in InitializeComponent are what wire up the events.
        /// </summary>
        internal virtual Button Button1
        {
            get
            {
                return _Button1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_Button1 != null)
                    _Button1.Click -= Button1_Click;
                _Button1 = value;
                if (_Button1 != null)
                    _Button1.Click += Button1_Click;
            }
        }

        internal virtual ImageList ImageList1 { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }
        private IContainer components;
        internal virtual ComboBox headingcbo
        {
            get
            {
                return _headingcbo;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_headingcbo != null)
                    _headingcbo.SelectedIndexChanged -= headingcbo_SelectedIndexChanged;
                _headingcbo = value;
                if (_headingcbo != null)
                    _headingcbo.SelectedIndexChanged += headingcbo_SelectedIndexChanged;
            }
        }

        internal virtual TextBox headertxt
        {
            get
            {
                return _headertxt;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_headertxt != null)
                {
                    _headertxt.KeyUp -= headertxt_KeyUp;
                    _headertxt.GotFocus -= headertxt_GotFocus;
                    _headertxt.LostFocus -= headertxt_LostFocus;
                }

                _headertxt = value;
                if (_headertxt != null)
                {
                    _headertxt.KeyUp += headertxt_KeyUp;
                    _headertxt.GotFocus += headertxt_GotFocus;
                    _headertxt.LostFocus += headertxt_LostFocus;
                }
            }
        }

        internal virtual Label headblbl { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }

        internal virtual Label headtlbl { get; [MethodImpl(MethodImplOptions.Synchronized)] set; }

        /// <summary>
        /// Texts, layout and the six heading items come from the resource file; item order matters
        /// because the combo index maps directly to the heading level.
        /// </summary>
        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TabLabel));
            this.headblbl = new System.Windows.Forms.Label();
            this.headtlbl = new System.Windows.Forms.Label();
            this.headingcbo = new System.Windows.Forms.ComboBox();
            this.headertxt = new System.Windows.Forms.TextBox();
            this.Label2 = new System.Windows.Forms.Label();
            this.Label3 = new System.Windows.Forms.Label();
            this.Label4 = new System.Windows.Forms.Label();
            this.Button1 = new System.Windows.Forms.Button();
            this.ImageList1 = new System.Windows.Forms.ImageList(this.components);
            this.Panel1 = new System.Windows.Forms.Panel();
            this.Label1 = new System.Windows.Forms.Label();
            this.PanelName = new System.Windows.Forms.Panel();
            this.UcManageNameAndAlt1 = new LMWebCreatorKernelRes11.UCManageNameAndAlt();
            this.Panel1.SuspendLayout();
            this.PanelName.SuspendLayout();
            this.SuspendLayout();
            // 
            // headblbl
            // 
            resources.ApplyResources(this.headblbl, "headblbl");
            this.headblbl.Name = "headblbl";
            // 
            // headtlbl
            // 
            resources.ApplyResources(this.headtlbl, "headtlbl");
            this.headtlbl.Name = "headtlbl";
            // 
            // headingcbo
            // 
            resources.ApplyResources(this.headingcbo, "headingcbo");
            this.headingcbo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.headingcbo.FormattingEnabled = true;
            this.headingcbo.Items.AddRange(new object[] {
            resources.GetString("headingcbo.Items"),
            resources.GetString("headingcbo.Items1"),
            resources.GetString("headingcbo.Items2"),
            resources.GetString("headingcbo.Items3"),
            resources.GetString("headingcbo.Items4"),
            resources.GetString("headingcbo.Items5")});
            this.headingcbo.Name = "headingcbo";
            // 
            // headertxt
            // 
            resources.ApplyResources(this.headertxt, "headertxt");
            this.headertxt.Name = "headertxt";
            // 
            // Label2
            // 
            resources.ApplyResources(this.Label2, "Label2");
            this.Label2.Name = "Label2";
            // 
            // Label3
            // 
            resources.ApplyResources(this.Label3, "Label3");
            this.Label3.Name = "Label3";
            // 
            // Label4
            // 
            resources.ApplyResources(this.Label4, "Label4");
            this.Label4.Name = "Label4";
            // 
            // Button1
            // 
            resources.ApplyResources(this.Button1, "Button1");
            this.Button1.ForeColor = System.Drawing.SystemColors.Control;
            this.Button1.ImageList = this.ImageList1;
            this.Button1.Name = "Button1";
            this.Button1.UseVisualStyleBackColor = true;
            // 
            // ImageList1
            // 
            this.ImageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ImageList1.ImageStream")));
            this.ImageList1.TransparentColor = System.Drawing.Color.Magenta;
            this.ImageList1.Images.SetKeyName(0, "pencil.bmp");
            // 
            // Panel1
            // 
            resources.ApplyResources(this.Panel1, "Panel1");
            this.Panel1.Controls.Add(this.Label1);
            this.Panel1.Controls.Add(this.Label4);
            this.Panel1.Controls.Add(this.Button1);
            this.Panel1.Controls.Add(this.headertxt);
            this.Panel1.Controls.Add(this.headingcbo);
            this.Panel1.Controls.Add(this.Label3);
            this.Panel1.Controls.Add(this.headtlbl);
            this.Panel1.Controls.Add(this.Label2);
            this.Panel1.Controls.Add(this.headblbl);
            this.Panel1.Name = "Panel1";
            // 
            // Label1
            // 
            resources.ApplyResources(this.Label1, "Label1");
            this.Label1.Name = "Label1";
            // 
            // PanelName
            // 
            resources.ApplyResources(this.PanelName, "PanelName");
            this.PanelName.Controls.Add(this.UcManageNameAndAlt1);
            this.PanelName.Name = "PanelName";
            // 
            // UcManageNameAndAlt1
            // 
            resources.ApplyResources(this.UcManageNameAndAlt1, "UcManageNameAndAlt1");
            this.UcManageNameAndAlt1.Name = "UcManageNameAndAlt1";
            // 
            // TabLabel
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.Panel1);
            this.Controls.Add(this.PanelName);
            this.Name = "TabLabel";
            this.Panel1.ResumeLayout(false);
            this.Panel1.PerformLayout();
            this.PanelName.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        public void Init()
        {
            if (m_blnInitDone)
                return;
            
            // m_heading is one-based and the combo index is zero-based, so heading 3 selects index
            // 2; heading 0 gives -1 and clears the selection, and a heading above 6 makes the
            // combo box throw ArgumentOutOfRangeException.
            UcManageNameAndAlt1.Init(m_kernel,m_objwrp, m_label.GetPresetName());
            // When the index changes, this fires SelectedIndexChanged before the flag is set, so
            // the tags refresh but nothing is recorded.
            headingcbo.SelectedIndex = checked(m_label.m_heading - 1);
            headertxt.Text = m_label.m_text;
              m_blnInitDone = true;
        }

        public void Reset(OBJLabel objmanage, CLMObject obj)
        {
            // The flag is cleared first, or Init would return at once; the kernel from the
            // constructor is kept.
            m_blnInitDone = false;
            m_label = objmanage;
            m_objwrp = obj;
            Init();
        }

        private void headingcbo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With no selection SelectedItem is null, which concatenates as an empty string, so
            // the tags read "<>" and "</>".
            headtlbl.Text = "<" + headingcbo.SelectedItem + ">";
            headblbl.Text = "</" + headingcbo.SelectedItem + ">";
            // While Init has not finished, index changes come from loading the object, not from
            // the user, and must not be recorded.
            // The tags above still show the loaded level.
            if (!m_blnInitDone)
                return;
            object pObject = m_objwrp;
            // The undo snapshot must come before the field changes; the call may hand back a
            // different object through the ref, which then becomes m_objwrp.
            m_kernel.PushUndoModifyObject(ref pObject, false);
            m_objwrp = (CLMObject)pObject;
            
            // Index 0 stores heading 1.
            m_label.m_heading = checked(headingcbo.SelectedIndex + 1);
            
            m_kernel.ReflectPropertyChange(m_label.ObjectName);
        }

        private void headertxt_KeyUp(object sender, KeyEventArgs e)
        {
            // Return commits through the lost-focus handler; when focus later leaves, the
            // equal-text check makes the second commit a no-op.
            if (e.KeyCode == Keys.Return)
                headertxt_LostFocus(null, null);
            if (e.KeyCode == Keys.Escape)
            {
                // Escape drops the typed text, restores the stored text and puts the caret at its
                // end.
                headertxt.Text = m_label.m_text;
                headertxt.SelectionStart = headertxt.Text.Length;
            }
        }

        private void headertxt_GotFocus(object sender, EventArgs e)
        {
            // On focus the box always starts from the stored text.
            headertxt.Text = m_label.m_text;
        }

        private void headertxt_LostFocus(object sender, EventArgs e)
        {
             try
            {
              // A case-sensitive comparison, under which null and "" count as equal; unchanged
              // text records no undo entry and sends no change notice.
              if (Operators.CompareString(m_label.m_text, headertxt.Text, false) == 0)
                return;
              object pObject = m_objwrp;
              m_kernel.PushUndoModifyObject(ref pObject, false);
              m_objwrp = (CLMObject)pObject;
              m_label.m_text = headertxt.Text;
              m_kernel.ReflectPropertyChange(m_label.ObjectName);
            }
            catch (Exception)
            {
                // Any exception while committing is swallowed, so a failed
                // commit leaves the panel open with no error shown.
            }
        }

        private void Button1_Click(object sender, EventArgs e)
        {
            // Calls ribWebHeaders_Click with two null arguments on the first open form through
            // late binding; if no form is open, or that form has no such method, this throws.
            object caller = System.Windows.Forms.Application.OpenForms[0];
            NewLateBinding.LateCall(caller, null, "ribWebHeaders_Click", new object[2], null, null, null, true);
        }
    }
}
