using Library.Url;

namespace Presentation.Contracts.Interfaces
{
    public interface IDisplayExternalSites
    {
        void ShowFeedbackSite();

        void ShowPasswordForgottenPage();

        /// <summary>
        /// Opens the Pro site; a query, where given, is added to its address.
        /// </summary>
        void ShowProSite(UrlQuery query);
    }
}
