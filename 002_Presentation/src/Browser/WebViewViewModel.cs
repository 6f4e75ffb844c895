/*
 * Backs the browser view's copy and apply actions. It listens to the request handler to keep the
 * last full request and to decide whether pasting is allowed, and it mirrors that flag to the
 * apply button on the script bridge. It drops the flag when the paste strategy signals that paste
 * is disabled. Copy and paste run on the UI dispatcher and publish statistics, and a successful
 * paste also closes the main window.
 */
using System;
using Domain.Messages;
using Domain.Statistics;
using CopyStatistic = Domain.Statistics.CopyStatistic;
using InsertStatistic = Domain.Statistics.InsertStatistic;
using Library.Events;
using Presentation.Contracts.Interfaces;
using Service.Contracts.Data;
using Service.Contracts.Interfaces;

namespace Presentation.Browser
{
	public class WebViewViewModel : ViewModelBase, ITranslationApplyCopyHandler
	{
		private readonly IDisplayWindows displayWindows;
		private readonly DisablePasteStrategy disablePasteStrategy;
		private readonly IEventPublisher eventPublisher;
		private readonly ITranslatorBridge javascriptBridge;
		private readonly ITextWriter textWriter;
		private readonly ITranslationRequestHandler translationRequestHandler;
		private readonly IUiDispatcher uiDispatcher;
		private ITranslationRequest lastTranslationRequest;
		private bool canPaste;

		public WebViewViewModel(
			IActiveWindowListener activeWindowListener,
			IEventPublisher eventPublisher,
			ITranslatorBridge javascriptBridge,
			ITextWriter textWriter,
			ITranslationRequestHandler translationRequestHandler,
			IDisplayWindows displayWindows,
			IUiDispatcher uiDispatcher)
		{
			if (activeWindowListener == null)
			{
				throw new ArgumentNullException(nameof(activeWindowListener));
			}

			// The strategy is built here from the listener, so the listener itself is not kept.
			disablePasteStrategy = new DisablePasteStrategy(activeWindowListener);
			this.eventPublisher = eventPublisher ?? throw new ArgumentNullException(nameof(eventPublisher));
			this.javascriptBridge = javascriptBridge ?? throw new ArgumentNullException(nameof(javascriptBridge));
			this.textWriter = textWriter ?? throw new ArgumentNullException(nameof(textWriter));
			this.translationRequestHandler = translationRequestHandler ?? throw new ArgumentNullException(nameof(translationRequestHandler));
			this.displayWindows = displayWindows ?? throw new ArgumentNullException(nameof(displayWindows));
			this.uiDispatcher = uiDispatcher ?? throw new ArgumentNullException(nameof(uiDispatcher));

			disablePasteStrategy.PasteDisabled += PasteDisabled;
			this.javascriptBridge.TranslationReady += TranslationReady;
			// A translation request from the page becomes a published request to choose a file.
			this.javascriptBridge.TranslationRequested += (sender, e) => eventPublisher.Publish(new ChooseFileToTranslate());
			this.translationRequestHandler.TranslationHandled += TranslationHandled;
		}

		private bool CanPaste
		{
			get => canPaste;
			// Every assignment pushes the value to the apply button, and the returned task is not
			// awaited.
			set
			{
				canPaste = value;
				javascriptBridge.SetApplyButtonStatusAsync(value);
			}
		}

		public void CopyToClipboard(TranslatedText translatedText)
		{
			// The copy uses the last full request, and the statistic is published whether or not
			// that request is set.
			uiDispatcher.Invoke(() => textWriter.WriteToClipboard(translatedText, lastTranslationRequest));
			eventPublisher.Publish(new CopyStatistic());
		}

		private void TranslationHandled(object sender, TranslationRequestHandledEventArgs e)
		{
			// A hint request blocks pasting and leaves the stored request as it was.
			if (e.TranslationRequest.IsPreliminaryRequest)
			{
				CanPaste = false;
				return;
			}

			// A request whose SourceProcessId equals int.MinValue leaves pasting disabled.
			CanPaste = e.TranslationRequest?.SourceProcessId != int.MinValue;
			lastTranslationRequest = e.TranslationRequest;
			// The button stays off until TranslationReady sends CanPaste again.
			_ = javascriptBridge.SetApplyButtonStatusAsync(false);
		}

		private void PasteDisabled(object sender, EventArgs e)
		{
			// The check skips a redundant bridge call when pasting is already off.
			if (CanPaste)
			{
				CanPaste = false;
			}
		}

		public void Paste(TranslatedText translatedText)
		{
			uiDispatcher.Invoke(() =>
			{
				// Statistics and closing happen only when pasting is allowed and the writer
				// reports success.
				if (CanPaste
					&& textWriter.Paste(translatedText, lastTranslationRequest))
				{
					eventPublisher.Publish(new InsertStatistic());
					displayWindows.CloseMainWindow();
				}
			});
		}

		private void TranslationReady(object sender, EventArgs e) => javascriptBridge.SetApplyButtonStatusAsync(CanPaste);
	}
}
