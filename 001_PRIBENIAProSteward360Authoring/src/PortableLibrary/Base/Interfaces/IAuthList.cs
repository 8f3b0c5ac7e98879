/*
 * An enumerable of T, covariant in T, that also exposes a non-generic DeletedItems list.
 */
namespace PRIBENIA.ProSteward360.Authoring.PortableLibrary.Base.Interfaces
{
    using System.Collections;
    using System.Collections.Generic;

    public interface IAuthList<out T> : IEnumerable<T>
    {
        IList DeletedItems { get; }
    }
}
