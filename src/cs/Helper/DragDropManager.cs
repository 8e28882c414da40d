using System;
using System.Windows.Forms;

namespace cs
{
    /// <summary>
    /// Nimmt auf das Fenster gezogene Dateien an und gibt sie an dessen OpenFiles weiter
    /// </summary>
    public class DragDropManager
    {
        private Form parent;

        private delegate void OpenFilesDelegate(Array files);

        public Form Parent
        {
            set
            {
                parent = value;
                parent.AllowDrop = true;
                parent.DragEnter += new DragEventHandler(OnDragEnter);
                parent.DragDrop += new DragEventHandler(OnDragDrop);
            }
        }

        private void OnDragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                e.Effect = DragDropEffects.Copy;
            else
                e.Effect = DragDropEffects.None;
        }

        private void OnDragDrop(object sender, DragEventArgs e)
        {
            Array files = e.Data.GetData(DataFormats.FileDrop) as Array;
            if (files == null)
                return;
            // Verarbeitung erst nach dem Drop, damit die Quelle (Dateimanager) nicht wartet
            parent.BeginInvoke(new OpenFilesDelegate(((IDropFileTarget)parent).OpenFiles), new object[] { files });
            parent.Activate();
        }
    }
}
