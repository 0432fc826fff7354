namespace belberia
{
    using System.Drawing;

    /// <summary>
    /// Holds the main form's icon, so the dialogs it opens can show the same one.
    /// </summary>
    public class AuxFormIcon
    {
        public Icon formIcon;
    }
}
