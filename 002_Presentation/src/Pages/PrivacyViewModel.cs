using System;
using Library.Url;

namespace Presentation.Pages
{
  /// <summary>
  /// Shows the privacy statement in the about dialog.
  /// </summary>
  public class PrivacyViewModel : ViewModelBase
  {
    public PrivacyViewModel(IUrl privacyUrl)
    {
      // Fails fast on a null url, since the address is read only once, here.
      if (privacyUrl == null) throw new ArgumentNullException(nameof(privacyUrl));

      // Captured at construction; later changes to the url object are not reflected.
      this.Address = privacyUrl.FullPathWithQuery;
    }

    /// <summary>
    /// Gets the full path to the privacy statement.
    /// </summary>
    public string Address { get; }
  }
}
