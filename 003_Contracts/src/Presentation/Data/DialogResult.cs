namespace Presentation.Contracts.Data
{
    /// <summary>
    /// How a dialog was closed; None while it has not been answered.
    /// </summary>
    public enum DialogResult
    {
        None,
        Ok,
        Cancel
    }
}
