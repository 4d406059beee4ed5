// Plain stand-in for RadBreadcrumb of Telerik UI for WPF, which no registry here serves: only the
// members this project uses. It shows the path to CurrentItem as bar entries and a list to pick the
// next level from.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows
{
    public class RadRoutedEventArgs : RoutedEventArgs
    {
    }
}

namespace Telerik.Windows.Controls
{
    public class RadBreadcrumb : ContentControl
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            "ItemsSource", typeof(IEnumerable), typeof(RadBreadcrumb),
            new PropertyMetadata((d, e) => ((RadBreadcrumb)d).Rebuild()));

        private object currentItem;

        public RadBreadcrumb()
        {
            FrameworkElementFactory grid = new FrameworkElementFactory(typeof(Grid), "Grid");
            grid.AppendChild(new FrameworkElementFactory(typeof(ContentPresenter)));
            this.BarItemControlTemplate = new ControlTemplate(typeof(Button)) { VisualTree = grid };
        }

        public event EventHandler<RadRoutedEventArgs> CurrentItemChanged;

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public string HeaderMemberPath { get; set; }

        public string HierarchicalItemsSource { get; set; }

        public ControlTemplate BarItemControlTemplate { get; set; }

        public Button CurrentContainer { get; private set; }

        public object CurrentItem
        {
            get { return this.currentItem; }
            set
            {
                if (Equals(this.currentItem, value))
                {
                    return;
                }

                this.currentItem = value;
                this.Rebuild();
                this.CurrentItemChanged?.Invoke(this, new RadRoutedEventArgs());
            }
        }

        private static object Member(object item, string name)
        {
            return item.GetType().GetProperty(name).GetValue(item);
        }

        // Fills path with the items from a top item down to CurrentItem; false when it is not under items.
        private bool FindPath(IEnumerable items, List<object> path)
        {
            foreach (object item in items ?? new object[0])
            {
                path.Add(item);
                if (Equals(item, this.currentItem) || this.FindPath(Member(item, this.HierarchicalItemsSource) as IEnumerable, path))
                {
                    return true;
                }
                path.RemoveAt(path.Count - 1);
            }
            return false;
        }

        private void Rebuild()
        {
            List<object> path = new List<object>();
            StackPanel bar = new StackPanel { Orientation = Orientation.Horizontal };
            this.CurrentContainer = null;

            if (this.currentItem != null)
            {
                this.FindPath(this.ItemsSource, path);
            }

            foreach (object item in path)
            {
                Button entry = new Button { Template = this.BarItemControlTemplate, Content = Member(item, this.HeaderMemberPath), Margin = new Thickness(4) };
                entry.Click += (sender, e) => this.CurrentItem = item;
                bar.Children.Add(entry);
                this.CurrentContainer = entry;
            }

            ComboBox next = new ComboBox
            {
                ItemsSource = this.currentItem == null ? this.ItemsSource : Member(this.currentItem, this.HierarchicalItemsSource) as IEnumerable,
                DisplayMemberPath = this.HeaderMemberPath,
            };
            next.SelectionChanged += (sender, e) => this.CurrentItem = next.SelectedItem ?? this.currentItem;
            bar.Children.Add(next);
            this.Content = bar;
        }
    }
}
