/*
 * WCF service contract with one operation that takes sensor observables and a host name and
 * returns a disk check result.
 */
using System.ServiceModel;
using Cysaren.DataModel.VDS;
using Cysaren.DataModel.VDS.COM.Enumerations;
using Cysaren.ServiceModel;

namespace Cysaren.ServerSentinel.HarddiskLibrary.VDS
{
    [ServiceContract]
    public interface IImpersonationVDSHelper : ITestChannel
    {
        /// <summary>
        /// The known types let VDSException, ObjectType and Health values serialize across the
        /// channel inside the result.
        /// </summary>
        [OperationContract,
         ServiceKnownType(typeof (VDSException)),
         ServiceKnownType(typeof(ObjectType)),
         ServiceKnownType(typeof(Health))]
        VDSCheckResult ImpersonatedCheck(VDSSensor_Observable[] pObservables, string pHost);
    }
}
