/*
 * Provides a base for data contracts that supplies property-change notification, per-property
 * validation errors through INotifyDataErrorInfo, a display-value dictionary and audit fields. The
 * error lists are kept in a dictionary that is created lazily, with one list per property name.
 * Adding or clearing errors raises ErrorsChanged so that bound views query GetErrors again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.ComponentModel;
using PRIBENIA.ProSteward360.Authoring.PortableLibrary.Base.Interfaces;

namespace PRIBENIA.ProSteward360.Authoring.PortableLibrary.Base.BaseClasses
{
    [DataContract]
    public abstract class NonModelBase : INotifyPropertyChanged, INotifyDataErrorInfo, IValidationNotifier
    {
        #region INotifyDataErrorInfo members

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This stays null until the first error call. Once a key is created it is never removed,
        /// even when its list is cleared.
        /// </summary>
        private Dictionary<string, List<string>> currentErrors;

       
        private Dictionary<string, string> displayValues;

        public Dictionary<string, string> DisplayValues
        {
            get
            {
                // Created on first access, so DisplayValues never returns null.
                if (null == displayValues)
                {
                    displayValues = new Dictionary<string, string>();
                }
                return displayValues;
            }

        }

        public bool HasErrors
        {
            get
            {
                // Counts non-empty lists rather than keys, so {"Name": []} reports false.
                return null != currentErrors && ((from c in currentErrors where c.Value.Count > 0 select c).Count() > 0);
            }
        }

        public virtual string USER_LAST_UPDT { get; set; }

        public virtual DateTime TMSP_LAST_UPDT { get; set; }

        public void RaisePropertyChanged(string propertyName)
        {
             if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public IEnumerable GetErrors(string propertyName)
        {
          
            // Creates an empty entry as a side effect and returns the internal list itself, so
            // later additions show up in it.
            MakeOrCreatePropertyErrorList(propertyName);
            return currentErrors[propertyName];
        }

        public void AddErrorForProperty(string propertyName, string errorMessage)
        {
            MakeOrCreatePropertyErrorList(propertyName);
            currentErrors[propertyName].Add(errorMessage);
            NotifyErrorsChanged(propertyName);
        }

        public void ClearErrorForProperty(string propertyName)
        {
            MakeOrCreatePropertyErrorList(propertyName);
            // The key is kept, and ErrorsChanged is raised even if the list was already empty.
            currentErrors[propertyName].Clear();
            NotifyErrorsChanged(propertyName);
        }

        public void ClearAllErrors()
        {
            if (null != currentErrors)
            {
                // This does not modify the dictionary during enumeration, because
                // ClearErrorForProperty only adds keys that are missing, and every key here
                // already exists.
                foreach (string info in currentErrors.Keys)
                {
                    ClearErrorForProperty(info);
                }

            }
        }

        internal void NotifyErrorsChanged(string propertyName)
        {
            if (ErrorsChanged != null)
            {
                ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
            }
        }

        private void MakeOrCreatePropertyErrorList(string propertyName)
        {
            if (null == currentErrors)
            {
                currentErrors = new Dictionary<string, List<string>>();
            }
            if (!currentErrors.ContainsKey(propertyName))
            {
                currentErrors[propertyName] = new List<string>();
            }
        }

        #endregion

        /// <summary>
        /// Inserts the key or overwrites its value, so repeated keys just replace the earlier
        /// value.
        /// </summary>
        public void UpdateValue(string key, string value)
        {
            if (DisplayValues.ContainsKey(key))
            {
                DisplayValues[key] = value;
            }
            else
            {
                DisplayValues.Add(key, value);
            }
        }
    }

}
