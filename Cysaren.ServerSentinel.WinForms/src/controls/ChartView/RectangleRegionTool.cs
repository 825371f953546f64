/*
 * Draws a filled, outlined vertical band between LowerBound and UpperBound on a series' x axis,
 * spanning the full vertical axis. SeriesEvent calls DrawRegion before the series is drawn when
 * DrawBehindSeries is set, and after it otherwise, so the band sits under or over the data.
 * DrawRegion clips the bounds to the series' x range and converts them to pixels. It records the
 * pixel bounds for subclasses and paints with Brush and Pen, which are created on first use.
 */
using System;
using System.Drawing;
using Steema.TeeChart.Drawing;
using Steema.TeeChart.Styles;
using Steema.TeeChart.Tools;
using System.ComponentModel;

namespace Cysaren.ServerSentinel.GUI.Controls.ChartView
{
	#region RectangleRegionTool class

	public class RectangleRegionTool : ToolSeries
	{
		#region Properties

		public bool DrawBehindSeries
		{
			get
			{
				return m_DrawBehindSeries;
			}
			set
			{
				this.SetBooleanProperty( ref m_DrawBehindSeries, value );
			}
		}

		public double LowerBound
		{
			get
			{
				return m_LowerBound;
			}
			set
			{
				this.SetDoubleProperty( ref m_LowerBound, value );
			}
		}

		public double UpperBound
		{
			get
			{
				return m_UpperBound;
			}
			set
			{
				this.SetDoubleProperty( ref m_UpperBound, value );
			}
		}

		/// <summary>
		/// Is zero after a DrawRegion call that drew nothing, because DrawRegion resets both bounds
		/// first.
		/// </summary>
		protected int RegionWidthInPixels { get { return BoundPixelRight - BoundPixelLeft; } }
		protected int BoundPixelLeft { get; private set; }
		protected int BoundPixelRight { get; private set; }

		#endregion

		#region Brush and Pen


		/// <summary>
		/// Describes the aspect of the region's filler.
		/// </summary>
		[
		DesignerSerializationVisibility( DesignerSerializationVisibility.Content )
		]
		public ChartBrush Brush
		{
			get
			{
				if ( bBrush == null )
					bBrush = new ChartBrush( this.Chart );
				return bBrush;
			}
			set
			{
				bBrush = value;
			}
		}


		/// <summary>
		/// Describes the aspect of the border of the region.
		/// </summary>
		[
		DesignerSerializationVisibility( DesignerSerializationVisibility.Content )
		]
		public ChartPen Pen
		{
			get
			{
				if ( pPen == null )
					pPen = new ChartPen( this.Chart, Color.Black );
				return pPen;
			}
			set
			{
				pPen = value;
			}
		}


		#endregion

		#region Construction

		public RectangleRegionTool( Series pSeries )
			: base( pSeries )
		{
			Active = true;
		}

		#endregion

		#region Methods

		protected virtual void DrawRegion()
		{
			// a region not drawn now keeps no bounds from an earlier drawing.
			BoundPixelLeft = BoundPixelRight = 0;
			if ( this.Active && this.Chart != null && this.Series != null )
			{
				// calculate the left and right bounds.
				double XPosLeft = Series.notMandatory.Minimum;
				double XPosRight = Series.notMandatory.Maximum;
				
				// intersect the bounds with actual bounds
				// this avoids any out of range issues.
				XPosLeft = Math.Max( XPosLeft, m_LowerBound );
				XPosRight = Math.Min( XPosRight, m_UpperBound );

				// XPosLeft will be > XPosRight if region is not visible.
				if ( XPosRight > Series.notMandatory.Minimum &&
					XPosLeft < Series.notMandatory.Maximum )
				{
					Point[] aPoints = new Point[ 4 ];

					// translate the bounds to pixel coordinates
					int NewXPosLeft = Series.CalcXPosValue( XPosLeft );
					int NewXPosRight = Series.CalcXPosValue( XPosRight );
					
					// set the points of the polygon defining the region
					BoundPixelLeft = NewXPosLeft;
					BoundPixelRight = NewXPosRight;

					// Returns after the pixel bounds are stored, so subclasses still see them when
					// the band is too narrow to fill.
					if ( RegionWidthInPixels < 2 )
						return;

					// Corners run left-start, left-end, right-end, right-start, which traces the
					// band's outline in order.
					aPoints[ 0 ].X = NewXPosLeft;
					aPoints[ 0 ].Y = Series.GetVertAxis.IStartPos;
					aPoints[ 1 ].X = NewXPosLeft;
					aPoints[ 1 ].Y = Series.GetVertAxis.IEndPos;
					aPoints[ 2 ].X = NewXPosRight;
					aPoints[ 2 ].Y = Series.GetVertAxis.IEndPos;
					aPoints[ 3 ].X = NewXPosRight;
					aPoints[ 3 ].Y = Series.GetVertAxis.IStartPos;

					Graphics3D X = Chart.Graphics3D as Graphics3D;
					X.Brush = this.Brush;
					X.Pen = this.Pen;

					// In 3D views, EndZ puts the band at the back depth and StartZ at the front.
					int Z = DrawBehindSeries ? Series.EndZ : Series.StartZ;
					// Clipping to the chart rectangle at that depth keeps the polygon inside the
					// plot area. UnClip restores the full area for later drawing.
					Rectangle MyRect = X.RectFromRectZ( Chart.ChartRect, Z );
					X.ClipRectangle( MyRect );
					X.Polygon( Z, aPoints );
					X.UnClip();
				}
			}
		}

		protected override void SeriesEvent( EventArgs pArgs )
		{
			base.SeriesEvent( pArgs );
			if ( this.Series != null )
			{
				// Only one of the two draw events paints, chosen by DrawBehindSeries, so the band
				// is drawn once per series paint.
				if ( ( pArgs as BeforeDrawSeriesEventArgs ) != null )
				{
					if ( DrawBehindSeries )
					{
						DrawRegion();
					}
				}
				else if ( ( pArgs as AfterDrawSeriesEventsArgs ) != null )
				{
					if ( !DrawBehindSeries )
					{
						DrawRegion();
					}
				}
			}
		}

		#endregion

		#region Members

		bool m_DrawBehindSeries;
		double m_LowerBound;
		double m_UpperBound;

		#endregion
	}

	#endregion
}
