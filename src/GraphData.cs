/*
 * Holds a fixed-length series of integer samples, rescales it to one pixel height per column of a
 * drawing rectangle, and paints it with GDI+ or Win32 GDI calls. Samples enter at the end of
 * _graphData through QueueGraphDataArray, which shifts older ones left, and a configurable
 * sentinel marks missing samples, which break the drawn line. The working order is SetLocation,
 * which fixes the column count, then SetMinMax for axis bounds, then ScaleGraph or
 * ScaleGraphZeroed to fill _scaledGraph, and finally a Draw method, which paints nothing while
 * _scaledGraph is null. With SetNibp on, a second low series travels alongside and is drawn as
 * vertical bars with end ticks and a marker instead of a line.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TorvoTro
{
	internal class GraphData
	{
		private const long classId = 17L;
		public Point[] _scaledPoints;
		/// <summary>
		/// Raw samples, oldest at index 0 and newest at the end; its length is _size.
		/// </summary>
		public int[] _graphData;
		/// <summary>
		/// Low values paired index by index with _graphData; stays null until SetNibp allocates it.
		/// </summary>
		public int[] _lowGraphData;
		/// <summary>
		/// Output of scaling: one value per drawing column, in pixels up from the bottom of the
		/// area, or the sentinel for an empty column.
		/// </summary>
		public int[] _scaledGraph;
		/// <summary>
		/// The two unprefixed arrays hold raw sample values per column before they are mapped to
		/// pixels into _scaledGraph and _lowScaledGraph.
		/// </summary>
		private int[] _lowScaledGraph, scaledGraph, lowScaledGraph;
		/// <summary>
		/// _invalideData is the sentinel for a missing sample; _width is the number of columns the
		/// scaling methods produce.
		/// </summary>
		private int _size, _max, _min, _yInterval, _invalideData, _x, _y, _height, _width;
		private int _vitalId;
		private Pen _drawPen;
		private Rectangle _drawArea;
		private bool _interpolate, _isNibp, _scaleMin, _isScrolling, _isMagnitude;
		private	int	_multiplier;
		private bool _autoClearBg;
		
		private IntPtr _win32Pen;
		private IntPtr _win32Brush;

		/// <summary>
		/// Leaves the axis bounds at 0 until SetMinMax runs; the GDI+ pen is 2 wide here and 1 wide
		/// in the other constructor.
		/// </summary>
		public GraphData(int size, int yInterval, int invalidData, Color color)
		{
			_size = size;
			_graphData = new int[size];
			_yInterval = yInterval;
			_max=0;
			_min=0;
			_invalideData = invalidData;
			_x=0;_y=0;_height=0;_width=0;
			_interpolate = false;
			_isNibp = false;
			_drawPen = new Pen(color,2f);
			_scaleMin = false;
			_multiplier = 1;

            _isMagnitude = false;
			_isScrolling = false;
			_autoClearBg = true;
			_win32Pen = Win32Support.CreatePen(Win32Support.PenStyle.PS_GEOMETRIC, 2, (uint)ColorTranslator.ToWin32(color));
		}

		/// <summary>
		/// Takes explicit axis bounds, so ScaleGraph can run without calling SetMinMax first.
		/// </summary>
		public GraphData(int size, int yInterval, int invalidData, int min, int max, Color color)
		{
			_size = size;
			_graphData = new int[size];
			_yInterval = yInterval;
			_max=max;
			_min=min;
			_invalideData = invalidData;
			_isNibp = false;
			_x=0;_y=0;_height=0;_width=0;
			_interpolate = false;
			_drawPen = new Pen(color,1f);
			_scaleMin = false;
			_multiplier = 1;
			_isMagnitude = false;
			_isScrolling = false;
			_autoClearBg = true;
			_win32Pen = Win32Support.CreatePen(Win32Support.PenStyle.PS_GEOMETRIC, 2, (uint)ColorTranslator.ToWin32(color));
		}

		~GraphData ()
		{
			if ( _drawPen != null )
			{
				_drawPen.Dispose();
			}
		}

		/// <summary>
		/// Shifts the buffer left by the segment length and copies the segment onto the tail.
		/// Example: size 10, segment 3 moves old 3..9 to 0..6 and writes the segment to 7..9. A
		/// segment as long as the buffer replaces it without shifting; a longer one makes
		/// Array.Copy throw.
		/// </summary>
		public void QueueGraphDataArray(int[] dataSeg)
		{
			int segLen = dataSeg.Length;
			if (dataSeg.Length != _graphData.Length)
			{
				Array.Copy(_graphData,segLen,_graphData,0,_size-segLen);
			}
			Array.Copy(dataSeg,0,_graphData,_size-segLen,segLen);
		}


		/// <summary>
		/// Same shift-and-append on both series, using the high segment's length for both, so the
		/// two segments must be equally long and SetNibp must have run.
		/// </summary>
		public void QueueGraphDataArray(int[] dataSeg, int[] dataSegLow)
		{
			int segLen = dataSeg.Length;
			if (dataSeg.Length != _graphData.Length)
			{
				Array.Copy(_graphData,segLen,_graphData,0,_size-segLen);
			}
			Array.Copy(dataSeg,0,_graphData,_size-segLen,segLen);
			if (dataSegLow.Length != _lowGraphData.Length)
			{
				Array.Copy(_lowGraphData,segLen,_lowGraphData,0,_size-segLen);
			}
			Array.Copy(dataSegLow,0,_lowGraphData,_size-segLen,segLen);
		}

		/// <summary>
		/// Moves data left by the given count; the tail keeps its old values, and a count of the
		/// buffer length or more changes nothing.
		/// </summary>
		public void ShiftGraphDataArray(int positions)
		{
			if (positions < _graphData.Length)
			{
				Array.Copy(_graphData,positions,_graphData,0,_size-positions);
			}
		}

		/// <summary>
		/// Marks every sample as missing; the low series is cleared only in SetNibp mode.
		/// </summary>
		public void ClearData()
		{
			if (_graphData != null)
			{
				for (int i=0; i<_graphData.Length; i++)
				{
					_graphData[i] = _invalideData;
				}
			}
			if (_isNibp && _lowGraphData != null)
			{
				for (int i=0; i<_lowGraphData.Length; i++)
				{
					_lowGraphData[i] = _invalideData;
				}
			}
		}

		/// <summary>
		/// Fills only the main series, with a caller-chosen value.
		/// </summary>
		public void ClearData(int value)
		{
			if (_graphData != null)
			{
				for (int i=0; i<_graphData.Length; i++)
				{
					_graphData[i] = value;
				}
			}
		}

		public void SetLocation(Rectangle rect)
		{
			_drawArea = rect;
			_x = rect.Left;
			_y = rect.Top-1;
			if (_isScrolling)
			{
				// In scrolling mode twice as many columns are produced as the area is wide.
				_width = rect.Width*2;
			}
			else
			{
				_width = rect.Width;
			}
			_height = rect.Height;
		}

		public void SetMinMax(int min, int max)
		{
			_min = min;
			_max = max;
		}

		/// <summary>
		/// Derives axis bounds from the valid samples, in SetNibp mode taking the minimum from the
		/// low series, then widens them to multiples of _yInterval.
		/// </summary>
		public void SetMinMax()
		{
			int i=0;
			_max = _invalideData;
			_min = _invalideData;
			
			// Skips leading missing samples so the first valid one seeds both bounds.
			while (i<_graphData.Length && _graphData[i] == _invalideData)
			{
				i++;
			}
			if (i < _graphData.Length)
			{
				_max = _graphData[i];
				if (_isNibp)
				{
					_min = _lowGraphData[i];
				}
				else
				{
					_min = _graphData[i];
				}
			}
			else
			{
				_max = _invalideData;
				_min = _invalideData;
			}
			
			while (i<_graphData.Length)
			{
				if (_graphData[i] != _invalideData)
				{
					_max = Math.Max(_max,_graphData[i]);
					if (_isNibp)
					{
						_min = Math.Min(_min,_lowGraphData[i]);
					}
					else
					{
						_min = Math.Min(_min,_graphData[i]);
					}
				}
				else
				{
					_graphData[i] = _invalideData;
					if (_isNibp)
					{
						_lowGraphData[i] = _invalideData;
					}
				}
				
				i++;
			}
			
			// With no valid sample both bounds stay at the sentinel, which makes MIN_AXIS and
			// MAX_AXIS show "--".
			if (_min==_invalideData && _max==_invalideData)
			{
				return;
			}

			// Example: interval 10, data 23..47 gives offset 7, so max becomes 50; the minimum
			// offset 3 lowers min to 20.
			int ofst = _max % _yInterval;
			// eliminate error in wide range values (ie. physical waveform)
			if ( ofst > 0 || (_scaleMin && (_min - _max) < 0.3 * (float)_yInterval))
			{
				// With _scaleMin set, the range test also holds when _max is already aligned,
				// because _min never exceeds _max here, so _max rises by a full interval.
				_max += (_yInterval - ofst);
			}
			
			ofst = _min % _yInterval;

			// C# remainder keeps the sign of the dividend, so a negative bound has a non-positive
			// offset and is not rounded; the clamp below raises it to 0.
			if ( ofst > 0 && !_scaleMin)
			{
				_min -= ofst;
			}

			if (_min < 0)
			{
				_min =0;
			}
			
			// Keeps the span non-zero, since the pixel mapping divides by it.
			if (_min==_max)
			{
				_max += _yInterval;
			}

			if (_scaleMin && (_max - _min < _yInterval/2))
			{
				_max += _yInterval;
			}

		}

		/// <summary>
		/// Like ScaleGraph but maps over height times (1 + percent/100), e.g. height 100 and
		/// percent 20 give 120, so the trace is stretched beyond the area. Only the main series is
		/// mapped.
		/// </summary>
		public void ScaleGraphZeroed(int percent)
		{
			// Form width/data diff
			float scaleLen =(float)_width/(float)_size;
			// Form height/(data max - min)
			int lowerBound = _height * percent/100 + _height;
			// Do it!
			if (_scaledGraph == null || _scaledGraph.Length != _width)
			{
				_scaledGraph = new int[_width];
				scaledGraph = new int[_width];
			}
			if (_isNibp)
			{
				if (_lowScaledGraph == null || _lowScaledGraph.Length != _width || lowScaledGraph == null || lowScaledGraph.Length != _width)
				{
					lowScaledGraph = new int[_width];
					_lowScaledGraph = new int[_width];
				}
			}
			
			// Columns start at the sentinel; the Math.Max calls below keep a sample only when it
			// is larger than that slot.
			for (int i=0; i < _width; i++)
			{
				scaledGraph[i] = _invalideData;
			}
			
			// case scale > 1 && no interpolation
			if (scaleLen > 1 && !_interpolate)
			{
				// Expanding: column i reads sample floor(i / scaleLen), so with width 200 and size
				// 100 columns 0 and 1 both show sample 0.
				for (int i=0; i < scaledGraph.Length; i++)
				{
					if (_graphData[(int)(i/scaleLen)] != _invalideData)
					{
						scaledGraph[i] = Math.Max (scaledGraph[i], _graphData[(int)(i/scaleLen)]);
					}
				}
			}
			else
			{
				// Compressing: sample i lands in column floor(i * scaleLen), keeping the largest
				// of the samples that share it.
				for (int i=0; i< _size; i++)
				{
					scaledGraph[(int)(i * scaleLen)] = Math.Max(_graphData[i], scaledGraph[(int)(i * scaleLen)]);
					if (_isNibp)
					{
						lowScaledGraph[(int)(i * scaleLen)] = Math.Max(_graphData[i], scaledGraph[(int)(i * scaleLen)]);
					}
				}
			}
			
			for (int i=0; i < _width; i++)
			{
				if (scaledGraph[i] != _invalideData)
				{
					// Example: min 0, max 100, lowerBound 120 and value 50 give (50 * -120) / -102
					// + 1 = 58 + 1 = 59 with integer division.
					_scaledGraph[i] = ((scaledGraph[i]-_min) * -lowerBound)/(_min-_max - 2) + 1;
				}
				else
				{
					_scaledGraph[i] = _invalideData;
				}
			}
		}

		/// <summary>
		/// Fills _scaledGraph (and _lowScaledGraph in SetNibp mode) from the current bounds and
		/// column count; arrays are reallocated whenever the width changed.
		/// </summary>
		public void ScaleGraph()
		{
			// Form width/data diff
			float scaleLen =(float)_width/(float)_size;
			if (_scaledGraph == null || _scaledGraph.Length != _width)
			{
				_scaledGraph = new int[_width];
				scaledGraph = new int[_width];
			}
			if (_isNibp)
			{
				if (_lowScaledGraph == null || _lowScaledGraph.Length != _width || lowScaledGraph == null || lowScaledGraph.Length != _width)
				{
					lowScaledGraph = new int[_width];
					_lowScaledGraph = new int[_width];
				}
			}

			for (int i=0; i < _width; i++)
			{
				scaledGraph[i] = _invalideData;
				if (_isNibp)
				{
					lowScaledGraph[i] = _invalideData;
				}
			}

			int j=0;
			
			// case scale > 1 && no interpolation
			if (scaleLen > 1f && !_interpolate) // works
			{
				// Repeats each sample across the columns it covers; the low series follows the
				// same column-to-sample mapping.
				for (int i=0; i < scaledGraph.Length; i++)
				{
					if (_graphData[(int)(i/scaleLen)] != _invalideData)
					{
						scaledGraph[i] = Math.Max (scaledGraph[i], _graphData[(int)(i/scaleLen)]);
						if (_isNibp)
						{
							lowScaledGraph[i] = Math.Max (lowScaledGraph[i], _lowGraphData[(int)(i/scaleLen)]);
						}
					}
				}
			}
			else if (scaleLen > 1f && _interpolate) // works
			{
				for (int i=0; i < _width; i++)
				{
					j = (int)(i/scaleLen);
					// Keeps j + 1 inside the buffer for the last columns.
					if (j == _size-1)
					{
						j = _size-2;
					}
					scaledGraph[i] = InterpolateValue(j,j+1,i/scaleLen,_graphData[j],_graphData[j+1]);
				}
			}
			else
			{
				// Runs when there are no more columns than samples; the first and last samples are
				// never examined because each test needs both neighbours.
				int currPos = 0;
				int delta = 0;
				int value = 0;
				bool firstFind = false;
				
				for (int i=1; i < _size-1; i++)
				{
					// Entering a new column resets the search, so each column is decided only by
					// its own samples.
					if (currPos != (int)(i * scaleLen))
					{
						currPos = (int)(i*scaleLen);
						firstFind = false;
						delta = 0;
					}
					// A local peak or trough with valid neighbours wins the column when its jump
					// from the previous sample is the largest seen there, so sharp spikes survive
					// compression.
					if (((_graphData[i] > _graphData[i-1] && _graphData[i] > _graphData[i+1]) || 
						(_graphData[i] < _graphData[i-1] && _graphData[i] < _graphData[i+1])) &&
						_graphData[i] != _invalideData && 
						_graphData[i-1] != _invalideData &&
						_graphData[i + 1] != _invalideData)
					{
						value = Math.Abs(_graphData[i] - _graphData[i-1]);
						if (value > delta)
						{
							delta = value;
							scaledGraph[currPos] = _graphData[i];
							firstFind = true;
						}
					}
					else if (!firstFind && _graphData[i] > scaledGraph[currPos])
					{
						// Before any extremum is found, the column keeps its largest sample; after
						// one, plain values no longer replace it.
						scaledGraph[currPos] = _graphData[i];
					}
				}
			}

			for (int i=0; i < _width; i++)
			{
				if (scaledGraph[i] != _invalideData)
				{
					// Example: height 100, min 0, max 100: value 100 maps to 10000 / 102 + 1 = 99
					// and value 0 to 1, so the trace stays inside the area.
					_scaledGraph[i] = ((scaledGraph[i]-_min) * -_height)/(_min-_max - 2) + 1; //Symmetric correction
					if (_isNibp)
					{
						_lowScaledGraph[i] = ((lowScaledGraph[i]-_min) * -_height)/(_min-_max - 2) + 1;
					}
				}
				else
				{
					_scaledGraph[i] = _invalideData;
					if (_isNibp)
					{
						_lowScaledGraph[i] = _invalideData;
					}
				}
			}
		}

		public void SetInterpolate (bool value)
		{
			_interpolate = value;
		}

		/// <summary>
		/// The multiplier is kept only for magnitude data with a positive value; otherwise it is
		/// reset to 1.
		/// </summary>
		public void SetMultiplier (bool isMagnitude, int multiplier)
		{
			_isMagnitude = isMagnitude;
			if ( _isMagnitude && multiplier > 0 )
			{
				_multiplier = multiplier;
			}
			else
			{
				_multiplier = 1;
			}
		}

		/// <summary>
		/// Replaces both low arrays with fresh zero-filled ones of length _size; ScaleGraph resizes
		/// _lowScaledGraph to the column count later.
		/// </summary>
		public void SetNibp(bool value)
		{
			_isNibp = value;
			_lowGraphData = new int[_size];
			_lowScaledGraph = new int[_size];
		}

		public void SetScaleMin(bool value)
		{
			_scaleMin = value;
		}

		public void SetScrolling(bool value)
		{
			_isScrolling = value;
		}

		/// <summary>
		/// Linear interpolation; returns the sentinel if either end is missing.
		/// </summary>
		private int InterpolateValue(int x1, int x2,float xx, int y1, int y2)
		{
			int yVal=0;
			if (y1 == _invalideData || y2 == _invalideData)
			{
				return _invalideData;
			}
			// Callers pass x2 = x1 + 1, so the integer division by -1 is exact. Example: y1 10, y2
			// 20, xx = x1 + 0.5 gives 10 * 0.5 + 10 = 15.
			yVal = (int)(((y1-y2)/(x1-x2))*(xx-x1)+y1);
			return yVal;
		}

		/// <summary>
		/// The new buffer is zero-filled, not sentinel-filled, and the low buffer is untouched, so
		/// ClearData and SetNibp should follow when needed.
		/// </summary>
		public void SetDataSize(int size)
		{
			_size=size;
			_graphData = new int[size];
		}

		public void SetAutoClearBg(bool value)
		{
			_autoClearBg = value;
		}

		/// <summary>
		/// Fills the area black, clips to it and flips pixel heights into screen rows via _y +
		/// _height - value.
		/// </summary>
		public void Draw(Graphics g)
		{
			if (_scaledGraph == null)
			{
				return;
			}
			
			g.FillRectangle(Brushes.Black,_drawArea);
			g.SetClip (_drawArea);
			
			if (_isNibp == false)
			{
				for (int i=1; i < _scaledGraph.Length; i++)
				{
					// A column pair is joined only when both ends are valid, so missing data
					// leaves a gap.
					if (_scaledGraph[i] != _invalideData && _scaledGraph[i-1] != _invalideData)
					{
						g.DrawLine (_drawPen, new Point(_x + i, _y+_height - _scaledGraph[i]), new Point(_x + i-1, _y+_height - _scaledGraph[i-1]));
					}
				}
			}
			else
			{
				int i;
				for (i=0; i < _scaledGraph.Length; i++)
				{
					if (_scaledGraph[i] != _invalideData && _lowScaledGraph[i] != _invalideData)
					{
						int hi=_scaledGraph[i];
						int lo=_lowScaledGraph[i];
						// Example: hi 60 and lo 30 give a marker at (60 + 60) / 3 = 40, one third
						// of the way up from the low value.
						int mea = (lo*2+hi)/3;

                        g.DrawLine(_drawPen, new Point(_x + i - 2, _y + _height - hi + 1), new Point(_x + i + 2, _y + _height - hi + 1));
						g.DrawLine(_drawPen, new Point(_x + i - 2, _y + _height - lo), new Point(_x + i + 2, _y + _height - lo));
						// The 6-pixel circle is centred on the marker row, one pixel below _y +
						// _height - mea.
						g.DrawEllipse(_drawPen,new Rectangle(_x + i - 3, _y + _height - mea-2,6,6));

						g.DrawLine(_drawPen, new Point(_x + i, _y + _height - hi), new Point (_x + i, _y + _height - lo));
					}
				}
			}
		}

		/// <summary>
		/// Same drawing as Draw(Graphics) on a bitmap, with the black fill skipped when
		/// _autoClearBg is off; the Graphics is disposed at the end.
		/// </summary>
		public void Draw(Bitmap image)
		{
			Graphics g = Graphics.FromImage(image);

			if (_scaledGraph == null)
			{
				return;
			}
			
			if (_autoClearBg)
			{
				g.FillRectangle(Brushes.Black,_drawArea);
			}
			g.SetClip (_drawArea);

			if (_isNibp == false)
			{
				for (int i=1; i < _scaledGraph.Length; i++)
				{
					if (_scaledGraph[i] != _invalideData && _scaledGraph[i-1] != _invalideData)
					{
						g.DrawLine (_drawPen, new Point(_x + i, _y+_height - _scaledGraph[i]), new Point(_x + i-1, _y+_height - _scaledGraph[i-1]));
					}
				}
			}
			else
			{
				int i;
				for (i=0; i < _scaledGraph.Length; i++)
				{
					if (_scaledGraph[i] != _invalideData && _lowScaledGraph[i] != _invalideData)
					{
						int hi=_scaledGraph[i];
						int lo=_lowScaledGraph[i];
						int mea = (lo*2+hi)/3;

                        g.DrawLine(_drawPen, new Point(_x + i - 2, _y + _height - hi + 1), new Point(_x + i + 2, _y + _height - hi + 1));
						g.DrawLine(_drawPen, new Point(_x + i - 2, _y + _height - lo), new Point(_x + i + 2, _y + _height - lo));
						g.DrawEllipse(_drawPen,new Rectangle(_x + i - 3, _y + _height - mea-2,6,6));
						g.DrawLine(_drawPen, new Point(_x + i, _y + _height - hi), new Point (_x + i, _y + _height - lo));
					}
				}
			}
			g.Dispose();
		}

		/// <summary>
		/// Sweep redraw: the first half paints columns 1 to length * percent, the second half the
		/// rest, after blacking only that part of the area. Example: 400 columns and percent 0.25
		/// split at column 100.
		/// </summary>
		public void Draw(Bitmap image, float percent, bool isFirstHalf)
		{
			if (_scaledGraph == null)
			{
				return;
			}
			int lastLoc=0;
			int firstLoc=0;
			Rectangle r;

			if (isFirstHalf)
			{
				firstLoc = 0;
				lastLoc = (int)(_scaledGraph.Length * percent);
				r = new Rectangle(_drawArea.Left,_drawArea.Top,(int)((_drawArea.Width)*percent),_drawArea.Height);
				
			}
			else
			{
				firstLoc = (int)(_scaledGraph.Length * percent);
				lastLoc = _scaledGraph.Length;
				// The extra pixel on the second-half rectangle covers a column that rounding down
				// would leave uncleared.
				r = new Rectangle(_drawArea.Left+(int)((_drawArea.Width)*percent),_drawArea.Top,
					(int)((_drawArea.Width)*(1-percent)+1),_drawArea.Height);
			}

			// Starting at 1 keeps i - 1 a valid index.
			if (firstLoc < 1)
			{
				firstLoc = 1;
			}
			Graphics g = Graphics.FromImage(image);
			g.FillRectangle(Brushes.Black,r);
			g.SetClip (_drawArea);
			for (int i=firstLoc; i < lastLoc; i++)
			{
				if (_scaledGraph[i] != _invalideData && _scaledGraph[i-1] != _invalideData)
				{
					g.DrawLine (_drawPen, new Point(_x + i, _y+_height - _scaledGraph[i]), new Point(_x + i-1, _y+_height - _scaledGraph[i-1]));
				}
			}

			// draw 'scan' line
			if (isFirstHalf)
			{
				// Blanks a 2-pixel strip just left of the sweep position.
				r = new Rectangle(_drawArea.Left+(int)((_drawArea.Width)*percent) - 2,_drawArea.Top,2,_drawArea.Height);
				g.FillRectangle(Brushes.Black,r);
			}
			g.Dispose();
		}

		/// <summary>
		/// Paints the current trace up to the sweep column and the previous sweep, already in pixel
		/// units, from 8 columns past it to the end of lagGraph. Example: 300 columns, percent 0.5:
		/// new columns 1..149, old columns 158 onward.
		/// </summary>
		public void Draw(Bitmap image, float percent, int[] lagGraph)
		{
			if (_scaledGraph == null)
			{
				return;
			}
			int lastLoc=0;
			int firstLoc=0;
			
			lastLoc = (int)(_scaledGraph.Length * percent);

			if (lastLoc < 1)
			{
				lastLoc = 1;
			}
			firstLoc = lagGraph.Length;
			Graphics g = Graphics.FromImage(image);
			if ( _autoClearBg )
			{
				g.FillRectangle(Brushes.Black,_drawArea);
			}
			g.SetClip (_drawArea);
			for (int i=1; i < lastLoc; i++)
			{
				if (_scaledGraph[i] != _invalideData && _scaledGraph[i-1] != _invalideData)
				{
					g.DrawLine (_drawPen, new Point(_x + i, _y+_height - _scaledGraph[i]), new Point(_x + i-1, _y+_height - _scaledGraph[i-1]));
				}
			}

			// The 8-column gap keeps the old trace apart from the new one at the sweep point.
			for (int i=lastLoc+8; i < firstLoc; i++)
			{
				if (lagGraph[i] != _invalideData && lagGraph[i-1] != _invalideData)
				{
					g.DrawLine (_drawPen, new Point(_x + i, _y+_height - lagGraph[i]), new Point(_x + i-1, _y+_height - lagGraph[i-1]));
				}
			}
			g.Dispose();
		}


		/// <summary>
		/// Same layout as DrawWaveforms, drawn with Win32 GDI on the bitmap's device context; a
		/// missing sample moves the pen to the next point instead of drawing.
		/// </summary>
		public void _testDrawWaveforms(Bitmap image, float percent, int startSection)
		{
			if (_scaledGraph == null)
			{
				return;
			}
			// Spit it up into 5 pieces
			int lastLoc=0;

			// Less than 1?!
			if (lastLoc < 1)
			{
				lastLoc = 1;
			}

			Graphics g = Graphics.FromImage(image);
			// While the HDC is held the Graphics cannot be used; ReleaseHdc must come before
			// Dispose.
			IntPtr dc = g.GetHdc();
			if (_win32Brush == IntPtr.Zero)
			{
				_win32Brush = Win32Support.CreateSolidBrush(0);
			}
			Win32Support.SelectObject(dc, _win32Brush);
			if ( _autoClearBg )
			{
				// Fills the area with the selected black brush, which is created once and reused
				// across calls.
				Win32Support.Rectangle(dc, _drawArea.Left, _drawArea.Top, _drawArea.Right, _drawArea.Bottom);
			}
			//
			// Beginning of each segment
			//
			int m1 = _scaledGraph.Length/5;
			int m2 = m1*startSection;

			// Animation segments..
			int currAnim = m2 + (int)(m1 * percent); // start + first half of segment
			int nextAnim = m1*(4- startSection); // starting place+end of segment
			int currAnim2 = (int)(m1 * percent); // just first half of segment

			Win32Support.SelectObject(dc, _win32Pen);
			IntPtr bBlack= _win32Brush;
			Win32Support.SelectObject(dc, bBlack);

			// The pen starts at column 0, level with the first sample drawn.
			Win32Support.MoveToEx(dc, _x, _y+_height - _scaledGraph[1 + nextAnim], IntPtr.Zero);
			for (int i=1; i < currAnim; i++)
			{
				if (_scaledGraph[i + nextAnim] != _invalideData)
				{
					Win32Support.LineTo(dc, _x + i, _y+_height - _scaledGraph[i + nextAnim]);
				}
				else if (i<(currAnim -1))
				{
					Win32Support.MoveToEx(dc, _x+i+1, _y+_height - _scaledGraph[i + nextAnim+1], IntPtr.Zero);
				}
			}
			
			// Draw line..
			Win32Support.MoveToEx(dc, _x + 8 + currAnim2+m2+m1, _y+_height - _scaledGraph[8 + currAnim2], IntPtr.Zero);
			for (int i=8 + currAnim2; i < (nextAnim+m1); i++)
			{
				if (_scaledGraph[i] != _invalideData && _scaledGraph[i-1] != _invalideData)
				{
					Win32Support.LineTo(dc, _x + i+m2+m1, _y+_height - _scaledGraph[i]);
				}
				else if (i < (nextAnim+m1 - 1))
				{
					Win32Support.MoveToEx(dc, _x + i+m2 +m1+1, _y+_height - _scaledGraph[i+1], IntPtr.Zero);
				}
			}

			g.ReleaseHdc(dc);
			g.Dispose();
		}

		/// <summary>
		/// Splits the columns into five sections; percent and startSection from 0 to 4 keep every
		/// index inside _scaledGraph.
		/// </summary>
		public void DrawWaveforms(Bitmap image, float percent, int startSection)
		{
			if (_scaledGraph == null)
			{
				return;
			}
			// Spit it up into 5 pieces
			int lastLoc=0;

			// Less than 1?!
			if (lastLoc < 1)
			{
				lastLoc = 1;
			}

			Graphics g = Graphics.FromImage(image);
			if ( _autoClearBg )
			{
				g.FillRectangle(Brushes.Black,_drawArea);
			}
			g.SetClip (_drawArea);
			// Beginning of each segment
			int m1 = _scaledGraph.Length/5;
			int m2 = m1*startSection;

			// Animation segments..
			int currAnim = m2 + (int)(m1 * percent); // start + first half of segment
			int nextAnim = m1*(4- startSection); // starting place+end of segment
			int currAnim2 = (int)(m1 * percent); // just first half of segment

			// Example: 500 columns, startSection 1, percent 0.5: m1 100, m2 100, nextAnim 300,
			// currAnim 150, currAnim2 50, so this loop draws samples 301..449 at x 1..149.
			for (int i=1; i < currAnim; i++)
			{
				if (_scaledGraph[i + nextAnim] != _invalideData && _scaledGraph[i-1 + nextAnim] != _invalideData)
				{
					g.DrawLine ( _drawPen, new Point(_x + i, _y+_height - _scaledGraph[i + nextAnim]), new Point(_x + i-1, _y+_height - _scaledGraph[i-1 + nextAnim]));
				}
			}
			
			// Draw line..
			for (int i=8 + currAnim2; i < (nextAnim+m1); i++)
			{
				// Continuing the example, i runs 58..399 and is drawn at x + 200, i.e. columns
				// 258..599 before clipping.
				if (_scaledGraph[i] != _invalideData && _scaledGraph[i-1] != _invalideData)
				{
					g.DrawLine (_drawPen, new Point(_x + i+m2+m1, _y+_height - _scaledGraph[i]), new Point(_x + i-1+m2+m1, _y+_height - _scaledGraph[i-1]));
				}
			}

			g.Dispose();
		}

		public void SetInvalidData(int value)
		{
			_invalideData = value;
		}

        /// <summary>
        /// Draws a filled 10-pixel dot in the pen colour for each valid column, with no connecting
        /// lines.
        /// </summary>
        public void DrawCircleGraph(Bitmap image)
        {
            Graphics g = Graphics.FromImage(image);

            if (_scaledGraph == null)
            {
                return;
            }

            g.FillRectangle(Brushes.Black, _drawArea);
            g.SetClip(_drawArea);

            using (Brush brush = new SolidBrush(_drawPen.Color))
            {
                for (int i = 0; i < _scaledGraph.Length; i++)
                {
                    if (_scaledGraph[i] != _invalideData)
                    {
                        g.FillEllipse(brush, new Rectangle(_x + i - 3, _y + _height - _scaledGraph[i] - 7, 10, 10));
                    }
                }
            }

            g.Dispose();
        }
		
		#region Accessors Mutator Properties
		
		public int VITAL_ID
		{
			get
			{
				return _vitalId;
			}
			set
			{
				_vitalId = value;
			}
		}

		/// <summary>
		/// Shows "--" when _min is the sentinel or _max divided by the multiplier equals it;
		/// otherwise the undivided _min.
		/// </summary>
		public string MIN_AXIS
		{
			get
			{
				if ( _min == _invalideData || _max/_multiplier == _invalideData)
				{
					return "--";
				}
				else
				{
					return _min.ToString();
				}
			}
		}

		/// <summary>
		/// Mirrors MIN_AXIS with the roles of _min and _max swapped.
		/// </summary>
		public string MAX_AXIS
		{
			get
			{
				if ( _max == _invalideData || _min/_multiplier == _invalideData)
				{
					return "--";
				}
				else
				{
					return _max.ToString();
				}
			}
		}

		public int MIN_AXIS_VAL
		{
			get
			{
				return _min;
			}
		}

		public int MAX_AXIS_VAL
		{
			get
			{
				return _max;
			}
		}

		/// <summary>
		/// 1 unless SetMultiplier received magnitude data with a positive multiplier.
		/// </summary>
		public int MULTIPLIER
		{
			get
			{
				return _multiplier;
			}
		}
		#endregion
		
	}
}
