/*
 * Routes translation requests to the display: a preliminary request opens a hint, while any other
 * request goes to the translator and the main window is shown without focus.
 */
using System;
using Presentation.Contracts.Interfaces;
using Service.Contracts.Data;
using Service.Contracts.Interfaces;

namespace Presentation.Browser
{
	public class TranslationRequestHandler : ITranslationRequestHandler
	{
		private readonly IDisplayWindows displayWindows;
		private readonly ITranslator translator;
		public event EventHandler<TranslationRequestHandledEventArgs> TranslationHandled = delegate { };

		public TranslationRequestHandler(
			IDisplayWindows displayWindows,
			ITranslator translator)
		{
			this.displayWindows = displayWindows ?? throw new ArgumentNullException(nameof(displayWindows));
			this.translator = translator ?? throw new ArgumentNullException(nameof(translator));
		}

		/// <summary>
		/// Both properties read the current hint, so with no hint there is no preliminary request
		/// and the request is null.
		/// </summary>
		public bool HasPreliminaryRequest => displayWindows.CurrentHint?.IsOpen ?? false;

		public ITranslationRequest PreliminaryRequest => displayWindows.CurrentHint?.TranslationRequest;

		public void HandleRequest(ITranslationRequest translationRequest)
		{
			if (translationRequest.IsPreliminaryRequest)
			{
				displayWindows.DisplayHint(translationRequest);
			}
			else
			{
				translator.SetTextToTranslate(translationRequest);
				displayWindows.DisplayMainWindow(focus: false);
			}

			// This is raised for both kinds of request, and the empty delegate lets it run with no
			// subscribers.
			TranslationHandled(this, new TranslationRequestHandledEventArgs(translationRequest));
		}
	}
}
