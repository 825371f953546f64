using System;
using System.Collections.Generic;
using System.Linq;
using NHibernate;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.Core.Actions;
using Action = Cysaren.ServerSentinel.Core.Actions.Action;
using Cysaren.DataModel.Logging;
using NHibernate.Linq;

namespace Cysaren.DataModel.Management
{
    public static class SessionExtension
    {
        /// <summary>A type the hidden-string calls name (typeof); it holds nothing.</summary>
        internal sealed class ag { }


       public static List<SensorGroup> GetRootedGroups(this ISession pSession)
        {

            var rootGroups = (from g in pSession.Query<SensorGroup>()
                              where (g.ParentGroup == null || g.ParentGroup.Id == -1)
                              select g);
            return rootGroups.ToList();

        }


        /// <summary>
        /// Get all Sensorgroups
        /// </summary>
        /// <param name="pSession"></param>
        /// <returns></returns>
        public static List<SensorGroup> GetGroups(this ISession pSession)
        {
            var groups = (from g in pSession.Query<SensorGroup>()
                          select g);

            return groups.ToList();
        }


        /// <summary>
        /// Retrieve all direct subgroups of a given group.
        /// </summary>
        /// <param name="pSession"></param>
        /// <param name="pGroupID"></param>
        /// <returns></returns>
        public static List<SensorGroup> GetSubGroupsFromGroup(this ISession pSession, long pGroupID)
        {


            var groups = (from g in pSession.Query<SensorGroup>()
                          where g.ParentGroup.Id == pGroupID
                          select g);


            return groups.ToList();
        }



        /// <summary>
        /// Get sensor from root level
        /// </summary>
        /// <param name="pSession"></param>
        /// <returns></returns>
        public static List<Sensor> GetRootedSensors(this ISession pSession)
        {
            var groups = (from s in pSession.Query<Sensor>()
                          where (s.ParentGroup == null || s.ParentGroup.Id == -1)
                          select s);

            return groups.ToList();
        }

        /// <summary>
        /// Retrieve all Sensor that belongs to a given sensorgroup id
        /// </summary>
        /// <param name="pSession"></param>
        /// <param name="pGroupID"></param>
        /// <returns></returns>
        public static List<Sensor> GetSensorsFromGroup(this ISession pSession, long pGroupID)
        {


            var Sensors = (from s in pSession.Query<Sensor>()
                           where s.ParentGroup.Id == pGroupID
                           select s);

            return Sensors.ToList();
        }


        /// <summary>
        /// Get all sensors
        /// </summary>
        /// <param name="pSession"></param>
        /// <returns></returns>
        public static List<Sensor> GetSensors(this ISession pSession)
        {
            var sensor = (from s in pSession.Query<Sensor>()
                          select s);

            return sensor.ToList();
        }

        /// <summary>
        /// All actions
        /// </summary>
        /// <param name="pSession"></param>
        /// <returns></returns>
        public static List<Action> GetActions(this ISession pSession)
        {
            var action = (from a in pSession.Query<Action>()
                          select a);

            return action.ToList();
        }


        /// <summary>
        /// Return the number of stored entities of the given type
        /// </summary>
        /// <param name="pSession"></param>
        /// <returns></returns>
        public static int GetCount<T>(this ISession pSession) where T : class
        {
            return pSession.QueryOver<T>().RowCount();
        }

        public static Action GetAction(this ISession pSession, long pId)
        {
            var q = from a in pSession.Query<Action>()
                    where a.Id == pId
                    select a;

            return q.First();
        }

        /// <summary>
        /// Get all action logs, unlimited.
        /// </summary>
        /// <param name="pSession"></param>
        /// <returns></returns>
        public static List<ActionLog> GetActionLogs(this ISession pSession)
        {
            var log = from l in pSession.Query<ActionLog>()
                      select l;

            return log.ToList();
        }

        /// <summary>
        /// Get action logs based on a specific time intervall
        /// </summary>
        /// <param name="pSession"></param>
        /// <param name="pLimit"></param>
        /// <param name="pFrom"></param>
        /// <param name="pTo"></param>
        public static List<ActionLog> GetActionLogs(this ISession pSession, int pLimit, DateTime pFrom, DateTime pTo)
        {
            IQueryable<ActionLog> log = null;

            // first filter over date
            log = (from l in pSession.Query<ActionLog>()
                   where l.CreationTime >= pFrom && l.CreationTime <= pTo
                   orderby l.CreationTime descending
                   select l);


            // second filter numbers to be returned
            if (pLimit > 0)
                return log.Take(pLimit).ToList();
            else
                return log.ToList();
        }


    }
}
