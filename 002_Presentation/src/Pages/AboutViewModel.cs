using System;
using System.Windows.Input;
using Library.File;
using Library.Presentation;
using Library.Process;
using Presentation.Contracts.Interfaces;

namespace Presentation.Pages
{
  /// <summary>
  /// Provides the content of the companies about page.
  /// </summary>
  public class AboutViewModel : ViewModelBase
  {
    /// <summary>
    /// Looked up next to the executable, never in the working directory.
    /// </summary>
    private static readonly string licenseName = "License.html";

    private readonly IAppInfo versionInfo;

    public AboutViewModel(IAppInfo versionInfo)
    {
      this.versionInfo = versionInfo ?? throw new ArgumentNullException(nameof(versionInfo));
      this.OpenLicenseCommand = new SimpleCommand(OnOpenLicense);
    }

    /// <summary>
    /// Gets the command to open the license in a browser window.
    /// </summary>
    public ICommand OpenLicenseCommand { get; }

    private void OnOpenLicense()
    {
      // Uses System.IO.Path.Combine by full name because Path here refers to the Library.File
      // helper.
      var licensePath = System.IO.Path.Combine(Path.ExecutableDirectory, licenseName);

      // If the file is missing the command does nothing and shows no error.
      if (Path.IsExistingFile(licensePath))
      {
        // Building a file Uri lets the external browser open a local path, including paths with
        // spaces.
        var licenseUri = new UriBuilder { Scheme = Uri.UriSchemeFile, Path = licensePath }.Uri;
        ProcessHelper.OpenExternalWebsite(licenseUri);
      }
    }

    /// <summary>
    /// Gets the version that is shown in the about view.
    /// </summary>
    public string Version
    {
      // Read on every get, so the view shows whatever the app info reports at that time.
      get { return versionInfo.SemanticVersion; }
    }
  }
}
