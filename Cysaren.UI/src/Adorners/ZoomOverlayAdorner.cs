/*
 * Draws a translucent rectangle over the whole adorned element with one line of text centred on
 * it. The text is measured into a FormattedText once in the constructor and again on each Update
 * call. OnRender reads that cached measurement along with the current background and opacity.
 * Setting OverlayText, OverlayFontSize or OverlayForeground through their properties alone does
 * not change what is drawn until Update rebuilds the text.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace Cysaren.UI.Adorners
{
	public class ZoomOverlayAdorner : Adorner
	{
		private readonly FrameworkElement m_ParentElement;
		private readonly Typeface m_TypeFace = new Typeface(SystemFonts.MessageFontFamily.Source);
		private FormattedText m_FormattedText;
		private string m_OverlayText = string.Empty;
		private double m_OverlayFontSize = SystemFonts.MessageFontSize;
		private Brush m_OverlayForeground = Brushes.Black;
		private Brush m_OverlayBackground = Brushes.White;
		private double m_OverlayOpacity = 0.75;

		public ZoomOverlayAdorner(UIElement pAdornedElement) : base(pAdornedElement)
		{
			// Null when the adorned element is not a FrameworkElement, and then OnRender draws
			// nothing of its own.
			m_ParentElement = pAdornedElement as FrameworkElement;

			// Builds the text from the defaults, which is empty text, so OnRender always has a
			// measured FormattedText even before Update runs.
			ComputeFormattedText();
		}

		public string OverlayText
		{
			get { return m_OverlayText; }
			set { m_OverlayText = value; }
		}

		public double OverlayFontSize
		{
			get { return m_OverlayFontSize; }
			set { m_OverlayFontSize = value; }
		}

		public Brush OverlayForeground
		{
			get { return m_OverlayForeground; }
			set { m_OverlayForeground = value; }
		}

		public Brush OverlayBackground
		{
			get { return m_OverlayBackground; }
			set { m_OverlayBackground = value; }
		}

		public double OverlayOpacity
		{
			get { return m_OverlayOpacity; }
			set { m_OverlayOpacity = value; }
		}

		/// <summary>
		/// Captures the text, size and foreground as they are now, while background and opacity are
		/// read again on every render.
		/// </summary>
		private void ComputeFormattedText()
		{
			m_FormattedText = new FormattedText(
				OverlayText,
				CultureInfo.CurrentCulture,
				FlowDirection.LeftToRight,
				m_TypeFace,
				OverlayFontSize,
				OverlayForeground);
		}

		protected override void OnRender(DrawingContext pDrawingContext)
		{
			if (m_ParentElement != null)
			{
				// Set the opacity
				pDrawingContext.PushOpacity(OverlayOpacity);

				// Draw a rectangle over the adorned element
				var lRenderRect = new Rect(new Point(0, 0), new Point(m_ParentElement.ActualWidth, m_ParentElement.ActualHeight));
				// The pen uses the background brush, so the one-pixel border blends with the fill.
				pDrawingContext.DrawRectangle(OverlayBackground, new Pen(OverlayBackground, 1), lRenderRect);

				// Position the text in the centre and render it
				var lFormattedCenterX = (lRenderRect.Width - m_FormattedText.Width) / 2;
				var lFormattedCenterY = (lRenderRect.Height - m_FormattedText.Height) / 2;
				pDrawingContext.DrawText(m_FormattedText, new Point(lFormattedCenterX, lFormattedCenterY));
			}

			base.OnRender(pDrawingContext);
		}

		/// <summary>
		/// Sets the text and size together and rebuilds the measurement once.
		/// </summary>
		public void Update(string pOverlayText, double pOverlayFontSize)
		{
			OverlayText = pOverlayText;
			OverlayFontSize = pOverlayFontSize;
			ComputeFormattedText();
		}

	}
}
