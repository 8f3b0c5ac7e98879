/*
 * Tests for CompositionSearchCriteria as a data object: its per-property error store and
 * ErrorsChanged notifications, its change notifications and display values, and a
 * DataContractSerializer round trip. The round trip compares every property marked DataMember by
 * reflection, and checks that a property without that mark does not survive.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using PRIBENIA.ProSteward360.Authoring.PortableLibrary.Authoring.DataContracts;
using Xunit;

namespace Tests
{
    public class DataObjectTests
    {
        [Fact]
        public void ErrorsAreAddedClearedAndReported()
        {
            var criteria = new CompositionSearchCriteria();
            var changed = new List<string>();
            criteria.ErrorsChanged += (s, e) => changed.Add(e.PropertyName);
            Assert.False(criteria.HasErrors);
            // Asking for errors on a property without any returns an empty sequence and leaves
            // HasErrors false.
            Assert.Empty(criteria.GetErrors("Purpose").Cast<string>());
            Assert.False(criteria.HasErrors);

            criteria.AddErrorForProperty("ShortName", "Short name is required.");
            // A second error is appended after the first, not put in its place.
            criteria.AddErrorForProperty("ShortName", "Too long.");
            Assert.True(criteria.HasErrors);
            Assert.Equal(new[] { "Short name is required.", "Too long." }, criteria.GetErrors("ShortName").Cast<string>());

            // Clearing a property removes all of its errors at once.
            criteria.ClearErrorForProperty("ShortName");
            Assert.False(criteria.HasErrors);
            criteria.AddErrorForProperty("MinValue", "Not a number.");
            // Only ClearAllErrors is recorded from here. It reports Purpose and ShortName, which
            // have no errors left, as well as MinValue, in the order the three were first used.
            changed.Clear();
            criteria.ClearAllErrors();
            Assert.False(criteria.HasErrors);
            Assert.Equal(new[] { "Purpose", "ShortName", "MinValue" }, changed);
        }

        [Fact]
        public void PropertyChangesAndDisplayValues()
        {
            var criteria = new CompositionSearchCriteria();
            var changed = new List<string>();
            criteria.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            // RaisePropertyChanged can be called directly, here with a name that is not being set.
            criteria.RaisePropertyChanged("Purpose");
            criteria.OuterBeginParenthesis = "(";
            // Setting the same value twice raises only once. OverallLogicalOperator and
            // MATERIAL_SHORT_NAME raise nothing in the expected list.
            criteria.OuterBeginParenthesis = "(";
            criteria.InnerBeginParenthesis = "(";
            criteria.InnerEndParenthesis = ")";
            criteria.OuterEndParenthesis = ")";
            criteria.CompositionTypeCode = "C";
            criteria.CompositionTypeCode = "C";
            criteria.OverallLogicalOperator = "AND";
            criteria.MATERIAL_SHORT_NAME = "Iron";
            Assert.Equal(new[] { "Purpose", "OuterBeginParenthesis", "InnerBeginParenthesis", "InnerEndParenthesis", "OuterEndParenthesis", "CompositionTypeCode" }, changed);

            criteria.UpdateValue("Unit", "kg");
            // UpdateValue overwrites the earlier value for the same key.
            criteria.UpdateValue("Unit", "g");
            Assert.Equal("g", criteria.DisplayValues["Unit"]);
        }

        [Fact]
        public void DataMembersSurviveADataContractRoundTrip()
        {
            var criteria = new CompositionSearchCriteria
            {
                IsDirty = true, MATERIAL_SHORT_NAME = "Iron", ShortName = 7, MinOperator = ">", MinValue = 1.5m,
                LogicalOperatorOne = "AND", MaxOperator = "<", MaxValue = 9m, LogicalOperatorTwo = "OR", TypicalOperator = "=",
                TypicalValue = 4m, UnitOfMeasureCode = "kg", Purpose = "P", OuterBeginParenthesis = "(", InnerBeginParenthesis = "((",
                InnerEndParenthesis = "))", OuterEndParenthesis = ")", DocumentTypeCode = "D", CompositionTypeCode = "C",
                OverallLogicalOperator = "AND", USER_LAST_UPDT = "someone"
            };
            var serializer = new DataContractSerializer(typeof(CompositionSearchCriteria));
            var stream = new MemoryStream();
            serializer.WriteObject(stream, criteria);
            stream.Position = 0;
            var copy = (CompositionSearchCriteria)serializer.ReadObject(stream);

            // Every DataMember property must come back equal after the round trip.
            foreach (var property in typeof(CompositionSearchCriteria).GetProperties().Where(p => p.IsDefined(typeof(DataMemberAttribute), true)))
                Assert.Equal(property.GetValue(criteria), property.GetValue(copy));
            // USER_LAST_UPDT was set to a value but comes back null, so it is not serialized.
            Assert.Null(copy.USER_LAST_UPDT);
        }
    }
}
