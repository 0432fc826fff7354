using System.Security.Cryptography;

namespace belberia
{
    public partial class CryptoService
    {
        /// <summary>
        /// Gives the protected value named by id. Neither the protected values nor their key are
        /// part of this build, so this always refuses, and no password built on it can match.
        /// </summary>
        public string Decrypt(tCryptoHash id)
        {
            throw new CryptographicException("The protected value " + id + " is not available.");
        }
    }
}
