using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace lorlavan.src.XmlComm {
    /// <summary>
    /// Date axis of a progress series, shown in its parent element together with the series'
    /// default percentile.
    /// </summary>
    public class CXAxisData {
        /// <summary>
        /// The median.
        /// </summary>
        public const int DEFAULT_PERCENTILE = 50;

        private int mIndex;

        public FrameworkElement Parent { get; set; }
        public CProgressDataItem CurrentData { get; set; }

        /// <param name="index">first result of the series that the axis shows</param>
        public CXAxisData(int index) {
            mIndex = index;
        }

        /// <summary>
        /// One label per result date from the first index on, then the default percentile of
        /// their values; without results the axis holds today's date and 0 %. The panel becomes
        /// the content of Parent.
        /// </summary>
        public void Load() {
            var events = CurrentData != null ? CurrentData.Events.Skip(mIndex).ToList() : new List<CEvent>();
            var values = events.Select(e => e.Value).OrderBy(v => v).ToList();
            var panel = new StackPanel { Orientation = Orientation.Horizontal };

            foreach (DateTime date in events.Count > 0 ? events.Select(e => e.Date) : new[] { DateTime.Today }) {
                panel.Children.Add(new Label { Content = date.ToShortDateString() });
            }
            panel.Children.Add(new Label { Content = "P" + DEFAULT_PERCENTILE + ": " + (values.Count > 0 ? values[(values.Count - 1) * DEFAULT_PERCENTILE / 100] : 0) + " %" });

            var host = Parent as ContentControl;

            if (host != null) {
                host.Content = panel;
            }
        }
    }
}
