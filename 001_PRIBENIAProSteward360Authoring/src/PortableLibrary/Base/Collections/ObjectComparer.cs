/*
 * Compares two T values by the sort descriptions, reading public properties through reflection.
 * For each property type it caches Comparer<TProperty>, its Default property and its Compare
 * method, and it applies descending order by negating the result.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using PRIBENIA.ProSteward360.Authoring.PortableLibrary.Base.Types;

namespace PRIBENIA.ProSteward360.Authoring.PortableLibrary.Base.Collections
{
    public sealed class ObjectComparer<T> : IComparer<T>
    {
        #region Fields

        /// <summary>
        /// This is the caller's collection, so descriptions added or removed later affect later
        /// comparisons.
        /// </summary>
        private AuthSortDescriptionCollection sortDescriptions;
        private Dictionary<Type, Type> genericComparerCache;
        private Dictionary<Type, PropertyInfo> defaultPropertyCache;
        private Dictionary<Type, MethodInfo> compareMethodCache;

        #endregion

        #region Constructor

        public ObjectComparer(AuthSortDescriptionCollection sortDescriptions)
        {
            this.sortDescriptions = sortDescriptions;
            genericComparerCache = new Dictionary<Type, Type>();
            defaultPropertyCache = new Dictionary<Type, PropertyInfo>();
            compareMethodCache = new Dictionary<Type, MethodInfo>();
        }

        #endregion

        #region Public Methods

        public int Compare(T x, T y)
        {
            var result = 0;
            // With several descriptions, the first non-zero result wins; for example, if Name is
            // equal and Age compares 3 against 7, the result is negative.
            if (sortDescriptions.Count > 1)
            {
                foreach (var description in sortDescriptions)
                {
                    result = CompareProperty(x, y, description);
                    if (result != 0)
                        break;
                }
            }
            else if (sortDescriptions.Count == 1)
            {
                result = CompareProperty(x, y, sortDescriptions[0]);
            }
            return result;
        }

        #endregion

        #region Private Methods

        private int CompareProperty(T x, T y, AuthSortDescription sortDescription)
        {
            // Null sorts before non-null, and these early returns skip the descending negation, so
            // nulls stay first in both directions. An empty property name makes this level compare
            // as equal.
            if ((x == null && y == null) || (string.IsNullOrEmpty(sortDescription.PropertyName)))
                return 0;
            if (x == null)
                return -1;
            if (y == null)
                return 1;

            var result = 0;
            // The property is looked up on the static type T, so it must be public and declared on
            // or inherited by T.
            PropertyInfo property = typeof(T).GetProperty(sortDescription.PropertyName);
            Type propertyType = property.PropertyType;

            // Comparer<TProperty>.Default is reached through reflection, and each step is cached by
            // the property's type.
            if (!genericComparerCache.ContainsKey(propertyType))
            {
                Type comparerType = typeof(Comparer<>).MakeGenericType(propertyType);
                genericComparerCache[propertyType] = comparerType;
                defaultPropertyCache[propertyType] = comparerType.GetProperty("Default");
                compareMethodCache[propertyType] = comparerType.GetMethod("Compare", new Type[] { propertyType, propertyType });
            }
            // Default is fetched on every call through the cached PropertyInfo, and both values
            // are boxed for Invoke.
            object comparer = defaultPropertyCache[propertyType].GetValue(null, null);
            result = (int)compareMethodCache[propertyType].Invoke(comparer, new object[] { property.GetValue(x, null), property.GetValue(y, null) });

            // For example, comparing 2 with 5 gives a negative result, which becomes positive when
            // the direction is Descending.
            if (result != 0 && sortDescription.Direction == SortDirection.Descending)
                result = -result;
            return result;
        }
        #endregion
    }
}
