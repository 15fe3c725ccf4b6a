// Stand-in for WMI's ManagementObjectCollection: the objects that a query found. It holds no
// COM objects, so disposing it has nothing to release.
using System.Collections.Generic;

namespace System.Management
{
    public class ManagementObjectCollection : List<ManagementObject>, IDisposable
    {
        public void Dispose()
        {
        }
    }
}
