/*
 * Edits a string property through a drop-down VariableTextEditor. When the edited object is an
 * Action whose Tag holds an ActionTestContext, the editor gets a template context built from the
 * types of that context's sensor, sensor data and condition and of the action itself.
 * ActionTestContext pairs a sensor with a condition and adds a reflection-based copy of public
 * fields.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.ComponentModel;
using Cysaren.ServerSentinel.Core.Sensors;
using System.Windows.Forms;
using System.Reflection;
using Cysaren.TemplateEngine;
using Cysaren.DataModel.Conditions;
using Cysaren.ServerSentinel.Core.Actions;

namespace Cysaren.DataModel.Editors.Grid
{
    public class UITextBoxEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext pContext)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext pContext, IServiceProvider pProvider, object pValue)
        {
            IWindowsFormsEditorService editorService = pProvider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            if (editorService == null) { return pValue; }

            using (VariableTextEditor variableTextEditor = new VariableTextEditor())
            {
                if (pValue != null) { variableTextEditor.Text = (string)pValue; }

                // Leaves the editor's context untouched unless pContext.Instance is an Action
                // tagged with an ActionTestContext; in that case Sensor, Sensor.SensorData and
                // Condition must all be non-null, since GetType is called on each.
                Action<string> actionResetTestContextGenerator = (pCallerPropertyName) =>
                {
                    Cysaren.ServerSentinel.Core.Actions.Action action = pContext.Instance as Cysaren.ServerSentinel.Core.Actions.Action;
                    ActionTestContext actionTestContext = null;
                    if (action != null) { actionTestContext = action.Tag as ActionTestContext; }
                    Type sensorType = null;
                    Type sensorDataType = null;
                    Type actionType = null;
                    Type conditionType = null;
                    if (actionTestContext != null)
                    {
                        sensorType = actionTestContext.Sensor.GetType();
                        sensorDataType = actionTestContext.Sensor.SensorData.GetType();
                        actionType = action.GetType();

                        conditionType = actionTestContext.Condition.GetType();

                        variableTextEditor.TemplateVariableContext = actionTestContext;

                        variableTextEditor.TemplateVariableContext = TemplateEngineWrapper.CreateTemplateContext(sensorType, sensorDataType, actionType, conditionType, false);
                    }
                };

                // Runs once before the drop-down opens, so the editor has its context when it is
                // shown.
                actionResetTestContextGenerator(null);
                
                // Blocks until the drop-down closes; the using block disposes the editor only
                // after its text has been read.
                editorService.DropDownControl(variableTextEditor);
                
                // Process return
                pValue = variableTextEditor.Text;
                return pValue;
            }            
        }
    }

    public class ActionTestContext : TemplateVariableContext
    {
        private readonly Sensor m_SensorTestContext;
        private readonly Condition m_ConditionTestContext;

        public Sensor Sensor
        {
            get { return m_SensorTestContext; }
        }
        public Condition Condition
        {
            get { return m_ConditionTestContext; }
        }

        /// <summary>
        /// Makes a shallow copy by reading each public field of pData's runtime type and writing it
        /// into a new T; properties and non-public fields are not copied, and reference-typed
        /// fields end up shared.
        /// </summary>
        public static T CopyObject<T>(T pData) where T : new()
        {
            T copy = default(T);
            // default(T) is null for reference types, which get a fresh instance, while a struct
            // starts from its zero value.
            if (default(T) == null) // is class
            {
                copy = new T();
            }
            else
            {
                copy = default(T);
            }

            // Writing through the boxed object lets SetValue change a struct; for example, a
            // struct with public int X set to 5 comes back with X equal to 5.
            object boxed = copy;
            FieldInfo[] fields = pData.GetType().GetFields();
            for (int index = 0; index < fields.Length; index++)
            {
                FieldInfo field = fields[index];
                object value = field.GetValue(pData);
                field.SetValue(boxed, value);
            }

            return (T)boxed;
        }

        public ActionTestContext(Sensor pSensorTestContext, Condition pConditionTestContext)
        {
            m_SensorTestContext = pSensorTestContext;
            m_ConditionTestContext = pConditionTestContext;
        }
    }
}
