/*
 * Base class for SkiaSharp weather charts: it holds the paints and typefaces, derives the column
 * count and next/previous availability from the data and mode, runs a grow-in start animation and
 * a sliding day transition, and offers drawing helpers for curves, dots, indicator lines, text
 * with units, SVG paths and images. Assigning Data or changing a mode runs DoUpdateData, which
 * calls UpdateNextPrev, the virtual UpdateData, then UpdateNextPrev again, and flags a size
 * change. Each frame goes through DoUpdate, which applies that size change, takes a pending
 * snapshot, calls the virtual Update and finally shades columns. Animation state advances one step
 * per Animate call and asks for redraws through Invalidate; the static Days and Density are shared
 * by every instance.
 */
using AppToolsV3;
using BrameLor.Sync;
using BrameLor.Sync.Api;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using WetterApp.Draw;
using WeatherDataDto = BrameLor.Sync.Models.Dto.WeatherDataDto;

namespace WetterApp.Charts
{
	/// <summary>
	/// Subclasses override UpdateData to prepare values and Update to draw, and they use CS for all
	/// column geometry.
	/// </summary>
	public class ChartBase : IDisposable
	{
		/// <summary>
		/// Day-transition progress from 0 to 1, shared by every chart. PrepareDayTransiton resets
		/// it to 0, and only a HeadChart's Animate advances it; other charts end their transition
		/// once they see it reach 1.
		/// </summary>
		public static float Days = 1;
		/// <summary>
		/// Read only by the _old text helpers; a value of 1 leaves MeasureText_old's bounds
		/// untouched.
		/// </summary>
		public static double Density { get; set; } = 1;

		/// <summary>
		/// Number of hourly entries in one scroll window; together with Skip it decides HasNext.
		/// </summary>
		public int Take { get; set; } = 8;

		/// <summary>
		/// Set on every Data assignment; nothing in this class clears it.
		/// </summary>
		public bool DataUpdate;

		/// <summary>
		/// Per-step increment of Days; it doubles on each Animate call and is capped at 0.1.
		/// </summary>
		public float DaysStep { get; set; } = 0.0001f;

		public float TargetDays = 1;

		public Action Invalidate { get; set; }

		/// <summary>
		/// Start-animation progress; it overshoots to at least 1.1 before being snapped back to 1.
		/// </summary>
		public float Animin { get; set; } = 0.01f;

		public float AniminStep { get; set; } = 0.0001f;

		public bool First { get; set; } = true;

		/// <summary>
		/// When true, PrepareDayTransiton makes the next DoUpdate capture the surface so
		/// DayAnimUpdate can slide the old picture away.
		/// </summary>
		public bool NeedsSnapshot { get; set; } = true;

		public float TextMin = 100;
		public float StrokeWidthDefault = 1;

		WeatherDataDto data;
		/// <summary>
		/// Assigning recomputes layout at once through DoUpdateData. Data must be set before Scroll
		/// mode is used with Hour mode, because UpdateNextPrev reads Data.Hours.Count outside its
		/// try block there.
		/// </summary>
		public WeatherDataDto Data {
			get { return data; }
			set {
				data = value;
				DataUpdate = true;
				DoUpdateData();
			}
		}
		public SKPaint ColumnPaint { get; set; }
		internal SKPaint DefaultTextPaint { get; set; }
		internal SKPaint DefaultImagePaint { get; set; }

		/// <summary>
		/// Times one DoUpdate call when IsDebug is set.
		/// </summary>
		Stopwatch sw = new Stopwatch();
		public bool IsDebug { get; set; }
		public SKPaint DebugPaint { get; set; }
		public SKPaint DebugPaint2 { get; set; }
		public SKPaint DebugPaint3 { get; set; }
		public SKPaint DebugPaint4 { get; set; }

		SKColor DebugColor = SKColor.Parse("#AAFF9999");
		SKColor DebugColor2 = SKColor.Parse("#AA99FF99");
		SKColor DebugColor3 = SKColor.Parse("#AA9999FF");
		SKColor DebugColor4 = SKColor.Parse("#AAFF99FF");

		internal SKColor DefaultTextColor = SKColor.Parse("#293D4F");

		/// <summary>
		/// UpdateNextPrev writes BaseColCount, HasNext and HasPrevious here, and every drawing
		/// helper takes its column rectangles from it.
		/// </summary>
		public ChartSize CS = new ChartSize();

		/// <summary>
		/// Raised by UpdateNextPrev and consumed by the next DoUpdate, which calls SizeChange once
		/// and clears it.
		/// </summary>
		public bool HasSizeChange { get; set; }

		public bool IsOverlay { get; set; }

		public bool IsTextOnly { get; set; }

		/// <summary>
		/// Index of the first hour shown in scroll mode; any nonzero value enables HasPrevious.
		/// </summary>
		public int Skip { get; set; } = 0;

		public float SmallFontSpacingMod = 0.003f;

		public bool DrawAlternatingColumns;

		/// <summary>
		/// InitFont must run before InitPaint because the paints take BaseTypeface. Both are
		/// virtual, so a subclass override runs before the subclass constructor body.
		/// </summary>
		public ChartBase()
		{
			InitFont();
			InitPaint();
		}
		public SKTypeface BaseTypeface { get; set; }
		public SKTypeface BoldTypeface { get; set; }

		public ChartDataMode DataMode { get; set; }
		public void ChangeDataMode(ChartDataMode dm)
		{
			DataMode = dm;

			DoUpdateData();
		}

		public ChartMode ChartMode { get; set; }

		public void ChangeMode(ChartMode cm)
		{
			ChartMode = cm;

			DoUpdateData();
		}



		/// <summary>
		/// Hour mode gives 8 base columns and Day mode 7; any other mode keeps the previous count.
		/// Only Scroll together with Hour mode can enable navigation; every other combination turns
		/// both directions off.
		/// </summary>
		void UpdateNextPrev()
		{
			if (DataMode == ChartDataMode.Hour)
				CS.BaseColCount = 8;
			else if (DataMode == ChartDataMode.Day)
				CS.BaseColCount = 7;

			if (DataMode == ChartDataMode.Day)
			{
				try
				{
					// Dates are compared in UTC so that only today and later days count.
					var dayz = Data.Days.Where(mu => mu.Timestamp.ToUniversalTime().Date >= StaticValues.DateTimeNow.ToUniversalTime().Date);

					if (dayz.Count() == 7)
					{
						var ld = dayz.LastOrDefault();
						// A last day with fewer than 8 hourly entries is treated as partial and
						// dropped. Example: 7 remaining days whose last has 5 hours gives 6
						// columns. Any exception here leaves the count at 7.
						if (ld != null && Data.Hours.Where(mu => mu.Timestamp.Date == ld.Timestamp.Date).Count() < 8)
						{
							CS.BaseColCount = 6;
						}
					}
				}
				catch (Exception)
				{

				}
			}
			if (ChartMode == ChartMode.Scroll)
			{
				if (DataMode == ChartDataMode.Hour)
				{
					CS.HasPrevious = Skip != 0;

					// Next stays available until the window ends at the last hour index. Example:
					// Skip 48, Take 8 with 56 hours gives 56 == 56, so there is no next.
					CS.HasNext = Skip + Take != Data.Hours.Count;
				}
				else if (DataMode == ChartDataMode.Day)
				{
					CS.HasNext = false;
					CS.HasPrevious = false;
				}
			}
			else
			{
				CS.HasNext = false;
				CS.HasPrevious = false;
			}

			// Forces the next DoUpdate to redo CS sizing and the column shader for the new column
			// count.
			HasSizeChange = true;
		}

		/// <summary>
		/// Setting First makes the next Update start the animation again. The step starts at 0.001,
		/// ten times the value Animate leaves after finishing.
		/// </summary>
		public virtual void ResetAnimation()
		{
			Animin = 0.01f;
			AniminStep = 0.001f;
			First = true;
			Invalidate?.Invoke();
		}

		public virtual void InitFont()
		{
			BaseTypeface = ResourceLoader.Current.GetTypeface("LatoRegular.ttf");
			BoldTypeface = ResourceLoader.Current.GetTypeface("LatoBlack.ttf");
		}

		public virtual void InitPaint()
		{
			DebugPaint = new SKPaint() { Color = DebugColor, IsAntialias = true, TextSize = 32, IsStroke = false, Typeface = BaseTypeface };
			DebugPaint2 = new SKPaint() { Color = DebugColor2, IsAntialias = true, TextSize = 32, IsStroke = false, Typeface = BaseTypeface };
			DebugPaint3 = new SKPaint() { Color = DebugColor3, IsAntialias = true, TextSize = 32, IsStroke = false, Typeface = BaseTypeface };
			DebugPaint4 = new SKPaint() { Color = DebugColor4, IsAntialias = true, TextSize = 32, IsStroke = false, Typeface = BaseTypeface };

			ColumnPaint = new SKPaint() { IsAntialias = true };

			DefaultTextPaint = new SKPaint() { IsAntialias = true, Color = DefaultTextColor, IsStroke = false, Typeface = BaseTypeface };

			DefaultImagePaint = new SKPaint() { IsAntialias = true, Color = DefaultTextColor, IsStroke = false, Typeface = BaseTypeface, FilterQuality = SKFilterQuality.High, IsDither = true };
		}

		/// <summary>
		/// When neither animation is pending, jumps Animin straight to its final value and requests
		/// one redraw.
		/// </summary>
		public void CheckAnimate()
		{
			if (!IsDayAnim && !IsStart)
				if (Animin != 1)
				{
					Animin = 1;
					IsStart = false;
					Invalidate?.Invoke();
				}
		}
		/// <summary>
		/// The first UpdateNextPrev gives UpdateData the current column count and flags; the second
		/// one picks up any Skip or data that UpdateData changed.
		/// </summary>
		public virtual void DoUpdateData()
		{
			UpdateNextPrev();
			UpdateData();
			UpdateNextPrev();
		}
		public virtual void UpdateData()
		{
		}
		public bool IsDayAnim { get; set; }
		public bool IsDayAnimForward { get; set; }
		public bool IsStart { get; set; }
		public bool IsAnimationRunning { get; set; }

		/// <summary>
		/// The guard keeps a single animation loop alive. Animate keeps requesting redraws and
		/// clears IsAnimationRunning once nothing remains to animate.
		/// </summary>
		public virtual void DoAnimate()
		{
			if (IsAnimationRunning)
				return;
			IsAnimationRunning = true;
			Animate();
		}

		bool MakeSnapshot { get; set; }
		SKImage lastSnapshot { get; set; }
		/// <summary>
		/// The snapshot is taken in the next DoUpdate before Update draws, so it holds what the
		/// surface showed before the new day's frame.
		/// </summary>
		public virtual void PrepareDayTransiton()
		{
			IsDayAnim = true;
			Days = 0;
			if (NeedsSnapshot)
			{
				MakeSnapshot = true;
			}
		}

		/// <summary>
		/// Each call is one frame. Example from ResetAnimation: the step doubles to 0.002, 0.004
		/// and so on up to 0.064 and is then capped at 0.1, so Animin goes 0.012, 0.016, …, 0.136
		/// after six calls and passes 1.1 on the sixteenth call, when it is set to 1.
		/// </summary>
		public virtual void Animate()
		{
			// Text-only charts skip the animations and jump straight to their final values.
			if (IsTextOnly)
			{
				IsStart = false;
				AniminStep = 0.0001f;
				Animin = 1;
				IsDayAnim = false;
				DaysStep = 0.000001f;
				Invalidate();
				Invalidate?.Invoke();
			}
			if (IsStart)
			{
				AniminStep += AniminStep;
				if (AniminStep > 0.1)
					AniminStep = 0.1f;
				Animin += AniminStep;

				if (Animin >= 1.1)
				{
					IsStart = false;
					AniminStep = 0.0001f;
					Animin = 1;
				}
			}

			// With DaysStep starting at 0.0001, Days grows by 0.0002, 0.0004 and so on until the
			// 0.1 cap, then ends at exactly 1.
			if (IsDayAnim && GetType() == typeof(HeadChart))
			{
				DaysStep += DaysStep;
				if (DaysStep > 0.1f)
					DaysStep = 0.1f;
				Days += DaysStep;
				if (Days >= 1)
				{
					IsDayAnim = false;
					DaysStep = 0.0001f;
					Days = 1;
					Invalidate();
				}
			}
			else if (IsDayAnim && Days >= 1)
			{
				IsDayAnim = false;
				DaysStep = 0.0001f;
				Invalidate();
			}
			// NeedsUpdate asks for one extra redraw even when nothing is animating and is cleared
			// once that redraw has been requested.
			if (IsStart || IsDayAnim || NeedsUpdate)
			{
				Invalidate?.Invoke();
				NeedsUpdate = false;
			}
			else
				IsAnimationRunning = false;
		}

		/// <summary>
		/// Order matters: sizing first, then the snapshot of the previous content, then the
		/// subclass drawing, then the debug timing text, and finally the column shading on top.
		/// </summary>
		public virtual void DoUpdate(SKCanvas canvas, SKSurface surface, SKImageInfo info)
		{
			if (IsDebug)
			{
				sw.Start();
			}

			if (HasSizeChange)
			{
				SizeChange(info);
				HasSizeChange = false;
			}
			if (MakeSnapshot)
			{
				lastSnapshot?.Dispose();
				lastSnapshot = surface.Snapshot();
				MakeSnapshot = false;
			}
			Update(canvas, surface, info);

			if (IsDebug)
			{
				canvas.DrawText(sw.ElapsedMilliseconds.ToString(), 64, 64, DebugPaint);
				sw.Reset();
			}

			DrawColumns(canvas, surface, info);
		}

		/// <summary>
		/// The shader is a vertical gradient: transparent at the top, alpha 10 between 10% and 90%
		/// of the height, and transparent again at the bottom.
		/// </summary>
		internal virtual void SizeChange(SKImageInfo info)
		{
			CS.UpdateSize(info.Width, info.Height);
			ColumnPaint.Shader = SKShader.CreateLinearGradient(
				 new SKPoint(info.Rect.Right / 2, info.Rect.Top),
				 new SKPoint(info.Rect.Right / 2, info.Rect.Bottom),
				 new SKColor[] { SKColors.Black.WithAlpha(0), SKColors.Black.WithAlpha(10), SKColors.Black.WithAlpha(10), SKColors.Black.WithAlpha(0) },
				 new float[] { 0.0f, 0.1f, 0.9f, 1 },
				 SKShaderTileMode.Clamp);
		}

		/// <summary>
		/// On the first frame this sets IsStart and starts the animation loop; overrides should
		/// call it to keep that behaviour.
		/// </summary>
		internal virtual void Update(SKCanvas canvas, SKSurface surface, SKImageInfo info)
		{
			CS.UpdateSize(info.Width, info.Height);
			if (First)
			{
				IsStart = true;
				DoAnimate();
				First = false;
			}
		}

		SKRect lastDayAnimRect { get; set; }
		public bool NeedsUpdate { get; set; }

		/// <summary>
		/// Draws the old snapshot shifted by Days of the width and returns the rectangle for the
		/// new content, which is also kept for DrawColumns. Example backward, width 400 and Days
		/// 0.25: the old image is drawn at x = +100 and the new rect spans −300 to 100. Forward,
		/// the old image is drawn at x = −100.
		/// </summary>
		internal virtual SKRect DayAnimUpdate(SKCanvas canvas, SKSurface surface, SKImageInfo info)
		{
			SKRect r = info.Rect;
			if (IsDayAnim)
			{
				var width = r.Width * Days;
				if (IsDayAnimForward)
				{
					width = -width;
					var rd = new SKRect(r.Left + width, r.Top, r.Right + width, r.Bottom);

					canvas.DrawImage(lastSnapshot, rd.Left, rd.Top);

					r = CS.OffsetToRight(r, rd);
				}
				else
				{
					var rd = new SKRect(r.Left + width, r.Top, r.Right + width, r.Bottom);

					canvas.DrawImage(lastSnapshot, rd.Left, rd.Top);

					r = new SKRect(r.Left - (r.Width - width), r.Top, r.Right - (r.Width - width), r.Bottom);
				}
			}

			lastDayAnimRect = r;
			return r;
		}


		/// <summary>
		/// Subclasses release their resources by overriding Dispose(bool); the base has nothing to
		/// free.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing) { }

		/// <summary>
		/// The callback gets the column index, the data index (null for columns without data) and
		/// the column rect. It shades a leading column without data and every odd data index (1, 3,
		/// 5, …). During a day transition it uses the rect from DayAnimUpdate so the shading slides
		/// with the content.
		/// </summary>
		internal void DrawColumns(SKCanvas canvas, SKSurface surface, SKImageInfo info)
		{
			if (DrawAlternatingColumns)
				if (CS.ColumnWidth > 0 && !IsOverlay)
				{
					SKRect r = info.Rect;
					if (IsDayAnim)
						r = lastDayAnimRect;
					CS.ForEachColumn(r, (i, di, col) =>
					{
						var draw = false;
						if (i == 0 && di == null)
							draw = true;
						else
						if (di != null && di.Value % 2 != 0)
							draw = true;

						if (draw)
							canvas.DrawRect(col, ColumnPaint);
					});
				}
		}
		/// <summary>
		/// Values map to y linearly: range = |min − max|, diff = max − range, which is the minimum
		/// when max ≥ min. Example: min 10, max 30, height 200, v 25 gives y = bottom − 150.
		/// </summary>
		internal void DrawDots(DataLens data, SKCanvas canvas, SKPaint paintOuter, SKPaint paintInner, SKRect rect, float scale = 1)
		{
			var max = Math.Abs(data.CurrentMin - data.CurrentMax);
			float diff = data.CurrentMax - max;

			CS.ForEachColumn(rect, (i, di, r) =>
			{
				if (di != null)
				{
					float v = data.CurrentVals[di.Value];
					float y = r.Bottom - r.Height * ((v - diff) / max);

					canvas.DrawCircle(r.MidX, y, CS.ColumnWidth * 0.085f * scale, paintOuter);
					canvas.DrawCircle(r.MidX, y, CS.ColumnWidth * 0.06f * scale, paintInner);
				}
			});
		}

		/// <summary>
		/// Builds one path across the data columns with the same value mapping as DrawDots. The
		/// close type decides the ends: sheer drops vertically at the outer edges, decreasing
		/// curves down to the bottom half a column outside, and none leaves an open line.
		/// </summary>
		internal void DrawChart(DataLens data, SKCanvas canvas, SKPaint paint, SKRect rect, GraphCloseType g = GraphCloseType.sheer)
		{
			using (var path = new SKPath())
			{
				var max = Math.Abs(data.CurrentMin - data.CurrentMax);
				float diff = data.CurrentMax - max;

				var lx = 0f;
				// ly carries the previous point's y into the next curve; it starts at the rect
				// bottom.
				var ly = rect.Bottom;
				CS.ForEachColumn(rect, (i, di, r) =>
				{
					if (lx == 0)
						lx = r.MidX;
					var w2 = r.Width / 2;
					if (di != null)
					{
						float v = data.CurrentVals[di.Value];
						float y = r.Bottom - r.Height * ((v - diff) / max);
						if (di == 0)
						{
							if (g == GraphCloseType.decreasing)
							{
								path.MoveTo(r.Left - w2, r.Bottom);
								path.CubicTo(r.Left - w2, r.Bottom, r.Left - w2, r.Bottom, r.Left - w2, r.Bottom);
							}
							else
							if (g == GraphCloseType.sheer)
							{
								path.MoveTo(r.Left, r.Bottom + 1);
								path.LineTo(r.Left, y);
								path.LineTo(r.MidX, y);
							}
							else
							if (di == 0 && g == GraphCloseType.none)
							{
								path.MoveTo(r.Left, y);
								path.LineTo(r.MidX, y);
							}
						}
						else
						{
							// Both control points sit on the column's left edge, so the curve
							// leaves the previous midpoint horizontally and reaches this midpoint
							// horizontally.
							path.CubicTo(r.Left, ly, r.Left, y, r.MidX, y);
						}
						lx = r.MidX;
						ly = y;

						// The path closes only at data index BaseColCount − 1.
						if (di == CS.BaseColCount - 1)
						{
							if (g == GraphCloseType.decreasing)
							{
								// Because the numerator is 0, y2 equals r.Bottom, so the end curve
								// reaches the baseline.
								var y2 = r.Bottom - r.Height * (0 / max);
								path.CubicTo(r.Right, ly, r.Right, y2, r.Right + w2, r.Bottom);
							}
							else if (g == GraphCloseType.sheer)
							{
								path.LineTo(r.Right, ly);
								path.LineTo(r.Right, r.Bottom + 1);
							}
							else if (g == GraphCloseType.none)
							{
								path.LineTo(r.Right, y);
							}
						}
					}
				});

				if (g != GraphCloseType.none)
					path.Close();

				canvas.DrawPath(path, paint);
			}
		}
		/// <summary>
		/// Draws a horizontal line at value v, shortened by one column width on each side that has
		/// a next or previous column.
		/// </summary>
		internal void DrawIndicator(DataLens data, float v, SKCanvas canvas, SKPaint paint, SKRect info)
		{
			var max = Math.Abs(data.CurrentMin - data.CurrentMax);
			float diff = data.CurrentMax - max;

			var y = info.Bottom - info.Height * ((v - diff) / max);
			float x = info.Left;
			float x2 = info.Right;
			if (CS.HasPrevious)
				x += CS.ColumnWidth;
			if (CS.HasNext)
				x2 -= CS.ColumnWidth;
			canvas.DrawLine(x, y, x2, y, paint);
		}


		internal void DrawIndicator_old(DataLens data, float v, SKCanvas canvas, SKPaint paint, SKRect info)
		{
			var max = Math.Abs(data.CurrentMin - data.CurrentMax);
			var diff = data.CurrentMax - max;

			var y = info.Height - info.Top * ((v - diff) / max);
			var x1 = 0f;
			var x2 = info.Width;
			if (CS.HasPrevious)
				x1 += CS.ColumnWidth;
			if (CS.HasNext)
				x2 -= CS.ColumnWidth;
			canvas.DrawLine(x1, y, x2, y, paint);
		}

		public void DebugDrawRectInfo(SKCanvas canvas, SKRect r, SKRect target, SKPaint p)
		{
		}

		/// <summary>
		/// Draws with the baseline at the rect's bottom-left at size min; min is not changed.
		/// </summary>
		internal void DrawSimpleText(SKCanvas canvas, SKRect r, string v, SKPaint paint, ref float min)
		{
			paint.TextSize = min;
			canvas.DrawText(v, r.Left, r.Bottom, paint);
		}
		internal void DrawSimpleTextLeft(SKCanvas canvas, SKRect r, string v, SKPaint paint, ref float min)
		{
			paint.TextSize = min;
			var tsize = MeasureText(v, paint, CS);

			var ta = CS.OffsetToLeft(tsize, r);

			canvas.DrawText(v, ta.Left, ta.Bottom, paint);
		}
		internal void DrawText(SKCanvas canvas, SKRect r, string v, SKPaint paint, ref float min, string u = null, SKPaint smallPaint = null, bool below = false, float tspmod = 1)
		{
			var c = v;

			paint.TextSize = min;
			var tsize = MeasureText(c, paint, CS);
			// Starting from min, the text with its half-size unit is made small enough to fit the
			// cell.
			var need = tsize.Size;
			if (!string.IsNullOrWhiteSpace(u))
			{
				var usize = MeasureText(u + "%", paint, CS);
				need = below ? new SKSize(Math.Max(need.Width, usize.Width / 2), need.Height + usize.Height * 0.75f) : new SKSize(need.Width + usize.Width / 2, need.Height);
			}
			// Example: cell 100×40 and needed size 125×20 give fit = min(0.8, 2) = 0.8, so the
			// text size becomes 0.8·min. A fit of 1 or more keeps min, so text is never enlarged.
			var fit = Math.Min(r.Width / need.Width, r.Height / need.Height);
			if (fit > 0 && fit < 1)
			{
				paint.TextSize = min * fit;
				tsize = MeasureText(c, paint, CS);
			}
			SKRect ssize = new SKRect();
			SKRect psize = new SKRect();
			SKRect csize = new SKRect();
			// The half-size "%" is measured only to serve as a spacer between value and unit and
			// is never drawn. Beside the value it is halved in width and the parts are
			// bottom-aligned; below the value it is halved in height and the parts are centred
			// horizontally. The union of the parts is centred in r.
			if (!string.IsNullOrWhiteSpace(u))
			{
				smallPaint.TextSize = paint.TextSize * 0.5f;
				ssize = MeasureText(u, smallPaint, CS);
				psize = MeasureText("%", smallPaint, CS);

				if (!below)
				{
					psize = CS.ChangeWidth(psize, 0.5f);
					psize = CS.OffsetToRight(psize, tsize);
					ssize = CS.OffsetToRight(ssize, psize);
					csize.Union(tsize);
					csize.Union(psize);
					csize.Union(ssize);
					csize = CS.CenterRect(csize, r);
					tsize = CS.OffsetToLeft(tsize, csize);
					tsize = CS.CenterRectVertical(tsize, csize);
					psize = CS.OffsetToRight(psize, tsize);
					psize = CS.AllignBottom(psize, tsize);
					ssize = CS.OffsetToRight(ssize, psize);
					ssize = CS.AllignBottom(ssize, psize);
				}
				else
				{
					psize = CS.ChangeHeight(psize, 0.5f);
					psize = CS.OffsetToBottom(psize, tsize);
					ssize = CS.OffsetToBottom(ssize, psize);
					csize.Union(tsize);
					csize.Union(psize);
					csize.Union(ssize);
					csize = CS.CenterRect(csize, r);
					tsize = CS.OffsetToTop(tsize, csize);
					tsize = CS.CenterRectHorizontal(tsize, csize);
					psize = CS.OffsetToBottom(psize, tsize);
					psize = CS.CenterRectHorizontal(psize, tsize);
					ssize = CS.OffsetToBottom(ssize, psize);
					ssize = CS.CenterRectHorizontal(ssize, psize);
				}

				// DebugDrawRectInfo has an empty body, so these calls draw nothing.
				DebugDrawRectInfo(canvas, csize, r, DebugPaint4);
				DebugDrawRectInfo(canvas, tsize, r, DebugPaint);
				DebugDrawRectInfo(canvas, ssize, r, DebugPaint2);
				DebugDrawRectInfo(canvas, psize, r, DebugPaint3);
			}
			else
			{
				csize = tsize = CS.CenterRect(tsize, r);
				DebugDrawRectInfo(canvas, csize, r, DebugPaint);
			}
			canvas.DrawText(v, tsize.Left, tsize.Bottom, paint);
			if (!string.IsNullOrWhiteSpace(u))
			{
				float plus = 0;
				// The unit "km/h" is shifted 5 pixels to the right of its computed position.
				if (u == "km/h")
				{
					plus = 5;
				}
				canvas.DrawText(u, ssize.Left + plus, ssize.Bottom, smallPaint);
			}
		}
		/// <summary>
		/// Bounds are relative to the text origin, so Top is negative for glyphs above the
		/// baseline; the CS argument is not used.
		/// </summary>
		public static SKRect MeasureText(string text, SKPaint paint, ChartSize CS)
		{
			var tsize = new SKRect();

			paint.MeasureText(text, ref tsize);

			return tsize;
		}
		/// <summary>
		/// Layout without size fitting. The gap between value and unit is
		/// TextSize·min·SmallFontSpacingMod·tspmod·mod/Density, with mod 2.5 when the unit is
		/// below. Example: min 40 with the other factors at 1 gives tsp 0.12.
		/// </summary>
		internal void DrawText_old(SKCanvas canvas, SKRect r, string v, SKPaint paint, ref float min, string u = null, SKPaint smallPaint = null, bool below = false, float tspmod = 1)
		{
			var c = v;
			// The three day words are all measured as one word so they share the same width for
			// centring.
			if (v == "heute" || v == "gestern" || v == "morgen")
				c = "morgen";

			var tbounds = MeasureText_old(c, paint);
			SKRect sbounds = new SKRect();

			paint.TextSize = min;
			if (!string.IsNullOrWhiteSpace(u))
			{
				smallPaint.TextSize = paint.TextSize * 0.5f;
				sbounds = MeasureText_old(u, smallPaint);
			}

			float mod = 1;
			if (below)
			{
				mod = 2.5f;
			}

			var tsize = tbounds.Size;
			var tsp = min * SmallFontSpacingMod * tspmod * mod / Convert.ToSingle(Density);

			new Action(() =>
			{
				tsize.Height = tbounds.Height;
				tsize.Width = tbounds.Width;
				if (!string.IsNullOrWhiteSpace(u))
					if (below)
					{
						tsize.Height = tbounds.Height + sbounds.Height + paint.TextSize * tsp;
					}
					else
					{
						tsize.Width = tbounds.Width + sbounds.Width + paint.TextSize * tsp;
					}
			})();

			if (!string.IsNullOrWhiteSpace(u) & below)
				canvas.DrawText(v, r.MidX - tsize.Width / 1.6f, r.MidY + tbounds.Height - tsize.Height / 2, paint);
			else
				canvas.DrawText(v, r.MidX - tsize.Width / 2, r.MidY + tbounds.Height - tsize.Height / 2, paint);

			if (!string.IsNullOrWhiteSpace(u))
			{
				if (!below)
					canvas.DrawText(u, r.MidX + tsize.Width / 2 - sbounds.Width, r.MidY + tsize.Height / 2, smallPaint);
				else
					canvas.DrawText(u, r.MidX - sbounds.Width / 2, r.MidY + tbounds.Height - tsize.Height / 2 + sbounds.Height + paint.TextSize * tsp, smallPaint);
			}
		}

		/// <summary>
		/// For Density d ≠ 1, each nonzero edge e becomes e − e/d/2. Example: d = 2 turns a Top of
		/// −20 into −15.
		/// </summary>
		public static SKRect MeasureText_old(string text, SKPaint paint)
		{
			var tsize = new SKRect();

			paint.MeasureText(text, ref tsize);

			if (Density == 1)
			{
				return tsize;
			}

			var left = 0f;
			if (tsize.Left != 0)
				left = tsize.Left - tsize.Left / Convert.ToSingle(Density) / 2;
			var top = 0f;
			if (tsize.Top != 0)
				top = tsize.Top - tsize.Top / Convert.ToSingle(Density) / 2;
			var right = 0f;
			if (tsize.Right != 0)
				right = tsize.Right - tsize.Right / Convert.ToSingle(Density) / 2;

			var bot = 0f;
			if (tsize.Bottom != 0)
				bot = tsize.Bottom - tsize.Bottom / Convert.ToSingle(Density) / 2;

			return new SKRect(left, top, right, bot);
		}

		/// <summary>
		/// Every path is scaled by the smaller of the width and height ratios, which keeps the
		/// aspect ratio, then centred in r. Example: 50×100 bounds in a 40×40 rect give scale 0.4,
		/// a 20×40 area. The parsed paths are transformed in place.
		/// </summary>
		internal void DrawSvgPaths(SKCanvas canvas, List<string> paths, SKRect r, SKPaint paint, int deg = 0)
		{
			var pats = new List<SKPath>();
			var rb = new SKRect();
			var first = true;
			foreach (var item in paths)
			{
				var path = SKPath.ParseSvgPathData(item);
				pats.Add(path);
				if (first)
				{
					rb = path.Bounds;
					first = false;
				}
				else
				{
					rb.Union(path.Bounds);
				}
			}

			var scalew = r.Width / rb.Width;
			var scaleh = r.Height / rb.Height;
			if (scaleh < scalew)
				scalew = scaleh;

			foreach (var item in pats)
			{
				canvas.Save();
				if (deg != 0)
					item.Transform(SKMatrix.CreateRotationDegrees(0));
				item.Transform(SKMatrix.CreateScale(scalew, scalew));

				var rb2 = CS.ChangeHeight(rb, scalew);
				rb2 = CS.ChangeWidth(rb2, scalew);
				rb2 = CS.CenterRect(rb2, r);

				canvas.Translate(rb2.Left, rb2.Top);
				canvas.DrawPath(item, paint);
				canvas.Restore();
			}
		}

		/// <summary>
		/// Draws an image in each column without data. Column 0 uses the "_h" image variant and
		/// PaddRect arguments that differ from the other columns.
		/// </summary>
		public void DrawBackForward(SKCanvas canvas, SKRect r, float imageWidth, string imgname = "buttonweiter_d")
		{
			CS.ForEachColumn(r, (ci, di, col) =>
			{
				if (di == null)
				{
					canvas.Save();
					var heute = "";
					if (ci == 0)
					{
						heute = "_h";
						col = CS.PaddRect(col, 0, 0, 0.2f);
					}
					else
						col = CS.PaddRect(col, 0.2f, 0, 0);
					var bit = ResourceLoader.Current.GetImage("Resources.Png." + imgname + heute + ".png");
					DrawImage(canvas, col, bit);
					canvas.Restore();
				}
			});
		}

		/// <summary>
		/// Fits the bitmap inside r without distortion. Example: a 100×50 rect and a 200×200 bitmap
		/// give scales 0.5 and 0.25, so a 50×50 area centred in r.
		/// </summary>
		public void DrawImage(SKCanvas canvas, SKRect r, SKBitmap bit)
		{
			var scalex = r.Width / bit.Width;
			var scaley = r.Height / bit.Height;

			SKRect dr;
			if (scalex < scaley)
				dr = new SKRect(r.Left, r.Top, r.Right, r.Top + bit.Height * scalex);
			else
				dr = new SKRect(r.Left, r.Top, r.Left + bit.Width * scaley, r.Bottom);

			dr = CS.CenterRect(dr, r);
			canvas.DrawBitmap(bit, dr, DefaultImagePaint);
		}

		/// <summary>
		/// Linear interpolation: by 0 gives f1 and by 1 gives f2; 10 to 20 at 0.25 gives 12.5.
		/// </summary>
		public float Lerp(float f1, float f2, float by)
		{
			return f1 * (1 - by) + f2 * by;
		}

		/// <summary>
		/// Swaps width and height, then translates by the new width before rotating, so a 90° turn
		/// lands inside the new bitmap, which the caller owns.
		/// </summary>
		public SKBitmap Rotate_f(SKBitmap bitmap, int deg)
		{
			SKBitmap rotatedBitmap = new SKBitmap(bitmap.Height, bitmap.Width);

			using (var canvas = new SKCanvas(rotatedBitmap))
			{
				canvas.Translate(rotatedBitmap.Width, 0);
				canvas.RotateDegrees(deg);
				canvas.DrawBitmap(bitmap, 0, 0);
			}

			return rotatedBitmap;
		}

		/// <summary>
		/// The output is the rotated bounding box, truncated to whole pixels. Example: 100×50 at
		/// 90° gives 50×100, and a 100×100 bitmap at 45° gives about 141×141. The drawing is
		/// centred by translating to the middle before rotating.
		/// </summary>
		public static SKBitmap Rotate(SKBitmap bitmap, double angle)
		{
			double rotationRadians = (Math.PI * angle) / 180.0;
			var sine = (float)Math.Abs(Math.Sin(rotationRadians));
			var cosine = (float)Math.Abs(Math.Cos(rotationRadians));
			int originalWidth = bitmap.Width;
			int originalHeight = bitmap.Height;
			int rotatedWidth = (int)(cosine * originalWidth + sine * originalHeight);
			int rotatedHeight = (int)(cosine * originalHeight + sine * originalWidth);

			var rotatedBitmap = new SKBitmap(rotatedWidth, rotatedHeight);
			using (var paint = new SKPaint())
			using (var canvas = new SKCanvas(rotatedBitmap))
			{
				paint.FilterQuality = SKFilterQuality.High;
				canvas.Translate(rotatedWidth / 2, rotatedHeight / 2);
				canvas.Clear();
				canvas.RotateDegrees((float)angle);
				canvas.Translate(-originalWidth / 2, -originalHeight / 2);
				canvas.DrawBitmap(bitmap, new SKPoint(), paint);
			}
			return rotatedBitmap;
		}

		/// <summary>
		/// Marks the start, control and end points and the first control line, then appends the
		/// same cubic to the path.
		/// </summary>
		public void DrawDebugCubic(float x0, float y0, float x1, float y1, float x2, float y2, SKPath path, SKCanvas canvas)
		{
			canvas.DrawLine(x0, y0, x1, y1, DebugPaint3);
			canvas.DrawCircle(x0, y0, 2, DebugPaint);
			canvas.DrawCircle(x1, y1, 2, DebugPaint2);
			canvas.DrawCircle(x2, y2, 4, DebugPaint3);
			path.CubicTo(x0, y0, x1, y1, x2, y2);
		}
	}
}
