/*
 * Wraps a VDS subsystem COM object and lists its LUNs, controllers and drives as wrapper nodes.
 * Each query method walks a COM enumerator one object at a time, keeps only objects of the
 * expected interface, and stores the wrappers in a per-instance list. A list is reused only once
 * it holds an item, so a subsystem with none of a kind is queried again on every call. Callers get
 * the stored list itself, so changes they make show up in later results.
 */
using System.Collections.Generic;
using Cysaren.DataModel.VDS.COM.Enumerations;
using Cysaren.DataModel.VDS.COM.Interfaces;
using Cysaren.DataModel.VDS.COM.Structures;

namespace Cysaren.DataModel.VDS
{
    internal sealed class SubSystemNode
    {
        internal static string Ⴍ(int p0, char p1, int p2, object p3) { return string.Empty; }
        /// <summary>
        /// Caches filled by the query methods below; nothing in this class clears them.
        /// </summary>
        private List<LunNode> m_LunList = new List<LunNode>();
        private List<ControllerNode> m_ControllerList = new List<ControllerNode>();
        private List<DriveNode> m_DriveList = new List<DriveNode>();

        public SubSystemNode(ISubSystem pSubsys)
        {
            SubSystem = pSubsys;
        }

        public ISubSystem SubSystem { get; private set; }

        public SubSystemProperties GetProperties()
        {
            SubSystemProperties oProperties;
            SubSystem.GetProperties(out oProperties);
            return oProperties;
        }

        public List<LunNode> QueryLuns()
        {
            // An empty cache counts as not yet loaded.
            if (m_LunList.Count > 0) return m_LunList;

            IEnumVdsObject oEnum;

            try
            {
                SubSystem.QueryLuns(out oEnum);
            }
            catch (System.Runtime.InteropServices.COMException)
            {
                // When the subsystem rejects the query, the still-empty list is returned and the
                // next call tries again.
                return m_LunList;
            }

            object oUnknown;
            uint ulFetched;

            while (true)
            {
                oEnum.Next(1, out oUnknown, out ulFetched);

                // Next is asked for one object; zero fetched marks the end of the enumeration.
                if (ulFetched == 0)
                    break;

                // Objects that do not expose ILun are skipped rather than ending the walk.
                if (!(oUnknown is ILun))
                    continue;

                m_LunList.Add(new LunNode((ILun)oUnknown));
            }

            return m_LunList;
        }

        public List<ControllerNode> QueryControllers()
        {
            if (m_ControllerList.Count > 0) return m_ControllerList;

            IEnumVdsObject oEnum;
            try
            {
                SubSystem.QueryControllers(out oEnum);
            }
            catch (System.Runtime.InteropServices.COMException)
            {
                return m_ControllerList;
            }

            object oUnknown;
            uint ulFetched;

            while (true)
            {
                oEnum.Next(1, out oUnknown, out ulFetched);

                if (ulFetched == 0)
                    break;

                if (!(oUnknown is IController))
                    continue;

                m_ControllerList.Add(new ControllerNode((IController)oUnknown));
            }

            return m_ControllerList;
        }

        public List<DriveNode> QueryDrives()
        {
            if (m_DriveList.Count > 0) return m_DriveList;

            IEnumVdsObject oEnum;
            try
            {
                SubSystem.QueryDrives(out oEnum);
            }
            catch (System.Runtime.InteropServices.COMException)
            {
                return m_DriveList;
            }


            object oUnknown;
            uint ulFetched;

            while (true)
            {
                oEnum.Next(1, out oUnknown, out ulFetched);

                if (ulFetched == 0)
                    break;

                if (!(oUnknown is IDrive))
                    continue;

                // Exceptions from Next are not caught, so a failure partway through leaves the
                // drives added so far in the cache, and later calls return that partial list.
                m_DriveList.Add(new DriveNode((IDrive)oUnknown));
            }

            return m_DriveList;
        }
    }
}
