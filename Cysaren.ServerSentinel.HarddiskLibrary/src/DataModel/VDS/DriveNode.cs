/*
 * Wraps a VDS drive COM object and reduces its properties to one Health value, in the same way as
 * the controller wrapper. GetProperties queries the drive on every call, and the Health getter may
 * call it three times. A nonzero health other than Healthy makes the result Failed before the
 * status is looked at.
 */
using Cysaren.DataModel.VDS.COM.Enumerations;
using Cysaren.DataModel.VDS.COM.Interfaces;
using Cysaren.DataModel.VDS.COM.Structures;

namespace Cysaren.DataModel.VDS
{
    internal sealed class DriveNode
    {
        public DriveNode(IDrive pDrive)
        {
            Drive = pDrive;
        }

        public IDrive Drive { get; private set; }

        public DriveProperties GetProperties()
        {
            DriveProperties oProperties;
            Drive.GetProperties(out oProperties);
            return oProperties;
        }

        public Health Health
        {
            get
            {
                Health nHealth;

                // Zero health is not counted as a fault, so the outcome then rests only on the
                // status.
                if (GetProperties().Health != 0 && GetProperties().Health != Health.Healthy)
                {
                    nHealth = Health.Failed;
                }
                else
                {
                    switch (GetProperties().Status)
                    {
                        // An Unknown drive status counts as Failed, while a status value not
                        // listed here falls to the default and yields Unknown.
                        case DriveStatus.Unknown:
                            nHealth = Health.Failed;
                            break;
                        case DriveStatus.Online:
                            nHealth = Health.Healthy;
                            break;
                        case DriveStatus.NotReady:
                            nHealth = Health.Failed;
                            break;
                        case DriveStatus.NoMedia:
                            nHealth = Health.Failed;
                            break;
                        case DriveStatus.Offline:
                            nHealth = Health.Failed;
                            break;
                        case DriveStatus.Failed:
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
