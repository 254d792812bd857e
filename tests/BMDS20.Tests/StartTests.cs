using System.Windows.Forms;
using Xunit;

namespace BMDS20.Tests
{
    /// <summary>The start: the main window and the child windows it opens.</summary>
    public class StartTests : Home
    {
        [Fact]
        public void MainWindowHoldsTheItemsItsChildrenUse()
        {
            using (mainForm main = new mainForm())
            {
                Assert.True(main.IsMdiContainer);
                Assert.NotNull(main.statusStrip1.Items["leftToolStripStatusLabel"]);
                Assert.NotNull(main.statusStrip1.Items["toolStripProgressBar"]);
                Assert.NotNull(main.toolStrip1.Items["saveToolStripButton"]);
                main.statusBarToolStripMenuItem.Checked = false;
                Assert.False(main.statusStrip1.Visible);
            }
        }
    }
}
