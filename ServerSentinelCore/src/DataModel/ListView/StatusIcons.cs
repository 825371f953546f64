/*
 * Maps the three sensor states to resource images, OK to green, Warning to orange and Error to
 * red, read from Resources on each access.
 */
using System.Drawing;
using Cysaren.ServerSentinel.Core.Properties;

namespace Cysaren.DataModel.ListView
{
    public static class StatusIcons
    {
        public static Image OK
        {
            get { return Resources.green; }
        }

        public static Image Warning
        {
            get { return Resources.orange; }
        }

        public static Image Error
        {
            get { return Resources.red; }
        }
    }
}
