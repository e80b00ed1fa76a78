// Stand-in for the third-party charting control: it draws nothing, and keeps the data points of the series
// mappings added to the chart and which of them are selected.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using Telerik.Windows.Controls.Charting;

namespace Telerik.Windows.Controls
{
    public class RadChart : UIElement
    {
        public ChartDefaultView DefaultView { get; } = new ChartDefaultView();
        public List<SeriesMapping> SeriesMappings => this.DefaultView.ChartArea.SeriesMappings;
    }
}

namespace Telerik.Windows.Controls.Charting
{
    public class ChartDefaultView
    {
        public ChartArea ChartArea { get; } = new ChartArea();
    }

    public class ChartArea
    {
        internal readonly List<SeriesMapping> SeriesMappings = new List<SeriesMapping>();
        readonly HashSet<int> selected = new HashSet<int>();

        internal List<DataPoint> DataPoints
        {
            get
            {
                List<DataPoint> points = new List<DataPoint>();
                foreach (SeriesMapping mapping in this.SeriesMappings)
                {
                    foreach (object item in mapping.ItemsSource)
                    {
                        DataPoint point = new DataPoint { SeriesDefinition = mapping.SeriesDefinition, IsSelected = this.selected.Contains(points.Count) };
                        foreach (ItemMapping itemMapping in mapping.ItemMappings)
                        {
                            FieldInfo itemField = item.GetType().GetField(itemMapping.FieldName);
                            object value = itemField != null ? itemField.GetValue(item) : item.GetType().GetProperty(itemMapping.FieldName).GetValue(item);
                            point.Values[itemMapping.DataPointMember] = Convert.ToDouble(value);
                        }
                        points.Add(point);
                    }
                }
                return points;
            }
        }

        public void SelectItems(int[] indices)
        {
            this.selected.UnionWith(indices);
        }

        // A user's click on the point at that index among the plotted points.
        internal void Click(int index)
        {
            List<DataPoint> points = this.DataPoints;
            if (index < 0 || index >= points.Count)
            {
                return;
            }
            InteractivitySettings settings = points[index].SeriesDefinition.InteractivitySettings;
            if (settings.SelectionMode == ChartSelectionMode.Single && settings.SelectionScope == InteractivityScope.DataPoint)
            {
                this.selected.Clear();
                this.selected.Add(index);
            }
        }
    }

    internal class DataPoint
    {
        public Dictionary<DataPointMember, double> Values { get; } = new Dictionary<DataPointMember, double>();
        public SeriesDefinition SeriesDefinition { get; set; }
        public bool IsSelected { get; set; }
    }

    public class SeriesMapping
    {
        public SeriesDefinition SeriesDefinition { get; set; }
        public IEnumerable ItemsSource { get; set; }
        public List<ItemMapping> ItemMappings { get; } = new List<ItemMapping>();
    }

    public class ItemMapping
    {
        public ItemMapping(string fieldName, DataPointMember dataPointMember)
        {
            this.FieldName = fieldName;
            this.DataPointMember = dataPointMember;
        }

        public string FieldName { get; }
        public DataPointMember DataPointMember { get; }
    }

    public enum DataPointMember
    {
        YValue, YLow, YHigh
    }

    public class SeriesDefinition
    {
        public InteractivitySettings InteractivitySettings { get; } = new InteractivitySettings();
    }

    public class PieSeriesDefinition : SeriesDefinition
    {
    }

    public class RangeSeriesDefinition : SeriesDefinition
    {
    }

    public class RangeBarSeriesDefinition : SeriesDefinition
    {
    }

    public class InteractivitySettings
    {
        public ChartSelectionMode SelectionMode { get; set; }
        public InteractivityScope SelectionScope { get; set; }
    }

    public enum ChartSelectionMode
    {
        /// <summary>
        /// The library's ChartSelectionMode also has Multiple; this stub has only None and Single.
        /// </summary>
        None, Single
    }

    public enum InteractivityScope
    {
        None, DataPoint
    }
}
