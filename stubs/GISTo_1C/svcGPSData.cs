// Stand-in for the GISTo_1C service library, which is not in this repository: svcMain hosts
// svcGPSData, and WCF opens a host only for a contract with at least one operation.
using System.ServiceModel;

namespace GISTo_1C
{
    [ServiceContract]
    public interface IsvcGPSData
    {
        [OperationContract]
        string Echo(string text);
    }

    public class svcGPSData : IsvcGPSData
    {
        public string Echo(string text)
        {
            return text;
        }
    }
}
