/*
 * Builds and drives the chart panels of a weather view from one weather data object. InitCharts
 * disposes any earlier chart views, creates one view per quantity (plus two headers and two
 * overlays), collects them in Charts and wires day navigation and touch handling into each. Later
 * data goes to the existing views through InitForData. Mode and column settings go to every chart
 * through UpdateModeItems and UpdateChartModes. Day changes set CurrentDate, and UpdateDateOnChart
 * shifts each chart by eight entries per day. Horizontal scrolling is mirrored across the scroll
 * views, and vertical scrolling moves the header, image and text.
 */
using System;
using System.Linq;
using AppToolsV3.Views.Extensions;
using Xamarin.Forms;
using BrameLor.Models.Extensions;
using BrameLor.Sync.Api;
using BrameLor.Sync.Models.Extensions;
using Xamarin.Forms.Internals;

namespace BrameLor.Views.Controls.Weather {

	public partial class WeatherView : global::Xamarin.Forms.ContentView, AppToolsV3.Views.Interfaces.IDisposableView, global::System.IDisposable {
		/// <summary>
		/// CurrentDate falls back to the first day only when unset, so a chosen day survives a
		/// rebuild. IsInitialized is set last, and InitForData uses it to choose between rebuilding
		/// and updating.
		/// </summary>
		private void InitCharts(BrameLor.Sync.Models.Dto.WeatherDataDto weatherData) {
			if (CurrentDate == null)
				CurrentDate = weatherData.GetMinDay();
			Head?.Dispose();
			OverviewHead?.Dispose();
			Overview?.Dispose();
			Niederschlag?.Dispose();
			Temperatur?.Dispose();
			Wind?.Dispose();
			WindOver?.Dispose();
			Luft?.Dispose();
			Druck?.Dispose();
			// Clearing the list before re-adding matters because later steps loop over every
			// entry, so disposed views left in it would still get callbacks and touch effects.
			Charts.Clear();

			var cH = new WetterApp.Charts.HeadChart { Data = weatherData };
			Head = new BrameLor.ViewModels.Chart.ChartViewBase(cHead, cH, Head_Scroll, ParallaxScroll) { HeightMod = 0.09, AnimateOnlyVisible = false };
			Charts.Add(Head);
			// Tapping a day in either header selects that date and switches to day mode.
			Head.OnChangeDay = d => {
				CurrentDate = d;
				CurrentMode = Mode.Day;
			};
			var cH2 = new WetterApp.Charts.HeadChart { Data = weatherData };
			Head2 = new BrameLor.ViewModels.Chart.ChartViewBase(cHead2, cH2, Head_Scroll2, ParallaxScroll) { HeightMod = 0.09, AnimateOnlyVisible = false };
			Charts.Add(Head2);
			Head2.OnChangeDay = d => {
				CurrentDate = d;
				CurrentMode = Mode.Day;
			};

			var cO = new WetterApp.Charts.OverviewChart { Data = weatherData };
			Overview = new BrameLor.ViewModels.Chart.ChartViewBase(cOverview, cO, Overview_Scroll, ParallaxScroll) { HeightMod = 0.31 };
			Charts.Add(Overview);
			// The new chart is passed in directly; UpdateOverview still resizes through Overview,
			// which is already assigned at this point.
			UpdateOverview(cO);

			var cN = new WetterApp.Charts.NiederschlagChart { Data = weatherData };
			Niederschlag = new BrameLor.ViewModels.Chart.ChartViewBase(cNiederschlag, cN, Niederschlag_Scroll, ParallaxScroll) { HeightMod = 0.26 };
			Charts.Add(Niederschlag);

			var cT = new WetterApp.Charts.TemperaturChart { Data = weatherData };
			Temperatur = new BrameLor.ViewModels.Chart.ChartViewBase(cTemp, cT, Temp_Scroll, ParallaxScroll) { HeightMod = 0.26 };
			Charts.Add(Temperatur);
			// Each overlay shares its base chart's scroll view, so both scroll together.
			var cT2 = new WetterApp.Charts.TemperaturChart { Data = weatherData, IsOverlay = true };
			TemperaturOver = new BrameLor.ViewModels.Chart.ChartViewBase(cTempOver, cT2, Temp_Scroll, ParallaxScroll) { HeightMod = 0.26 };
			Charts.Add(TemperaturOver);

			var cW = new WetterApp.Charts.WindChart { Data = weatherData };
			Wind = new BrameLor.ViewModels.Chart.ChartViewBase(cWind, cW, Wind_Scroll, ParallaxScroll);
			Charts.Add(Wind);
			var cW2 = new WetterApp.Charts.WindChart { Data = weatherData, IsOverlay = true };
			WindOver = new BrameLor.ViewModels.Chart.ChartViewBase(cWindOver, cW2, Wind_Scroll, ParallaxScroll);
			Charts.Add(WindOver);

			var cLu = new WetterApp.Charts.LuftfeuchteChart { Data = weatherData };
			Luft = new BrameLor.ViewModels.Chart.ChartViewBase(cFeucht, cLu, Feucht_Scroll, ParallaxScroll);
			Charts.Add(Luft);

			var cLuD = new WetterApp.Charts.LuftdruckChart { Data = weatherData };
			Druck = new BrameLor.ViewModels.Chart.ChartViewBase(cDruck, cLuD, Druck_Scroll, ParallaxScroll);
			Charts.Add(Druck);

			// Every chart gets the same day navigation callbacks and its own capturing
			// TouchEffect. OnTouchEffectAction later finds the chart by comparing its Canvas with
			// the event sender.
			Charts.ForEach(c => {
				c.OnNext = () => NextDay();
				c.OnPrev = () => PrevDay();
				var touchEffect = new TouchTracking.TouchEffect {
					Capture = true
				};
				touchEffect.TouchAction += OnTouchEffectAction;
				c.Canvas.Effects.Add(touchEffect);
			});

			((WetterApp.Charts.HeadChart)Head.ChartLogic).HideWeatherIcons = DatenStatus == BrameLor.Sync.Models.Enums.DatenStatus.KeineDatenVorhanden;
			Head.Invalidate();

			IsInitialized = true;
		}

		/// <summary>
		/// The first call builds the charts. Later calls keep the views and pass the new data and
		/// the current width to each one.
		/// </summary>
		private void InitForData(BrameLor.Sync.Models.Dto.WeatherDataDto weatherData) {
			if(IsInitialized == false) {
				InitCharts(weatherData);
				return;
			}
			Charts.ForEach(c => {
				c.UpdateData(weatherData, Width);
			});
		}

		#region Constructor & Termination

		/// <summary>
		/// Unsubscribes this view from the four message events before disposing the chart views and
		/// both helpers.
		/// </summary>
		public void Dispose() {
			BrameLor.Models.WetMessageEvents.EinstellungChangedEvent.Unsubscribe(this);
			BrameLor.Models.WetMessageEvents.GlobalSelectedCityIdChangedEvent.Unsubscribe(this);
			BrameLor.Sync.Models.SyncMessageEvents.DatenStatusChangedEvent.Unsubscribe(this);
			BrameLor.Sync.Models.SyncMessageEvents.WeatherDataUpdatedEvent.Unsubscribe(this);

			Head?.Dispose();
			Overview?.Dispose();
			Niederschlag?.Dispose();
			Temperatur?.Dispose();
			Wind?.Dispose();
			Luft?.Dispose();
			Druck?.Dispose();

			_bannerHelper.Dispose();
			_imageHelper.Dispose();
		}

		#endregion

		#region Update Methods

		/// <summary>
		/// Runs only in day mode with both a date and data present. It refreshes the sun, moon,
		/// date and place labels and the arrow buttons for CurrentDate.
		/// </summary>
		void UpdateDayReferencingValues() {
			if (CurrentMode != Mode.Day)
				return;
			if (CurrentDate == null || WeatherData == null)
				return;

			void UpdateSkip() {
				// Turns the whole-day distance between the first day and CurrentDate into an entry
				// offset of eight per day.
				int dayDif = (int)(WeatherData.GetMinDay().Timestamp.Date - CurrentDate.Timestamp.Date).TotalDays;
				Skip = dayDif * 8;
			}

			string GetTagString() {
				var d = CurrentDate.Timestamp.Date;
				// Produces text such as "05.03." followed by " (heute)" for today, " (morgen)" for
				// tomorrow, or " · " and the weekday name in the current culture.
				string tagString = d.ToString("dd.MM.");
				if (d == AppToolsV3.StaticValues.DateTimeToday)
					tagString += " (heute)";
				else if (d == AppToolsV3.StaticValues.DateTimeToday.AddDays(1.0))
					tagString += " (morgen)";
				else
					tagString += $" · {d:dddd}";
				return tagString;
			}

			void UpdateArrowButtons() {
				if (CurrentMode == Mode.Week) {
					GridBtnLeft.AnimateIsVisible(false);
					GridBtnLeft2.AnimateIsVisible(false);
					GridBtnRight.AnimateIsVisible(false);
					GridBtnRight2.AnimateIsVisible(false);
				} else {
					var nextDayRight = WeatherData.GetNextLargerDay(CurrentDate);
					// The right arrow needs a following day with exactly eight hourly entries, the
					// same test ValidateDay applies in NextDay. The left arrow only needs a
					// previous day to exist.
					var showRightButton = nextDayRight != null && WeatherData.GetHoursForDay(nextDayRight).Count() == 8;
					GridBtnRight.AnimateIsVisible(showRightButton);
					GridBtnRight2.AnimateIsVisible(showRightButton);

					var nextDayLeft = WeatherData.GetNextSmallerDay(CurrentDate);
					GridBtnLeft.AnimateIsVisible(nextDayLeft != null);
					GridBtnLeft2.AnimateIsVisible(nextDayLeft != null);
				}
			}

			UpdateSkip();
			// Times are converted to local time and formatted without a leading zero on the hour,
			// e.g. "6:05".
			LblSonnenaufgang.Text = CurrentDate.Sunrise.ToLocalTime().ToString("H:mm");
			LblSonnenuntergang.Text = CurrentDate.Sunset.ToLocalTime().ToString("H:mm");
			LblMondphase.Text = CurrentDate.Moon.GetMoonPhaseName();
			IconMondphase.SharedSource = CurrentDate.Moon.GetMoonPhaseIconPath();
			LblTag.Text = LblTag2.Text = GetTagString();
			LblOrt.Text = LblOrt2.Text = WeatherData.DisplayName;
			UpdateArrowButtons();
		}

		/// <summary>
		/// Day mode fades in and enables the day info and fills it. Any other mode fades it out,
		/// disables it, shows the week title and hides all four arrows. Both paths end in
		/// UpdateChartModes.
		/// </summary>
		void UpdateModeItems() {
			if(CurrentMode == Mode.Day) {
				GridDayInfo.FadeTo(1d, 500);
				GridDayInfo.IsEnabled = true;
				UpdateDayReferencingValues();
			} else {
				GridDayInfo.FadeTo(0, 500);
				GridDayInfo.IsEnabled = false;

				LblTag.Text = LblTag2.Text = "7-Tage-Übersicht";

				GridBtnLeft.AnimateIsVisible(false);
				GridBtnLeft2.AnimateIsVisible(false);
				GridBtnRight.AnimateIsVisible(false);
				GridBtnRight2.AnimateIsVisible(false);
			}

			UpdateChartModes();
		}

		/// <summary>
		/// Data granularity follows CurrentMode (hour vs day), and layout follows SpaltenMode (full
		/// vs scroll). Width is passed to both calls so each chart can size itself.
		/// </summary>
		void UpdateChartModes() {
			if (CurrentMode == Mode.Day) {
				Charts.ForEach(m => m.ChangeDataMode(WetterApp.Charts.ChartDataMode.Hour, Width));
			} else {
				Charts.ForEach(m => m.ChangeDataMode(WetterApp.Charts.ChartDataMode.Day, Width));
			}

			if (SpaltenMode == BrameLor.Models.Enums.SpaltenMode.AlleSpalten) {
				Charts.ForEach(c => c.ChangeMode(WetterApp.Charts.ChartMode.Full, Width));
			} else {
				Charts.ForEach(c => c.ChangeMode(WetterApp.Charts.ChartMode.Scroll, Width));
			}

			if (CurrentMode == Mode.Day)
				Overview_Background.BackgroundColor = Xamarin.Forms.Color.FromHex("#293D4F");
			else
				Overview_Background.BackgroundColor = Xamarin.Forms.Color.FromHex("#365069");

			// In five-column (scrolling) day view the head scrolls to the preset column; in scrolling
			// week view it returns to the start.
			if (CurrentMode == Mode.Day && SpaltenMode == BrameLor.Models.Enums.SpaltenMode.FuenfSpalten) {
				InitScrollTo6();
			} else if (SpaltenMode == BrameLor.Models.Enums.SpaltenMode.FuenfSpalten) {
				InitScrollTo(0);
			}
		}

		/// <summary>
		/// With no argument, the chart is taken from Overview; if none is found it returns quietly.
		/// The five global toggles are copied and Overview is resized so the change shows.
		/// </summary>
		void UpdateOverview(WetterApp.Charts.OverviewChart chart = null) {
			if(chart == null) {
				if (Overview?.ChartLogic is WetterApp.Charts.OverviewChart)
					chart = Overview.ChartLogic as WetterApp.Charts.OverviewChart;
			}
			if (chart == null)
				return;

			chart.DrawDruck = WetStaticValues.IsLuftdruckActive;
			chart.DrawFeucht = WetStaticValues.IsLuftfeuchteActive;
			chart.DrawNiederschlag = WetStaticValues.IsNiederschlagActive;
			chart.DrawTemp = WetStaticValues.IsTemperaturActive;
			chart.DrawWind = WetStaticValues.IsWindActive;
			Overview.UpdateSize(Width);
		}

		#region Scroll Mono Fix

		/// <summary>
		/// ScrollToAsync on the other views raises their Scrolled events too. The syschange flag
		/// makes those nested calls return, so the views don't echo each other. SetScroll skips the
		/// view that started the scroll.
		/// </summary>
		async void ScrollView_Scrolled(object sender, Xamarin.Forms.ScrolledEventArgs e) {
			if (syschange)
				return;
			syschange = true;
			await SetScroll(sender, Head_Scroll, e);
			await SetScroll(sender, Head_Scroll2, e);
			await SetScroll(sender, Overview_Scroll, e);
			await SetScroll(sender, Niederschlag_Scroll, e);
			await SetScroll(sender, Temp_Scroll, e);
			await SetScroll(sender, Wind_Scroll, e);
			await SetScroll(sender, Feucht_Scroll, e);
			await SetScroll(sender, Druck_Scroll, e);
			syschange = false;
		}

		async System.Threading.Tasks.Task SetScroll(object sender, Xamarin.Forms.ScrollView scroll, Xamarin.Forms.ScrolledEventArgs e) {
			if (sender != scroll) {
				await scroll.ScrollToAsync(e.ScrollX, e.ScrollY, false);
			}
		}

		/// <summary>
		/// Same as SetScroll, but the scroll is animated.
		/// </summary>
		async System.Threading.Tasks.Task AnimateScroll(object sender, Xamarin.Forms.ScrollView scroll, Xamarin.Forms.ScrolledEventArgs e) {
			if (sender != scroll) {
				await scroll.ScrollToAsync(e.ScrollX, e.ScrollY, true);
			}
		}


		/// <summary>
		/// Scrolls both header scroll views horizontally to x with animation.
		/// </summary>
		async System.Threading.Tasks.Task ScrollTo(double x) {
			Head_Scroll.ScrollToAsync(x, 0, true);
			await Head_Scroll2.ScrollToAsync(x, 0, true);
		}

		/// <summary>
		/// Only in scrolling hourly mode. The target is two column widths, plus one more when there
		/// is a previous column. Example: WidthRequest 1000 and ColCount 10 give colSize 100 and a
		/// target of 200, or 300 with HasPrevious. The one-millisecond delay yields once before
		/// scrolling.
		/// </summary>
		async System.Threading.Tasks.Task ScrollTo6() {
			if(Head.ChartLogic.ChartMode == WetterApp.Charts.ChartMode.Scroll && Head.ChartLogic.DataMode == WetterApp.Charts.ChartDataMode.Hour) {
				double colSize = cHead.WidthRequest / Head.ChartLogic.CS.ColCount;
				double scindex = colSize * 2;
				if (Head.ChartLogic.CS.HasPrevious)
					scindex += colSize;
				await System.Threading.Tasks.Task.Delay(1);
				await ScrollTo(scindex);
			}
		}

		/// <summary>
		/// Same offset as ScrollTo6, but only Head_Scroll is moved, without animation, through
		/// InitScrollTo.
		/// </summary>
		async System.Threading.Tasks.Task InitScrollTo6() {
			if (Head.ChartLogic.ChartMode == WetterApp.Charts.ChartMode.Scroll && Head.ChartLogic.DataMode == WetterApp.Charts.ChartDataMode.Hour) {
				double colSize = cHead.WidthRequest / Head.ChartLogic.CS.ColCount;
				double scindex = colSize * 2;
				if (Head.ChartLogic.CS.HasPrevious)
					scindex += colSize;
				await InitScrollTo(scindex);
			}
		}

		async System.Threading.Tasks.Task InitScrollTo(double x) {
			// A ColCount of zero makes the column width infinite or NaN. Such targets are dropped
			// rather than passed to ScrollToAsync.
			if (double.IsNaN(x) || double.IsInfinity(x))
				return;
			await System.Threading.Tasks.Task.Delay(1);
			await Head_Scroll.ScrollToAsync(x, 0, false);
		}

		#endregion

		#endregion




		/// <summary>
		/// Waits 100 ms, then applies modes, sizes and the initial header scroll in that order, so
		/// the scroll offset is computed from the charts' updated mode and size.
		/// </summary>
		public async System.Threading.Tasks.Task FinalInit() {
			await System.Threading.Tasks.Task.Delay(100);
			UpdateChartModes();
			UpdateSize();
			await InitScrollTo6();
		}

		/// <summary>
		/// Does nothing until OverviewHead has been assigned. The first real pass clears
		/// firstUpdate.
		/// </summary>
		public void UpdateSize() {
			if (OverviewHead != null) {
				Charts.ForEach(c => c.UpdateSize(Width));
				if (firstUpdate) firstUpdate = false;
			}
		}

		public void SmallUpdateSize() {
			if (OverviewHead != null) {
				Charts.ForEach(c => c.SmallUpdateSize(Width));
			}
		}

		#region Xamarin Methods

		/// <summary>
		/// Every layout pass starts FinalInit without waiting for it to finish.
		/// </summary>
		protected override void LayoutChildren(double x, double y, double width, double height) {
			base.LayoutChildren(x, y, width, height);
			FinalInit();
		}

		protected override void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null) {
			base.OnPropertyChanged(propertyName);
			// A change of Height reruns Init.
			if (propertyName == "Height") {
				Init();
			}
		}

        #endregion

        #region Scroll Events

		private void ContentView_SizeChanged(object sender, EventArgs e) {
			UpdateSize();
		}

		private void ParallaxScroll_Scrolled(object sender, Xamarin.Forms.ScrolledEventArgs e) {
			// Maps scrollY onto HeaderProgress between 0 and 1 and moves the header from
			// -xHead.Height toward -1. Example: with xHead.Height 60, startOffset is -60 and
			// itemOffset 59. A scroll 29.5 past start gives progress 0.5 and a translation of
			// -30.5. At either limit it returns early if progress is already there, so it doesn't
			// restart the animation.
			void ScrollHeader(double scrollY) {
				double start = MinScrollForHeader;
				double stop = MaxScrollForHeader;
				double startOffset = -xHead.Height;
				double itemOffset = -1 - startOffset;

				if (scrollY <= start) {
					if (HeaderProgress == 0) return;

					HeaderProgress = 0;
				} else if (scrollY >= stop) {
					if (HeaderProgress == 1) return;

					HeaderProgress = 1;
				} else {
					HeaderProgress = ((scrollY - start) / itemOffset).Clamp(0, 1);
				}

				var transition = startOffset + HeaderProgress * itemOffset;
				xHead.TranslateTo(0d, transition, 50, Xamarin.Forms.Easing.SinOut);
			}
			void ScrollImageAndText(double scrollY) {
				// Only the y factor is used, as a uniform scale. The image is shifted up by half
				// its growth: height 200 at scale 1.1 grows by 20 and moves by -10. The quote view
				// moves at a fifth of the scroll.
				var (xScale, yScale) = _headerImageScaleYHelper.OnInputChanged(scrollY);
				HeaderImage.ScaleTo(yScale, 50, Xamarin.Forms.Easing.SinOut);
				var offset = HeaderImage.Height * yScale - HeaderImage.Height;
				HeaderImage.TranslateTo(0d, -(offset / 2d), 50, Xamarin.Forms.Easing.SinOut);
				SpruecheView.TranslateTo(0d, -(scrollY * 0.2), 50, Xamarin.Forms.Easing.SinOut);
			}

			// OrteControlTop is switched only when the scroll crosses 20, not on every event.
			if (_lastScroll < 20 && e.ScrollY >= 20) {
				OrteControlTop.IsVisible = false;
			} else if (_lastScroll >= 20 && e.ScrollY < 20) {
				OrteControlTop.IsVisible = true;
			}

			// Header and image animations run only when the offset has changed since the last
			// event.
			if (_lastScroll != e.ScrollY) {
				ScrollHeader(e.ScrollY);
				ScrollImageAndText(e.ScrollY);
				_lastScroll = e.ScrollY;
			}

			// WerbungView2 stays visible while the scroll is above MinScrollForHeader.
			WerbungView2.IsVisible = MinScrollForHeader > e.ScrollY;
		}

        #endregion

        #region Mode Buttons

        private void BtnRight_Clicked(object sender, EventArgs e) {
			NextDay();
		}

		private void BtnLeft_Clicked(object sender, EventArgs e) {
			PrevDay();
		}

		/// <summary>
		/// Moves to the following day only if ValidateDay accepts it. doDayAnimation is set before
		/// CurrentDate is assigned; UpdateDateOnChart reads that flag and resets it.
		/// </summary>
		public void NextDay() {
			var nextDay = WeatherData.GetNextLargerDay(CurrentDate);
			if (!ValidateDay(nextDay))
				return;
			
			doDayAnimation = true;
			CurrentDate = nextDay;
		}

		public void PrevDay() {
			var nextDay = WeatherData.GetNextSmallerDay(CurrentDate);
			if (!ValidateDay(nextDay))
				return;

			doDayAnimation = true;
			CurrentDate = nextDay;
		}

		/// <summary>
		/// Rejects a missing day or one without exactly eight hourly entries, so partial days can't
		/// be selected.
		/// </summary>
		bool ValidateDay(BrameLor.Sync.Api.DayDto currentDate) {
			if (currentDate == null)
				return false;
			if (WeatherData.GetHoursForDay(currentDate).Count() != 8)
				return false;
			return true;
		}

		void UpdateDateOnChart() {
			// The day's position in Days times eight gives the entry offset: the third day (index
			// 2) gives skip 16.
			int index = WeatherData.Days.IndexOf(CurrentDate);
			int skip = index * 8;
			if (!doDayAnimation) {
				Charts.ForEach(c => {
					// The direction flag is true when the new offset is larger than the chart's
					// current Skip, i.e. moving to a later day.
					c.ChartLogic.IsDayAnimForward = skip > c.ChartLogic.Skip;
					c.ChartLogic.Skip = skip;
					c.ChartLogic.DoUpdateData();
				});
			} else {
				doDayAnimation = false;
				Charts.ForEach(c => {
					c.ChartLogic.IsDayAnimForward = skip > c.ChartLogic.Skip;
					c.ChartLogic.Skip = skip;
					// The animated path prepares the transition before loading the new data. It
					// also asks each view to resize on the next frame using the current Width.
					c.ChartLogic.PrepareDayTransiton();
					c.ChartLogic.DoUpdateData();
					c.UpdateSizeNextFrame = true;
					c.UpdateSizeNextFrameWidth = Width;
					// Only the header gets a follow-up: after its next frame it scrolls back to
					// the preset column in five-column day view.
					if (c == Head) {
						c.AfterNextFrame = delegate {
							if (CurrentMode == Mode.Day && SpaltenMode == BrameLor.Models.Enums.SpaltenMode.FuenfSpalten) {
								ScrollTo6();
							}
						};
					}
				});
			}
		}



		#endregion

		#region Touch Behaviour

		Xamarin.Forms.Point StartTouch {
			get; set;
		}

		/// <summary>
		/// A touch counts as a tap only if it is released without having moved 50 units or more
		/// from where it was pressed. Only then is it passed to the chart whose canvas raised the
		/// event.
		/// </summary>
		void OnTouchEffectAction(object sender, TouchTracking.TouchActionEventArgs args) {
			if (args.Type == TouchTracking.TouchActionType.Pressed) {
				beTapped = true;
				StartTouch = args.Location;
			}
			if (args.Type == TouchTracking.TouchActionType.Moved && !CheckDistance(args.Location, StartTouch, 50d)) {
				beTapped = false;
			}
			if (args.Type == TouchTracking.TouchActionType.Released) {
				if (beTapped) {
					Charts.Where(mu => mu.Canvas == sender).ForEach(c => c.CheckTouch(args.Location));
				}
			}
		}

		/// <summary>
		/// Compares squared distances, so no square root is needed. Points (0,0) and (30,40) give
		/// 2500, which is not below 2500, so exactly 50 counts as too far.
		/// </summary>
		bool CheckDistance(Xamarin.Forms.Point p1, Xamarin.Forms.Point p2, double d) {
			// x^2 + y^2 = r^2 Formel
			// x = p1.X - p2.X, y = p1.Y - p2.Y, r = d
			return (p1.X - p2.X) * (p1.X - p2.X) + (p1.Y - p2.Y) * (p1.Y - p2.Y) < d * d;
		}

		#endregion
	}
}
