namespace PRIBENIA.ProSteward360.Authoring.Controls.Types
{
    /// <summary>
    /// Where a dragged item is dropped, carried by ItemDropCommandArgs.
    /// </summary>
    public class AuthDropIndicationDetails
    {
    }
}
