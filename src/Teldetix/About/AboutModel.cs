/*
 * Supplies the data and actions behind the About pane: name, version and product id come from
 * AddIn, and activation key, expiry and flags are settable and raise change notifications. In
 * design mode the getters return fixed placeholder values instead of querying AddIn. The link and
 * update actions run through AddIn.ExecSafe. ProcessKey appends each key to a running buffer and
 * then compares the buffer's tail with every entry of SpecialKeySequences. On a match it clears
 * the buffer and runs that entry's action, so SpecialKeySequences must be assigned before the
 * first key arrives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Teldetix.Updates;
using Teldetix.Utils;

namespace Teldetix.About
{
    public class AboutModel : NotifyPropertyChangedClass
    {
        #region members
        bool _isActivated;
        string _key;
        DateTime _expires;
        bool _expiresSoon;
        /// <summary>
        /// Key history as virtual-key codes; it grows with every key and is emptied only when a
        /// special sequence matches.
        /// </summary>
        readonly List<char> _currentSequence = new List<char>();
        #endregion

        #region properties
        public string ProgramName
        {
            get
            {
                if (AddIn.IsInDesignMode)
                {
                    return "N'something";
                }
                return AddIn.ProgramName;
            }
        }

        public string Version
        {
            get
            {
                if (AddIn.IsInDesignMode)
                {
                    return "0.0.0.0";
                }
                return AddIn.Version.ToString();
            }
        }

        public bool IsActivated
        {
            get
            {
                return _isActivated;
            }

            set
            {
                _isActivated = value;
                NotifyPropertyChanged("IsActivated");
            }
        }

        /// <summary>
        /// Built from Key and Expires on each read; the Key and Expires setters notify only their
        /// own names, not KeyInfo.
        /// </summary>
        public string KeyInfo
        {
            get
            {
                return Key + ", valid until " + Expires.ToString("d MMM yyyy, HH:mm");
            }
        }

        public string Key
        {
            get
            {
                if (AddIn.IsInDesignMode)
                {
                    return "XXXX-XXXX-XXXX-XXXX";
                }
                return _key;
            }

            set
            {
                _key = value;
                NotifyPropertyChanged("Key");
            }
        }

        public DateTime Expires
        {
            get
            {
                if (AddIn.IsInDesignMode)
                {
                    return DateTime.Now;
                }
                return _expires;
            }

            set
            {
                _expires = value;
                NotifyPropertyChanged("Expires");
            }
        }

        public bool ExpiresSoon
        {
            get
            {
                return _expiresSoon;
            }

            set
            {
                _expiresSoon = value;
                NotifyPropertyChanged("ExpiresSoon");
            }
        }

        public string ProductId
        {
            get
            {
                return AddIn.IsInDesignMode ? default(Guid).ToString().ToUpper() : AddIn.GeneralInfo.Guid.ToString().ToUpper();
            }
        }
        #endregion

        public void OpenTeldetixWebsite()
        {
            AddIn.ExecSafe(() => Util.LaunchURL("http://www.product-site.example/"));
        }

        public void OpenEmail()
        {
            AddIn.ExecSafe(() => Util.LaunchURL("mailto:support@product-site.example"));
        }

        public void CheckForUpdates()
        {
            AddIn.ExecSafe(UpdateManager.Check);
        }

        public Dictionary<string, Action> SpecialKeySequences
        {
            get;
            set;
        }

        /// <summary>
        /// The key is mapped to its Win32 virtual-key code and stored as a char, so sequences are
        /// strings of those codes; letter keys map to their uppercase characters, so "ABC" matches
        /// pressing A, B, C.
        /// </summary>
        public void ProcessKey(Key key)
        {
            AddIn.ExecSafe(() =>
            {
                _currentSequence.Add((char)KeyInterop.VirtualKeyFromKey(key));

                foreach (var pair in SpecialKeySequences)
                {
                    if (CompareKeySequenceWithCurrent(pair.Key))
                    {
                        // Clearing before invoking means later entries in the loop are compared
                        // against an empty buffer, and a sequence must be typed in full again to
                        // fire.
                        _currentSequence.Clear();
                        pair.Value();
                    }
                }
            });
        }

        private bool CompareKeySequenceWithCurrent(string sequence)
        {
            var seq = _currentSequence;
            // A buffer shorter than the sequence cannot end with it; returning early also keeps
            // the indexing below in range.
            if (_currentSequence.Count < sequence.Length)
            {
                return false;
            }

            // Keeps only the last sequence.Length keys. Example: buffer X,A,B,C with "ABC" skips
            // 1, leaving A,B,C, and no index differs, so the result is true.
            seq = seq.Skip(_currentSequence.Count - sequence.Length).ToList();
            return !sequence.Where((t, i) => seq[i] != t).Any();
        }
    }
}
