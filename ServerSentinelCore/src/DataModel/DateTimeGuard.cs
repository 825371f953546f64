/*
 * NHibernate listener that runs before every insert and update and clears DateTime values lying
 * outside 1753-01-01 00:00:00 to 9999-12-31 23:59:59. The synchronous and the asynchronous hooks
 * all route to one routine, and each returns false so the operation is never vetoed.
 */
using System;
using System.Globalization;
using log4net;
using NHibernate.Event;
using NHibernate.Persister.Entity;

namespace Cysaren.DataModel
{
    public class DateTimeGuard : IPreUpdateEventListener, IPreInsertEventListener
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof (DateTimeGuard));
        private static readonly DateTime cAllowedMinValue = new DateTime(1753, 1, 1, 0, 0, 0);
        private static readonly DateTime cAllowedMaxValue = new DateTime(9999, 12, 31, 23, 59, 59);

        public bool OnPreUpdate(PreUpdateEvent pEvent)
        {
            OutOfRangeToNull(pEvent.Entity, pEvent.Persister, pEvent.State);

            // Returning true would cancel the update; false lets it proceed with the possibly
            // modified state.
            return false;
        }

        public bool OnPreInsert(PreInsertEvent pEvent)
        {
            OutOfRangeToNull(pEvent.Entity, pEvent.Persister, pEvent.State);

            return false;
        }

        public System.Threading.Tasks.Task<bool> OnPreUpdateAsync(PreUpdateEvent pEvent, System.Threading.CancellationToken pCancellationToken)
        {
            return System.Threading.Tasks.Task.FromResult(OnPreUpdate(pEvent));
        }

        public System.Threading.Tasks.Task<bool> OnPreInsertAsync(PreInsertEvent pEvent, System.Threading.CancellationToken pCancellationToken)
        {
            return System.Threading.Tasks.Task.FromResult(OnPreInsert(pEvent));
        }

        /// <summary>
        /// The state array is indexed in step with the persister's PropertyTypes and PropertyNames,
        /// so index i refers to the same property in all three. A value such as DateTime.MinValue,
        /// in year 1, is below the minimum and is replaced, while null values are skipped.
        /// </summary>
        private static void OutOfRangeToNull(object pEntity, IEntityPersister pPersister, object[] pState)
        {
            var lTypes = pPersister.PropertyTypes;

            for (int i = 0; i < lTypes.Length; i++)
            {
                if ((lTypes[i].ReturnedClass == typeof(DateTime?) ||
                     lTypes[i].ReturnedClass == typeof(DateTime)) &&
                    pState[i] != null)
                {
                    var lTime = (DateTime) pState[i];

                    if (cAllowedMinValue > lTime ||
                        lTime > cAllowedMaxValue)
                    {
                        logger.WarnFormat(CultureInfo.InvariantCulture, "DateTime invalid: {0} in {1}.{2} is set to null (min: {3}, max: {4})",
                                          pState[i], pEntity.GetType().Name, pPersister.PropertyNames[i], cAllowedMinValue, cAllowedMaxValue);
                        // Changing the state array alters what is written to the row; the entity
                        // property is set as well so the in-memory object matches it.
                        pState[i] = null;

                        pEntity.GetType().GetProperty(pPersister.PropertyNames[i]).SetValue(pEntity, null, null);
                    }
                }
            }
        }
    }
}
