namespace ReportingUtils
{
	/// <summary>
	/// Summary description for ReportOpt.
	/// </summary>
	public sealed class ReportOpt
	{
		/// <summary>
		/// Items and ItemData are separate arrays with no length check, so callers must keep them
		/// the same size.
		/// </summary>
		private string[] _items; //report options
		private string[] _Data; //regarding _items
		private int _order;

		public string[] Items
		{
			get { return _items; }
			set { _items = value; }
		}

		public string[] ItemData
		{ // Data regarding item 
			get { return _Data; }
			set { _Data = value; }
		}

        public int Order
          {
          get {  return _order;} 
          set { _order = value; }
          }

      }
}
