/*
 * Helpers that join WinForms controls to view models. Each one applies the current state once and
 * then follows change events, on both sides wherever input flows back. Properties are found by
 * name through reflection. Commands run on click and set the control's Enabled from CanExecute. No
 * handler added here is ever removed.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Input;

namespace App.Views
{
    /// <summary>
    /// Joins controls to view model properties and commands.
    /// </summary>
    internal static class Bind
    {
        /// <summary>
        /// Applies now and again whenever the property changes.
        /// </summary>
        public static void OnChange(INotifyPropertyChanged source, string propertyName, Action apply)
        {
            apply();
            source.PropertyChanged += (sender, e) =>
            {
                // A null or empty property name in PropertyChanged means all properties changed,
                // so it also triggers apply.
                if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == propertyName)
                {
                    apply();
                }
            };
        }

        /// <summary>
        /// Two-way binding of a check box to a bool property.
        /// </summary>
        public static void TwoWay(CheckBox box, INotifyPropertyChanged source, string propertyName)
        {
            var property = source.GetType().GetProperty(propertyName);
            OnChange(source, propertyName, () => box.Checked = (bool)property.GetValue(source));
            box.CheckedChanged += (sender, e) =>
            {
                // Writing only on a difference stops the two sides echoing each other, since the
                // property change sets Checked back to the same value.
                if ((bool)property.GetValue(source) != box.Checked)
                {
                    property.SetValue(source, box.Checked);
                }
            };
        }

        /// <summary>
        /// Two-way binding of a text box to a string property.
        /// </summary>
        public static void TwoWay(TextBox box, INotifyPropertyChanged source, string propertyName)
        {
            var property = source.GetType().GetProperty(propertyName);
            OnChange(source, propertyName, () =>
            {
                // A null string shows as empty, and Text is assigned only when it differs, so the
                // model update made while typing does not set the box again.
                var value = (string)property.GetValue(source) ?? string.Empty;
                if (box.Text != value)
                {
                    box.Text = value;
                }
            });
            box.TextChanged += (sender, e) =>
            {
                // Null on the source side counts as empty, so an empty box does not overwrite a
                // null property.
                if (((string)property.GetValue(source) ?? string.Empty) != box.Text)
                {
                    property.SetValue(source, box.Text);
                }
            };
        }

        /// <summary>
        /// Shows the items of an observable collection in a list box and follows its changes.
        /// </summary>
        public static void Items(ListBox box, IEnumerable items)
        {
            // Items are shown by their DisplayName property. The collection must also implement
            // INotifyCollectionChanged, or the cast below throws.
            box.DisplayMember = "DisplayName";
            void Fill()
            {
                // Every collection change rebuilds the whole list rather than applying the change,
                // so the current selection is lost.
                box.Items.Clear();
                foreach (var item in items)
                {
                    box.Items.Add(item);
                }
            }

            Fill();
            ((INotifyCollectionChanged)items).CollectionChanged += (sender, e) => Fill();
        }

        public static ToolStripMenuItem Command(ToolStripMenuItem item, ICommand command)
        {
            item.Click += (sender, e) => command.Execute(null);
            FollowCanExecute(command, null, enabled => item.Enabled = enabled);
            return item;
        }

        /// <summary>
        /// Click passes whatever the parameter function returns at that moment, or null without
        /// one. The control is returned so the call can wrap a new control inline.
        /// </summary>
        public static T Command<T>(T control, ICommand command, Func<object> parameter = null) where T : Control
        {
            control.Click += (sender, e) => command.Execute(parameter?.Invoke());
            FollowCanExecute(command, parameter, enabled => control.Enabled = enabled);
            return control;
        }

        /// <summary>
        /// Enabled is set from CanExecute now and on each CanExecuteChanged, evaluating the
        /// parameter afresh every time.
        /// </summary>
        private static void FollowCanExecute(ICommand command, Func<object> parameter, Action<bool> setEnabled)
        {
            setEnabled(command.CanExecute(parameter?.Invoke()));
            command.CanExecuteChanged += (sender, e) => setEnabled(command.CanExecute(parameter?.Invoke()));
        }
    }
}
