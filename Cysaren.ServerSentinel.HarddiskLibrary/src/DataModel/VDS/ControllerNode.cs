/*
 * Wraps a VDS controller COM object and turns its reported properties into a single Health value.
 * GetProperties asks the controller afresh on every call, and the Health getter makes up to three
 * such calls, so the fields it compares may come from different snapshots. A nonzero health other
 * than Healthy wins over the status; otherwise the status alone decides.
 */
using Cysaren.DataModel.VDS.COM.Enumerations;
using Cysaren.DataModel.VDS.COM.Interfaces;
using Cysaren.DataModel.VDS.COM.Structures;

namespace Cysaren.DataModel.VDS
{
    sealed class ControllerNode
    {
        public ControllerNode(IController pController)
        {
            Controller = pController;
        }

        public IController Controller { get; private set; }
        /// <summary>
        /// Returns the struct filled by the COM call, with no caching; any exception from that call
        /// propagates to the caller.
        /// </summary>
        public ControllerProperties GetProperties()
        {
            ControllerProperties oProperties;
            Controller.GetProperties(out oProperties);
            return oProperties;
        }

        public Health Health
        {
            get
            {
                Health nHealth;

                // A zero health is treated like Healthy and falls through to the status check, so
                // health Healthy with status Offline still yields Failed.
                if(GetProperties().Health != 0 && GetProperties().Health != Health.Healthy){
                    nHealth=Health.Failed;
                }
                else
                {
                    switch (GetProperties().Status)
                    {
                        // An Unknown controller status stays Unknown here, whereas the drive
                        // mapping reports the same status as Failed.
                        case ControllerStatus.Unknown:
                            nHealth = Health.Unknown;
                            break;
                        case ControllerStatus.Online:
                            nHealth = Health.Healthy;
                            break;
                        case ControllerStatus.NotReady:
                            nHealth = Health.Failed;
                            break;
                        case ControllerStatus.NoMedia:
                            nHealth = Health.Failed;
                            break;
                        case ControllerStatus.Offline:
                            nHealth = Health.Failed;
                            break;
                        case ControllerStatus.Failed:
                            nHealth = Health.Failed;
                            break;
                        default:
                            nHealth = Health.Unknown;
                            break;
                    }
                }
                return nHealth;
            }
        }
    }
}
