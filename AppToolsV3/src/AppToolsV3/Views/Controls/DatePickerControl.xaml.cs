/*
 * Shows one month as a Monday-first calendar grid and keeps the two-way bindable Selected date
 * highlighted in it. DatumInit is the one drawing path. Changes to Selected, the month arrows, day
 * taps and the yesterday/today/tomorrow buttons all lead into it. Taps and those buttons go
 * through ChooseSelected, which also raises Chosen and ChosenCommand. The grid is rebuilt only
 * when the shown month changes; redrawing the same month recolours the existing labels and moves
 * the highlight circle instead.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System;

using AppToolsV3.Services;
using AppToolsV3.Views.Controls;
using P42.Utils;
using AppToolsV3.Logging;
using System.Linq;
using System.ComponentModel;
using System.Windows.Input;
using Xamarin.Essentials;

namespace AppToolsV3.Views.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DatePickerControl: ContentView
    {
        
        #region Shared Vars
        static readonly Color _activeColor = Color.FromHex("#222222");
        static readonly Color _inactiveColor = Color.FromHex("#AAAAAA");
        static readonly Logger _logger = new Logger();
        #endregion

        #region Instance Vars
        /// <summary>
        /// Green circle behind the selected day, kept so a redraw of the same month can move it
        /// instead of adding another.
        /// </summary>
        BoxView _bv;
        /// <summary>
        /// Year and month of the previous draw, which decide between rebuilding the grid and only
        /// recolouring it.
        /// </summary>
        DateTime? _lastInitDate;
        readonly bool _isInitialized;
        /// <summary>
        /// The exact date last passed to DatumInit, not the first of the month, so the arrows step
        /// from it; AddMonths clamps the day, e.g. 31 January plus one month gives the last day of
        /// February.
        /// </summary>
        DateTime _displayDate;
        /// <summary>
        /// True only while ChooseSelected sets Selected, so OnPropertyChanged skips its own
        /// implicit redraw of the same date.
        /// </summary>
        bool _isChooseCall;
        #endregion

        #region Instance Properties
        /// <summary>
        /// Standard format that gives the abbreviated month name in the current culture.
        /// </summary>
        string _monatToString = "MMM";

        #endregion

        #region Bindable Properties
        public static readonly BindableProperty SelectedProperty = BindableProperty.Create(
                                    propertyName: "Selected",
                                    returnType: typeof(DateTime),
                                    declaringType: typeof(DatePickerControl),
                                    defaultBindingMode: BindingMode.TwoWay);

        public DateTime Selected
        {
            get { return (DateTime)GetValue(SelectedProperty); }
            set { SetValue(SelectedProperty, value); }
        }


        public static readonly BindableProperty ChosenCommandProperty = BindableProperty.Create(
                                    propertyName: nameof(ChosenCommand),
                                    returnType: typeof(ICommand),
                                    declaringType: typeof(DatePickerControl),
                                    defaultBindingMode: BindingMode.TwoWay);

        public ICommand ChosenCommand
        {
            get => (ICommand)GetValue(ChosenCommandProperty);
            set => SetValue(ChosenCommandProperty, value);
        }

        

        #endregion

        #region Events
        public event EventHandler Chosen;
        #endregion

        #region Constructor
        public DatePickerControl()
        {
            InitializeComponent();
            // Setting Selected runs OnPropertyChanged, which draws the first month; _isInitialized
            // is still false at this point.
            Selected = StaticValues.DateTimeToday;
            _isInitialized = true;
        }
        #endregion

        #region Functions
        public void DatumInit(DateTime initDate,SelectionMode mode)
        {
            _displayDate = initDate;
            // Chosen fires before the grid is redrawn, and only for Choose mode.
            if (_isInitialized && mode == SelectionMode.Choose)
                FireChosen();

            DateTime displayDate = new DateTime(initDate.Year, initDate.Month, 1);

            var isInitDate = false; 

            // isInitDate is true only when year and month match the previous draw; the grid's
            // children then stay and only colours change.
            if (_lastInitDate.HasValue)
                if (_lastInitDate.Value.Year == initDate.Year)
                    if (_lastInitDate.Value.Month == initDate.Month)
                        isInitDate = true;


            LblMonatAnzeige.Text = displayDate.ToString(_monatToString);
            LblJahrAnzeige.Text = displayDate.Year.ToString();

            var monatInt = displayDate.Month;
            var naechsterMonatint = displayDate.AddMonths(1).Month;



            // Steps back to the Monday that starts the first week; if the 1st is a Wednesday,
            // drawing starts two days earlier in the previous month.
            while (displayDate.DayOfWeek != DayOfWeek.Monday)
                displayDate = displayDate.AddDays(-1);

            var row = 0;
            var column = 1;

            if (!isInitDate)
            {
                // Nine columns hold days in columns 1 to 7; columns 0 and 8 stay empty so the 3x3
                // highlight around a Monday or Sunday stays inside the grid.
                DatumAufl.ColumnDefinitions.Clear();
                DatumAufl.RowDefinitions.Clear();
                DatumAufl.Children.Clear();
                for (var i = 0; i < 9; i++)
                    DatumAufl.ColumnDefinitions.Add(new ColumnDefinition());
                DatumAufl.RowDefinitions.Add(new RowDefinition { Height = 50 });

                
                AddLabel("M", row, 1, textColor: _inactiveColor);
                AddLabel("D", row, 2, textColor: _inactiveColor);
                AddLabel("M", row, 3, textColor: _inactiveColor);
                AddLabel("D", row, 4, textColor: _inactiveColor);
                AddLabel("F", row, 5, textColor: _inactiveColor);
                AddLabel("S", row, 6, textColor: _inactiveColor);
                AddLabel("S", row, 7, textColor: _inactiveColor);
            }
            
            row++;
            while (true)
            {
                
                Color color = _activeColor;
                
                // Days of neighbouring months are grey and today is green; the selected day is
                // checked last, so its white text wins over both.
                if (displayDate.Month != monatInt) color = _inactiveColor;

                if(displayDate.Year == StaticValues.DateTimeToday.Year)
                    if(displayDate.Month == StaticValues.DateTimeToday.Month)
                        if(displayDate.Day == StaticValues.DateTimeToday.Day)
                            color = StaticValues.MRGreen;

                if(displayDate.Year == Selected.Year)
                    if(displayDate.Month == Selected.Month)
                        if(displayDate.Day == Selected.Day)
                        {
                            // A new circle is needed when the grid was just cleared or the current
                            // circle is not in it.
                            if (!isInitDate || _bv?.Parent != DatumAufl)
                            {
                                _bv = new BoxView { BackgroundColor = StaticValues.MRGreen };
                                _bv.WidthRequest = _bv.HeightRequest = 42;
                                _bv.CornerRadius = _bv.WidthRequest / 2;
                                _bv.VerticalOptions = LayoutOptions.Center;
                                _bv.HorizontalOptions = LayoutOptions.Center;
                                _bv.Margin = new Thickness(2, 2, 0, 0);
                                // Index 0 places the circle first among the children, behind the
                                // day labels.
                                DatumAufl.Children.Insert(0, _bv);
                            }
                            // The span covers rows row-1 to row+1 and columns column-1 to
                            // column+1, which centres the circle on the day's cell.
                            Grid.SetRow(_bv, row - 1);
                            Grid.SetColumn(_bv, column - 1);
                            Grid.SetRowSpan(_bv, 3);
                            Grid.SetColumnSpan(_bv, 3);
                            color = Color.White;
                            
                        }

                if (isInitDate)
                    UpdateColor(row, column, color);
                else
                    AddLabel(displayDate.Day.ToString(), row, column, displayDate, color);

                column++;
                
                // Sunday closes a week row; the next day starts again in column 1.
                if(displayDate.DayOfWeek==DayOfWeek.Sunday)
                {
                    column = 1;
                    row++;
                    if (!isInitDate)
                        DatumAufl.RowDefinitions.Add(new RowDefinition { Height = 50 });
                }
                    
                // Stops on the first Sunday of the next month. For March 2021 drawing starts
                // Monday 1 March and runs past Wednesday 31 March to Sunday 4 April, giving five
                // week rows; a month that ends on a Sunday gets a full extra week of the next
                // month.
                if (displayDate.Month==naechsterMonatint && displayDate.DayOfWeek==DayOfWeek.Sunday)
                    break;
                    
                displayDate = displayDate.AddDays(1);
            }

            // An empty row below the last week lets the highlight's three-row span fit.
            if (!isInitDate)
                DatumAufl.RowDefinitions.Add(new RowDefinition { Height = 50 });
            
            _lastInitDate = initDate;
        }

        void UpdateColor(int row,int column, Color? color=null)
        {
            // Finds the child by cell and recolours it only if it is a Label; a null colour falls
            // back to the active colour.
            if (DatumAufl.Children.FirstOrDefault(c => Grid.GetRow(c) == row && Grid.GetColumn(c) == column) is Label lbl)
            {
                var clr = _activeColor;
                if (color.HasValue)
                    clr = color.Value;
                lbl.TextColor = clr;
            }
        }

        void AddLabel(string text, int row, int column, DateTime? date = null, Color? textColor = null)
        {
            var lbl = new Label { Text = text };
            lbl.TextColor = textColor ?? _activeColor;
            lbl.VerticalTextAlignment = TextAlignment.Center;
            lbl.HorizontalTextAlignment = TextAlignment.Center;
            lbl.Style = StaticValues.LabelRegular;
            Grid.SetRow(lbl, row);
            Grid.SetColumn(lbl, column);

            // Only day labels get a tap; the weekday letters are added without a date.
            if (date != null)
            {
                var lblTap = new TapGestureRecognizer();
                lblTap.Tapped += (s, e) =>
                {
                    // Tapping a grey day moves the view to that day's month, because
                    // ChooseSelected redraws around the new date.
                    ChooseSelected(date.Value);
                };

                lbl.GestureRecognizers.Add(lblTap);
            }

            DatumAufl.Children.Add(lbl);
        }

        void FireChosen()
        {
            Chosen?.Invoke(this, EventArgs.Empty);
            // The command runs after the event, and only if CanExecute(null) returns true.
            if (ChosenCommand?.CanExecute(null) ?? false)
                ChosenCommand.Execute(null);
        }

        void ChooseSelected(DateTime newSelected)
        {
            _isChooseCall = true;
            Selected = newSelected;
            DatumInit(Selected, SelectionMode.Choose);
            _isChooseCall = false;
        }

        void RecalcSizes()
        {
            // Screen height in device-independent units, e.g. 2340 pixels at density 3 gives 780,
            // which shows the buttons and the text and uses 40 top padding. This is the whole
            // display's height, not the size passed to OnSizeAllocated.
            var height = DeviceDisplay.MainDisplayInfo.Height/DeviceDisplay.MainDisplayInfo.Density;
            LblTextWaehlen.IsVisible = height >= 670;
            GridDPC.Padding = (height >= 690) ? new Thickness(20, 40, 20, 0) : new Thickness(20, 20, 20, 0);
            GridDPCButtons.IsVisible = (height >= 630);
        }
        #endregion

        #region Event Handlers

        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);
            // A Selected change from outside, such as a binding, redraws in Implicit mode, so
            // Chosen does not fire.
            if (propertyName == nameof(Selected) && !_isChooseCall)
                DatumInit(Selected, SelectionMode.Implicit);
        }
        void ButtonRight_Clicked(object sender, EventArgs e)
            => DatumInit(_displayDate.AddMonths(1), SelectionMode.Implicit);

        void ButtonLeft_Clicked(object sender, EventArgs e)
            => DatumInit(_displayDate.AddMonths(-1), SelectionMode.Implicit);

        void LblMonatAnzeige_Tapped(object sender, EventArgs e)
        {
        }
        void BtnGestern_Clicked(object sender, EventArgs e)
            => ChooseSelected(StaticValues.DateTimeToday.AddDays(-1));

        void BtnHeute_Clicked(object sender, EventArgs e)
            => ChooseSelected(StaticValues.DateTimeToday);

        void BtnMorgen_Clicked(object sender, EventArgs e)
            => ChooseSelected(StaticValues.DateTimeToday.AddDays(1));

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            RecalcSizes();
        }
        #endregion

        #region Public classes
        /// <summary>
        /// Choose redraws and raises Chosen and ChosenCommand; Implicit only redraws.
        /// </summary>
        public enum SelectionMode
        {
            Choose,
            Implicit
        }
        #endregion
    }
}
