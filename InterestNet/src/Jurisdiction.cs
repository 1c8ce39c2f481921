namespace InterestNet
{
    /// <summary>
    /// Jurisdiction codes (JurisDef.JurCD) the transaction grid tests. The code tested is 1, the
    /// jurisdiction whose modules may use the IRS transaction code list (TCList 0), as the same
    /// tests in SingleModuleCtrl.TransGrid.cs write it.
    /// </summary>
    public enum Jurisdiction
    {
        Ontario = 1
    }
}
