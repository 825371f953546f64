using System;

namespace Cysaren.ServerSentinel.GUI.components
{
    /// <summary>
    /// Suspends the drawing of a <see cref="SensorTreeView"/> while its groups are changed and rebuilds
    /// its list when disposed, so renamed, added or moved groups show at once.
    /// </summary>
    public sealed class TreeViewRecreate : IDisposable
    {
        private readonly SensorTreeView m_View;

        public TreeViewRecreate(SensorTreeView pView)
        {
            m_View = pView;
            if (m_View != null)
                m_View.BeginUpdate();
        }

        public void Dispose()
        {
            if (m_View == null)
                return;
            try
            {
                m_View.BuildList(true);
            }
            finally
            {
                m_View.EndUpdate();
            }
        }
    }
}
