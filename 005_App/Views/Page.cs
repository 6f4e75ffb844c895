/*
 * A page panel with a bold 14-point heading at the top of a scrolling, non-wrapping, top-down
 * flow, to which Add appends controls in call order.
 */
using System.Drawing;
using System.Windows.Forms;

namespace App.Views
{
    /// <summary>
    /// A page of the main window: a heading over a top-down flow of controls.
    /// </summary>
    public class Page : Panel
    {
        public Page(string heading)
        {
            Dock = DockStyle.Fill;
            Content = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true, Padding = new Padding(12) };
            Content.Controls.Add(new Label { Text = heading, AutoSize = true, Font = new Font(Font.FontFamily, 14f, FontStyle.Bold), Margin = new Padding(0, 0, 0, 12) });
            Controls.Add(Content);
        }

        public FlowLayoutPanel Content { get; }

        public T Add<T>(T control) where T : Control
        {
            // AutoSize is forced on even when the control was created with it off. Only a later
            // assignment on the returned control, as for the document list, keeps a fixed size.
            control.AutoSize = true;
            Content.Controls.Add(control);
            return control;
        }
    }
}
