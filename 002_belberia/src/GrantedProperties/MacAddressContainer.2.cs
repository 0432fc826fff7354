using System.Management;
using belberia;

namespace GrantedProperties 
{
    public partial class MacAddressContainer
    {
    }
}
