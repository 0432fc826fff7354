namespace belberia
{
    public partial class Form1
    {
        /// <summary>
        /// An encrypted description (.dvjx) read through CryptoService, whose key material the
        /// licence brings.
        /// </summary>
        partial void DeviceReadEncrypted(string filepath, ref string plain)
        {
            plain = myCrypto.ReadEncrypted(filepath);
        }
    }
}
