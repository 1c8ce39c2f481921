using System;

namespace GALDANEX
{
    public class OCR
    {
        /// <summary>
        /// Stays null until Load is called, and the Text setter compares against it.
        /// </summary>
        private string _text;

        /// <summary>
        /// Called when the text changes.
        /// </summary>
        public event TextChangedDlgt textChanged;

        /// <summary>
        /// Loads the specified initial text data.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <remarks>This method also sets the current text.</remarks>
        public void Load(string text)
        {
            // Sets the text without raising textChanged, so loading initial data never counts as a
            // change.
            _text = text;
        }

        /// <summary>
        /// Gets or sets the current text.
        /// </summary>
        public string Text
        {
            get { return _text; }
            set
            {
                // The event fires before _text is updated, so a handler reading Text still sees
                // the old value.
                if (!string.Equals(_text, value))
                {
                    if (textChanged != null)
                        textChanged();
                }
                // Assigned whether or not the value differed, so setting an equal string is a
                // silent no-op.
                _text = value;
            }
        }

        #region Nested Types

        /// <summary>
        /// Represents a delegate that is called whenever the text changes.
        /// </summary>
        public delegate void TextChangedDlgt();

        #endregion

    }
}
