/*
 * Bundles one file's typed datasets with its ID and path; every field is public and starts null or
 * zero, so callers fill only the ones they use, as RunSOLREP does with module, genaral and proc.
 */
namespace SolWin
{
    public class FileDataAndID
    {
        public TypedDataSets.dsGeneral genaral;
        public TypedDataSets.dsModule module;
        public TypedDataSets.dsProc proc;
        public TypedDataSets.CustInt CustIn;
        public int fileID;
        public TypedDataSets.dsPenEstPayCorp EstPayCorp;
        public TypedDataSets.dsPenEstPayInd EstPayInd;
        public TypedDataSets.dsPenFraud PenFraud;
        public TypedDataSets.dsPenFTD PenFTD;
        public TypedDataSets.dsPenFTFP PenFTFP;
        public TypedDataSets.dsQuickCalc QuickCalc;
        public TypedDataSets.dsAcctAnal AcctAnal;
        public string filePath;

        public FileDataAndID() { }
    }
}
