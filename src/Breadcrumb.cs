/*
 * Builds a three-level tree of headed items and shows it through a Telerik breadcrumb inside a
 * templated control. The control gives itself a new view model when initialized, then finds the
 * breadcrumb named "breadcrumb" in its template and listens for current-item changes. Each change
 * stores the breadcrumb and waits for the current container's next layout pass, because its visual
 * parts exist only then. That layout handler detaches itself, finds the element named "Grid" in
 * the bar item template as applied to the container, and paints it red.
 */
using Telerik.Windows.Controls;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using Telerik.Windows;
using System.Windows.Media;


namespace Breadcrumb
{
    /// <summary>
    /// A tree node whose child collection is created once and exposed only through a getter, so
    /// children are added to it rather than the collection being replaced.
    /// </summary>
    public class MyItem
    {
        //--------------------------------------------------
        private ObservableCollection<MyItem> items;

        //--------------------------------------------------
        public MyItem()
        {
            items = new ObservableCollection<MyItem>();
        }

        //--------------------------------------------------
        private string header;
        public string Header
        {
            set
            {
                header = value;
            }
            get
            {
                return header;
            }
        }

        //--------------------------------------------------
        public ObservableCollection<MyItem> Items
        {
            get
            {
                return items;
            }
        }
    }

    public partial class App : Application
    {
        public App()
        {
        }
    }

    public class MainViewModel
    {
        private ObservableCollection<MyItem> items;

        public MainViewModel()
        {
            items = new ObservableCollection<MyItem>();

            // Three top items with two children each and two grandchildren each make 21 items in
            // all; for i=1, j=0, k=1 the leaf header is "Item 1.0.1".
            for (int i = 0; i < 3; i++)
            {
                MyItem itemlevel1 = new MyItem();
                itemlevel1.Header = "Item " + i;

                for (int j = 0; j < 2; j++)
                {
                    MyItem itemlevel2 = new MyItem();
                    itemlevel2.Header = "Item " + i + "." + j;

                    for (int k = 0; k < 2; k++)
                    {
                        MyItem itemlevel3 = new MyItem();
                        itemlevel3.Header = "Item " + i + "." + j + "." + k;
                        itemlevel2.Items.Add(itemlevel3);
                    }

                    itemlevel1.Items.Add(itemlevel2);
                }

                items.Add(itemlevel1);
            }
        }

        //--------------------------------------------------
        public ObservableCollection<MyItem> Items
        {
            get
            {
                return items;
            }
        }
    }

    public class CustomControl : Control
    {
        static CustomControl()
        {
            // Makes WPF look up the default style keyed by this type, and that style's template
            // must hold the parts found by name below.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CustomControl), new FrameworkPropertyMetadata(typeof(CustomControl)));
        }

        RadBreadcrumb breadcrumb;

        // The container whose layout update is awaited, so a later change can detach from it.
        UIElement container;

        public CustomControl()
        {
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            // Each control instance gets its own new tree as the data context for its template's
            // bindings.
            this.DataContext = new MainViewModel();
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Null when the template has no element of that name or that element is not a
            // RadBreadcrumb, and then no current-item change is ever handled.
            RadBreadcrumb breadcrumb = Template.FindName("breadcrumb", this) as RadBreadcrumb;

            if (breadcrumb != null)
            {
                breadcrumb.CurrentItemChanged += this.OnBreadcrumbCurrentItemChanged;
            }
        }

        private void OnBreadcrumbCurrentItemChanged(object sender, RadRoutedEventArgs e)
        {
            // The field is assigned only here, from the event sender, and the layout handler reads
            // it.
            this.breadcrumb = sender as RadBreadcrumb;

            // A container still waiting from an earlier change is let go, so only the newest waits.
            if (this.container != null)
            {
                this.container.LayoutUpdated -= this.OnCurrentContainerLayoutUpdated;
            }

            //Wait for the layout update to let the visual part load
            if (this.breadcrumb != null && this.breadcrumb.CurrentContainer != null)
            {
                this.container = this.breadcrumb.CurrentContainer;
                this.breadcrumb.CurrentContainer.LayoutUpdated += this.OnCurrentContainerLayoutUpdated;
            }
        }

        private void OnCurrentContainerLayoutUpdated(object sender, EventArgs e)
        {
            // Re-reads CurrentContainer instead of using sender; an earlier container was already
            // let go when the current item changed again, so the newest is the only one subscribed.
            if (this.breadcrumb != null && this.breadcrumb.CurrentContainer != null)
            {
                //Unsubscribe from the event
                this.breadcrumb.CurrentContainer.LayoutUpdated -= this.OnCurrentContainerLayoutUpdated;

                // Null when the bar item template has no element named "Grid" or that element is
                // not a Grid, and then the color is left unchanged.
                Grid grid = this.breadcrumb.BarItemControlTemplate.FindName("Grid", this.breadcrumb.CurrentContainer) as Grid;

                if (grid != null)
                {
                    grid.Background = new SolidColorBrush(Colors.Red);
                }
            }
        }
    }
}
