// Stand-in for the Windows Script Host COM interop assembly (IWshRuntimeLibrary), which no package
// serves: the shortcut is kept here and saved through the WScript.Shell object of Windows.
using System;

namespace IWshRuntimeLibrary
{
    public interface IWshShortcut
    {
        string TargetPath { get; set; }
        string WorkingDirectory { get; set; }
        string Description { get; set; }
        void Save();
    }

    public class WshShellClass
    {
        public object CreateShortcut(string pathLink)
        {
            return new WshShortcut(pathLink);
        }
    }

    class WshShortcut : IWshShortcut
    {
        readonly string pathLink;

        public WshShortcut(string pathLink)
        {
            this.pathLink = pathLink;
        }

        public string TargetPath { get; set; }
        public string WorkingDirectory { get; set; }
        public string Description { get; set; }

        public void Save()
        {
            dynamic shell = Activator.CreateInstance(Type.GetTypeFromProgID("WScript.Shell", true));
            dynamic link = shell.CreateShortcut(pathLink);
            link.TargetPath = TargetPath;
            link.WorkingDirectory = WorkingDirectory;
            link.Description = Description;
            link.Save();
        }
    }
}
