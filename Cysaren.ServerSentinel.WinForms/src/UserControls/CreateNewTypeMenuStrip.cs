using System;
using System.Linq;
using System.Windows.Forms;
using Cysaren.DataModel.Service;

namespace Cysaren.ServerSentinel.GUI.UserControls
{
    /// <summary>
    /// Carries an object that was created through a "new ..." entry of a context menu.
    /// </summary>
    public class ContextCreateNewTypeEventArgs<T> : EventArgs where T : class
    {
        public T Instance { get; private set; }

        public ContextCreateNewTypeEventArgs(T pInstance)
        {
            Instance = pInstance;
        }
    }

    /// <summary>
    /// Menu entry listing every instantiable type derived from <typeparamref name="T"/> that the
    /// <see cref="WatchConfig.InstanceFactory"/> knows; clicking one creates an instance of it.
    /// </summary>
    public class CreateNewTypeMenuStrip<T> : ToolStripMenuItem where T : class
    {
        public event EventHandler<ContextCreateNewTypeEventArgs<T>> TypeCreated;

        public CreateNewTypeMenuStrip(string pText) : base(pText)
        {
            foreach (Type lType in WatchConfig.InstanceFactory.GetAvailableTypesForBaseType(typeof(T)).Where(pType => !pType.IsAbstract).OrderBy(pType => pType.Name))
            {
                Type lCreate = lType;
                ToolStripMenuItem lItem = new ToolStripMenuItem(Cysaren.ServerSentinel.Core.Utils.ResourceHelper.GetDisplayName(lCreate));
                lItem.Click += (pSender, pArgs) => OnTypeCreated(WatchConfig.InstanceFactory.InstantiateByName(lCreate.FullName) as T);
                DropDownItems.Add(lItem);
            }
        }

        private void OnTypeCreated(T pInstance)
        {
            if (pInstance != null && TypeCreated != null)
                TypeCreated(this, new ContextCreateNewTypeEventArgs<T>(pInstance));
        }
    }
}
