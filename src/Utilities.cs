/*
 * Helpers for the wizard UI: one trims text and XML-escapes it, and the other builds a named 76×24
 * button and adds it to a parent.
 */
using System;
using System.Security;
using System.Windows.Forms;

namespace Telterex.ModBuddy.ProjectWizards
{
    public static class Utilities
    {
        public static string CleanString(string text)
        {
            // For example, " A & B " becomes "A &amp; B". A null text throws.
            return SecurityElement.Escape(text.Trim());
        }

        public static Button AddButton(Control parent, string text, int left, int top, EventHandler click)
        {
            Button button = new Button();
            // The name equals the caption, so Controls.Find can locate a button by its caption.
            button.Name = text;
            button.Text = text;
            button.SetBounds(left, top, 76, 24);
            button.Click += click;
            parent.Controls.Add(button);
            return button;
        }
    }
}
