using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace BMDS20
{
    /// <summary>
    /// Puts a graph on the clipboard, as an enhanced metafile and as a bitmap.
    /// </summary>
    public static class ClipboardMetafileHelper
    {
        public static bool PutEnhMetafileOnClipboard(IntPtr hWnd, Metafile mf)
        {
            DataObject data = new DataObject();
            data.SetData(DataFormats.EnhancedMetafile, mf);
            data.SetData(DataFormats.Bitmap, new Bitmap(mf));
            Clipboard.SetDataObject(data, true);
            return true;
        }
    }
}
