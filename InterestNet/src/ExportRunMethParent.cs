namespace InterestNet
{
    /// <summary>
    /// Parent screen slot for exporting run methods. IntNetCtrls keeps a field of this type;
    /// no menu entry opens it.
    /// </summary>
    public class ExportRunMethParent : ControlTemplate
    {
    }
}
