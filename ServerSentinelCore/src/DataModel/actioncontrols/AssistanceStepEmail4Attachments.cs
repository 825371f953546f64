/*
 * Lets the user edit an email notification action's attachment paths in a list box. Setting
 * EditObject loads the action's paths into the list. The Add and Remove buttons change only the
 * list, and ApplySettings later writes it back to the action as a fresh collection. OnNextStep
 * catches a path left typed in the path box but never added, and asks whether to add it. A path
 * added there reaches the action only if ApplySettings runs afterwards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Cysaren.ServerSentinel.Core.Actions;
using Cysaren.ServerSentinel.Core.Properties;
using Cysaren.Utils;
using Cysaren.Utils.Forms;

namespace Cysaren.DataModel.actioncontrols
{
	public partial class AssistanceStepEmail4Attachments : AssistanceStep, IRequireReturnKey
	{
		public override string Title
		{
			get { return Resources.AssistanceStepTemplateTitle; }
		}

		public override string SubTitle
		{
			get { return Resources.AssistanceStepTemplateSubTitle; }
		}

		public override object EditObject
		{
			get { return base.EditObject; }
			set
			{
				base.EditObject = value;

				// The list is cleared before the type check, so any other kind of edit object
				// leaves it empty.
				listBoxFiles.Items.Clear();

				ActionNotificationEmail lANE = (value as ActionNotificationEmail);
				if (lANE == null)
					return;

				foreach (string s in lANE.AttachmentsList)
				{
					listBoxFiles.Items.Add(s);
				}
			}
		}

		public AssistanceStepEmail4Attachments()
		{
			InitializeComponent();
		}

		public override void ApplySettings(object pEditObject)
		{
			base.ApplySettings(pEditObject);

			ActionNotificationEmail lANE = (pEditObject as ActionNotificationEmail);
			if (lANE == null)
				return;

			// This replaces the action's list rather than merging into it, so paths removed in the
			// list box are dropped from the action, and duplicates are stored once.
			lANE.AttachmentsList = new StringCollectionEx();

			foreach (string s in listBoxFiles.Items)
			{
				if (!ListContainsItem(s, lANE.AttachmentsList))
				{
					lANE.AttachmentsList.Add(s);
				}
			}
		}

		public override bool OnNextStep()
		{
			string lpath = PathEdit.Path;
			if (string.IsNullOrEmpty(lpath))
				return true;

			if (ListContainsItem(lpath, listBoxFiles.Items))
				return true;

			DialogResult lDR = MessageBox.Show(
				Resources.AttachmentMissedText,
				Resources.AttachmentMissedCaption,
				MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
			// The path box is cleared whether the user answers Yes or No, and the step always lets
			// the wizard move on.
			if (lDR == DialogResult.Yes)
				listBoxFiles.Items.Add(lpath);

			// clean the PathEdit
			PathEdit.Path = string.Empty;

			return true;
		}

		#region IRequireReturnKey Members

		public event EventHandler KeyEnterRequiredForInput;

		public event EventHandler KeyEnterNoMoreRequired;

		protected void OnKeyEnterRequiredForInput()
		{
			if (KeyEnterRequiredForInput != null)
				KeyEnterRequiredForInput(this, new EventArgs());
		}

		protected void OnKeyEnterNoMoreRequired()
		{
			if (KeyEnterNoMoreRequired != null)
				KeyEnterNoMoreRequired(this, new EventArgs());
		}
		#endregion

		private void OnButtonAddClick(object pSender, EventArgs pArgs)
		{
			string lpath = PathEdit.Path;
			if (string.IsNullOrEmpty(lpath))
				return;

			// A duplicate leaves the typed path in the box, while a successful add clears it.
			if (ListContainsItem(lpath, listBoxFiles.Items))
			{
				return;
			}

			listBoxFiles.Items.Add(lpath);

			// clean the PathEdit
			PathEdit.Path = string.Empty;
		}

		static private bool ListContainsItem(string pItem, ICollection pList)
		{
			foreach (object o in pList)
			{
				// This is ordinal, case-sensitive string equality, so "C:\a.log" and "c:\a.log"
				// count as different paths.
				if (o.Equals(pItem))
				{
					return true;
				}
			}
			return false;
		}

		private void OnButtonRemoveClick(object pSender, EventArgs pArgs)
		{
			if (listBoxFiles.SelectedItem == null)
				return;

			string lpath = listBoxFiles.SelectedItem.ToString();
			if (string.IsNullOrEmpty(lpath))
				return;

			// Removes the first item equal to this value; Add keeps entries unique, so that is the
			// selected one.
			listBoxFiles.Items.Remove(lpath);
		}
	}
}
