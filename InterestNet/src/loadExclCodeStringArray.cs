using System.Windows.Forms;

namespace InterestNet
{
	/// <summary>
	/// Each code's array index equals its numeric value, 0 to 4, so a selected index can be used
	/// directly as the code.
	/// </summary>
	public class loadExclCodeStringArray
	{
		//create string array for selecting exclusion codes
		private string[] _saCode;
		private string[] _saDesc;

		public loadExclCodeStringArray()
		{
			//the options are generated manually
			_saCode = new string[5];
			_saDesc = new string[5];
			_saCode[0] = "0";
			// Descriptions are padded to a fixed width, with the letter at both ends, so the text
			// lines up in the list. Keep the padding when editing them.
			_saDesc[0] = "         Included                       ";
			_saCode[1] = "1";
			_saDesc[1] = "E       Excluded                       E";
			_saCode[2] = "2";
			_saDesc[2] = "D       Deficiency Interest            D";
			_saCode[3] = "3";
			_saDesc[3] = "O       Overpayment Interest           O";
			_saCode[4] = "4";
			_saDesc[4] = "P       Penalty                        P";
		}
		//
		// End of function loadExclCodeStringArray
		//

		/// <summary>
		/// Get the Code string array
		/// </summary>
		public string[] Code
		{
			get { return this._saCode; }
		}

		/// <summary>
		/// Get the Description string array
		/// </summary>
		public string[] sDesc
		{
			get { return this._saDesc; }
		}

	} // end public class loadExclCodeStringArray

}
