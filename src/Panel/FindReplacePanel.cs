/*
 * A user control that passes find, replace, replace-all and go-to-layer requests from its buttons
 * to a G-code editor that projectComposer supplies on each click. Every editor handler returns
 * without effect when projectComposer is unset or the editor it returns is null. The quick-search
 * list only fills the find box, and the match-case and move-bed toggles are read at the moment of
 * each click.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace Repetrel.Panel
{
    public partial class FindReplacePanel : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Stays null until the owner assigns it, and until then every editor button does nothing.
        /// </summary>
        public ProjectComposer projectComposer = null;

        public FindReplacePanel()
        {
            InitializeComponent();
        }

        private void buttonFindPrevious_Click(object sender, EventArgs e)
        {
            if (projectComposer == null)
                return;

            // The editor is fetched again on each click rather than kept, so the handler uses
            // whichever editor is current at that moment.
            GcodeClasses.GcodeEditor fctb = projectComposer.getFindReplaceFCTB();
            if (fctb != null)
                fctb.LastIndexOf(FindTextBox.Text, MatchCase.Checked, -1);
        }

        private void buttonFindNext_Click(object sender, EventArgs e)
        {
            if (projectComposer == null)
                return;

            GcodeClasses.GcodeEditor fctb = projectComposer.getFindReplaceFCTB();
            if (fctb != null)
                fctb.IndexOf(FindTextBox.Text, MatchCase.Checked, -1);
        }

        private void QuickSearchComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            string szCmd = QuickSearchComboBox.Text;
            // Keeps the text before the first underscore, so every list item must contain one; for
            // "M104__ set head temp", n is 4 and the result is "M104".
            int n = szCmd.IndexOf("_");
            szCmd = szCmd.Substring(0, n);
            FindTextBox.Text = szCmd;
        }

        private void btnReplace_Click(object sender, EventArgs e)
        {
            if ( projectComposer == null )
                return;

            GcodeClasses.GcodeEditor fctb = projectComposer.getFindReplaceFCTB();
            if ( fctb != null )
                fctb.Replace(FindTextBox.Text,ReplaceTextBox.Text, MatchCase.Checked);
        }

        private void btnGotoLayer_Click(object sender, EventArgs e)
        {
            if (projectComposer == null)
                return;

            GcodeClasses.GcodeEditor fctb = projectComposer.getFindReplaceFCTB();
            if (fctb != null)
                fctb.GotoLayer(projectComposer.VisualizationSetting.LastLayerNumber , !CBMovePrintBedInGode.Checked );
        }

        private void CBMovePrintBedInGode_CheckedChanged(object sender, EventArgs e)
        {
            CBMovePrintBedInGode.BackColor = CBMovePrintBedInGode.Checked ? Color.FromArgb(34, 155, 3) : Color.DarkGray;
            CBMovePrintBedInGode.ForeColor = CBMovePrintBedInGode.Checked ? Color.White : Color.Black;
        }

        private void btnReplaceAll_Click(object sender, EventArgs e)
        {
            if (projectComposer == null)
                return;

            GcodeClasses.GcodeEditor fctb = projectComposer.getFindReplaceFCTB();
            if (fctb != null)
                fctb.ReplaceAll(FindTextBox.Text, ReplaceTextBox.Text , MatchCase.Checked);
        }

        /// <summary>
        /// Fills the find box with sz and moves focus to it, without running a search.
        /// </summary>
        public void RequestFindReplace(string sz , bool FindReplace )
        {
            if (projectComposer == null)
                return;

            FindTextBox.Text = sz;
            FindTextBox.Focus();
        }
    }
}
