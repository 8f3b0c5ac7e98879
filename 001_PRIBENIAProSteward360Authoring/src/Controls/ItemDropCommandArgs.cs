/*
 * Bundles the data for a single item drop: the dragged object, the index it lands at, its drop
 * indication details and a DragDropEffects value.
 */
using PRIBENIA.ProSteward360.Authoring.Controls.Types;
using System.Windows;

namespace PRIBENIA.ProSteward360.Authoring.Controls
{
    public class ItemDropCommandArgs
    {
        #region Properties

        public object DraggedItem { get; set; }

        public int DropIndex { get; set; }

        public AuthDropIndicationDetails DropDetails { get; set; }

        public DragDropEffects Effects { get; set; }

        #endregion
    }
}
