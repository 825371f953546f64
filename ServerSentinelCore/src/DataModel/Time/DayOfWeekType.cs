using System;
using NHibernate.Type;

namespace Cysaren.DataModel.Time
{
    /// <summary>
    /// Repräsentiert einen Enumerationstyp für das NHibernate-Mapping
    /// </summary>
    public class DayOfWeekType
        : EnumStringType
    {
        #region Constructors

        public DayOfWeekType()
            : base(typeof(DayOfWeek), 9)
        {
        }

        #endregion
    }
}
