// Stand-in for OxyPlot.Xamarin.Forms: the PlotView. OxyPlot.Core computes the plot on each
// InvalidatePlot; the host reads the bars (BarLabels) instead of drawing them.
using System.Collections.Generic;
using System.Linq;
using OxyPlot.Axes;
using OxyPlot.Series;
using Xamarin.Forms;

namespace OxyPlot.Xamarin.Forms
{
    public class PlotView : View, IPlotView
    {
        public static readonly BindableProperty ModelProperty =
            BindableProperty.Create(nameof(Model), typeof(PlotModel), typeof(PlotView), null, propertyChanged: OnModelChanged);

        public PlotModel Model
        {
            get => (PlotModel)GetValue(ModelProperty);
            set => SetValue(ModelProperty, value);
        }

        static void OnModelChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = (PlotView)bindable;
            ((IPlotModel)oldValue)?.AttachPlotView(null);
            if (newValue is PlotModel model)
            {
                ((IPlotModel)model).AttachPlotView(view);
                view.InvalidatePlot(true);
            }
        }

        public PlotModel ActualModel => Model;

        Model IView.ActualModel => Model;

        /// <summary>
        /// Always null here; OxyPlot's PlotView falls back to a default controller when none is
        /// set.
        /// </summary>
        public IController ActualController => null;

        /// <summary>
        /// A fixed 360 by 300 area, rather than the view's measured size.
        /// </summary>
        public OxyRect ClientArea => new OxyRect(0, 0, 360, 300);

        public void InvalidatePlot(bool updateData = true)
        {
            var model = Model;
            if (model == null)
                return;
            lock (model.SyncRoot)
                ((IPlotModel)model).Update(updateData);
        }

        /// <summary>Each bar of the bar series as "label value" (label from the category axis).</summary>
        public List<string> BarLabels()
        {
            var list = new List<string>();
            var model = Model;
            if (model == null)
                return list;
            lock (model.SyncRoot)
            {
                var labels = model.Axes.OfType<CategoryAxis>().FirstOrDefault()?.ActualLabels ?? new List<string>();
                foreach (var series in model.Series.OfType<BarSeries>())
                {
                    foreach (var item in series.ActualItems)
                    {
                        int index = item.CategoryIndex >= 0 ? item.CategoryIndex : series.ActualItems.IndexOf(item);
                        var label = index < labels.Count ? labels[index] : index.ToString();
                        list.Add(label + " " + item.Value.ToString(System.Globalization.CultureInfo.InvariantCulture));
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// This and the other tracker, zoom, clipboard and cursor methods do nothing here, as
        /// nothing is drawn.
        /// </summary>
        public void HideTracker()
        {
        }

        public void ShowTracker(TrackerHitResult trackerHitResult)
        {
        }

        public void SetClipboardText(string text)
        {
        }

        public void SetCursorType(CursorType cursorType)
        {
        }

        public void HideZoomRectangle()
        {
        }

        public void ShowZoomRectangle(OxyRect rectangle)
        {
        }
    }
}
