/*
 * Maps a PenTranType, a _tclist flag and, for one case, _penNo to a numeric transaction code,
 * computed once in the constructor and read back through TranCode. When _tclist is 1 the codes are
 * 5000 or higher; otherwise lower codes apply.
 */
namespace InterestNet
{
    public sealed class GetNewTranCode
    {
        private int _tranCode;
        /// <summary>
        /// The first matching branch sets _tranCode. If none matches, the field keeps its default
        /// of 0, which is the same value fraudIntComp gets with _tclist 0. No branch matches for an
        /// unlisted type, or for a fraud or ftdCredit type with _tclist other than 0 or 1.
        /// </summary>
        public GetNewTranCode(PenTranType _txnType, int _tclist, int _penNo)
        {
            // Determine what the tran code is based on:
            // a) type of transaction
            // b) if the tran is on the TCLIST
            if (_txnType == PenTranType.fuelCred)
            {
                // For the first five types, any _tclist other than 1 selects the lower code. For
                // example, fuelCred with _tclist 2 gives 766.
                _tranCode = _tclist == 1 ? 5005 : 766;
            }
            else if (_txnType == PenTranType.payment || _txnType == PenTranType.payAftrLastInst)
            {
                _tranCode = _tclist == 1 ? 5010 : 660;
            }
            else if (_txnType == PenTranType.electCred)
            {
                _tranCode = _tclist == 1 ? 5010 : 710;
            }
            else if (_txnType == PenTranType.existingPen)
            {
                _tranCode = _tclist == 1 ? 5060 : 170;
            }
            else if (_txnType == PenTranType.withholding)
            {
                _tranCode = _tclist == 1 ? 5010 : 806;
            }
            else if ((_txnType == PenTranType.fraudTaxAdj || _txnType == PenTranType.fraudTotalTax) && _tclist == 1)
            {
                _tranCode = 5000;
            }
            else if (_txnType == PenTranType.fraudExist && _tclist == 1)
            {
                _tranCode = 5060;
            }
            else if (_txnType == PenTranType.fraudIntComp && _tclist == 1)
            {
                _tranCode = 5050;
            }
            else if ((_txnType == PenTranType.fraudTaxAdj || _txnType == PenTranType.fraudTotalTax) && _tclist == 0)
            {
                _tranCode = 290;
            }
            else if (_txnType == PenTranType.fraudExist && _tclist == 0)
            {
                // _penNo is read only in this branch. 103001 gives 350, 102001 gives 320, and any
                // other number gives 240.
                switch (_penNo)
                {
                    case 103001:
                        {
                            _tranCode = 350;
                            break;
                        }
                    case 102001:
                        {
                            _tranCode = 320;
                            break;
                        }

                    default:
                        {
                            _tranCode = 240;
                            break;
                        }
                }
            }
            else if (_txnType == PenTranType.fraudIntComp && _tclist == 0)
            {
                _tranCode = 0;
            }
            else if (_txnType == PenTranType.ftdCredit && _tclist == 0)
            {
                _tranCode = 650;
            }
            else if (_txnType == PenTranType.ftdCredit && _tclist == 1)
            {
                _tranCode = 5010;
            }
        }
        /// <summary>
        /// The value is fixed at construction, and the class offers no way to change it.
        /// </summary>
        public int TranCode
        {
            get
            {
                return _tranCode;
            }
        }
    }
}
