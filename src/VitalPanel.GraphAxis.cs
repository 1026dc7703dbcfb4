/*
 * Sets the ECG graph's vertical range and its scale labels from the selected view, then
 * repositions the labels and redraws. Each view gives a full span in thousandths of a millivolt,
 * and that span is split around a fixed centre value of 1250 so that 1250 sits _zeroLine percent
 * of the way up the axis. Views 1 to 6 use fixed spans, while view 7 derives its span from the
 * plot rectangle. The new limits reach _gEcg only when it exists, and the redraw comes last so it
 * uses them.
 */
using System.Collections.Concurrent;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO.Ports;
using System.Windows.Forms;
using TorvoTro;

namespace TorvoTro
{
    internal partial class VitalPanel : IPanelOptimized
    {
            private void SetGraphAxisValues()
            {
                // These defaults apply only when _graphView matches no case, and in that case the
                // labels keep their old text.
                int yMin = 0;
                int yMax = 10000;
                float mV = 1f;
                int zero = 0;
                int below = 0;
                switch (_graphView)
                {
                    case 7: // auto-fit: scale follows the graph's aspect ratio
                        // Example: a 500 by 400 rectangle gives 500 / 5 * 0.4 = 40, so mV = 400 /
                        // 40 = 10, shown as 10.0mV and 2.0mV/div.
                        mV = _rEcg.Height / (_rEcg.Width / 5f * 0.4f);
                        _lblEcgHigh.Text = string.Format("{0:0.0}mV", mV);
                        _lblEcgLow.Text = "0mV";
                        _lblEcgVScale.Text = string.Format("{0:0.0#}mV/div", mV / 5f);
                        // The span is truncated to an integer before the percentage is applied.
                        // For example, a span of 10000 with _zeroLine 30 gives zero 3000, below
                        // 7000, and limits -1750 to 8250.
                        zero = (int)(mV * 1000f) * _zeroLine / 100;
                        below = (int)(mV * 1000f) - zero;
                        yMin = 1250 - zero;
                        yMax = 1250 + below;
                        break;
                    // The fixed views repeat the same split, and each per-division label is one
                    // fifth of the full span.
                    case 6:
                        _lblEcgHigh.Text = "15mV";
                        _lblEcgLow.Text = "0mV";
                        _lblEcgVScale.Text = "3mV/div";
                        zero = (int)(15000) * _zeroLine / 100;
                        below = (int)(15000) - zero;
                        yMin = 1250 - zero;
                        yMax = 1250 + below;
                        break;
                    case 5:
                        _lblEcgHigh.Text = "10mV";
                        _lblEcgLow.Text = "0mV";
                        _lblEcgVScale.Text = "2mV/div";
                        zero = (int)(10000) * _zeroLine / 100;
                        below = (int)(10000) - zero;
                        yMin = 1250 - zero;
                        yMax = 1250 + below;
                        break;
                    case 4:
                        _lblEcgHigh.Text = "5mV";
                        _lblEcgLow.Text = "0mV";
                        _lblEcgVScale.Text = "1mV/div";
                        zero = (int)(5000) * _zeroLine / 100;
                        below = (int)(5000) - zero;
                        yMin = 1250 - zero;
                        yMax = 1250 + below;
                        break;
                    case 3:
                        _lblEcgHigh.Text = "2mV";
                        _lblEcgLow.Text = "0mV";
                        _lblEcgVScale.Text = "0.4mV/div";
                        zero = (int)(2000) * _zeroLine / 100;
                        below = (int)(2000) - zero;
                        yMin = 1250 - zero;
                        yMax = 1250 + below;
                        break;
                    case 2:
                        _lblEcgHigh.Text = "1mV";
                        _lblEcgLow.Text = "0mV";
                        _lblEcgVScale.Text = "0.2mV/div";
                        zero = (int)(1000) * _zeroLine / 100;
                        below = (int)(1000) - zero;
                        yMin = 1250 - zero;
                        yMax = 1250 + below;
                        break;
                    case 1:
                        _lblEcgHigh.Text = "0.5mV";
                        _lblEcgLow.Text = "0mV";
                        _lblEcgVScale.Text = "0.1mV/div";
                        zero = (int)(500) * _zeroLine / 100;
                        below = (int)(500) - zero;
                        yMin = 1250 - zero;
                        yMax = 1250 + below;
                        break;
                }

                if (_gEcg != null)
                {
                    _gEcg.SetMinMax(yMin, yMax);
                }

                _lblEcgVScale.Left = _rEcg.Left;
                // The right edges of both range labels sit 7 pixels left of the plot.
                _lblEcgHigh.Left = _rEcg.Left - _lblEcgHigh.Width -7;
                _lblEcgLow.Left = _rEcg.Left - _lblEcgLow.Width - 7;

                UpdateWaveforms(true);
            }
    }
}
