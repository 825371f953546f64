using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Security.Principal;
using Cysaren.DataModel.VDS;
using Cysaren.DataModel.VDS.COM.Enumerations;
using Cysaren.DataModel.VDS.COM.Interfaces;
using Cysaren.ServerSentinel.HarddiskLibrary.Resources;
using Cysaren.Utils;

namespace Cysaren.ServerSentinel.HarddiskLibrary.VDS
{
   internal sealed class VDSHelper
   {
      internal static string Ⴃ(object p0, int p1, int p2, int p3) { return string.Empty; }
      #region Construction
      public VDSHelper(string pHost)
      {
         Host = pHost;
      }
      #endregion

      #region Properties
      public string Host
      {
         set
         {
            m_Host = value;
            ServiceConnection = new VDSServiceConnection(value);
         }
         get { return m_Host; }
      }

      private VDSServiceConnection ServiceConnection { get; set; }
      #endregion

      #region Private Methods
      /// <summary>
      /// Connects to the VDS service on the target Host
      /// </summary>
      private void ConnectToVDS()
      {
         bool serviceStarted = false;
         int count = 0;

         //To improve the reliability of the sensor, retry a maximum of three times since the connection
         //might not be successful.
         //When the VDS service can't be started, generally we get a COM Exception stating that it can't be
         //found. As such in this situation, we trap it, reset, and continue from the top until we exceed the
         //number of retry attempts
         while (!serviceStarted)
         {
            try
            {
               if (ServiceConnection.Service == null)
               {
                  if (count >= 3)
                     throw new VDSException(String.Format(CultureInfo.CurrentCulture, VDSSensor.CouldNotConnectToVDS, Host));
               }
               else
               {
                  serviceStarted = true;
               }
            }
            catch (UnauthorizedAccessException pUnUnauthorizedAccessException)
            {
               throw new VDSException(String.Format(CultureInfo.CurrentCulture, VDSSensor.NeedAdminLoggedOn, Host, WindowsIdentity.GetCurrent().Name), pUnUnauthorizedAccessException);
            }
            catch (COMException pCOMException)
            {
               if (count >= 3) throw new VDSException(pCOMException.Message);
            }

            if (serviceStarted) break;
            Utils.ThreadHelpers.Delay((count + 10) * 50);
            count++;
         }
      }

      /// <summary>
      /// Queries all observable objects on the target Host.
      /// </summary>
      /// <returns>The observable objects</returns>
      public IList<VDSSensor_Observable> QueryAllObservableItems()
      {
         ConnectToVDS();
         IList<VDSSensor_Observable> observables;

         try
         {
            observables = ServiceConnection.QueryObservableObjects();
         }
         catch (COMException pCOMException)
         {
            throw new VDSException(String.Format(CultureInfo.CurrentCulture, VDSSensor.CouldNotQuery, Host, pCOMException.Message));
         }

         return observables;
      }

      /// <summary>
      /// Checks the current state of the observed objects and returns the results.
      /// </summary>
      /// <param name="pObservedObjects">The observed objects.</param>
      /// <returns></returns>
      public VDSCheckResult CheckObservedObjects(VDSSensor_Observable[] pObservedObjects)
       {
          VDSCheckResult result = new VDSCheckResult(pObservedObjects.Length);

         try
         {
            ConnectToVDS();
            bool providersRefreshed = false;
            Guid previousGuid = Guid.Empty;

            for (int count = 0; count < pObservedObjects.Length; count++)
            {
               if (pObservedObjects[count].Guid == Guid.Empty && String.IsNullOrEmpty(pObservedObjects[count].FriendlyName))
                    throw new VDSException(VDSSensor.ConfigureAgain);

                if (!providersRefreshed)
                {
                    ServiceConnection.RefreshProviders();
                    providersRefreshed = true;
                }

                previousGuid = pObservedObjects[count].Guid;
                result.HealthResults[count] = CheckObject(pObservedObjects[count]);
                if ((pObservedObjects[count].Guid != Guid.Empty) && (previousGuid != pObservedObjects[count].Guid))
                    result.UpdatedObservables[count] = pObservedObjects[count];
            }
         }
         catch (VDSException pVDSException)
         {
            result.Exception = pVDSException;
         }

         return result;
      }

      /// <summary>
      /// Checks the health of the specified observable object
      /// </summary>
      /// <param name="pObservable">The observable object</param>
      /// <returns>
      /// The health of the object
      /// </returns>
      private Health CheckObject(VDSSensor_Observable pObservable)
      {
         object observedObject = null;

         try
         {
            observedObject = ServiceConnection.GetObservedObjectFromService(pObservable);
         }
         catch (COMException pCOMException)
         {
            throw new VDSException(String.Format(CultureInfo.InvariantCulture, VDSSensor.CouldNotQueryObject, pObservable.FriendlyName, Host), pCOMException);
         }

         if (observedObject == null)
         {
            throw new VDSException(String.Format(CultureInfo.InvariantCulture, VDSSensor.CouldNotQueryObject, pObservable.FriendlyName, Host));
         }

         return GetHealth(pObservable.Type, observedObject);
      }

      /// <summary>
      /// Gets a <see cref="Health"/> value for the specified object.
      /// </summary>
      /// <param name="pType">The type of object queried.</param>
      /// <param name="pObservableObject">The observed object.</param>
      /// <returns>
      /// The object's health
      /// </returns>
      private static Health GetHealth(ObjectType pType, object pObservableObject)
      {
         Health health = Health.Unknown;

         switch (pType)
         {
            case ObjectType.Disk:
               DiskNode disk = new DiskNode(pObservableObject as IDisk);
               health = disk.Health;
                break;
            case ObjectType.Controller:
                ControllerNode controller = new ControllerNode(pObservableObject as IController);
                health = controller.Health;
                break;
            case ObjectType.Drive:
                Cysaren.DataModel.VDS.DriveNode drive = new Cysaren.DataModel.VDS.DriveNode(pObservableObject as Cysaren.DataModel.VDS.COM.Interfaces.IDrive);
                health = drive.Health;
                break;
            case ObjectType.Lun:
                LunNode lun = new LunNode(pObservableObject as ILun);
                health = lun.Health;
                break;
            case ObjectType.LunPlex:
                LunPlexNode lunPlex = new LunPlexNode(pObservableObject as ILunPlex);
                health = lunPlex.Health;
                break;
            default:
                break;
         }

         return health;
      }
        #endregion

        private string m_Host;
    }
}
