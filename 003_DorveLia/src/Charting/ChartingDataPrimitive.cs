/*
 * Defines a base for chart data items that exposes a fill brush and a display name, and raises
 * PropertyChanged with each property's name on every set, so bound views can refresh.
 */
using System.ComponentModel;
using System.Windows.Media;

namespace DorveLia.Charting {

    public abstract class ChartingDataPrimitive : INotifyPropertyChanged {

        public Brush FillBrush {
            get {
                return fillColor;
            }
            set {
                fillColor = value;
                RaisePropertyChangeEvent("FillBrush");
            }
        }

        public string DataName {
            get {
                return strDataName;
            }
            set {
                strDataName = value;
                RaisePropertyChangeEvent("DataName");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does nothing when there are no subscribers.
        /// </summary>
        protected void RaisePropertyChangeEvent(string propertyName) {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// New items are drawn with a pale violet red brush until FillBrush is set.
        /// </summary>
        private Brush fillColor = Brushes.PaleVioletRed;

        private string strDataName = "";
    }
}
