/*
 * Xunit tests drive the TabLabel editing panel against a CLMKernel and an OBJLabel held in fields,
 * and xUnit builds a new test-class instance per test, so each test gets its own kernel and label.
 * Each test opens the panel through Open on a shown HostForm. It then sets controls directly or
 * raises their protected handlers through Raise. Finally it checks the panel's controls, the label
 * object and the kernel's UndoSteps and Changes lists. One test flips a static mobile flag and
 * restores it afterwards.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using LMHypKernelWrp11;
using LMLabel;
using LMWebCreatorCommon;
using Xunit;

namespace Tests
{
    // Stands for the host's main window: the panel's pencil button calls it on the first open form.
    public class HostForm : Form
    {
        /// <summary>
        /// Counts calls so the pencil test can prove the panel reached this form's handler exactly
        /// once.
        /// </summary>
        public int HeadersOpened;

        public void ribWebHeaders_Click(object sender, EventArgs e)
        {
            HeadersOpened++;
        }
    }

    public class TabLabelTests
    {
        private readonly CLMKernel kernel = new CLMKernel();
        /// <summary>
        /// Level 3 and text Title are what the opening test expects back as h3, the h3 tags and the
        /// text box; two tests later mutate this instance.
        /// </summary>
        private readonly OBJLabel label = new OBJLabel { m_heading = 3, m_text = "Title", ObjectName = "Label1" };

        // Opens the panel on a shown host form, as the host does.
        private TabLabel Open(HostForm form)
        {
            // The panel is added to the form before Init and the form is shown afterwards, so the
            // panel is placed on an open host form.
            TabLabel panel = new TabLabel(label, new CLMObject(kernel));
            form.Controls.Add(panel);
            panel.Init();
            form.Show();
            return panel;
        }

        private static void Raise(Control control, string method, EventArgs e)
        {
            // Calls Control's protected On method by reflection so the control raises its event as
            // if the key or focus change came from Windows; a misspelled name makes GetMethod
            // return null and Invoke throw NullReferenceException.
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
        }

        [Fact]
        public void OpeningShowsTheLabelAndRecordsNothing()
        {
            using (HostForm form = new HostForm())
            {
                TabLabel panel = Open(form);
                Assert.Equal("en", panel.lang);
                Assert.Equal("US", panel.slang);
                Assert.Equal("h3", panel.headingcbo.Text);
                Assert.Equal("<h3>", panel.headtlbl.Text);
                Assert.Equal("</h3>", panel.headblbl.Text);
                Assert.Equal("Title", panel.headertxt.Text);
                Assert.False(panel.PanelName.Visible);
                Assert.Empty(kernel.UndoSteps);
                Assert.Empty(kernel.Changes);
            }
        }

        [Fact]
        public void MobileProjectShowsNameAndAlt()
        {
            // IsMobile is static shared state, so the finally block resets it even when an
            // assertion fails, keeping later tests on the non-mobile layout.
            Context.CoreCtx.IsMobile = true;
            try
            {
                using (HostForm form = new HostForm())
                {
                    TabLabel panel = Open(form);
                    Assert.True(panel.PanelName.Visible);
                    Assert.Same(kernel, panel.UcManageNameAndAlt1.Kernel);
                    Assert.Same(panel.m_objwrp, panel.UcManageNameAndAlt1.Obj);
                    Assert.Equal("Label", panel.UcManageNameAndAlt1.NameBox.Text);
                }
            }
            finally
            {
                Context.CoreCtx.IsMobile = false;
            }
        }

        [Fact]
        public void ChangingTheLevelStoresAndReportsIt()
        {
            using (HostForm form = new HostForm())
            {
                TabLabel panel = Open(form);
                // Index 1 gives h2, so the combo's items start at h1; a change made from the combo
                // records one undo step and reports the label's ObjectName.
                panel.headingcbo.SelectedIndex = 1;
                Assert.Single(kernel.UndoSteps);
                Assert.Equal("<h2>", panel.headtlbl.Text);
                Assert.Equal("</h2>", panel.headblbl.Text);
                Assert.Equal(2, label.m_heading);
                Assert.Equal(new[] { "Label1" }, kernel.Changes);
            }
        }

        [Fact]
        public void EditingTheTextCommitsOnlyChanges()
        {
            using (HostForm form = new HostForm())
            {
                TabLabel panel = Open(form);
                panel.headertxt.Text = "New";
                // Return commits the typed text to m_text, and the later loss of focus adds no
                // second undo step or change for that same edit.
                Raise(panel.headertxt, "OnKeyUp", new KeyEventArgs(Keys.Return));
                Assert.Equal("New", label.m_text);
                Raise(panel.headertxt, "OnLostFocus", EventArgs.Empty);
                Assert.Single(kernel.UndoSteps);
                Assert.Equal(new[] { "Label1" }, kernel.Changes);

                panel.headertxt.Text = "Other";
                // Escape restores the last committed text, New, and places the caret after its
                // three characters.
                Raise(panel.headertxt, "OnKeyUp", new KeyEventArgs(Keys.Escape));
                Assert.Equal("New", panel.headertxt.Text);
                Assert.Equal(3, panel.headertxt.SelectionStart);

                panel.headertxt.Text = "Typed";
                // Gaining focus also reloads the committed text, discarding the uncommitted Typed.
                Raise(panel.headertxt, "OnGotFocus", EventArgs.Empty);
                Assert.Equal("New", panel.headertxt.Text);

                panel.headertxt.Text = "Last";
                // Losing focus with new text commits it without Return, adding a second undo step.
                Raise(panel.headertxt, "OnLostFocus", EventArgs.Empty);
                Assert.Equal("Last", label.m_text);
                Assert.Equal(2, kernel.UndoSteps.Count);
            }
        }

        [Fact]
        public void ResetLoadsAnotherLabel()
        {
            using (HostForm form = new HostForm())
            {
                TabLabel panel = Open(form);
                OBJLabel other = new OBJLabel { m_heading = 5, m_text = "Other", ObjectName = "Label2" };
                // Reset switches the panel to another label and kernel object without recording an
                // undo step.
                panel.Reset(other, new CLMObject(kernel));
                Assert.Equal("h5", panel.headingcbo.Text);
                Assert.Equal("<h5>", panel.headtlbl.Text);
                Assert.Equal("Other", panel.headertxt.Text);
                Assert.Empty(kernel.UndoSteps);
            }
        }

        [Fact]
        public void PencilOpensTheHostsHeadersEditor()
        {
            using (HostForm form = new HostForm())
            {
                TabLabel panel = Open(form);
                // PerformClick raises the button's Click, and the count shows it reached the
                // host's ribWebHeaders_Click once.
                panel.Button1.PerformClick();
                Assert.Equal(1, form.HeadersOpened);
            }
        }

        [Fact]
        public void BadLanguageOrLevelThrows()
        {
            kernel.Language = "en";
            // A language with no region part, such as en, makes the constructor throw
            // IndexOutOfRangeException, while en-US yields lang en and slang US.
            Assert.Throws<IndexOutOfRangeException>(() => new TabLabel(label, new CLMObject(kernel)));
            kernel.Language = "en-US";
            // Level 7 lies outside the combo's items, so Open throws ArgumentOutOfRangeException.
            label.m_heading = 7;
            using (HostForm form = new HostForm())
            {
                Assert.Throws<ArgumentOutOfRangeException>(() => Open(form));
            }
        }
    }
}
