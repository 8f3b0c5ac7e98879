using System;
using System.Collections.Generic;
using System.Collections;
using System.Globalization;

namespace PRIBENIA.ProSteward360.Authoring.Controls.Types
{
	/// <summary>
	/// Describes a column of tabular data.
	/// </summary>
	public class ColumnDescriptor : IComparable<ColumnDescriptor>
	{
		int columnIndex;
		string columnName;
		System.Collections.IEnumerable columnValues;
		string dataMemberPath;
		Type dataMemberType;

		/// <summary>
		/// Gets or sets the index of the Column.
		/// </summary>
		/// <value>The index of the column.</value>
		public int ColumnIndex
		{
			get
			{
				return columnIndex;
			}
			set
			{
				columnIndex = value;
			}
		}

		/// <summary>
		/// Gets or sets the name of the column.
		/// </summary>
		/// <value>The name of the column.</value>
		public string ColumnName
		{
			get
			{
				return columnName;
			}
			set
			{
				columnName = value;
			}
		}

		/// <summary>
		/// Gets or sets the values of the column.
		/// </summary>
		/// <value>The column values.</value>
		public System.Collections.IEnumerable ColumnValues
		{
			get
			{
				return columnValues;
			}
			set
			{
				columnValues = value;
			}
		}

		/// <summary>
		/// Gets or sets the data member path.
		/// </summary>
		/// <value>The data member path.</value>
		public string DataMemberPath
		{
			get
			{
				return dataMemberPath;
			}
			set
			{
				dataMemberPath = value;
			}
		}

		/// <summary>
		/// Gets or sets the type of data member.
		/// </summary>
		/// <value>The type of data member.</value>
		public System.Type DataMemberType
		{
			get
			{
				return dataMemberType;
			}
			set
			{
				dataMemberType = value;
			}
		}

		/// <summary>
		/// Compares to.
		/// </summary>
		/// <param name="other">The other.</param>
		/// <returns>An indication of the relative values of this and other.</returns>
		public int CompareTo(ColumnDescriptor other)
		{
			// A null descriptor sorts before every instance, as IComparable requires.
			if (other == null)
			{
				return 1;
			}

			// A descriptor always compares equal to itself, even when its name is null.
			if (object.ReferenceEquals(other, this))
			{
				return 0;
			}

			// Culture-invariant, so the order does not change with the user's locale. StringSort
			// treats hyphens and apostrophes as symbols that sort before letters and digits, so
			// "co-op" sorts before "coop". A null name sorts before any non-null name.
			return string.Compare(this.ColumnName, other.ColumnName, CultureInfo.InvariantCulture, CompareOptions.StringSort);
		}
	}
}
