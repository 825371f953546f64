using System;
using System.ComponentModel;
using Cysaren.DataModel.Attributes;
using Cysaren.ExtensionMethods;
using NHibernate.Mapping.Attributes;

namespace Cysaren.DataModel.Time
{
    /// <summary>
    /// Kapselt eine einzelne Zeitspanne am Tag, in der keine Aktionen durchgeführt werden sollen.
    /// </summary>
    [Compare]
    [Class(Polymorphism = PolymorphismType.Implicit)]
    [Key(Column = "ExcludeTimeSpan_Id")]
    public class ExcludeTimeSpan
        : IExcludeTime
    {
        /// <summary>Hidden-string decoder: decodes nothing (see README).</summary>
        internal static string Ⴈ(int pOffset, int pLength, int pKey)
        {
            return string.Empty;
        }

        #region Constructors

        public ExcludeTimeSpan()
        {
        }

        #endregion

        #region Properties

        #region Id : Int32

        private Int32 m_Id = -1;

        /// <summary>
        /// Primärschlüssel des zeitlich begrenzten Zeitraums
        /// </summary>
        [Visibility(Visibility.None)]
        [Id(0, Name = "Id", Column = "Id", UnsavedValue = "-1")]
        [Generator(1, Class = "native")]
        // Die Parameterdefinition wird benötigt, damit auch Firebird mit seinen Generatoren zurechtkommt
        [Param(2, Name = "sequence", Content = "uid_sequence")]
        [Browsable(false)]
        public virtual Int32 Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }

        #endregion

        #region DayOfWeek : DayOfWeek

        private DayOfWeek m_DayOfWeek;

        /// <summary>
        /// Wochentag
        /// </summary>
        [Property(TypeType = typeof(DayOfWeekType))]
        public virtual DayOfWeek DayOfWeek
        {
            get { return m_DayOfWeek; }
            set { m_DayOfWeek = value; }
        }

        #endregion

        #region QuartersBegin : Int32

        private Int32 m_QuartersBegin;

        /// <summary>
        /// Startzeit des Zeitraums: die Viertelstunde am Tag, an dem der Zeitraum beginnt
        /// </summary>
        /// <remarks>(0..95)</remarks>
        [Property()]
        public virtual Int32 QuartersBegin
        {
            get { return m_QuartersBegin; }
            set { m_QuartersBegin = value; }
        }

        #endregion

        #region QuartersCount : Int32

        private Int32 m_QuartersCount;
        /// <summary>
        /// Anzahl von Viertelstunden
        /// </summary>
        [Property()]
        public virtual Int32 QuartersCount
        {
            get { return m_QuartersCount; }
            set { m_QuartersCount = value; }
        }

        #endregion

        #region TimeSpan : TimeSpan

        /// <summary>
        /// Zeitspanne für diesen Zeitraum
        /// </summary>
        /// <value>Anzahl Viertelstunden als TimeSpan</value>
        /// <returns>die Anzahl der Viertelstunden kombiniert zeitlich in einer TimeSpan-Instanz</returns>
        public virtual TimeSpan TimeSpan
        {
            get
            {
                Int32 lValue = this.QuartersCount;
                return new TimeSpan(lValue/4, (lValue%4)*15, 0);
            }
        }

        #endregion

        #region TimeBegin : DateTime?

        /// <summary>
        /// Startzeit
        /// </summary>
        /// <value>Viertelstunde am Tag, an dem der Zeitraum beginnt, im 1.1.0001-Kalenderjahr repräsentiert</value>
        public virtual DateTime? TimeBegin
        {
            get { return new DateTime(1, 1, 1, QuartersBegin/4, (QuartersBegin%4)*15, 0); }
        }

        #endregion

        #region TimeEnd : DateTime?

        /// <summary>
        /// Endzeit
        /// </summary>
        public virtual DateTime? TimeEnd
        {
            get
            {
                DateTime lTime = new DateTime(TimeBegin.Value.Ticks);
                lTime = lTime.Add(TimeSpan);
                return lTime;
            }
        }

        #endregion

        #endregion

        #region Members

        #region IsWithinExcludedTime(DateTime pDateTime) : bool

        /// <summary>
        /// Prüft, ob die Uhrzeit der Instanz innerhalb dieses Timespans liegt 
        /// </summary>
        /// <param name="pDateTime">Ein DateTime-Wert</param>
        /// <returns>true, wenn die Uhrzeit in dieser Timespan-Definition passt, sonst false</returns>
        public virtual Boolean IsWithinExcludedTime(DateTime pDateTime)
        {
            if (pDateTime.DayOfWeek != this.DayOfWeek)
                return false;

            Int32 lQuarterTime = pDateTime.Hour*4 + pDateTime.Minute/15;
            if (this.QuartersBegin <= lQuarterTime)
            {
                return lQuarterTime < (this.QuartersBegin + this.QuartersCount);
            }

            return false;
        }

        #endregion

        #region CleanUp() : void

        /// <summary>
        /// "Saniert" die Instanz in einen "Sicherungszustand" insofern, dass die Id auf den "ungültigen Wert" gesetzt wird.
        /// Daurch wird Nhibernate in die Lage versetzt, diese Instanz in einen neue Datenhaltung überführen zu können.
        /// </summary>
        public virtual void CleanUp()
        {
            this.Id = -1;
        }

        #endregion
        
        #endregion
    }
}
