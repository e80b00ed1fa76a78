/*
 * Builds sample data for a Telerik RadChart and shows it as a pie chart. The constructor fills
 * three collections of DataSource items from a loop counter and configures series mappings that
 * bind named item members to chart data point members. It then adds the pie mapping to RadChart1.
 * After each layout pass, the handler selects pie slices by position.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.ComponentModel;
using Telerik.Windows.Controls.Charting;

namespace SilverlightApplication1
{
    public partial class MainPage : UserControl
    {
        ObservableCollection<DataSource> dataSource1;
        ObservableCollection<DataSource> dataSource2;
        ObservableCollection<DataSource> dataSource3;

        public MainPage()
        {
            InitializeComponent();

            dataSource1 = new ObservableCollection<DataSource>();
            dataSource2 = new ObservableCollection<DataSource>();
            dataSource3 = new ObservableCollection<DataSource>();


            // Each pass adds one item to every collection, so each collection ends with ten items
            // built from counters 0 to 9.
            for (int i = 0; i < 10; i++)
            {
                DataSource dataItem = new DataSource(i + 20, i + 70, i + 40, i + 90, i + 50, i + 100);
                dataSource1.Add(dataItem);

                // The pie mapping reads the second argument, i * 3. The slices therefore run 0, 3,
                // 6 up to 27, and the first slice has zero size.
                DataSource dataItem2 = new DataSource(i * 2, i * 3, i * 4, i * 5, i * 6, i * 7);
                dataSource2.Add(dataItem2);

                DataSource dataItem3 = new DataSource(i * 2, i * 2, i * 2, i * 2, i * 2, i * 2);
                dataSource3.Add(dataItem3);
            }


            SeriesMapping serie = new SeriesMapping();
            serie.SeriesDefinition = new RangeSeriesDefinition();
            serie.ItemsSource = dataSource1;

            ItemMapping mapping1 = new ItemMapping("min1", DataPointMember.YLow);
            ItemMapping mapping2 = new ItemMapping("max1", DataPointMember.YHigh);

            serie.ItemMappings.Add(mapping1);
            serie.ItemMappings.Add(mapping2);

            SeriesMapping serie2 = new SeriesMapping();
            serie2.SeriesDefinition = new PieSeriesDefinition();
            serie2.SeriesDefinition.InteractivitySettings.SelectionMode = ChartSelectionMode.Single;
            serie2.SeriesDefinition.InteractivitySettings.SelectionScope = InteractivityScope.DataPoint;
            serie2.ItemsSource = dataSource2;

            ItemMapping mapping3 = new ItemMapping("value", DataPointMember.YValue);
            serie2.ItemMappings.Add(mapping3);

            SeriesMapping serie3 = new SeriesMapping();
            serie3.SeriesDefinition = new RangeBarSeriesDefinition();
            serie3.ItemsSource = dataSource3;

            ItemMapping mapping4 = new ItemMapping("close1", DataPointMember.YLow);
            ItemMapping mapping5 = new ItemMapping("close2", DataPointMember.YHigh);

            serie3.ItemMappings.Add(mapping4);
            serie3.ItemMappings.Add(mapping5);

            RadChart1.SeriesMappings.Add(serie2);

            // LayoutUpdated fires on every layout pass, so the selection below is applied again
            // each time layout runs, not just once after loading.
            RadChart1.LayoutUpdated += RadChart1_LayoutUpdated;
        }

        void RadChart1_LayoutUpdated(object sender, EventArgs e)
        {
            // These are positions of data points in the pie series, here the slices built from
            // counters 2, 4, 6 and 7.
            RadChart1.DefaultView.ChartArea.SelectItems(new int[] { 2, 4, 6, 7});
        }

        /// <summary>
        /// Row of chart data whose only change-notifying member is Value. Writing any public field
        /// directly raises no PropertyChanged.
        /// </summary>
        public class DataSource : INotifyPropertyChanged
        {
            public int index;
            public double value;
            public double min1;
            public double max1;

            public double min2;
            public double max2;

            public double open1;
            public double open2;

            public double close1;
            public double close2;

            public double Value
            {
                get
                {
                    return this.value;
                }
                set
                {
                    // Returning early on an equal value keeps bindings from being notified when
                    // nothing changed.
                    if (this.value == value)
                    {
                        return;
                    }
                    this.value = value;
                    this.OnPropertyChanged("Value");
                }
            }

            public DataSource(int _index, double _value, double _min1, double _max1, double _min2, double _max2)
            {
                this.index = _index;
                this.value = _value;
                this.min1 = _min1;
                this.max1 = _max1;
                this.min2 = _min2;
                this.max2 = _max2;

                // The derived bounds sit inside their ranges. For counter 0 in the first
                // collection, min1 40 and max1 90 give open1 43 and close1 87. Likewise, min2 50
                // and max2 100 give open2 57 and close2 93.
                this.open1 = this.min1 + 3;
                this.close1 = this.max1 - 3;

                this.open2 = this.min2 + 7;
                this.close2 = this.max2 - 7;

            }

            public event PropertyChangedEventHandler PropertyChanged;
            protected virtual void OnPropertyChanged(string propName)
            {
                // With no subscribers the event field is null, so raising it without this check
                // would throw.
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }
    }
}
