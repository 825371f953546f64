/*
 * Provides a read-only, single-selection details list for showing traps, built on ObjectListView.
 * The constructor sets fixed display and behaviour options and then calls InitColumns, which
 * creates three columns and registers them with the control. Each column reads its cell value from
 * the row object's member named by its aspect name, so row objects need Type, Source and LastTime
 * members.
 */
using System;
using System.Collections.Generic;
using Cysaren.DataModel.ListView;
using System.Windows.Forms;
using Cysaren.DataModel.Sensors.Snmp;
using System.Drawing;

namespace Cysaren.DataModel.sensors.Controls.Components
{
  public class TrapListView : BrightIdeasSoftware.ObjectListView
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="TrapListView"/> class.
    /// </summary>
    public TrapListView()
    {
      // Overlay rendering is turned off, so the overlay alignment, border, inset, rotation and
      // colour settings below do not show while this stays false.
      UseOverlays = false;
      AllowColumnReorder = false;
      AllowDrop = true;
      CheckBoxes = false;
      CheckedAspectName = "Checked";
      FullRowSelect = true;
      // ObjectListView uses the plural format for groups with several items and the singular one
      // for a group of one, though groups stay hidden while ShowGroups is false.
      GroupWithItemCountFormat = Cysaren.ServerSentinel.NetworkLibrary.Properties.Resources.Traps;
      GroupWithItemCountSingularFormat = Cysaren.ServerSentinel.NetworkLibrary.Properties.Resources.Trap;
      HeaderUsesThemes = true;
      HeaderWordWrap = false;
      HideSelection = false;
      Name = "m_listView";
      OverlayImage.Alignment = ContentAlignment.BottomLeft;
      OverlayText.Alignment = System.Drawing.ContentAlignment.TopRight;
      OverlayText.BorderColor = System.Drawing.Color.DarkRed;
      OverlayText.BorderWidth = 4F;
      OverlayText.InsetX = 10;
      OverlayText.InsetY = 35;
      OverlayText.Rotation = 20;
      OverlayText.Text = string.Empty;
      AlternateRowBackColor = Color.Bisque;
      OverlayText.TextColor = System.Drawing.Color.FromArgb(192, 0xc0, 0xff);
      OwnerDraw = true;
      ShowCommandMenuOnRightClick = true;
      ShowGroups = false;
      ShowImagesOnSubItems = true;
      ShowItemCountOnGroups = true;
      ShowItemToolTips = true;
      SpaceBetweenGroups = 10;
      TabIndex = 0;
      // Only one trap row can be selected at a time.
      MultiSelect = false;
      UseCompatibleStateImageBehavior = false;
      // Lets a model filter hide rows without removing them from the underlying list.
      UseFiltering = true;
      UseHotItem = true;
      UseSubItemCheckBoxes = false;
      UseAlternatingBackColors = true;
      View = System.Windows.Forms.View.Details;
      Sorting = System.Windows.Forms.SortOrder.Ascending;

      // ColumnHeaders setup
      InitColumns();
    }

    /// <summary>
    /// Inits the columns in the TrapListView.
    /// </summary>
    public void InitColumns()
    {
      #region Type column setup

      // Each column sets MinimumWidth below Width, so the user can narrow it by a little but not
      // collapse it, e.g. Type from 85 down to 70.
      m_ColumnType = new Cysaren.DataModel.ListView.SentinelListViewColumn();
      m_ColumnType.AspectName = "Type";
      m_ColumnType.Text = Cysaren.ServerSentinel.NetworkLibrary.Properties.Resources.SensorListView_Column_OID;
      m_ColumnType.IsEditable = false;
      m_ColumnType.Width = 85;
      m_ColumnType.MinimumWidth = 70;
      m_ColumnType.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;

      #endregion
      #region Source column setup

      m_ColumnSource = new Cysaren.DataModel.ListView.SentinelListViewColumn();
      m_ColumnSource.AspectName = "Source";
      m_ColumnSource.Text = Cysaren.ServerSentinel.NetworkLibrary.Properties.Resources.SensorListView_Column_TrapSource;
      m_ColumnSource.IsEditable = false;
      m_ColumnSource.Width = 80;
      m_ColumnSource.MinimumWidth = 70;
      m_ColumnSource.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;

      #endregion
      #region Last Time column setup

      m_ColumnLastTime = new Cysaren.DataModel.ListView.SentinelListViewColumn();
      m_ColumnLastTime.AspectName = "LastTime";
      m_ColumnLastTime.Text = Cysaren.ServerSentinel.NetworkLibrary.Properties.Resources.SensorListView_Column_ReceivedOn;
      m_ColumnLastTime.IsEditable = false;
      m_ColumnLastTime.Width = 80;
      m_ColumnLastTime.MinimumWidth = 70;
      m_ColumnLastTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
      #endregion

      // AllColumns lists every column the control knows, while Columns below lists those actually
      // shown; each call appends three more entries to both and replaces the three fields.
      AllColumns.Add(m_ColumnType);
      AllColumns.Add(m_ColumnSource);
      AllColumns.Add(m_ColumnLastTime);

      Columns.AddRange(new ColumnHeader[] { m_ColumnType, m_ColumnSource, m_ColumnLastTime });
    }

    #region Variables

    /// <summary>
    /// Set by InitColumns and refer to the columns created by its latest call.
    /// </summary>
    private Cysaren.DataModel.ListView.SentinelListViewColumn m_ColumnType;
    private Cysaren.DataModel.ListView.SentinelListViewColumn m_ColumnSource;
    private Cysaren.DataModel.ListView.SentinelListViewColumn m_ColumnLastTime;

    #endregion
  }
}
