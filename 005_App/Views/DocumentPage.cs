/*
 * Builds the document translation page: a language drop-down written straight into the view model,
 * a four-column document list, and cancel, retry and open buttons that all receive the selected
 * document as their command parameter. The list is rebuilt whenever the Documents collection
 * changes or a document added to it raises PropertyChanged. The previous selection is kept, and
 * each command is then re-asked whether it can run. A ChooseFileToTranslate event opens a file
 * picker and republishes the chosen path as FileDropped.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Domain.DocumentTranslation;
using Domain.Messages;
using Library.Events;
using Localization.Views;
using Presentation.CopyTranslator;
using Presentation.Pages;

namespace App.Views
{
    /// <summary>
    /// The document translation page: the target language, the documents and their actions.
    /// </summary>
    public sealed class DocumentPage : Page
    {
        /// <summary>
        /// Single selection means Selected yields at most one document. HideSelection false keeps
        /// the row highlighted while a button has focus.
        /// </summary>
        private readonly ListView list = new ListView { View = View.Details, FullRowSelect = true, HideSelection = false, MultiSelect = false, Width = 760, Height = 260 };

        public DocumentPage(DocumentTranslationViewModel viewModel, IEventAggregator events) : base(Texts.page_translate_document)
        {
            Add(new Label { Text = Texts.document_language });
            var language = Add(new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = nameof(DisplayCultureInfo.DisplayName), AutoSize = false, Width = 200 });
            language.Items.AddRange(viewModel.TargetLanguages.ToArray<object>());
            language.SelectedItem = viewModel.TargetLanguage;
            language.SelectedIndexChanged += (sender, e) => viewModel.TargetLanguage = (DisplayCultureInfo)language.SelectedItem;

            list.Columns.Add(Texts.document_name, 260);
            list.Columns.Add(Texts.document_language, 90);
            list.Columns.Add(Texts.document_status, 100);
            list.Columns.Add(Texts.document_error, 300);
            Add(list).AutoSize = false;

            var buttons = Add(new FlowLayoutPanel());
            var commands = new[] { viewModel.Cancel, viewModel.Retry, viewModel.Open };
            var names = new[] { Texts.document_cancel, Texts.document_retry, Texts.document_open };
            for (var i = 0; i < commands.Length; i++)
            {
                // The lambda reads Selected at call time, so each click and each CanExecute check
                // sees the current row, or null when none is selected.
                buttons.Controls.Add(Bind.Command(new Button { Text = names[i], AutoSize = true }, commands[i], () => Selected));
            }

            void Refresh()
            {
                // Read before Clear drops the selection; rows are matched back by reference to
                // restore it.
                var selected = Selected;
                list.Items.Clear();
                foreach (var document in viewModel.Documents)
                {
                    // The status text is the resource named document_status_ plus the status
                    // value. A missing resource gives null and an empty column.
                    var status = Texts.ResourceManager.GetString("document_status_" + document.Status.Status);
                    list.Items.Add(new ListViewItem(new[] { document.DisplayName, document.TargetLanguage.ToUpperInvariant(), status, document.ErrorDetails ?? string.Empty })
                    {
                        Tag = document,
                        Selected = document == selected,
                    });
                }

                foreach (var command in commands)
                {
                    command.RaiseCanExecuteChanged();
                }
            }

            PropertyChangedEventHandler changed = (sender, e) => Refresh();
            viewModel.Documents.CollectionChanged += (sender, e) =>
            {
                // NewItems is null for changes such as a reset or removal, which the empty array
                // turns into no subscriptions.
                foreach (Document document in e.NewItems ?? new Document[0])
                {
                    document.PropertyChanged += changed;
                }

                Refresh();
            };
            // A new row changes only the commands' parameter, so their enabled state is rechecked.
            list.SelectedIndexChanged += (sender, e) => Array.ForEach(commands, command => command.RaiseCanExecuteChanged());

            events.Observe<ChooseFileToTranslate>().Subscribe(_ =>
            {
                using (var chooser = new OpenFileDialog { Title = Texts.document_choose_file })
                {
                    if (chooser.ShowDialog() == DialogResult.OK)
                    {
                        events.Publish(new FileDropped(chooser.FileName));
                    }
                }
            });
        }

        private Document Selected => list.SelectedItems.Count == 0 ? null : (Document)list.SelectedItems[0].Tag;
    }
}
