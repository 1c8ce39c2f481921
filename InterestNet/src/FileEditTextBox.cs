namespace InterestNet
{
    /// <summary>
    /// The text box of the file information fields (file name, client and user details); its
    /// owners filter the keys typed into it.
    /// </summary>
    public class FileEditTextBox : System.Windows.Forms.TextBox
    {
    }
}
