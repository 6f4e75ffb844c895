/*
 * Keeps the list of document translations and moves each one through its statuses. A path from a
 * FileDropped or TranslateFile message becomes a new Document at the top of the list. That
 * document is checked, given a download file name and passed to the translator with its own
 * cancellation source. The cancellations map links each running document to that source, so Cancel
 * can both mark the document and stop the request. The target language is read from the settings
 * and saved back to them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using Domain.DocumentTranslation;
using Domain.Messages;
using Library.Events;
using Library.Extensions;
using Library.Presentation;
using Library.Process;
using Library.Scheduling;
using Localization.Views;
using Presentation.CopyTranslator;
using Repository.Contracts.Interfaces;
using Service.Contracts.Exceptions;
using Service.Contracts.Interfaces;

namespace Presentation.Pages
{
  /// <summary>
  /// The documents of this run: a dropped or given file is translated into the download folder.
  /// </summary>
  public sealed class DocumentTranslationViewModel : ViewModelBase, IDisposable
  {
    /// <summary>
    /// Each key must be a culture name that CultureInfo.GetCultureInfo accepts, or the constructor
    /// throws.
    /// </summary>
    private static readonly string[] languageKeys = { "de", "en", "es", "fr", "it", "ja", "nl", "pl", "pt", "ru", "zh" };

    private readonly CompositeDisposable disposables = new CompositeDisposable();
    /// <summary>
    /// Holds a source only while its document's translation call runs; TranslateAsync removes the
    /// entry in its finally block.
    /// </summary>
    private readonly Dictionary<Document, CancellationTokenSource> cancellations = new Dictionary<Document, CancellationTokenSource>();
    private readonly IEventAggregator events;
    private readonly ISettingsRepository settingsRepository;
    private readonly IDocumentTranslator documentTranslator;
    private readonly ITimeProvider timeProvider;
    private DisplayCultureInfo targetLanguage;

    public DocumentTranslationViewModel(IEventAggregator events,
                                        ISettingsRepository settingsRepository,
                                        IDocumentTranslator documentTranslator,
                                        ITimeProvider timeProvider,
                                        ISchedulerChoice schedulers = null)
    {
      this.events = events ?? throw new ArgumentNullException(nameof(events));
      this.settingsRepository = settingsRepository ?? throw new ArgumentNullException(nameof(settingsRepository));
      this.documentTranslator = documentTranslator ?? throw new ArgumentNullException(nameof(documentTranslator));
      this.timeProvider = timeProvider ?? throw new ArgumentNullException(nameof(timeProvider));

      TargetLanguages = languageKeys.Select(key => new DisplayCultureInfo(key, CultureInfo.GetCultureInfo(key).DisplayName)).ToList();
      var preferred = settingsRepository.GetSettings().PreferredTargetLanguage;
      // A saved preference that matches no key falls back to the first entry of the list.
      targetLanguage = TargetLanguages.FirstOrDefault(language => language.LanguageKey == preferred) ?? TargetLanguages[0];

      Cancel = new SimpleCommand<Document>(CancelExecute, document => document != null && (document.Status.Status == Status.Waiting || document.Status.Status == Status.Translating));
      // Retry resets the document and starts a new translation without awaiting it; the returned
      // task is discarded.
      Retry = new SimpleCommand<Document>(document => { document.Retry(); _ = TranslateAsync(document); },
                                          document => document != null && (document.Status.Status == Status.Failed || document.Status.Status == Status.Cancelled));
      Open = new SimpleCommand<Document>(document => ProcessHelper.OpenExternalWebsite(new Uri(document.DownloadFile)),
                                         document => document?.Status.Status == Status.Done);

      // Both message types feed one stream of paths. Observing on the given scheduler, or
      // immediately when none is given, makes the insert into Documents happen there. The
      // subscription ends when Dispose runs.
      events.Observe<FileDropped>().Select(message => message.Filepath)
            .Merge(events.Observe<TranslateFile>().Select(message => message.Filepath))
            .ObserveOn(schedulers?.MainScheduler ?? Scheduler.Immediate)
            .Subscribe(path => _ = AddAsync(path))
            .DisposeLaterBy(disposables);
    }

    public ObservableCollection<Document> Documents { get; } = new ObservableCollection<Document>();

    public IReadOnlyList<DisplayCultureInfo> TargetLanguages { get; }

    /// <summary>
    /// Kept as the preferred target language in the saved settings.
    /// </summary>
    public DisplayCultureInfo TargetLanguage
    {
      get => targetLanguage;
      set
      {
        // Settings are written only on a real change, so binding the same value back does not save
        // again.
        if (SetAndRaisePropertyChanged(ref targetLanguage, value))
        {
          settingsRepository.GetSettings().SetPreferredTargetLanguage(value.LanguageKey);
          settingsRepository.SaveSettings();
        }
      }
    }

    public SimpleCommand<Document> Cancel { get; }

    public SimpleCommand<Document> Retry { get; }

    public SimpleCommand<Document> Open { get; }

    private Task AddAsync(string path)
    {
      var document = new Document(path, settingsRepository.GetSettings().DownloadFolder, TargetLanguage.LanguageKey, timeProvider.Now);
      Documents.Insert(0, document);
      return TranslateAsync(document);
    }

    private async Task TranslateAsync(Document document)
    {
      // A path that fails the check ends as Failed with the nonexistent-document kind, and no
      // request is sent.
      if (!document.IsValidFileName())
      {
        document.SetStatus(DocumentStatuses.Failed(Texts.document_not_found, DocumentErrorKind.NonexistingDocument));
        return;
      }

      try
      {
        // An ArgumentException raised here becomes a Failed status that carries its message.
        document.DetermineDownloadFileName();
      }
      catch (ArgumentException e)
      {
        document.SetStatus(DocumentStatuses.Failed(e.Message));
        return;
      }

      using (var cancellation = new CancellationTokenSource())
      {
        // The source is registered before the status becomes Translating, so Cancel can find it
        // for the whole translator call.
        cancellations[document] = cancellation;
        document.SetStatus(DocumentStatuses.Translating());
        try
        {
          var file = await documentTranslator.TranslateAsync(document, cancellation.Token);
          // Completion is published only after the document is marked done, so listeners see the
          // final status.
          document.SetDone(file);
          events.Publish(new DocumentTranslationCompleted(document));
        }
        catch (OperationCanceledException)
        {
          // Cancel has already marked the document.
        }
        catch (DocumentTranslationException e)
        {
          // The exception's message, such as the server's refusal text, becomes the failure the
          // document shows.
          document.SetStatus(DocumentStatuses.Failed(e.Message));
        }
        finally
        {
          // Removed before the using block disposes the source, so the map holds only sources that
          // have not been disposed.
          cancellations.Remove(document);
        }
      }
    }

    private void CancelExecute(Document document)
    {
      // When the document has no registered source, it is only marked.
      document.Cancel();
      if (cancellations.TryGetValue(document, out var cancellation))
      {
        cancellation.Cancel();
      }
    }

    public void Dispose()
    {
      // Ends the message subscription; running translations are not cancelled here.
      disposables.Dispose();
    }
  }
}
