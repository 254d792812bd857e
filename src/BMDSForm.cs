using System.Windows.Forms;

namespace BMDS
{
    /// <summary>
    /// Base of the program's windows: the state flags the forms and their controls share, and the
    /// main window's left status label.
    /// </summary>
    public class BMDSForm : Form
    {
        /// <summary>The main window's left status label, set by the child windows.</summary>
        public ToolStripStatusLabel mMainTStripStatusLabel;
        /// <summary>View-only mode; callers set it before InitVariables.</summary>
        public bool bReadOnly = false;
        /// <summary>The file is new or not saved yet.</summary>
        public bool bNewFile = false;
        /// <summary>Unsaved edits, which prompt for a save on close.</summary>
        public bool bDataChanged = false;
        /// <summary>False while the form loads; controls ignore change events until then.</summary>
        public bool bInitialized = false;

        /// <summary>
        /// Loads the window's contents. The flag asks for an existing file to be opened; false
        /// means the caller should not show the window.
        /// </summary>
        public virtual bool InitVariables(bool bOpen)
        {
            return true;
        }
    }
}
