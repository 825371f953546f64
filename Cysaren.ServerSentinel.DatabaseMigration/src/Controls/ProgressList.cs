using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using BrightIdeasSoftware;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.DatabaseMigration.Properties;


namespace Cysaren.ServerSentinel.DatabaseMigration.Controls
{
	/// <summary>
	/// Represents a list of items where each item has a state displayed as an image.
	/// </summary>
	public partial class ProgressList : UserControl
	{
		/// <summary>
		/// Gets or sets the width for the progress description.
		/// </summary>
		[Description("The width for the progress description.")]
		[DisplayName("Description Width")]
		[Category("Progress List")]
		[DefaultValue(150)]
		public int DescriptionWidth
		{
			get { return descriptionColumn.Width; }
			set { descriptionColumn.Width = value; }
		}

		/// <summary>
		/// Indicates if the space between the description and image should be filled with dots.
		/// </summary>
		[DisplayName("Fill Space With Dots")]
		[Description("Indicates if the space between the description and image should be filled with dots.")]
		[Category("Progress List")]
		[DefaultValue(false)]
		public bool FillSpaceWithDots
		{
			get { return m_FillSpaceWithDots; }
			set
			{
				m_FillSpaceWithDots = value;

				// Refresh the list data for updating the dots in design mode.
				if (IsInDesignMode)
				{
					objectListView.Refresh();
				}
			}
		}

		/// <summary>
		/// Gets or sets the size to use for the images of the progress state.
		/// </summary>
		[DisplayName("Image Size")]
		[Description("The size to use for the images of the progress state.")]
		[DefaultValue(typeof(Size), "32, 32")]
		[Category("Progress List")]
		public Size ImageSize
		{
			get { return objectListView.SmallImageList.ImageSize; }
			set
			{
				if (objectListView.SmallImageList.ImageSize != value)
				{
					InitializeSmallImageList(value);
				}
			}
		}

		/// <summary>
		/// Gets or sets the width for the progress state.
		/// </summary>
		[Description("The width for the progress state.")]
		[DefaultValue(-1)]
		[Category("Progress List")]
		[DisplayName("State Width")]
		public int StateWidth
		{
			get { return stateColumn.Width; }
			set { stateColumn.Width = value; }
		}

		/// <summary>
		/// Indicates if the description and image should be swapped.
		/// </summary>
		[DisplayName("Swapped Order")]
		[DefaultValue(false)]
		[Category("Progress List")]
		[Description("Indicates if the description and image should be swapped.")]
		public bool SwappedOrder
		{
			get { return m_SwappedOrder; }
			set
			{
				if (m_SwappedOrder != value)
				{
					m_SwappedOrder = value;

					if (value)
					{
						objectListView.Columns.Clear();
						objectListView.Columns.Add(stateColumn);
						objectListView.Columns.Add(descriptionColumn);
					}
					else
					{
						objectListView.Columns.Clear();
						objectListView.Columns.Add(descriptionColumn);
						objectListView.Columns.Add(stateColumn);
					}
				}
			}
		}

		/// <summary>
		/// Sets whether the available free space should be used by the progress description.
		/// </summary>
		[Description("Sets whether the available free space should be used by the progress description.")]
		[Category("Progress List")]
		[DisplayName("Use Free Space")]
		[DefaultValue(true)]
		public bool UseFreeSpace
		{
			get { return descriptionColumn.FillsFreeSpace; }
			set { descriptionColumn.FillsFreeSpace = value;	}
		}

		bool	m_Updating;
		bool	m_FillSpaceWithDots 	= false;
		bool	m_SwappedOrder		 	= false;
		float	m_DotWitdh;

		/// <summary>
		/// Indicates if the controls is in design mode.
		/// </summary>
		bool IsInDesignMode
		{
			get
			{
				return this.DesignMode || GetService(typeof(IDesignerHost)) != null || LicenseManager.UsageMode == LicenseUsageMode.Designtime;
			}
		}

		/// <summary>
		/// Initializes a new instance of the ProgressList class.
		/// </summary>
		public ProgressList()
		{
			InitializeComponent();
			InitializeSmallImageList(new Size(32, 32));

			stateColumn.ImageGetter = GetProgressStateImage;
			descriptionColumn.AspectToStringConverter = AddDotsToDescription;

			this.Resize 		+= OnResize;
			this.FontChanged 	+= OnFontChanged;

			// For displaying test data in the designer.
			if (IsInDesignMode)
			{
				FillTestData();

				// For live design.
				objectListView.Enabled = true;
				objectListView.HeaderStyle = ColumnHeaderStyle.Clickable;
			}
		}

		/// <summary>
		/// Appends a progress item to the progress list.
		/// </summary>
		/// <param name="pItem">The item to add to the progress list.</param>
		public void Add(ProgressListItem pItem)
		{
			pItem.StateChanged += OnProgressItemStateChanged;
			objectListView.BeginUpdate();
			objectListView.AddObject(pItem);
			objectListView.EndUpdate();
		}

		/// <summary>
		/// Appends a collection progress item to the progress list.
		/// </summary>
		/// <param name="pCollection">The collection with the items to add to the progress list.</param>
		public void Add(IEnumerable<ProgressListItem> pCollection)
		{
			objectListView.BeginUpdate();
			foreach (var i in pCollection)
			{
				i.StateChanged += OnProgressItemStateChanged;
				objectListView.AddObject(i);
			}
			objectListView.EndUpdate();
		}

		/// <summary>
		/// Puts dots between the progress step description and image.
		/// </summary>
		/// <param name="pDescriptionValue">The description to concat the dots to.</param>
		/// <returns>When <see cref="FillSpaceWithDots"/> is true, the progress description with dots in it, otherwise the <i>pDescriptionValue</i>.</returns>
		private string AddDotsToDescription(object pDescriptionValue)
		{
			var lDescription = pDescriptionValue as string;

			if (!m_FillSpaceWithDots)
			{
				return lDescription;
			}

			if (m_DotWitdh <= 0)
			{
				OnFontChanged(this, EventArgs.Empty);
			}

			if (m_DotWitdh <= 0)
			{
				return lDescription;
			}

			int lNumOfDots;
			using (var lGraphics = this.CreateGraphics())
			{
				var lDescriptionWidth 	= MeasureDisplayStringWidth(lGraphics, lDescription, this.Font);
				lNumOfDots				= (int)((descriptionColumn.Width - lDescriptionWidth) / m_DotWitdh);
			}

			return lDescription + new String('.', Math.Max(0, lNumOfDots));
		}

		/// <summary>
		/// Fills the list control with test data.
		/// </summary>
		private void FillTestData()
		{
			objectListView.AddObject(new ProgressListItem {Description = "Idle step"});
			objectListView.AddObject(new ProgressListItem {Description = "Successful step", State = ProgressListItemStates.Successful});

			objectListView.AddObject(new ProgressListItem {Description = "Failed step", State = ProgressListItemStates.Failed});
		}

		/// <summary>
		/// Gets the image of the progress item state.
		/// </summary>
		/// <param name="pRowObject">The object with the progress item on.</param>
		/// <returns>The state as a string.</returns>
		object GetProgressStateImage(object pRowObject)
		{
			var lItem = pRowObject as ProgressListItem;

			if (lItem == null)
			{
				return null;
			}

			return lItem.State.ToString();
		}

		/// <summary>
		/// Initializes the the state icons in the progress list control.
		/// </summary>
		/// <param name="pSize">The size of the icons to use.</param>
		private void InitializeSmallImageList(Size pSize)
		{
			var lOldImageList = objectListView.SmallImageList;
			objectListView.SmallImageList = new ImageList{ ImageSize = pSize };
			if (lOldImageList != null)
			{
				lOldImageList.Dispose();
			}
			objectListView.SmallImageList.Images.Add(ProgressListItemStates.Idle.ToString(), Resources.checkmark_empty);
			objectListView.SmallImageList.Images.Add(ProgressListItemStates.Successful.ToString(), Resources.checkmark_ok);
			objectListView.SmallImageList.Images.Add(ProgressListItemStates.Failed.ToString(), Resources.checkmark_error);
		}

		/// <summary>
		/// Measures the display width of a string.
		/// </summary>
		/// <param name="pGraphics">The graphics to use for measuring the string.</param>
		/// <param name="pString">The string to measure.</param>
		/// <param name="pFont">The font to use for measuring the string.</param>
		/// <returns>The width in display units.</returns>
		static float MeasureDisplayStringWidth(Graphics pGraphics, string pString, Font pFont)
		{
			const int cMaxSize = 1000;
			var lWidth = new RectangleF(0, 0, cMaxSize, cMaxSize);
			var lCharacterRanges = new CharacterRange[1];
			lCharacterRanges[0] = new CharacterRange(0, pString.Length);

			Region[] lRegions;

			using (var lStringFormat = new StringFormat())
			{
				lStringFormat.SetMeasurableCharacterRanges(lCharacterRanges);

				lRegions 	= pGraphics.MeasureCharacterRanges(pString, pFont, lWidth, lStringFormat);
				lWidth		= lRegions[0].GetBounds(pGraphics);
				foreach (var lRegion in lRegions)
				{
					lRegion.Dispose();
				}
			}

			return lWidth.Right + 1.0f;
		}

		/// <summary>
		/// Forces a refresh of all the progress items.
		/// </summary>
		private void RefreshObjects()
		{
			objectListView.BeginUpdate();
			List<object> lList = new List<object>();
			objectListView.Objects.ForEach(lList.Add);
			objectListView.ClearObjects();
			objectListView.AddObjects(lList);
			objectListView.EndUpdate();
		}

		void OnFontChanged(object pSender, EventArgs pEventArgs)
		{
			using (Graphics lGraphics = this.CreateGraphics())
			{
				// Create the measurement for dot width: getting size with dot and without, and substracting them.
				m_DotWitdh = MeasureDisplayStringWidth(lGraphics, "a.", this.Font) -
				             MeasureDisplayStringWidth(lGraphics, "a", this.Font);
			}
		}

		void OnResize(object pSender, EventArgs pEventArgs)
		{
			if (m_FillSpaceWithDots && objectListView.Objects != null && !m_Updating)
			{
				m_Updating = true;
				RefreshObjects();
				m_Updating = false;
			}
		}

		void OnProgressItemStateChanged(object pSender, EventArgs pEventArgs)
		{
			objectListView.BeginUpdate();
			objectListView.RefreshObject(pSender);
			objectListView.EndUpdate();
		}
	}
}
