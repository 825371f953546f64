/*
 * Lets the user pick a type from a list and create an instance of it. The list view gets its types
 * from the shared WatchConfig instance factory, narrowed by InstantiableTypeFilter. Choosing a row
 * with the Create button or a double-click builds an instance from the type's full name. It then
 * stores the instance in CreatedInstance, sets DialogResult to OK and hides the form. Each time
 * the form becomes visible, the earlier result and selection are cleared. Create stays disabled
 * until a row is selected.
 */
using System;
using System.Windows.Forms;
using Cysaren.ServerSentinel.GUI.Components;

namespace Cysaren.ServerSentinel.GUI.HelperForms
{
	public partial class TypeCreationDialog : Form
	{
		#region Properties

		public Object CreatedInstance
		{
			get { return m_CreatedInstance; }
		}

		/// <summary>
		/// Created on first read and returned on every later read, so the filter and the list
		/// view's state carry over between showings.
		/// </summary>
		public static TypeCreationDialog Instance
		{
			get
			{
				if ( m_TypeCreationDialog == null )
					m_TypeCreationDialog = new TypeCreationDialog();
				return m_TypeCreationDialog;
			}
		}

		public Type[] InstantiableTypeFilter
		{
			get
			{
				return instanceFactoryListView.InstantiableTypeFilter;
			}
			set
			{
				instanceFactoryListView.InstantiableTypeFilter = value;
			}
		}

		#endregion

		#region Construction

		public TypeCreationDialog()
		{
			InitializeComponent();
			instanceFactoryListView.InstanceFactoryTypeCollection.InstanceFactory = Cysaren.DataModel.Service.WatchConfig.InstanceFactory;
		}

		#endregion

		#region Event Handling

		void OnButtonCreateClick( object pSender, EventArgs pArgs )
		{
			InstantiateSelectedType();
		}

		void OnListViewDoubleClick( object pSender, EventArgs pArgs )
		{
			InstantiateSelectedType();
		}

		/// <summary>
		/// Does nothing when no row is selected, so double-clicking empty space leaves the dialog
		/// open with no result.
		/// </summary>
		protected void InstantiateSelectedType()
		{
			Type instantiateType = instanceFactoryListView.SelectedType;
			if ( instantiateType != null )
			{
				m_CreatedInstance = Cysaren.DataModel.Service.WatchConfig.InstanceFactory.InstantiateByName( instantiateType.FullName );
				DialogResult = DialogResult.OK;
				Visible = false;
			}
		}

		void UpdateButtonState()
		{
			buttonCreate.Enabled = instanceFactoryListView.SelectedItems.Count > 0;
		}

		void OnTypeCreationDialogVisibleChanged( object pSender, EventArgs pArgs )
		{
			if ( Visible )
			{
				m_CreatedInstance = null;
				// The selection reset and button update run only on the thread that owns the
				// handle; the column resize below runs either way.
				if ( !InvokeRequired )
				{
					instanceFactoryListView.SelectedIndices.Clear();
					UpdateButtonState();
				}
				instanceFactoryListView.ResizeColumns( instanceFactoryListView.Width );
			}
		}

		void OnListViewSelectedIndexChanged( object pSender, EventArgs pArgs )
		{
			UpdateButtonState();
		}

		void OnTypeCreationDialogResize( object pSender, EventArgs pArgs )
		{
			instanceFactoryListView.ResizeColumns( instanceFactoryListView.Width );
		}

		private void TypeCreationDialog_KeyDown( object sender, KeyEventArgs e )
		{
			if ( e.KeyData == Keys.Escape )
			{
				DialogResult = DialogResult.Cancel;
				Close();
			}
		}

		#endregion

		#region Members

		Object m_CreatedInstance;
		static TypeCreationDialog m_TypeCreationDialog;

		#endregion
	}
}
