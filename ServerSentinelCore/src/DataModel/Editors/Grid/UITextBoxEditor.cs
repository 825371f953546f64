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
            IWindowsFormsEditorService WublEditorService = pProvider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            if (WublEditorService == null) { return pValue; }

            using (VariableTextEditor WublVariableTextEditor = new VariableTextEditor())
            {
                if (pValue != null) { WublVariableTextEditor.Text = (string)pValue; }

                Action<string> WublActionResetTestContextGenerator = (pCallerPropertyName) =>
                {
                    Cysaren.ServerSentinel.Core.Actions.Action WublAction = pContext.Instance as Cysaren.ServerSentinel.Core.Actions.Action;
                    ActionTestContext WublActionTestContext = null;
                    if (WublAction != null) { WublActionTestContext = WublAction.Tag as ActionTestContext; }
                    Type WublSensorType = null;
                    Type WublSensorDataType = null;
                    Type WublActionType = null;
                    Type WublConditionType = null;
                    if (WublActionTestContext != null)
                    {
                        WublSensorType = WublActionTestContext.Sensor.GetType();
                        WublSensorDataType = WublActionTestContext.Sensor.SensorData.GetType();
                        WublActionType = WublAction.GetType();

                        WublConditionType = WublActionTestContext.Condition.GetType();

                        WublVariableTextEditor.TemplateVariableContext = (TemplateVariableContext)WublActionTestContext;

                        WublVariableTextEditor.TemplateVariableContext = (TemplateVariableContext)TemplateEngineWrapper.CreateTemplateContext(WublSensorType, WublSensorDataType, WublActionType, WublConditionType, false);
                    }
                };

                WublActionResetTestContextGenerator(null);
                
                WublEditorService.DropDownControl(WublVariableTextEditor);
                
                // Process return
                pValue = WublVariableTextEditor.Text;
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

        public static T CopyObject<T>(T pData) where T : new()
        {
            T WublCopy = default(T);
            if (default(T) == null) // is class
            {
                WublCopy = new T();
            }
            else
            {
                WublCopy = default(T);
            }

            object WublBoxed = WublCopy;
            FieldInfo[] WublFields = pData.GetType().GetFields();
            for (int WublIndex = 0; WublIndex < WublFields.Length; WublIndex++)
            {
                FieldInfo WublField = WublFields[WublIndex];
                object WublValue = WublField.GetValue(pData);
                WublField.SetValue(WublBoxed, WublValue);
            }

            return (T)WublBoxed;
        }

        public ActionTestContext(Sensor pSensorTestContext, Condition pConditionTestContext)
        {
            m_SensorTestContext = pSensorTestContext;
            m_ConditionTestContext = pConditionTestContext;
        }
    }
}
