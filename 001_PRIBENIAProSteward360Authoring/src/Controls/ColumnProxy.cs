using Telerik.Windows.Controls;

namespace PRIBENIA.ProSteward360.Authoring.Controls
{
    /// <summary>
    /// Class to present Column Data structure
    /// </summary>
    public class ColumnProxy
    {
        /// <summary>
        /// Gets or sets the Unique Name of the Column
        /// </summary>
        public string UniqueName { get; set; }
        /// <summary>
        /// Gets or sets the index of the Column
        /// </summary>
        public int DisplayOrder { get; set; }
        /// <summary>
        /// Gets or sets the width of the Column
        /// </summary>
        public GridViewLength Width { get; set; }
    }
}
