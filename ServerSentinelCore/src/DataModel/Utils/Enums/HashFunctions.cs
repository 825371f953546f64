using System.Security.Cryptography;

namespace Cysaren.DataModel.Utils.Enums
{
	/// <summary>
	/// Hashfunktions enthält alle gängigen Hashfunktionen zum detektieren einer Dateiänderung
	/// </summary>
	public static class HashFunctions
	{
		/// <summary>
		/// Erstellt einen HashAlgorithm für die angegeben HashFunction
		/// </summary>
		/// <param name="hashFunction">Hashfunktion, die Verwendet werden soll</param>
		/// <returns>Ein HashAlgorithm</returns>
		public static HashAlgorithm Factory(HashFunction hashFunction)
		{
			switch (hashFunction)
			{
				case HashFunction.SHA1:
					return SHA1.Create();
				case HashFunction.SHA256:
					return SHA256.Create();
				case HashFunction.SHA384:
					return SHA384.Create();
				case HashFunction.SHA512:
					return SHA512.Create();
				case HashFunction.RIPEMD160:
					return RIPEMD160.Create();
				default:
					return MD5.Create();
			}
		}
	}
}
