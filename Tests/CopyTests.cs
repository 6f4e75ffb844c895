/*
 * Drives the real copy path end to end: the test class itself stands in for the keyboard, the
 * active-window source, the window display, the translator and the text writer, so every outward
 * effect lands as a string in calls. Press moves the shared fake clock forward and then raises
 * KeyPressed, so the hotkey and copy detectors judge the gap between presses by that clock.
 * DoublePress also raises TranslationReady, as the translator would. The view models read the same
 * Settings instance, so a test changes their behaviour by setting it before pressing.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Domain.Configuration;
using Library.Events;
using Presentation.Browser;
using Presentation.Contracts.Interfaces;
using Presentation.Hint;
using Service.Contracts.Data;
using Service.Contracts.Interfaces;
using Service.Copy;
using Service.Settings;
using Xunit;

namespace Tests
{
    public class CopyTests : IDisposable, IKeyboard, IActiveWindowListener, IDisplayWindows, ITranslator, ITranslatorBridge, ITextWriter
    {
        /// <summary>
        /// Each test instance gets its own temp folder, so the settings file the repository writes
        /// never leaks into another test; Dispose deletes the folder.
        /// </summary>
        private readonly string folder = System.IO.Directory.CreateTempSubdirectory().FullName;
        private readonly Clock clock = new Clock();
        /// <summary>
        /// Every press reports this process as its source, and the paste entry later names it.
        /// </summary>
        private readonly int process = Environment.ProcessId;
        /// <summary>
        /// Ordered record of outward effects; most assertions compare it whole.
        /// </summary>
        private readonly List<string> calls = new List<string>();
        private readonly Settings settings;
        private readonly HotkeyDetector hotkeyDetector;
        private readonly WebViewViewModel webView;
        private HintViewModel hint;
        /// <summary>
        /// Last value handed to SetApplyButtonStatusAsync, which is whether the insert button is
        /// enabled.
        /// </summary>
        private bool insertEnabled;
        /// <summary>
        /// Return value of the fake Paste; set to false to simulate a paste that did not land.
        /// </summary>
        private bool pasteWorks = true;

        public CopyTests()
        {
            var events = new EventAggregator();
            var repository = new SettingsRepository(events, clock, folder);
            settings = repository.GetSettings();
            hotkeyDetector = new HotkeyDetector(settings, this);
            var handler = new TranslationRequestHandler(this, this);
            // Hints are built per request, because HintViewModel needs the request that
            // DisplayHint receives.
            CreateHint = request => new HintViewModel(repository, hotkeyDetector, events,
                new HintSettingsViewModel(repository, this, null, request.ProcessInfo), handler, request);
            webView = new WebViewViewModel(this, events, this, this, handler, this, new Recorder());
            // The detector is not stored; its effects are seen only through the calls it causes on
            // this object.
            _ = new CopyDetector(hotkeyDetector, settings, handler, clock);
        }

        private Func<ITranslationRequest, HintViewModel> CreateHint { get; }

        public void Dispose() => System.IO.Directory.Delete(folder, true);

        /// <summary>
        /// The defaults describe a Ctrl+C press 300 ms after the previous one. The clock moves
        /// first, so the detector sees the new time when the press arrives.
        /// </summary>
        private void Press(string text, Key key = Key.C, ModifierKey modifiers = ModifierKey.Control, double afterMilliseconds = 300)
        {
            clock.Now = clock.Now.AddMilliseconds(afterMilliseconds);
            KeyPressed?.Invoke(this, new KeyPress(key, modifiers, process, text));
        }

        private void DoublePress(string text)
        {
            // The 1000 ms lead separates this pair from any earlier press, and the following 300
            // ms gap makes the two count as one double press.
            Press(text, afterMilliseconds: 1000);
            Press(text);
            // Stands in for the translator's ready signal after the double press.
            TranslationReady?.Invoke(this, EventArgs.Empty);
        }

        [Fact]
        public void DoublePressReachesTheTranslatorWithTheText()
        {
            DoublePress("Good morning");

            Assert.Equal(new[] { "translate Good morning", "main window" }, calls);
            Assert.True(insertEnabled);
        }

        [Fact]
        public void HintTranslateReachesTheTranslator()
        {
            settings.IsHintVisible = true;
            Press("Hello");
            // A single press with hints on only shows the hint. Translation starts when the hint's
            // Translate command runs, and that command also closes the hint.
            Assert.Equal(new[] { "hint Hello" }, calls);

            hint.Translate.Execute(null);

            Assert.Equal(new[] { "hint Hello", "translate Hello", "main window" }, calls);
            Assert.False(hint.IsOpen);
        }

        [Theory]
        [InlineData("paused", "")]
        [InlineData("deactivated", "")]
        [InlineData("excluded", "")]
        [InlineData("other shortcut", "")]
        [InlineData("hint off", "translate Text|main window")]
        [InlineData("quick translation off", "hint Text")]
        [InlineData("presses too far apart", "hint Text|hint Text")]
        public void TwoPressesHandOnOnlyWhatTheSettingsAllow(string rule, string expected)
        {
            // Every rule except "hint off" keeps the hint visible, so the first press shows "hint
            // Text" unless detection is blocked altogether.
            settings.IsHintVisible = rule != "hint off";
            switch (rule)
            {
                case "paused": settings.PauseOneHour(); break;
                case "deactivated": settings.DeactivateUntilRestart(); break;
                case "excluded": settings.AddProcessToBlacklist(new ProcessInfo(process)); break;
                case "quick translation off": settings.IsDirectTranslationActive = false; break;
                // Only K now counts as the shortcut, so the Ctrl+C presses are ignored entirely.
                case "other shortcut": hotkeyDetector.Key = Key.K; break;
            }

            Press("Text", afterMilliseconds: 1000);
            // The presses come 1000 ms and then 300 or 600 ms apart. A 300 ms gap counts as a
            // double press, while 600 ms gives two separate hints.
            Press("Text", afterMilliseconds: rule == "presses too far apart" ? 600 : 300);

            Assert.Equal(expected, string.Join("|", calls));
        }

        [Fact]
        public void InsertIsRefusedAfterTheFocusMovedToAnotherProgram()
        {
            DoublePress("Good morning");

            // A window change raised after the double press makes the insert unavailable, and the
            // paste below is refused.
            ActiveWindowChanged?.Invoke(this, new ActiveWindow(new IntPtr(1), 1, false));
            webView.Paste(new TranslatedText("[DE] Good morning"));

            Assert.False(insertEnabled);
            Assert.DoesNotContain("paste [DE] Good morning", calls);
        }

        [Fact]
        public void InsertClosesTheMainWindowOnlyWhenThePasteWorked()
        {
            DoublePress("Good morning");
            // A failed paste leaves the main window open. The next paste succeeds, records the
            // target process and then closes the window as its final call.
            pasteWorks = false;
            webView.Paste(new TranslatedText("[DE] Good morning"));
            Assert.DoesNotContain("close main window", calls);

            pasteWorks = true;
            webView.Paste(new TranslatedText("[DE] Good morning"));
            Assert.Equal("close main window", calls[^1]);
            Assert.Contains($"paste [DE] Good morning into {process}", calls);
        }

        public event EventHandler<KeyPress> KeyPressed;

        public event EventHandler<ActiveWindow> ActiveWindowChanged;

        public event EventHandler TranslationReady;

        public event EventHandler TranslationRequested;

        public bool SendPaste(int processId) => true;

        /// <summary>
        /// The hint created by the last DisplayHint call, or null before any.
        /// </summary>
        public ITranslationRequestView CurrentHint => hint;

        public void DisplayHint(ITranslationRequest translationRequest)
        {
            hint = CreateHint(translationRequest);
            hint.IsOpen = true;
            calls.Add("hint " + translationRequest.Text);
        }

        public void CloseHint() => hint.IsOpen = false;

        public void DisplayMainWindow(bool focus) => calls.Add("main window");

        public void CloseMainWindow() => calls.Add("close main window");

        public void SetTextToTranslate(ITranslationRequest translationRequest) => calls.Add("translate " + translationRequest.Text);

        /// <summary>
        /// Records the state instead of driving a browser and completes at once.
        /// </summary>
        public Task SetApplyButtonStatusAsync(bool isEnabled)
        {
            insertEnabled = isEnabled;
            return Task.CompletedTask;
        }

        public void WriteToClipboard(TranslatedText translatedText, ITranslationRequest translationRequest) => calls.Add("clipboard " + translatedText.Text);

        public bool Paste(TranslatedText translatedText, ITranslationRequest translationRequest)
        {
            calls.Add($"paste {translatedText.Text} into {translationRequest.SourceProcessId}");
            return pasteWorks;
        }
    }
}
