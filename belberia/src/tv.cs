namespace belberia
{
    /// <summary>
    /// Key material of the program's encrypted files (.dcf, .dvjx, .tablex, .tx): CryptoService
    /// encrypts and decrypts them with AES under this key and IV, so a file this program wrote
    /// opens again in any copy of it. Files encrypted under another key do not open.
    /// </summary>
    public static class tv
    {
        public static readonly byte[] key = new byte[] {
            0xFB, 0xAF, 0x44, 0xDB, 0x8F, 0x00, 0xAF, 0xE0, 0xC0, 0xC8, 0x45, 0x5B, 0x80, 0x4A, 0xA3, 0x88,
            0x78, 0x7D, 0x1D, 0x5A, 0x90, 0xFA, 0x62, 0x69, 0x0B, 0x3A, 0xD4, 0x76, 0x9B, 0xA2, 0xC0, 0x64 };
        public static readonly byte[] iv = new byte[] {
            0xFB, 0xCB, 0x2A, 0x20, 0x66, 0x53, 0xE3, 0x64, 0x52, 0xC8, 0xC5, 0x08, 0x0E, 0x65, 0x02, 0x4F };

        public static class path
        {
            /// <summary>
            /// Folder where ConvertDvj2Encrypted keeps the previous translation dictionary.
            /// </summary>
            public static string backup_path = System.IO.Path.GetTempPath();
        }
    }
}
