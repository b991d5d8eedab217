/*
 * Keeps an absolute layout of satellite markers in step with the view model's Satellites
 * collection on a tabbed sky plot page. When the binding context becomes a SkyPlotViewModel, the
 * page subscribes to collection changes and builds markers for the satellites already present.
 * Later removals find the marker whose binding context is the removed item, and additions build
 * new markers. All layout changes are queued onto the main thread. Leaving the page disposes the
 * view model's update timer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ElleLin.ViewModels;

namespace ElleLin.Views
{
    public partial class Skyplot : TabbedPage
    {
        private SkyPlotViewModel _viewModel;

        private AbsoluteLayout SkyDrawLayout;

        public Skyplot()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // The as cast yields null for any other context type, so nothing is subscribed or
            // drawn then.
            _viewModel = BindingContext as SkyPlotViewModel;

            if (_viewModel != null)
            {
                _viewModel.Satellites.CollectionChanged += Satellites_CollectionChanged;
                AddItems(_viewModel.Satellites);
            }
        }

        protected override void OnDisappearing()
        {
            // Null-conditional, since the page may disappear before any SkyPlotViewModel was
            // bound.
            _viewModel?.DisposeUpdateTimer();

            base.OnDisappearing();
        }

        /// <summary>
        /// A Replace event carries both lists, so the old marker is removed before the new one is
        /// queued.
        /// </summary>
        private void Satellites_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Remove items
            if (e.OldItems != null)
            {
                foreach (var eOldItem in e.OldItems)
                {
                    try
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            // Markers are matched by reference to their bound satellite, because
                            // each marker's binding context is set to that item.
                            View view = SkyDrawLayout.Children.SingleOrDefault(x => x.BindingContext == eOldItem);
                            if (view != null)
                            {
                                SkyDrawLayout.Children.Remove(view);
                            }
                        });
                    }
                    catch (Exception ex)
                    {
                        LOG.e(ex.Message, ex);
                    }
                }
            }

            // Add new items
            if (e.NewItems != null)
            {
                AddItems(e.NewItems);
            }
        }

        private void AddItems(IList items)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    foreach (var item in items)
                    {
                        // Anchors are proportional: 0.5,0.5 is the centre of the 30-unit marker,
                        // so transforms act about its middle.
                        Grid grid = new Grid
                        {
                            BindingContext = item,
                            AnchorX = 0.5,
                            AnchorY = 0.5
                        };

                        // With PositionProportional, the X and Y of CalculatedPosition are
                        // fractions of the layout while width and height stay absolute, so (0.5,
                        // 0.5, w, h) centres the marker.
                        grid.SetBinding(AbsoluteLayout.LayoutBoundsProperty, new Binding("CalculatedPosition"));
                        grid.SetValue(AbsoluteLayout.LayoutFlagsProperty, AbsoluteLayoutFlags.PositionProportional);

                        Circle circleBg = new Circle
                        {
                            Size = Models.SatelliteStatus.MarkerSize,
                            HorizontalOptions = LayoutOptions.Center,
                            VerticalOptions = LayoutOptions.Center,
                            BackgroundColor = Color.Black
                        };
                        // Added first so it draws beneath the coloured circle, appearing only for
                        // satellites with IsUsed set.
                        circleBg.SetBinding(VisualElement.IsVisibleProperty, "IsUsed");
                        grid.Children.Add(circleBg);

                        Circle circle = new Circle
                        {
                            Size = 28,
                            HorizontalOptions = LayoutOptions.Center,
                            VerticalOptions = LayoutOptions.Center,
                            BackgroundColor = Models.SatelliteStatus.ColorFromType((item as Models.SatelliteStatus).Type)
                        };
                        grid.Children.Add(circle);

                        Label prn = new Label
                        {
                            HorizontalOptions = LayoutOptions.Center,
                            VerticalOptions = LayoutOptions.Center
                        };
                        // PRN is bound, so the label text follows later changes on the item.
                        prn.SetBinding(Label.TextProperty, "PRN");
                        grid.Children.Add(prn);

                        SkyDrawLayout.Children.Add(grid);
                    }
                }
                catch (Exception ex)
                {
                    LOG.e(ex.Message, ex);
                }
            });
        }
    }
}
