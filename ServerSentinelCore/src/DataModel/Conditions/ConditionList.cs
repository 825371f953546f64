/*
 * Combines child conditions into one condition whose verdict comes from a sentential connective.
 * ActionRequired asks each child in list order and joins their answers by OR, XOR or AND, stopping
 * as soon as the outcome is settled. NHibernate persists the children as an ordered many-to-many
 * list, and XML serialization reaches them through a copied list, because the live collection is
 * ignored. Setters raise change notifications, and equality compares two objects of the same
 * runtime type property by property through reflection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;

using Cysaren.DataModel.Utils;
using Cysaren.ServerSentinel.Core.Sensors;

using NHibernate;
using NHibernate.Collection;

using NHibernate.Collection.Observable;
using NHibernate.Mapping.Attributes;
using System.Xml.Serialization;

namespace Cysaren.DataModel.Conditions
{
    [JoinedSubclass(ExtendsType = typeof(Condition))]
    [Key(Column = "Condition_Id")]
    public class ConditionList : Condition
    {
        #region NHibernate mapped properties

        #region Connective

        public const string cPropertyConnective = "Connective";
        SententialConnective m_Connective;

        // NHibernate.Mapping.Attributes doesn't support registration of custom user types
        [Property(TypeType = typeof(SententialConnectiveType))]
        public virtual SententialConnective Connective
        {
            get
            {
                return m_Connective;
            }
            set
            {
                // Notification fires only on a real change, so setting the same connective again
                // raises nothing.
                if (m_Connective != value)
                {
                    m_Connective = value;
                    OnPropertyChanged("Connective");
                }
            }
        }

        #endregion

        #region Conditions

        public const string cPropertyConditions = "Conditions";
        /// <summary>
        /// Starts as an empty observable collection, so a freshly constructed list can be evaluated
        /// without a null check.
        /// </summary>
        IList<Condition> m_Conditions = new ObservableCollection<Condition>();

        /// <summary>
        /// Hidden from XML; SerializableConditions carries the same children instead. The mapping
        /// keeps order through Order_Index in a join table, loads eagerly and cascades saves to the
        /// child conditions.
        /// </summary>
        [XmlIgnore]
        [Key(Column = "Id_ConditionList")]
        [Index(Column = "Order_Index")]
        [List(Name = "Conditions", Table = "MM_ConditionList_Condition", Lazy = CollectionLazy.False, Cascade = "save-update, replicate", CollectionTypeType = typeof(ObservableListType<Condition>))]
        [ManyToMany(Column = "Id_Condition", ClassType = typeof(Condition))]
        public virtual IList<Condition> Conditions
        {
            get
            {
                return m_Conditions;
            }
            protected set
            {
                if (m_Conditions != value)
                {
                    m_Conditions = value;
                    OnPropertyChanged(cPropertyConditions);
                }
            }
        }

        /// <summary>
        /// The getter builds a new list on every call, so adding to the returned list leaves
        /// Conditions unchanged.
        /// </summary>
        public virtual List<Condition> SerializableConditions
        {
            get
            {
                List<Condition> lSerializableConditions = new List<Condition>();
                foreach (Condition lCondition in Conditions)
                {
                    lSerializableConditions.Add(lCondition);
                }
                return lSerializableConditions;
            }
            set
            {
                // Either branch swaps in a new collection, so the protected setter always raises a
                // change notification; null ends up as an empty list, not a null one.
                if (value != null)
                {
                    Conditions = new ObservableCollection<Condition>();
                    foreach (Condition lCondition in value)
                    {
                        Conditions.Add(lCondition);
                    }
                }
                else
                {
                    Conditions = new ObservableCollection<Condition>();
                }
            }
        }

        #endregion

        #endregion

        #region Public interface

        /// <summary>
        /// With no children, OR and XOR give false while AND gives true.
        /// </summary>
        public override bool ActionRequired(Sensor pSensor, SensorData pSensorData)
        {
            bool lResult = false;

            switch (Connective)
            {
                case SententialConnective.OR:
                    {
                        foreach (Condition lCondition in Conditions)
                        {
                            if (lCondition.ActionRequired(pSensor, pSensorData))
                            {
                                return true;
                            }
                        }
                        return false;
                    }

                // True only when exactly one child holds: with answers false, true, true the
                // second true returns false at once, and the rest are not asked.
                case SententialConnective.XOR:
                    {
                        foreach (Condition lCondition in Conditions)
                        {
                            if (lCondition.ActionRequired(pSensor, pSensorData))
                            {
                                if (lResult)
                                {
                                    return false;
                                }
                                lResult = true;
                            }
                        }
                        return lResult;
                    }

                case SententialConnective.AND:
                // Any connective other than OR or XOR is evaluated as AND.
                default:
                    {
                        foreach (Condition lCondition in Conditions)
                        {
                            if (!lCondition.ActionRequired(pSensor, pSensorData))
                            {
                                return false;
                            }
                        }
                        return true;
                    }
            }
        }

        #endregion

        #region Helpers

        public override string GetHumanReadableDescription(string pMessage, Type pSensorDataType)
        {
            // Returns an empty text whatever message or sensor data type is passed.
            return string.Empty;
        }

        #endregion

        #region Miscellaneous

        public override bool Equals(object pItem)
        {
            if (pItem == null)
            {
                return false;
            }

            Type lType = pItem.GetType();

            // The runtime types must match exactly, so an instance of a subclass never equals a
            // plain ConditionList.
            if (!GetType().Equals(lType))
            {
                return false;
            }

            System.Reflection.PropertyInfo[] lPropertyInfos = lType.GetProperties();

            for (int propertyInfoIndex = 0; propertyInfoIndex < lPropertyInfos.Length; ++propertyInfoIndex)
            {
                PropertyInfo lPropertyInfo = lPropertyInfos[propertyInfoIndex];

                // Properties that ReflectiveAccess.IsSerializable rejects take no part in the
                // comparison.
                if (!ReflectiveAccess.IsSerializable(lPropertyInfo))
                {
                    continue;
                }

                Object lObjectValue = lPropertyInfo.GetValue(pItem, null);
                Object lObjectThisValue = lPropertyInfo.GetValue(this, null);

                // A property that is null on both objects counts as equal; null on only one side
                // makes the objects unequal.
                if ((lObjectValue == null) && (lObjectThisValue == null))
                {
                    continue;
                }

                if ((lObjectValue == null) || !lObjectValue.Equals(lObjectThisValue))
                {
                    return false;
                }
            }
            return true;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #endregion
    }
}
