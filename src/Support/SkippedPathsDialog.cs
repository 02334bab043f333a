// Replaces the program's own SkippedPathsDialog, which no file held. ProjectComposer.ArrangeAndConvert.cs names it
// only in "using static SkippedPathsDialog;", which looks in the global namespace, so it stands
// there; none of its members is used.
using System.Windows.Forms;

public class SkippedPathsDialog : Form
{
}
