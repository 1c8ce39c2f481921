using System;

namespace InterestNet
{
	/// <summary>
	/// In-house exception class
	/// </summary>
	public class RNGException: Exception
    {
		public RNGException(string msg) : base(msg)
		{
		}
	}
}
