using System;

namespace cs
{
    /// <summary>
    /// Ein Fenster, das auf sich gezogene Dateien verarbeitet
    /// </summary>
    public interface IDropFileTarget
    {
        void OpenFiles(Array files);
    }
}
