/*
 * Shows one hint window at a time and brings up the main window. Each hint gets a view model, a
 * window and a timer tied together. The timer, the window's own frame and a call to close all set
 * IsOpen to false. That single change disposes the timer and the view model and closes the window.
 * MainWindow and CreateHint are set after construction and must be set before any display call.
 */
using System;
using System.Windows.Forms;
using App.Views;
using Presentation.Contracts.Interfaces;
using Presentation.Hint;
using Repository.Contracts.Interfaces;
using Service.Contracts.Interfaces;

namespace App
{
    /// <summary>
    /// Shows the hint and the main window.
    /// </summary>
    public sealed class DisplayWindows : IDisplayWindows
    {
        private readonly ISettingsRepository settingsRepository;
        private HintViewModel currentHint;

        public DisplayWindows(ISettingsRepository settingsRepository)
        {
            this.settingsRepository = settingsRepository;
        }

        /// <summary>
        /// Set once the main window exists.
        /// </summary>
        public MainForm MainWindow { get; set; }

        /// <summary>
        /// Makes the view model of a hint for a request.
        /// </summary>
        public Func<ITranslationRequest, HintViewModel> CreateHint { get; set; }

        public ITranslationRequestView CurrentHint => currentHint;

        public void DisplayHint(ITranslationRequest translationRequest)
        {
            // Closing the previous hint first keeps only one open; its own handler then disposes
            // of it.
            CloseHint();
            var viewModel = CreateHint(translationRequest);
            var window = new HintWindow(viewModel);
            // HintDisplayTime is taken as the interval in milliseconds, cast to int.
            var timer = new Timer { Interval = (int)settingsRepository.GetSettings().HintDisplayTime };
            timer.Tick += (sender, e) => viewModel.IsOpen = false;
            // Tells the close handler whether the window is already closing, so it is not closed a
            // second time.
            var isWindowClosed = false;
            // Closed through its own frame, the hint is no longer open either.
            window.FormClosed += (sender, e) =>
            {
                isWindowClosed = true;
                viewModel.IsOpen = false;
            };
            viewModel.PropertyChanged += (sender, e) =>
            {
                // Reacts only to IsOpen turning false; setting it true below passes through.
                if (e.PropertyName == nameof(HintViewModel.IsOpen) && !viewModel.IsOpen)
                {
                    timer.Dispose();
                    viewModel.Dispose();
                    if (!isWindowClosed)
                    {
                        // Closed after the click that closed it has been handled.
                        window.BeginInvoke(new Action(window.Close));
                    }
                }
            };

            // Recorded before opening, so CloseHint reaches this hint from now on.
            currentHint = viewModel;
            viewModel.IsOpen = true;
            window.Show();
            // Started last, so the display time counts from when the window is shown.
            timer.Start();
        }

        public void CloseHint()
        {
            if (currentHint != null)
            {
                currentHint.IsOpen = false;
            }
        }

        public void DisplayMainWindow(bool focus)
        {
            MainWindow.ShowTranslator();
            MainWindow.Show();
            // Show alone does not restore a minimized window.
            if (MainWindow.WindowState == FormWindowState.Minimized)
            {
                MainWindow.WindowState = FormWindowState.Normal;
            }

            if (focus)
            {
                MainWindow.Activate();
            }
        }

        /// <summary>
        /// Hidden rather than closed, so the same form can be shown again.
        /// </summary>
        public void CloseMainWindow() => MainWindow.Hide();
    }
}
