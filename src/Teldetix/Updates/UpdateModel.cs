/*
 * Backs the update dialog. Four state methods set the flags that tell the view whether a check is
 * running, no update exists, a new version is available or the server did not answer, and each
 * setter raises a change notification. Install and Cancel turn button clicks into events that
 * UpdateManager subscribes to. In design mode, the name and version properties return placeholders
 * instead of reading AddIn.
 */
using System;

namespace Teldetix.Updates
{
    internal class UpdateModel : NotifyPropertyChangedClass
    {
        private Version _newVersion;
        private string _warningText;

        private bool _hasWarningMessage;
        private bool _checkingIsInProgress;
        private bool _newVersionIsAvailable;
        private bool _serverDoesntRespond;

        /// <summary>
        /// The handler list is cleared after invoking, so each request fires at most once and later
        /// clicks do nothing until a new handler is added.
        /// </summary>
        public void Cancel()
        {
            CancelRequest?.Invoke();
            CancelRequest = null;
        }

        public void Install()
        {
            InstallRequest?.Invoke();
            InstallRequest = null;
        }

        /// <summary>
        /// UpdateManager links install to the download-and-run step and cancel to its cancel flag.
        /// </summary>
        public event Action InstallRequest;
        public event Action CancelRequest;

        public string ProgramName => AddIn.IsInDesignMode
                    ? "N'something"
                    : AddIn.ProgramName;

        public Version NewVersion
        {
            get => AddIn.IsInDesignMode
                        ? new Version(0, 0, 0, 0)
                        : _newVersion;

            private set
            {
                _newVersion = value;
                NotifyPropertyChanged(nameof(NewVersion));
            }
        }

        public Version CurrentVersion => AddIn.IsInDesignMode
                    ? new Version(0, 0, 0, 0)
                    : AddIn.Version;


        public string WarningText
        {
            get => _warningText;
            private set
            {
                _warningText = value;
                NotifyPropertyChanged(nameof(WarningText));
            }
        }

        public bool HasWarningMessage
        {
            get => _hasWarningMessage;
            private set
            {
                _hasWarningMessage = value;
                NotifyPropertyChanged(nameof(HasWarningMessage));
            }
        }

        public bool CheckingIsInProgress
        {
            get => _checkingIsInProgress;
            set
            {
                _checkingIsInProgress = value;
                NotifyPropertyChanged(nameof(CheckingIsInProgress));
            }
        }

        public bool NewVersionIsAvailable
        {
            get => _newVersionIsAvailable;
            set
            {
                _newVersionIsAvailable = value;
                NotifyPropertyChanged(nameof(NewVersionIsAvailable));
            }
        }

        public bool ServerDoesntRespond
        {
            get => _serverDoesntRespond;
            set
            {
                _serverDoesntRespond = value;
                NotifyPropertyChanged(nameof(ServerDoesntRespond));
            }
        }

        /// <summary>
        /// The shown version falls back to the installed one rather than keeping an earlier newer
        /// value.
        /// </summary>
        public void SetServerDoesntRespond()
        {
            ServerDoesntRespond = true;
            NewVersionIsAvailable = false;
            CheckingIsInProgress = false;
            HasWarningMessage = false;
            NewVersion = CurrentVersion;
        }

        public void SetNoNewUpdates(Version availableVersion)
        {
            ServerDoesntRespond = false;
            NewVersionIsAvailable = false;
            CheckingIsInProgress = false;
            HasWarningMessage = false;
            // A null version from the server is shown as the installed version.
            NewVersion = availableVersion ?? CurrentVersion;
        }

        /// <summary>
        /// Only this method sets WarningText; the other states clear HasWarningMessage but leave
        /// WarningText as it was.
        /// </summary>
        public void SetNewUpdates(Version currentVersion, Version newVersion, string warningText)
        {
            ServerDoesntRespond = false;
            NewVersionIsAvailable = true;
            CheckingIsInProgress = false;

            NewVersion = newVersion;

            if (warningText != null)
            {
                HasWarningMessage = true;
                WarningText = warningText;
            }
            else
            {
                HasWarningMessage = false;
                WarningText = null;
            }
        }

        /// <summary>
        /// NewVersion is left untouched while checking, so it keeps any earlier value until a
        /// result arrives.
        /// </summary>
        public void SetChecking()
        {
            ServerDoesntRespond = false;
            NewVersionIsAvailable = false;
            CheckingIsInProgress = true;
            HasWarningMessage = false;
        }
    }
}
