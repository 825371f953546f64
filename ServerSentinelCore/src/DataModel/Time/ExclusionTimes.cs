using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Interfaces;
using Cysaren.ExtensionMethods;
using NHibernate.Mapping.Attributes;

namespace Cysaren.DataModel.Time
{
    /// <summary>
    /// Durch Instanzen der Klasse ExclusionTimes wird beschrieben, zu welchen Zeiten im Tageslauf welche
    /// Programmfunktionalität ausgeführt werden soll oder genauer gesagt: nicht ausgeführt werden soll...
    /// Pro Wochentag und bezeichner wird so definiert: n von x Viertelstunden sind von der 
    /// Ausführung der einer jeden Verwendung zugeordneten ExclusionTimes-Instanz ausgeschlossen.
    /// 
    /// Ein Beispiel: unter der exemplarischen Bezeichnungsliste ['Mailer', 'Logger'] soll die Verwendungsmöglichkeiten
    /// 'Mailversand' und 'Logging' unter einer speziellen definierten Ausschlußzeitangabe nicht einfach in die Tat
    /// umgesetzt werden - was wiederum mit den übrigen Verwendungsmöglichkeiten geschehen soll, kann hier bereits
    /// ausgesagt werden: diese Verwendungsmöglichkeiten sind dazu gehalten, laufen zu können.
    /// </summary>
    [Compare]
    [Class(Polymorphism = PolymorphismType.Implicit)]
    [Serializable]
    public class ExclusionTimes
        : IExcludeTime,
            IDescriptive,
            INotifyPropertyChanged
    {
        public const string cPropertyExclusionTimes = "ExclusionTimes";
        public static readonly string[] cPropertyIdentifier = { "Id" };

        public const string cPropertyName = "Name";
        public const string cPropertyDescription = "Description";

        #region Constructors

        public ExclusionTimes()
        {
        }

        #endregion

        #region Properties

        #region Id : int

        private Int32 m_Id = -1;

        [Id(0, Name = "Id", Column = "Id", UnsavedValue = "-1")]
        [Generator(1, Class = "native")]
        // Die Parameterdefinition wird benötigt, damit auch Firebird mit seinen Generatoren zurechtkommt
        [Param(2, Name = "sequence", Content = "uid_sequence")]
        [Browsable(false)]
        [Visibility(Visibility.None)]
        public virtual int Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }

        #endregion

        #region Name : String

        private String m_Name;

        [Property(Length = 100)]
        public virtual String Name
        {
            get { return m_Name; }
            set
            {
                m_Name = value.Truncate(100);
                OnPropertyChanged("Name");
            }
        }

        #endregion

        #region Description : String

        private String m_Description;

        [Property(Length = 100)]
        public virtual String Description
        {
            get { return m_Description; }
            set
            {
                m_Description = value.Truncate(100);
                OnPropertyChanged("Description");
            }
        }

        #endregion

        #region ExcludedTimeSpans : IList<ExcludeTimeSpan>

        private IList<ExcludeTimeSpan> m_TimeSpans;
        /// <summary>
        /// Liste der Zeiträume, in denen keine Aktvitäten durchgeführt werden dürfen
        /// </summary>
        /// <value>Liste von ExcludeTimeSpan-Definitionen</value>
        [List(
            0,
            Name = "ExcludedTimeSpans",
            Lazy = CollectionLazy.False,
            Table = "MM_ExclTime_ExclTimeSpan",
            Cascade = "all",
            CollectionTypeType = typeof(NHibernate.Collection.Observable.ObservableListType<ExcludeTimeSpan>)
            )]
        [Key(1, Column = "Id_ExclusionTime")]
        [Index(2, Column = "Order_Index")]
        [ManyToMany(3, Column = "Id_ExcludeTimeSpan", ClassType = typeof (ExcludeTimeSpan))]
        [XmlIgnore()]
        public virtual IList<ExcludeTimeSpan> ExcludedTimeSpans
        {
            get
            {
                if (m_TimeSpans == null)
                {
                    m_TimeSpans = new System.Collections.ObjectModel.ObservableCollection<ExcludeTimeSpan>();
                }
                return m_TimeSpans;
            }
            protected set
            {
                m_TimeSpans = value;
            }
        }

        public virtual ExcludeTimeSpan[] ExcludedTimeSpansSerialized
        {
            get
            {
                ExcludeTimeSpan[] retval = new ExcludeTimeSpan[ExcludedTimeSpans.Count];
                int lPos = 0;
                foreach (var spanDef in this.ExcludedTimeSpans)
                {
                    retval[lPos++] = spanDef;
                }
                return retval;
            }
            set
            {
                if (value == null)
                {
                    this.ExcludedTimeSpans = null;
                    return;
                }
                this.ExcludedTimeSpans.Clear();
                foreach (ExcludeTimeSpan lSpanDef in value)
                {
                    if (lSpanDef != null)
                    {
                        lSpanDef.Id = -1;
                        this.ExcludedTimeSpans.Add(lSpanDef);
                    }
                }
            }
        }

        #endregion

        #endregion

        #region Members

        #region GetTimeSpansOf(DayOfWeek pDayOfWeek) : List<ExcludeTimeSpan>

        /// <summary>
        /// Liefert alle auf einen übergebenen Wochentag passenden Timespan-Instanzen dieser Instanz 
        /// </summary>
        /// <param name="pDayOfWeek">der Wochentag</param>
        /// <returns>Liste aller an diesem Wochentag im Timespan angegebenen Exclude-Zeiten</returns>
        public virtual List<ExcludeTimeSpan> GetTimeSpansOf(DayOfWeek pDayOfWeek)
        {
            List<ExcludeTimeSpan> lRetval = new List<ExcludeTimeSpan>();
            foreach (ExcludeTimeSpan lSpan in this.ExcludedTimeSpans)
            {
                if (lSpan.DayOfWeek == pDayOfWeek)
                {
                    lRetval.Add(lSpan);
                }
            }
            return lRetval;
        }

        #endregion

        #region IsWithinExcludedTime(DateTime pDateTime) : bool

        /// <summary>
        /// Prüft, ob die Zeitangabe der Instanz innerhalb eines der Zeiträume fällt 
        /// </summary>
        /// <param name="pDateTime">Ein DateTime-Wert</param>
        /// <returns>true, wenn die Zeitangabe in einen der Zeitspans dieser Instanz einer 
        /// ExclusionTimes-Definition passt, sonst false.
        /// Jeder dieser Timespans repräsentiert dann eine Zeitspanne am Tag, in der der Ausführungs-
        /// zeitpunkt einer oder mehrerer Minderungen nicht enthalten sein darf.
        /// </returns>
        public virtual Boolean IsWithinExcludedTime(DateTime pDateTime)
        {
            foreach (ExcludeTimeSpan lSpan in this.ExcludedTimeSpans)
            {
                if (lSpan.IsWithinExcludedTime(pDateTime))
                    return true;
            }
            return false;
        }

        #endregion

        #region PropertyChanged : INotifyPropertyChanged.PropertyChanged

        private PropertyChangedEventHandler m_PropertyChanged;

        /// <summary>
        /// Tritt bei Änderungen an den dargestellten Properties ein
        /// </summary>
        public virtual event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                PropertyChangedEventHandler loops, temp;

                do
                {
                    loops = m_PropertyChanged;
                    temp = (PropertyChangedEventHandler)System.Delegate.Combine(loops, value);
                } while (System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref m_PropertyChanged, temp, loops) != loops);
            }
            remove
            {
                PropertyChangedEventHandler loops, temp;

                do
                {
                    loops = m_PropertyChanged;
                    temp = (PropertyChangedEventHandler)System.Delegate.Remove(loops, value);
                } while (System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref m_PropertyChanged, temp, loops) != loops);
            }
        }

        #endregion

        #region OnPropertyChanged(string pPropertyName) : void

        /// <summary>
        /// Meldet die Änderung eines Property an die ggf. registrierten Event-Empfänger 
        /// </summary>
        /// <param name="pPropertyName">der Name des Property, dessen Daten geändert wurden</param>
        public virtual void OnPropertyChanged(String pPropertyName)
        {
            if (m_PropertyChanged != null)
            {
                m_PropertyChanged(this, new PropertyChangedEventArgs(pPropertyName));
            }
        }

        #endregion

        #region CleanUp() : void

        /// <summary>
        /// Säubert diese Instanz von NHibernate-Relevanten Eigenschaften (einschl. ggf. kaskadierter Untermengen)
        /// </summary>
        public virtual void CleanUp()
        {
            this.Id = -1;
            foreach (ExcludeTimeSpan lSpan in this.ExcludedTimeSpans)
            {
                lSpan.CleanUp();
            }
        }

        #endregion
        
        #endregion
    }
}
