using TypedDataSets;

namespace InterestNet
{
    /// <summary>
    /// Refund back-off tool: the payment back-off listing for refunds (TC 840 and up, positive
    /// amounts) reversed by their reversal codes.
    /// </summary>
    public class AATRefBackOff : AATPayBackOff
    {
        public AATRefBackOff(IntNetCtrls IC) : base(IC) { }

        protected override bool IsOriginal(dsModule.TranscriptRow t)
        {
            return t.TranCD >= 840 && t.TranCD < 900 && t.TxnAMT > 0;
        }

        protected override string Title { get { return "Refund Back-Off Report"; } }
        protected override string Program { get { return "ref_backoff"; } }
    }
}
