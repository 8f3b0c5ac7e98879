/*
 * Holds one composition search condition for serialization. It has material identifiers, minimum,
 * maximum and typical operator/value pairs linked by two logical operators, a unit of measure, a
 * purpose, and document and composition type codes. It also has outer and inner parenthesis
 * strings and an overall logical operator for combining rows. Only the four parenthesis properties
 * and CompositionTypeCode raise PropertyChanged through NonModelBase, and they do so only when the
 * value actually changes. All other setters just store the value.
 */
using System.Runtime.Serialization;

using PRIBENIA.ProSteward360.Authoring.PortableLibrary.Base.BaseClasses;

namespace PRIBENIA.ProSteward360.Authoring.PortableLibrary.Authoring.DataContracts
{
    /// <summary>
    /// Under DataContract serialization only the members marked DataMember are written, so the
    /// backing fields are carried through their properties.
    /// </summary>
    [DataContract]
    [KnownType(typeof(CompositionSearchCriteria))]
    public class CompositionSearchCriteria : NonModelBase
    {
        /// <summary>
        /// These backing fields serve the properties that raise change notifications further down.
        /// </summary>
        private string outerBeginParen;

        private string innerBeginParen;

        private string outerEndParen;

        private string innerEndParen;

        private string compositionType;

        private string overallLogicalOperator;

        /// <summary>
        /// No setter in this class sets this flag, so callers are responsible for keeping it
        /// current.
        /// </summary>
        private bool isDirty;
        [DataMember]
        public bool IsDirty
        {
            get { return isDirty; }
            set { isDirty = value; }
        }

        private string materialShortName;
        [DataMember]
        public string MATERIAL_SHORT_NAME
        {
            get { return materialShortName; }
            set { materialShortName = value; }
        }

        /// <summary>
        /// A nullable int that is separate from the string MATERIAL_SHORT_NAME.
        /// </summary>
        private int? shortName;
        [DataMember]
        public int? ShortName
        {
            get { return shortName; }
            set { shortName = value; }
        }

        /// <summary>
        /// Each bound is an operator string followed by a nullable decimal value; a null value
        /// stays null through serialization.
        /// </summary>
        private string minOperator;
        [DataMember]
        public string MinOperator
        {
            get { return minOperator; }
            set { minOperator = value; }
        }

        /// <summary>
        /// decimal? lets "no minimum" be told apart from a minimum of zero.
        /// </summary>
        private decimal? minValue;
        [DataMember]
        public decimal? MinValue
        {
            get { return minValue; }
            set { minValue = value; }
        }

        private string logicalOperatorOne;
        [DataMember]
        public string LogicalOperatorOne
        {
            get { return logicalOperatorOne; }
            set { logicalOperatorOne = value; }
        }

        private string maxOperator;
        [DataMember]
        public string MaxOperator
        {
            get { return maxOperator; }
            set { maxOperator = value; }
        }

        private decimal? maxValue;
        [DataMember]
        public decimal? MaxValue
        {
            get { return maxValue; }
            set { maxValue = value; }
        }

        private string logicalOperatorTwo;
        [DataMember]
        public string LogicalOperatorTwo
        {
            get { return logicalOperatorTwo; }
            set { logicalOperatorTwo = value; }
        }

        private string typicalOperator;
        [DataMember]
        public string TypicalOperator
        {
            get { return typicalOperator; }
            set { typicalOperator = value; }
        }

        private decimal? typicalValue;
        [DataMember]
        public decimal? TypicalValue
        {
            get { return typicalValue; }
            set { typicalValue = value; }
        }

        /// <summary>
        /// A plain code string that is stored as given without checks.
        /// </summary>
        private string unitOfMeasureCode;
        [DataMember]
        public string UnitOfMeasureCode
        {
            get { return unitOfMeasureCode; }
            set { unitOfMeasureCode = value; }
        }

        private string purpose;
        [DataMember]
        public string Purpose
        {
            get { return purpose; }
            set { purpose = value; }
        }

        /// <summary>
        /// Virtual, so a derived type can change this behaviour. The string comparison is by value,
        /// so setting "(" twice raises PropertyChanged only once.
        /// </summary>
        [DataMember]
        public virtual string OuterBeginParenthesis
        {
            get { return outerBeginParen; }
            set
            {
                if (outerBeginParen != value)
                {
                    outerBeginParen = value;
                    RaisePropertyChanged("OuterBeginParenthesis");
                }
            }
        }

        /// <summary>
        /// Follows the same compare-then-notify pattern as the other parenthesis setters.
        /// </summary>
        [DataMember]
        public string InnerBeginParenthesis
        {
            get { return innerBeginParen; }
            set
            {
                if (innerBeginParen != value)
                {
                    innerBeginParen = value;
                    RaisePropertyChanged("InnerBeginParenthesis");
                }
            }
        }


        [DataMember]
        public string InnerEndParenthesis
        {
            get { return innerEndParen; }
            set
            {
                if (innerEndParen != value)
                {
                    innerEndParen = value;
                    RaisePropertyChanged("InnerEndParenthesis");
                }
            }
        }

        [DataMember]
        public string OuterEndParenthesis
        {
            get { return outerEndParen; }
            set
            {
                if (outerEndParen != value)
                {
                    outerEndParen = value;
                    RaisePropertyChanged("OuterEndParenthesis");
                }
            }
        }

        /// <summary>
        /// A plain setter with no change notification.
        /// </summary>
        private string documentTypeCode;
        [DataMember]
        public string DocumentTypeCode
        {
            get { return documentTypeCode; }
            set { documentTypeCode = value; }
        }

        /// <summary>
        /// This property is backed by the compositionType field and notifies under the name
        /// CompositionTypeCode.
        /// </summary>
        [DataMember]
        public string CompositionTypeCode 
        {
            get { return compositionType; }
            set
            {
                if (compositionType != value)
                {
                    compositionType = value;
                    RaisePropertyChanged("CompositionTypeCode");
                }
            }
        }

        /// <summary>
        /// Unlike the parenthesis properties, a change here raises no PropertyChanged event.
        /// </summary>
        [DataMember]
        public string OverallLogicalOperator
        {
            get { return overallLogicalOperator; }
            set { overallLogicalOperator = value; }
        }

    }
}
