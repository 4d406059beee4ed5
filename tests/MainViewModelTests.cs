/*
 * Checks that a new MainViewModel builds a sample tree of three top items, each with two children
 * that each hold two items of their own.
 */
using Xunit;

namespace Breadcrumb.Tests
{
    public class MainViewModelTests
    {
        [Fact]
        public void SampleTreeHoldsThreeLevelsOfHeadedItems()
        {
            MainViewModel model = new MainViewModel();

            Assert.Equal(3, model.Items.Count);
            Assert.All(model.Items, top => Assert.All(top.Items, child => Assert.Equal(2, child.Items.Count)));
            Assert.All(model.Items, top => Assert.Equal(2, top.Items.Count));
            Assert.Equal("Item 1", model.Items[1].Header);
            Assert.Equal("Item 1.0", model.Items[1].Items[0].Header);
            // A header spells out the indexes that reach its item: Items[1], then Items[0], then
            // Items[1] gives "Item 1.0.1".
            Assert.Equal("Item 1.0.1", model.Items[1].Items[0].Items[1].Header);
            // The tree ends at this third-level item, whose Items collection is empty.
            Assert.Empty(model.Items[1].Items[0].Items[1].Items);
        }
    }
}
