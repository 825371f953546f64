/*
 * Marks an action class with the editor type that edits it, and hands out one shared editor per
 * editor type. The constructor rejects any type not assignable to IEditSentinelObject<Action>. The
 * Editor getter keeps instances in a static dictionary shared by all these attributes. It builds
 * an instance through the parameterless constructor the first time an editor type is asked for,
 * and returns that same instance on every later call.
 */
using System;
using System.Collections.Generic;

using Cysaren.DataModel.Editors;
using Cysaren.ServerSentinel.Core.Actions;

using Action = Cysaren.ServerSentinel.Core.Actions.Action;

namespace Cysaren.DataModel.Attributes
{
    [AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
    public sealed class ActionEditorAttribute : Attribute
    {
        #region static members

        /// <summary>
        /// The dictionary is created on first access, so it exists only once some attribute's
        /// Editor getter has been read.
        /// </summary>
        private static Dictionary<Type, IEditSentinelObject<Action>> EditorInstance
        {
            get
            {
                if (m_EditorInstances == null)
                {
                    m_EditorInstances = new Dictionary<Type, IEditSentinelObject<Action>>();
                }
                return m_EditorInstances;
            }
        }
        private static Dictionary<Type, IEditSentinelObject<Action>> m_EditorInstances;

        #endregion

        #region private members

        private Type m_EditorType;

        #endregion

        #region constructors

        public ActionEditorAttribute(Type EditorType)
        {
            // The check runs when the attribute is instantiated, so a wrong type fails at the
            // point where attributes are read through reflection.
            if (!typeof(IEditSentinelObject<Action>).IsAssignableFrom(EditorType))
            {
                throw new ArgumentException("EditorType must inherit from IEditSentinelObject<Action>!");
            }
            m_EditorType = EditorType;
        }

        #endregion

        #region properties

        public Type EditorType
        {
            get
            {
                return m_EditorType;
            }
        }

        public IEditSentinelObject<Action> Editor
        {
            get
            {
                // Two attributes naming the same editor type share one entry, so they get the same
                // instance.
                if (!EditorInstance.ContainsKey(EditorType))
                {
                    // The editor type needs a public parameterless constructor, because
                    // GetConstructor with an empty type array looks only for that.
                    EditorInstance.Add(EditorType, (IEditSentinelObject<Action>)EditorType.GetConstructor(new Type[] { }).Invoke(new object[] { }));
                }                
                return EditorInstance[EditorType];
            }
        }

        #endregion

    }
}
