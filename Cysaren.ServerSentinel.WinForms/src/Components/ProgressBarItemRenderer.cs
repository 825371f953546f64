using System.Drawing;
using System.Windows.Forms;
using Cysaren.Forms;
using BrightIdeasSoftware;

namespace Cysaren.ServerSentinel.GUI.components
{
    using System;
    using System.Drawing.Drawing2D;
    using Cysaren.DataModel.Management;
    using Cysaren.ServerSentinel.GUI.Properties;
    using System.Globalization;
    
    /// <summary>
    /// Renderizador de una barra de progreso para mostrar la disponibilidad de monitores individuales o grupos de monitores
    /// </summary>
    public class ProgressBarItemRenderer : AbstractRenderer
    {
        #region Métodos privados

        static Color ColorLinearInterpolate(double pAlpha, Color pStart, Color pEnd)
        {
            return Color.FromArgb((int)(pStart.A * pAlpha + (1.0 - pAlpha) * pEnd.A), 
                                  (int)(pStart.R * pAlpha + (1.0 - pAlpha) * pEnd.R), 
                                  (int)(pStart.G * pAlpha + (1.0 - pAlpha) * pEnd.G), 
                                  (int)(pStart.B * pAlpha + (1.0 - pAlpha) * pEnd.B));
        }

        #endregion

        #region Miembros privados

        LabelledProgressBar m_ProgressBar;
        private LabelledProgressBar ProgressBar
        {
            get
            {
                if (m_ProgressBar == null)
                {
                    m_ProgressBar = new LabelledProgressBar()
                                    {
                                        EdgeRadius = 0,
                                        Margin = new Padding(3)
                                    };

                    m_ProgressBar.ShowBorder = true;
                    m_ProgressBar.BorderColor = Color.LightGray;
                    m_ProgressBar.MinimumSize = new Size();
                    m_ProgressBar.Minimum = 0;
                    m_ProgressBar.Maximum = 1000;
                    m_ProgressBar.Padding = new Padding(3);
                    m_ProgressBar.PercentageFormatString = "{0}%"; 
                }
                return m_ProgressBar;
            }
        }

        #endregion

        #region Métodos públicos

        /// <summary>
        /// Renderiza el subítem de la vista en curso
        /// </summary>
        /// <param name="pArgs">[in] Propiedades del evento de dibujado</param>
        /// <param name="pGraphics">[in] Superficie de dibujo con la que dibujar</param>
        /// <param name="pItemBounds">[in] Coordenadas dentro de la que hay que dibujar</param>
        /// <param name="pRowObject">[in] El sensor o grupo de sensores que se muestra</param>
        public override bool RenderSubItem(DrawListViewSubItemEventArgs pArgs, Graphics pGraphics, Rectangle pItemBounds, object pRowObject)
        {
            IGroupSensor wSensor = pRowObject as IGroupSensor;
            ObjectListView wListView = pArgs.Item.ListView as ObjectListView;
            if (pArgs.Item.Selected)
            {
                pGraphics.Clear(wListView.Focused ? wListView.HighlightBackgroundColorOrDefault : wListView.UnfocusedHighlightBackgroundColorOrDefault);
            }
            else
            {
                pGraphics.Clear(((OLVListItem)pArgs.Item).BackColor);
            }
            pGraphics.SmoothingMode = SmoothingMode.AntiAlias;
            pGraphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

            // Pintamos la barra de progreso
            DrawProgressBar(pGraphics, pItemBounds, wSensor);
            return true;
        }

        /// <summary>
        /// Dibuja la barra de progreso en una superficie
        /// </summary>
        /// <param name="pGraphics">[in] Superficie de dibujo en la que se dibuja la barra de progreso</param>
        /// <param name="pItemBounds">[in] Zona de la superficie de dibujo en la que se dibuja la barra de progreso</param>
        /// <param name="pSensor">[in] Sensor que se muestra</param>
        public void DrawProgressBar(Graphics pGraphics, Rectangle pItemBounds, IGroupSensor pSensor)
        {
            // Calcula el valor a mostrar
            double wValue;
            ProgressBar.LabelKind = (pSensor.LastCheckTime.HasValue ? ProgressBarLabelKind.Percentage : ProgressBarLabelKind.Text);
            wValue = pSensor.Availability ?? 0;
            if (wValue < 0) wValue = 0;
            if (wValue > 1) wValue = 1;
            ProgressBar.Value = (int)(wValue * ProgressBar.Maximum); // Esta línea de debe ir ANTES que el cálculo del color del sensor, 
                                                                     // pues si no el cálculo del color de la barra de progreso se hace
                                                                     // a base del último valor utilizado en el modo anterior...
            ProgressBar.DrawingColor = (wValue > 0.5 ? ColorLinearInterpolate((wValue - 0.5) * 2, Color.LimeGreen, Color.Orange) : 
                                                       ColorLinearInterpolate(wValue * 2, Color.Orange, Color.DarkRed));
            
            Rectangle wBounds = pItemBounds;
            wBounds = new Rectangle(wBounds.Left + 1, wBounds.Top + 2, wBounds.Width - 4, wBounds.Height - 5);
            using (Pen wBorderPen = new Pen(ProgressBar.BorderColor))
            {
                pGraphics.DrawRectangle(wBorderPen, wBounds);
            }
            int wBarWidth = (int)((wBounds.Width - 1) * (ProgressBar.PercentageValue / 100f));
            Rectangle wBarBounds = new Rectangle(wBounds.Left + 1, wBounds.Top + 1, wBarWidth, wBounds.Height - 1);

            // Pintamos la barra
            if (wBarBounds.Width > 0)
            {
                Color wColor = ProgressBar.DrawingColor;
                ColorBlend wBlend = new ColorBlend(5);
                wBlend.Positions = new float[] {0.0f, 0.15f, 0.5f, 0.65f, 1f};
                wBlend.Colors[0] = ControlPaint.LightLight(wColor);
                wBlend.Colors[1] = ControlPaint.Light(wColor);
                wBlend.Colors[2] = wColor;
                wBlend.Colors[3] = wBlend.Colors[1];
                wBlend.Colors[4] = wBlend.Colors[0];
                using (LinearGradientBrush wGradientBrush = new LinearGradientBrush(wBarBounds, Color.Black, Color.White, LinearGradientMode.Vertical))
                {
                    wGradientBrush.InterpolationColors = wBlend;
                    pGraphics.FillRectangle(wGradientBrush, wBarBounds);
                }
            }

            // Pintamos el texto de la barra de progreso
            using (Brush wTextBrush = new SolidBrush(Color.Black))
            {
                SizeF wTextSize;
                string wTextoMostrado = (ProgressBar.LabelKind == ProgressBarLabelKind.Percentage ? String.Format(CultureInfo.CurrentCulture, ProgressBar.PercentageFormatString, ProgressBar.PercentageValue) : Resources.CommonUndefinedValue);
                wTextSize = pGraphics.MeasureString(wTextoMostrado, ProgressBar.Font);
                pGraphics.DrawString(wTextoMostrado, 
                    ProgressBar.Font, 
                    wTextBrush, 
                    new Point(wBounds.Left + ((wBounds.Width - ((int)wTextSize.Width)) >> 1), 
                              1 + wBounds.Top + ((wBounds.Height - ((int)wTextSize.Height)) >> 1)));
            }
        }

        #endregion
    }

}
