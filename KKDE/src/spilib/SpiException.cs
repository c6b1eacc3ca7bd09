using System;

namespace spilib
{
	/// <summary>
	/// Spi プラグインの読み込みや画像の展開に失敗したときの例外
	/// </summary>
	public class SpiException : Exception
	{
		public SpiException(string message) : base(message)
		{
		}
	}
}
