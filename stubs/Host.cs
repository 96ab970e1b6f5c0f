// Stand-ins for the host web-page editor that loads the plug-in (its kernel, common helpers and
// kernel resources). The host is a whole program and is not rebuilt: these hold only the members
// that the plug-in calls, and record what they are told.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace LMHypKernelWrp11
{
    public class CLMKernel
    {
        public string Language = "en-US";
        public List<object> UndoSteps = new List<object>();
        public List<string> Changes = new List<string>();

        public void GetAppliactionLanguage(ref string lang)
        {
            lang = Language;
            Console.WriteLine("kernel: application language " + lang);
        }

        public void PushUndoModifyObject(ref object pObject, bool flag)
        {
            UndoSteps.Add(pObject);
            Console.WriteLine("kernel: undo step for the object");
        }

        public void ReflectPropertyChange(string objectName)
        {
            Changes.Add(objectName);
            Console.WriteLine("kernel: property change of " + objectName);
        }
    }

    public class CLMObject
    {
        private readonly CLMKernel m_kernel;

        public CLMObject(CLMKernel kernel)
        {
            m_kernel = kernel;
        }

        public void GetKernel(ref object kernel)
        {
            kernel = m_kernel;
        }
    }
}

namespace LMWebCreatorCommon
{
    public static class Context
    {
        public static class CoreCtx
        {
            public static bool IsMobile;
        }
    }

    public static class VBHelpers
    {
        public static void LMInitControls(Control.ControlCollection controls)
        {
        }
    }
}

namespace LMWebCreatorKernelRes11
{
    using LMHypKernelWrp11;

    public class UCManageNameAndAlt : UserControl
    {
        public CLMKernel Kernel;
        public CLMObject Obj;
        public TextBox NameBox = new TextBox { Width = 200 };

        public UCManageNameAndAlt()
        {
            Controls.Add(NameBox);
        }

        public void Init(CLMKernel kernel, CLMObject obj, string presetName)
        {
            Kernel = kernel;
            Obj = obj;
            NameBox.Text = presetName;
        }
    }
}
