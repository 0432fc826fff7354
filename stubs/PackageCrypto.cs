// Stands in for the outside decoder of encrypted device packages that BoardInterfaceObject calls.
namespace GrantedProperties
{
    /// <summary>
    /// Decoder of encrypted device packages. The decoder is not part of this copy: nothing is
    /// decoded, every call gives null, and BoardInterfaceObject reports the package as
    /// "File decryption failed".
    /// </summary>
    public static class PackageCrypto
    {
        public static byte[] deCryptInM663MemInM663Out(byte[] input, string key)
        {
            return null;
        }
    }
}
