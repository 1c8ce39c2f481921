namespace GALDANEX
{
    /// <summary>
    /// The window App.UserProgress keeps a reference for; nothing opens it.
    /// </summary>
    class TestForm : System.Windows.Forms.Form
    {
    }
}
