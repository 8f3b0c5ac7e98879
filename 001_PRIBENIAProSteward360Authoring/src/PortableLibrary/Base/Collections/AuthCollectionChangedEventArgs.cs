using System;
using PRIBENIA.ProSteward360.Authoring.PortableLibrary.Base.Types;

namespace PRIBENIA.ProSteward360.Authoring.PortableLibrary.Base.Collections
{
    /// <summary>
    /// Carries only the kind of change that a collection went through.
    /// </summary>
    public class AuthCollectionChangedEventArgs : EventArgs
    {
        public AuthCollectionChangedEventArgs(ChangeType changeType)
        {
            ChangeType = changeType;
        }

        public ChangeType ChangeType { get; private set; }
    }
}
