/*
 * Holds four static jagged byte arrays shared by every instance, each null until some code assigns
 * it.
 */
using System.Management;
using System.Runtime.CompilerServices;
using belberia;

namespace GrantedProperties
{
    public partial class MacAddressContainer
    {
        public static byte[][] md5HashReference;
        
        public static byte[][] md5HashPortatiliAutorizzatiWELRAVIA;
        
        public static byte[][] md5HashAutorizzatiProduzione;

        public static byte[][] md5HashLicenseCreation;

        /// <summary>
        /// NoInlining stops the JIT from inlining this empty constructor into its callers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MacAddressContainer() {}
    }
}
