using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace BMDS20
{
    /// <summary>
    /// Puts a graph on the clipboard. The metafile is drawn into a bitmap first, the image format
    /// every clipboard (Mono's X11 one too) carries.
    /// </summary>
    public static class ClipboardMetafileHelper
    {
        public static bool PutEnhMetafileOnClipboard(IntPtr hWnd, Metafile mf)
        {
            Clipboard.SetImage(new Bitmap(mf));
            return true;
        }
    }
}
