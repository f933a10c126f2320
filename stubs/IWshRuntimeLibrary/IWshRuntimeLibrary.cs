// Stand-in for Windows Script Host's COM library (IWshRuntimeLibrary), for building and running
// WinDockCLR off Windows: only the members that Form1.createStartupFolderShortcut calls. Save
// writes a file at the shortcut's path holding its target path.
using System.IO;

namespace IWshRuntimeLibrary
{
    public interface IWshShortcut
    {
        string TargetPath { get; set; }
        void Save();
    }

    public class WshShell
    {
        public object CreateShortcut(string PathLink)
        {
            return new WshShortcut(PathLink);
        }
    }

    internal class WshShortcut : IWshShortcut
    {
        private readonly string pathLink;

        internal WshShortcut(string pathLink)
        {
            this.pathLink = pathLink;
        }

        public string TargetPath { get; set; }

        public void Save()
        {
            File.WriteAllText(this.pathLink, this.TargetPath);
        }
    }
}
