// Plain stand-in for the setup-wizard library's Setup (WpfSetup.UI): it runs Windows Installer
// (msiexec) on the package and waits for it. Windows Installer is not here.
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace WpfSetup.UI.ClassicWizard
{
    public class Setup
    {
        private readonly string _msiPath;
        private readonly bool _perUser;

        public Setup(string msiPath, bool perUser)
        {
            _msiPath = msiPath;
            _perUser = perUser;
            InstallFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                "Programs", Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().Location));
        }

        /// <summary>
        /// The package installs into InstallFolder, so a folder there means it is installed.
        /// </summary>
        public bool IsCurrentlyInstalled => Directory.Exists(InstallFolder);

        public bool CreateShortcut { get; set; }

        public bool RunProduct { get; set; }

        public bool AsProVersion { get; set; }

        public string InstallFolder { get; }

        /// <summary>
        /// When installed: remove rather than repair.
        /// </summary>
        public bool Remove { get; set; }

        /// <summary>
        /// Installs, repairs or removes the package with msiexec; returns its exit code.
        /// </summary>
        public int Run()
        {
            var action = !IsCurrentlyInstalled ? "/i" : Remove ? "/x" : "/fa";
            var arguments = $"{action} \"{_msiPath}\" /passive INSTALLDIR=\"{InstallFolder}\"";
            if (_perUser)
                arguments += " ALLUSERS=2 MSIINSTALLPERUSER=1";
            using (var process = Process.Start("msiexec", arguments))
            {
                process.WaitForExit();
                return process.ExitCode;
            }
        }

        /// <summary>
        /// Puts a link to the installed file on the desktop.
        /// </summary>
        public void CreateDesktopShortcut(string fileName)
        {
            var target = Path.Combine(InstallFolder, fileName);
            var link = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory),
                Path.GetFileNameWithoutExtension(fileName) + ".url");
            File.WriteAllText(link, "[InternetShortcut]\r\nURL=file:///" + target.Replace('\\', '/') + "\r\n");
        }
    }
}
