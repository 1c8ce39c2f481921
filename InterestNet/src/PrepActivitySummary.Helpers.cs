/*
 * Builds label text for the activity summary report. GetXRef finds a related move in _move, looks
 * up its module row and formats a cross-reference line with the masked ID, tax type, description
 * and period. SetFactCDnIntFact turns a fact code into a label whose style depends on Rep03, using
 * InList for the check.
 */
namespace InterestNet
{
    using System;
    using System.Linq;

    using ReportingUtils;

    public partial class PrepActivitySummary : IDisposable
    {
        #region helpers
        private string GetXRef(int moveNo, double movePct)
        {
            int xrefModNo = 0x0;
            double temp;

            // Takes the first row whose MoveID has the same whole part as moveNo but a different
            // fraction; e.g. moveNo 3 with movePct 0.1 matches MoveID 3.2. With no match,
            // xrefModNo stays 0.
            foreach (TypedDataSets.RunCompsOut.Moves9Row tm in _move)
            {
                temp = tm.MoveID - Math.Truncate(tm.MoveID);
                if (Math.Truncate(tm.MoveID) == moveNo &&
                    temp != movePct)
                {
                    xrefModNo = tm.ModNo;
                    break;
                }
            }

            TypedDataSets.dsModule.ModuleRow preModuleRow = _IC.DMIModule.Module.FindByModNo(xrefModNo);
            if (preModuleRow == null)
                return "";
            // Tax type and description each carry a trailing space so the parts join cleanly; a
            // missing one adds nothing.
            string taxType = _ind.StaticINData.TaxType.FindByTaxType(preModuleRow.TaxType) != null ? " " + _ind.StaticINData.TaxType.FindByTaxType(preModuleRow.TaxType).sDesc +
                " " : "";
            string moduleDescription = preModuleRow.ModDesc.Length == 0 ? "" : preModuleRow.ModDesc +
                " ";

            // The month is padded to two digits, so year 2020 and month 3 end as "202003".
            return $"XREF: {DataUtil.MaskTin(preModuleRow.IDNo)}{taxType}{moduleDescription}{preModuleRow.TaxYear.ToString()}{preModuleRow.TaxMonth.ToString().PadLeft(2, '0') }";

        }
        private string SetFactCDnIntFact(int FactCD, int Rep03)
        {
            // Rep03 of 1 or 2 gives long labels, and any other value gives short labels with a
            // leading space. Code 7 or an unlisted code returns "".
            if (InList(Rep03, new int[] { 1, 2 }))
            {
                if (FactCD == 1)
                    return ("Underpay");
                if (FactCD == 2)
                    return ("Underpay LCU");
                if (FactCD == 3)
                    return ("Overpay");
                if (FactCD == 4)
                    return ("Overpay GATT");
                if (FactCD == 5)
                    return ("Motivated");
                if (FactCD == 6)
                    return ("Motivated LCU");
                if (FactCD == 8)
                    return ("Super GATT");
                return ("");
            }
            if (FactCD == 1)
                return (" Under");
            if (FactCD == 2)
                return (" Under LCU");
            if (FactCD == 3)
                return (" Over");
            if (FactCD == 4)
                return (" GATT");
            if (FactCD == 5)
                return (" Mot");
            if (FactCD == 6)
                return (" Mot LCU");
            if (FactCD == 8)
                return (" Super GATT");
            return ("");
        }
        private bool InList(int item, int[] list)
        {
            return list.Contains(item);
        }

        #endregion
    }
}
