/*
 * Finds, finds again and replaces text in a RichTextBox, and keeps recent search and replacement
 * strings for the dialog's combo boxes. FindNext searches forward from the end of the current
 * selection. It brings the match into view through PositionTextLine and GetLineHeight, and on a
 * miss asks through ShowNoMoreOccurences whether to restart at the top. SearchAndReplace either
 * replaces one match and then calls FindNext, or replaces every match from the start of the text.
 * The history lists live on the instance, so they carry across calls and are copied into the combo
 * boxes after each operation.
 */
using System.Data;
using System.Windows.Forms;
using System.Drawing;


namespace GALDANEX
{
    public class cFindAndReplace
    {
        /// <summary>
        /// Most recent term first, each distinct string at most once (exact, case-sensitive
        /// comparison); shared by every FindNext and SearchAndReplace call on this instance.
        /// </summary>
        private System.Collections.ArrayList PastSearches;
        private System.Collections.ArrayList PastReplaces;
        public cFindAndReplace()
        {
            PastSearches = new System.Collections.ArrayList();
            PastReplaces = new System.Collections.ArrayList();
        }

        /// <summary>
        /// Returns true only when a miss led the user to choose Yes to restart from the top; a
        /// found match, an empty search text or a No answer all return false.
        /// </summary>
        public bool FindNext(RichTextBox RTB, ComboBox SearchTextCombo, RichTextBoxFinds Options)
        {
            bool llreturn = false;
            if (SearchTextCombo.Text == "")
                return llreturn;

            AddToPastSearchList(SearchTextCombo.Text);

            // Collapsing the selection to its end makes a repeated call start after the current
            // match instead of finding the same one again.
            RTB.Select(RTB.SelectionStart + RTB.SelectionLength, 0);
            RTB.Focus();
            
            int Loc = RTB.SelectionStart;
            if (Loc > -1)
            {
                int Found = RTB.Find(SearchTextCombo.Text, Loc, Options);
                if (Found > -1)
                {
                    // Find has already selected the match, so this is the match's line;
                    // PositionTextLine moves the caret to scroll, which is why the selection is
                    // set back to the match afterwards.
                    PositionTextLine(RTB, RTB.GetLineFromCharIndex(RTB.SelectionStart));
                    RTB.SelectionStart = Found;
                    RTB.SelectionLength = SearchTextCombo.Text.Length;
                }
                else
                {
                    llreturn = ShowNoMoreOccurences(SearchTextCombo.Text, RTB);
                    if (llreturn)
                    {
                        // Moving the caret to 0 and calling itself restarts the search from the
                        // top; the recursive call does its own combo update and, if the text is
                        // still absent, asks the user again.
                        RTB.Select(0, 0);
                        FindNext(RTB, SearchTextCombo, Options);
                    }
                }
            }
            else
            {
                llreturn = ShowNoMoreOccurences(SearchTextCombo.Text, RTB);
                if (llreturn)
                {
                    RTB.Select(0, 0);
                    FindNext(RTB, SearchTextCombo, Options);
                }
            }

            UpDateComboFromSearchList(SearchTextCombo);
            return llreturn;
        }

        public void UpDateComboFromSearchList(ComboBox SearchTextCombo)
        {
            SearchTextCombo.Items.Clear();
            foreach (string ComboText in PastSearches)
            {
                SearchTextCombo.Items.Add(ComboText);
            }
        }

        public void UpDateComboFromReplaceList(ComboBox SearchTextCombo)
        {
            SearchTextCombo.Items.Clear();
            foreach (string ComboText in PastReplaces)
            {
                SearchTextCombo.Items.Add(ComboText);
            }
        }

        public void AddToPastSearchList(string ComboText)
        {
            bool llalreadyListed = false;

            // Scans the whole list without stopping early; a term already listed keeps its old
            // position rather than moving to the front.
            foreach (string oldComboItem in PastSearches)
            {
                if (ComboText == oldComboItem)
                    llalreadyListed = true;
            }


            if (llalreadyListed == false)
                PastSearches.Insert(0, ComboText);
        }

        public void AddToPastReplaceList(string ComboText)
        {
            bool llalreadyListed = false;

            foreach (string oldComboItem in PastReplaces)
            {
                if (ComboText == oldComboItem)
                    llalreadyListed = true;
            }


            if (llalreadyListed == false)
                PastReplaces.Insert(0, ComboText);

        }

        public void PositionTextLine(RichTextBox rtb, int n1)
        {
            int RowHeight = GetLineHeight(rtb, n1);
            double dbltemp = rtb.Bottom - rtb.Top;
            int n5 = rtb.GetFirstCharIndexFromLine(n1);
            Point cursor = rtb.GetPositionFromCharIndex(n5);

            // A RowHeight of 0 or less from GetLineHeight gives no offset, so line n1 itself is
            // used.
            int n4 = RowHeight > 0 ? (int)(dbltemp * 0.5) / RowHeight : 0;
            int n6 = rtb.GetFirstCharIndexFromLine((n1 - n4) < 0 ? 0 : (n1 - n4));
            rtb.SelectionLength = 0;
            rtb.SelectionStart = n6;
            rtb.ScrollToCaret();
        }

        /// <summary>
        /// Measures a line's height as the vertical distance between the first characters of line
        /// n1 and line n1 + 1; any exception gives 0, which PositionTextLine treats as no offset.
        /// </summary>
        public int GetLineHeight(RichTextBox rtb, int n1)
        {
            int n2, n3, n5, n6;
            try
            {
                n2 = rtb.GetFirstCharIndexFromLine(n1);
                n3 = rtb.GetFirstCharIndexFromLine(n1 + 1);
                Point p1 = rtb.GetPositionFromCharIndex(n3);
                n5 = p1.Y - rtb.GetPositionFromCharIndex(n2).Y;
                n6 = n5;
            }
            catch
            {
                n6 = 0;
            }
            return n6;
        }

        /// <summary>
        /// True only for the Yes button; the dialog is owned by the given window.
        /// </summary>
        public bool ShowNoMoreOccurences(string SearchText, IWin32Window Owner)
        {
            DialogResult AskResult = MessageBox.Show(Owner, "No more occurrences of \"" + SearchText + "\".  \nWould you like to continue from the beginning of the document?", "GALDANEX", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
            if (AskResult == DialogResult.Yes)
                return true;

            return false;
        }

        public void SearchAndReplace(RichTextBox RTB, ComboBox CBSearchText, ComboBox CBReplaceText, bool ReplaceAll, RichTextBoxFinds Options)
        {
            bool llYes;
            llYes = true;
            int Loc = RTB.SelectionStart;
            int SearchStart = -1;
            int Count = 0;

            AddToPastSearchList(CBSearchText.Text);

            if (ReplaceAll == false)
            {  //only one replace
                // Find starts at the caret and selects the match, so SelectionLength below is the
                // matched length and assigning SelectedText overwrites exactly that match.
                SearchStart = RTB.Find(CBSearchText.Text, Loc, Options);

                // Find returns -1 when nothing matched, so this is the test for a
                // hit.
                if (SearchStart > -1)
                {
                    int SearchLength = RTB.SelectionLength;

                    RTB.SelectedText = CBReplaceText.Text;

                    // The caret goes to the old match start plus the matched length, and FindNext
                    // then searches onward from there and selects the next occurrence.
                    RTB.SelectionStart = SearchStart + SearchLength;

                    FindNext(RTB, CBSearchText, Options);
                }
                else
                {
                    MessageBox.Show("Text Not Found");

                }
            }
            else if (ReplaceAll == llYes)
            {   //Replace All
                // Replace All always starts at the beginning of the text, whatever the caret
                // position.
                Loc = 0;

                for (Loc = 0; Loc < (RTB.TextLength); Loc++)
                {
                    {
                        SearchStart = RTB.Find(CBSearchText.Text, Loc, Options);
                        if (SearchStart > -1)
                        {
                            int SearchLength = RTB.SelectionLength;
                            // Replacing cat with dog at a match at 4 sets Loc to 4 + 3 - 1 = 6
                            // below, so the next Find starts at 7, just past the inserted word.
                            RTB.SelectedText = CBReplaceText.Text;
                            // The loop's Loc++ then moves to the first character after the
                            // inserted text before the next search.
                            Loc = SearchStart + CBReplaceText.Text.Length - 1;
                            Count = Count + 1;
                        }
                        else
                        {
                            MessageBox.Show(Count.ToString() + " occurrence(s) replaced.");
                            break;
                        }
                    }
                }
            }

            // Both combos are rebuilt so their drop-down lists show the stored history after the
            // edit.
            UpDateComboFromSearchList(CBSearchText);
            UpDateComboFromReplaceList(CBReplaceText);
        }

    }
}
