/*
 * A WPF UserControl around richTextBox1 that reads and writes its content as plain text, forwards
 * its text-change events, and manages a spell-check context menu. OnWindowLoaded copies the
 * IsReadOnly field to the box, attaches a menu holding only "Add", and registers CustomDictionary
 * as a spelling dictionary unless it is "none". tb_ContextMenuOpening rebuilds that menu and
 * stores the misspelled word at the caret in _addWord. It also puts suggestions above "Add".
 * Clicking "Add" appends the stored word to the dictionary file and re-registers the first
 * dictionary so spell checking reloads it.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace IxdaRix
{
    public partial class WPFRichTextBox : UserControl
    {
        /// <summary>
        /// This field is read only in OnWindowLoaded. Changes made after that never reach
        /// richTextBox1.
        /// </summary>
        public bool IsReadOnly = false;

        public delegate void TextChangedDlgt(object sender, TextChangedEventArgs e);

        public event TextChangedDlgt textChanged;

        /// <summary>
        /// Set on each menu opening and read by m1_Click. It holds an empty string when the caret
        /// is not on a spelling error.
        /// </summary>
        private string _addWord;

        /// <summary>
        /// The value "none" makes OnWindowLoaded skip dictionary registration. Otherwise it must be
        /// a path that new Uri accepts, meaning an absolute one.
        /// </summary>
        string _customDictionary = "none";

        /// <summary>
        /// Rich text editor for QUAMERA using WPF
        /// </summary>
        public WPFRichTextBox()
        {
            InitializeComponent();
        }

        #region Custom properties

        public string CustomDictionary
        {
            get { return _customDictionary; }
            set { _customDictionary = value; }
        }

        #endregion

        #region Methods

        public string GetData()
        {
            // The range covers the whole document, so TextRange.Text returns all of the content as
            // plain text with its formatting dropped.
            TextRange textRange = new TextRange(
                // TextPointer to the start of content in the RichTextBox.
                richTextBox1.Document.ContentStart,
                // TextPointer to the end of content in the RichTextBox.
                richTextBox1.Document.ContentEnd
                );

            return textRange.Text;
        }

        public void SetData(string input)
        {
            TextRange textRange = new TextRange(
                // TextPointer to the start of content in the RichTextBox.
                richTextBox1.Document.ContentStart,
                // TextPointer to the end of content in the RichTextBox.
                richTextBox1.Document.ContentEnd
                );

            // A null input leaves the content untouched. Any other string, even an empty one,
            // replaces all content and formatting with plain text.
            if (input != null)
                textRange.Text = input;
            else
                return;
        }

        #endregion

        #region Events

        private void richTextBox1_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The null check skips raising when nothing is subscribed. Subscribers receive this
            // control as sender, not the inner RichTextBox.
            if (textChanged != null)
            {
                textChanged(this, e);
            }
        }

        private void OnWindowLoaded(object sender, RoutedEventArgs e)
        {
            richTextBox1.IsReadOnly = IsReadOnly;
            richTextBox1.ContextMenu = GetContextMenu();

            if (_customDictionary == "none")
                return;

            var customDictionaries = SpellCheck.GetCustomDictionaries(richTextBox1);
            customDictionaries.Add(new Uri(_customDictionary));
        }

        private void tb_ContextMenuOpening(Object sender, RoutedEventArgs e)
        {
            // The menu is rebuilt on every opening, so suggestion items inserted on an earlier
            // opening do not pile up.
            richTextBox1.ContextMenu = GetContextMenu();

            TextPointer caret = richTextBox1.CaretPosition;
            int index = 0;

            SpellingError error = richTextBox1.GetSpellingError(richTextBox1.CaretPosition);
            TextRange word = richTextBox1.GetSpellingErrorRange(richTextBox1.CaretPosition);

            _addWord = word != null ? word.Text : string.Empty;

            // Items are inserted from index 0 so they land above "Add". With two suggestions, the
            // order is: suggestion, suggestion, separator, Ignore All, separator, Add. With no
            // error at the caret, only "Add" is shown.
            if (error != null)
            {
                foreach (string replacement in error.Suggestions)
                {
                    MenuItem menuItem = new MenuItem();
                    menuItem.Header = replacement;
                    menuItem.FontWeight = FontWeights.Bold;
                    // With the suggestion as its parameter, CorrectSpellingError replaces the
                    // misspelled range at the caret with that text.
                    menuItem.Command = EditingCommands.CorrectSpellingError;
                    menuItem.CommandParameter = replacement;
                    menuItem.CommandTarget = richTextBox1;

                    richTextBox1.ContextMenu.Items.Insert(index, menuItem);
                    index++;
                }

                Separator separator = new Separator();
                richTextBox1.ContextMenu.Items.Insert(index, separator);

                // Increment the insertion point index to insert the 
                // "Ignore All" menu below the replacements and separator.
                index++;

                // Create and insert the "Ignore All" menu item.
                MenuItem ignoreAll = new MenuItem();
                ignoreAll.Header = "Ignore All";
                ignoreAll.Command = EditingCommands.IgnoreSpellingError;
                ignoreAll.CommandTarget = richTextBox1;
                richTextBox1.ContextMenu.Items.Insert(index, ignoreAll);

                // Increment the insertion point index to add a separator
                // below the replacements, separator and "Ignore All" item.
                index++;

                // Insert a separator between the spelling items
                // and the remaining menu items.
                Separator bottomSeparator = new Separator();
                richTextBox1.ContextMenu.Items.Insert(index, bottomSeparator);
            }
        }

        private ContextMenu GetContextMenu()
        {
            ContextMenu cm = new ContextMenu();
            MenuItem m1 = new MenuItem();

            m1.Header = "Add";
            m1.Click += m1_Click;

            //Add the MenuItem to the ContextMenu
            cm.Items.Add(m1);

            return cm;
        }

        void m1_Click(object sender, RoutedEventArgs e)
        {
            // The current field value is checked at click time. The value "none" or any path that
            // does not exist shows a message, and nothing is written.
            if (!File.Exists(_customDictionary))
            {
                System.Windows.MessageBox.Show("Custom dictionary not assigned");
                return;
            }

            try
            {
                // Append mode adds the word at the end of the file followed by CRLF, so the
                // dictionary file keeps one entry per line.
                using (FileStream fs = new FileStream(_customDictionary, FileMode.Append, FileAccess.Write))
                {
                    using (StreamWriter writer = new StreamWriter(fs))
                    {
                        writer.Write(_addWord + "\r\n");
                        writer.Close();
                    }

                    fs.Close();
                }

                //update custom dictionary
                var customDictionaries = SpellCheck.GetCustomDictionaries(richTextBox1);
                // Removing and re-adding the first registered dictionary Uri makes spell checking
                // reload it, so the added word stops being flagged. If no dictionary is
                // registered, the indexer throws and the catch below reports the failure.
                var uri = (Uri)customDictionaries[0];
                customDictionaries.Remove(uri);
                customDictionaries.Add(uri);
            }
            catch (Exception ex)
            {
                // Any I/O or reload failure ends here. The word may already have been written to
                // the file when the reload step fails.
                System.Windows.MessageBox.Show("Error updating custome dictionary:" + ex.Message);
            }
        }

        private void richTextBox1_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
        }
        #endregion
    }
}
