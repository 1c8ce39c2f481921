namespace InterestNet
{
    public sealed partial class EstimatedPaySpreadProcessing
    {
        public void sprdPart2Change(int row, int col)
        {
            int x;
            double amt;
            double WorkingTaxAmt;
            double Tot;

            if (_penNo == 101001)
            {
                switch (col)
                {
                    case 3:
                    case 5:

                        if (!InList(row, new int[] {0, 1, 2, 3}) && row <= 4)
                        {
                            return;
                        }

                        amt = GetCellDouble(_estPayForm.sprPart2_Sheet1.Cells[row, col].Value);
                        if (row == 0 && col == 5)
                        {
                            _penEstCompCalc.CurrentTax = amt;
                        }
                        else if (row == 1 && col == 3)
                        {
                            _penEstCompCalc.PHCTax = amt * -1;
                        }
                        else if (_formYear >= 1991 && row == 2 && col == 3 || _formYear <= 1986 && row == 3 && col == 3)
                        {
                            _penEstCompCalc.OtherCredit = amt * -1;
                        }
                        else if (_formYear >= 1991 && row == 3 && col == 3 || ((DataUtil.Between(_formYear, 1987, 1990) && row == 2 && col == 3) || _formYear <= 1986 && row == 2 && col == 3))
                        {
                            _penEstCompCalc.OverFuelAMT = amt * -1;
                            if (_penEstCompCalc.OverrideFuel == 0)
                            {
                                _penEstCompCalc.OverrideFuel = 1;
                            }

                            foreach (var tr in ((System.Data.DataTable)_IC.DMIPenEstPayCorp.PenEstCorpFuel).Select("ModNo=" + _modNo))
                            {
                                var temp_loopVariable = (TypedDataSets.dsPenEstPayCorp.PenEstCorpFuelRow)tr;
                                temp_loopVariable.Delete();
                            }
                        }
                        else if (row > 4 && col == 5)
                        {
                            _penEstCompCalc.PriorTax = amt;
                        }

                        LoadPart2Grid();
                        LoadPart2InstallmentGrid();
                        _estPayForm.SaveEnabled = true;
                        _estPayForm.CancelEnabled = true;
                        break;
                }
            }
            else
            {
                    switch (col)
                    {
                        case 3:
                        case 5:
                            amt = GetCellDouble(_estPayForm.sprPart2_Sheet1.Cells[row, col].Value);
                            WorkingTaxAmt = amt;

                            if (_formYear >= 2003)
                            {
                                if (row == 0 && col == 5)
                                {
                                    _penEstIndCalc.CurrentTax = amt;
                                }
                                else if (row == 1 && col == 5)
                                {
                                    _penEstIndCalc.OtherTax = amt;
                                }
                                else if (row == 2 && col == 5)
                                {
                                    _penEstIndCalc.OverFuelAMT = amt * -1;
                                    if (_penEstIndCalc.OverrideFuel == 0)
                                    {
                                        _penEstIndCalc.OverrideFuel = 1;
                                    }

                                    foreach (var rw in ((System.Data.DataTable)_IC.DMIPenEstPayInd.PenEstIndFuel).Select("ModNo=" + _modNo))
                                    {
                                        var temp_loopVariable = (TypedDataSets.dsPenEstPayInd.PenEstIndFuelRow)rw;
                                        temp_loopVariable.Delete();
                                    }
                                }
                                else if (row == 5 && col == 5)
                                {
                                    Tot = 0;
                                    if (_defper == 0)
                                    {
                                        x = installmentperiods;
                                    }
                                    else
                                    {
                                        x = installmentperiods - 1;
                                    }
                                    amt = amt / x;
                                    amt = amt * -1;
                                    for (int i = 0; i < x; i++)
                                    {
                                        if (i + 1 < x)
                                        {
                                            Tot = DataUtil.RoundDouble(amt, 2);
                                        }
                                        else if (((x * DataUtil.RoundDouble(amt, 2)) * -1) == WorkingTaxAmt)
                                        {
                                            Tot = amt;
                                        }
                                        else
                                        {
                                            Tot = WorkingTaxAmt - ((x - 1) * DataUtil.RoundDouble(amt, 2)) * -1;
                                            Tot = Tot * -1;
                                        }
                                        if (i == 0)
                                        {
                                            _penEstIndCalc.OverWithAMT1 = Tot;
                                        }

                                        if (i == 1)
                                        {
                                            _penEstIndCalc.OverWithAMT2 = Tot;
                                        }

                                        if (i == 2)
                                        {
                                            _penEstIndCalc.OverWithAMT3 = Tot;
                                        }

                                        if (i == 3)
                                        {
                                            _penEstIndCalc.OverWithAMT4 =  Tot;
                                        }

                                        if (i == 4)
                                        {
                                            _penEstIndCalc.OverWithAMT6 = Tot;
                                        }

                                        foreach (var row5 in ((System.Data.DataTable)_IC.DMIPenEstPayInd.PenEstIndWith).Select("ModNo=" + _modNo.ToString()))
                                        {
                                            var temp_loopVariable = (TypedDataSets.dsPenEstPayInd.PenEstIndWithRow)row5;
                                            temp_loopVariable.Delete();
                                        }
                                    }
                                }
                                else if (row == 7 && col == 5)
                                {
                                    _penEstIndCalc.PriorTax = amt;
                                }
                            }
                            else if (_formYear == 2002)
                            {
                                if (row == 0 && col == 5)
                                {
                                    _penEstIndCalc.CurrentTax = amt;
                                }
                                else if (row == 1 && col == 5)
                                {
                                    _penEstIndCalc.OtherTax = amt;
                                }
                                else if (row == 3 && col == 3)
                                {
                                    _penEstIndCalc.EICredit = amt * -1;
                                }
                                else if (row == 4 && col == 3)
                                {
                                    _penEstIndCalc.CTCredit = amt * -1;
                                }
                                else if (row == 5 && col == 3)
                                {
                                    _penEstIndCalc.OverFuelAMT = amt * -1;
                                    foreach (var row2 in ((System.Data.DataTable)_IC.DMIPenEstPayInd.PenEstIndFuel).Select("ModNo=" + _modNo.ToString()))
                                    {
                                        var temp_loopVariable = (TypedDataSets.dsPenEstPayInd.PenEstIndFuelRow)row2;
                                        temp_loopVariable.Delete();
                                    }
                                }
                                else if (row == 6 && col == 3)
                                {
                                    _penEstIndCalc.HealthCredit = amt * -1;
                                }
                                else if (row == 10 && col == 5)
                                {
                                    Tot = 0;
                                    if (_defper == 0)
                                    {
                                        x = installmentperiods;
                                    }
                                    else
                                    {
                                        x = installmentperiods - 1;
                                    }
                                    amt = amt / x;
                                    amt = amt * -1;
                                    for (int i = 0; i < x; i++)
                                    {
                                        if (i + 1 < x)
                                        {
                                            Tot = DataUtil.RoundDouble(amt, 2);
                                        }
                                        else if (((x * DataUtil.RoundDouble(amt, 2)) * -1) == WorkingTaxAmt)
                                        {
                                            Tot = amt;
                                        }
                                        else
                                        {
                                            Tot = WorkingTaxAmt - ((x - 1) * DataUtil.RoundDouble(amt, 2)) * -1;
                                            Tot = Tot * -1;
                                        }
                                        if (i == 0)
                                        {
                                            _penEstIndCalc.OverWithAMT1 = Tot;
                                        }

                                        if (i == 1)
                                        {
                                            _penEstIndCalc.OverWithAMT2 = Tot;
                                        }

                                        if (i == 2)
                                        {
                                            _penEstIndCalc.OverWithAMT3 = Tot;
                                        }

                                        if (i == 3)
                                        {
                                            _penEstIndCalc.OverWithAMT4 = Tot;
                                        }

                                        if (i == 4)
                                        {
                                            _penEstIndCalc.OverWithAMT6 = Tot;
                                        }

                                        foreach (var row3 in ((System.Data.DataTable)_IC.DMIPenEstPayInd.PenEstIndWith).Select("ModNo=" + _modNo.ToString()))
                                        {
                                            var temp_loopVariable = (TypedDataSets.dsPenEstPayInd.PenEstIndWithRow)row3;
                                            temp_loopVariable.Delete();
                                        }

                                    }
                                }
                                else if (row == 12 && col == 5)
                                {
                                    _penEstIndCalc.PriorTax = amt;
                                }
                            }
                            else if (InList(_formYear, new int[] {1998, 1999, 2000, 2001}))
                            {
                                if (row == 0 && col == 5)
                                {
                                    _penEstIndCalc.CurrentTax = amt;
                                }
                                else if (row == 1 && col == 5)
                                {
                                    _penEstIndCalc.OtherTax = amt;
                                }
                                else if (row == 3 && col == 3)
                                {
                                    _penEstIndCalc.EICredit = amt * -1;
                                }
                                else if (row == 4 && col == 3)
                                {
                                    _penEstIndCalc.CTCredit = amt * -1;
                                }
                                else if (row == 5 && col == 3)
                                {
                                    _penEstIndCalc.OverFuelAMT = amt * -1;
                                    foreach (var row4 in ((System.Data.DataTable)_IC.DMIPenEstPayInd.PenEstIndFuel).Select("ModNo=" + _modNo.ToString()))
                                    {
                                        var temp_loopVariable = (TypedDataSets.dsPenEstPayInd.PenEstIndFuelRow)row4;
                                        temp_loopVariable.Delete();
                                    }
                                }
                                else if (row == 9 && col == 5)
                                {
                                    Tot = 0;
                                    if (_defper == 0)
                                    {
                                        x = installmentperiods;
                                    }
                                    else
                                    {
                                        x = installmentperiods - 1;
                                    }
                                    amt = amt / x;
                                    amt = amt * -1;
                                    for (int i = 0; i < x; i++)
                                    {
                                        if (i + 1 < x)
                                        {
                                            Tot = DataUtil.RoundDouble(amt, 2);
                                        }
                                        else if (((x * DataUtil.RoundDouble(amt, 2)) ) == WorkingTaxAmt)
                                        {
                                            Tot = amt;
                                        }
                                        else
                                        {
                                            Tot = WorkingTaxAmt - ((x - 1) * DataUtil.RoundDouble(amt, 2)) * -1;
                                            Tot = Tot * -1;
                                        }
                                        if (i == 0)
                                        {
                                            _penEstIndCalc.OverWithAMT1 = Tot;
                                        }

                                        if (i == 1)
                                        {
                                            _penEstIndCalc.OverWithAMT2 = Tot;
                                        }

                                        if (i == 2)
                                        {
                                            _penEstIndCalc.OverWithAMT3 = Tot;
                                        }

                                        if (i == 3)
                                        {
                                            _penEstIndCalc.OverWithAMT4 = Tot;
                                        }

                                        if (i == 4)
                                        {
                                            _penEstIndCalc.OverWithAMT6 = Tot;
                                        }

                                        foreach (var row5 in ((System.Data.DataTable)_IC.DMIPenEstPayInd.PenEstIndWith).Select("ModNo=" + _modNo.ToString()))
                                        {
                                            var temp_loopVariable = (TypedDataSets.dsPenEstPayInd.PenEstIndWithRow)row5;
                                            temp_loopVariable.Delete();
                                        }
                                    }
                                }
                                else if (row == 11 && col == 5)
                                {
                                    _penEstIndCalc.PriorTax = amt;
                                }
                            }
                            else if (_formYear <= 1997)
                            {
                                if (row == 0 && col == 5)
                                {
                                    _penEstIndCalc.CurrentTax = amt;
                                }
                                else if (row == 1 && col == 5)
                                {
                                    _penEstIndCalc.OtherTax = amt;
                                }
                                else if (row == 3 && col == 3)
                                {
                                    _penEstIndCalc.EICredit = amt * -1;
                                }
                                else if (row == 4 && col == 3)
                                {
                                    _penEstIndCalc.OverFuelAMT = amt * -1;
                                    foreach (var row6 in ((System.Data.DataTable)_IC.DMIPenEstPayInd.PenEstIndFuel).Select("ModNo=" + _modNo.ToString()))
                                    {
                                        var temp_loopVariable = (TypedDataSets.dsPenEstPayInd.PenEstIndFuelRow)row6;
                                        temp_loopVariable.Delete();
                                    }
                                }
                                else if (row == 8 && col == 5)
                                {
                                    Tot = 0;
                                    if (_defper == 0)
                                    {
                                        x = installmentperiods;
                                    }
                                    else
                                    {
                                        x = installmentperiods - 1;
                                    }

                                    amt = amt / x;
                                    amt = amt * -1;
                                    for (int i = 0; i < x; i++)
                                    {
                                        if (i + 1 < x)
                                        {
                                            Tot = DataUtil.RoundDouble(amt, 2);
                                        }
                                        else if (((x * DataUtil.RoundDouble(amt, 2)) * -1) == WorkingTaxAmt)
                                        {
                                            Tot = amt;
                                        }
                                        else
                                        {
                                            Tot = WorkingTaxAmt - ((x - 1) * DataUtil.RoundDouble(amt, 2)) * -1;
                                            Tot = Tot * -1;
                                        }
                                        if (i == 0)
                                        {
                                            _penEstIndCalc.OverWithAMT1 = Tot;
                                        }

                                        if (i == 1)
                                        {
                                            _penEstIndCalc.OverWithAMT2 = Tot;
                                        }

                                        if (i == 2)
                                        {
                                            _penEstIndCalc.OverWithAMT3 = Tot;
                                        }

                                        if (i == 3)
                                        {
                                            _penEstIndCalc.OverWithAMT4 = Tot;
                                        }

                                        if (i == 4)
                                        {
                                            _penEstIndCalc.OverWithAMT6 = Tot;
                                        }

                                        foreach (var row7 in ((System.Data.DataTable)_IC.DMIPenEstPayInd.PenEstIndWith).Select("ModNo=" + _modNo.ToString()))
                                        {
                                            var temp_loopVariable = (TypedDataSets.dsPenEstPayInd.PenEstIndWithRow)row7;
                                            temp_loopVariable.Delete();
                                        }

                                    }
                                }
                                else if (row == 10 && col == 5)
                                {
                                    _penEstIndCalc.PriorTax = amt;
                                }
                            }

                            LoadPart2GridInd();
                            LoadPart2InstallmentGridInd();
                            _estPayForm.SaveEnabled = true;
                            _estPayForm.CancelEnabled = true;
                            break;
                }
            }
        }
    }
}
