using System;
using System.Runtime.Serialization;
using Cysaren.DataModel.VDS;
using Cysaren.DataModel.VDS.COM.Enumerations;

namespace Cysaren.ServerSentinel.HarddiskLibrary.VDS
{
   /// <summary>
   /// Results of checking the VDS Observable objects on the target machine.
   /// </summary>
   [DataContract]
   [KnownType(typeof(VDSException))]
   [KnownType(typeof(VDSSensor_Observable))]
   [KnownType(typeof(Health))]
   public class VDSCheckResult
   {
      #region Construction
      /// <summary>
      /// Initializes a new instance of the <see cref="VDSCheckResult"/> class.
      /// </summary>
      public VDSCheckResult(int pCount)
      {
         HealthResults = new Health[pCount];
         UpdatedObservables = new VDSSensor_Observable[pCount];
      }

      public VDSCheckResult()
      { }
      #endregion

      #region Properties
      /// <summary>
      /// Gets or sets the health results.
      /// </summary>
      /// <value>
      /// The health results.
      /// </value>
      [DataMember]
      public Health[] HealthResults { set; get; }

      /// <summary>
      /// If an exception occurs, this is set to the exception or <c>null</c> otherwise.
      /// </summary>
      [DataMember]
      public Exception Exception { set; get; }

      /// <summary>
      /// Gets or sets the updated observables.
      /// </summary>
      /// <value>
      /// The updated observables.
      /// </value>
      [DataMember]
      public VDSSensor_Observable[] UpdatedObservables { set; get; }
      #endregion
   }
}
