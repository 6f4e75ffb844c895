/*
 * Contract for components that persist their settings on request.
 */
namespace Presentation.Pages.Settings
{
	public interface ISaveSettings
	{
		void SaveSettings();
	}
}
