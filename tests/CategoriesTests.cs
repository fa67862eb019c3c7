/*
 * Checks searches over the loaded Fasteners tree and the parent links kept when a tree is built
 * and edited in code.
 */
using Connectivity.Library.Common.ContentCenter.Objects;
using Xunit;

namespace ContentCenterObjects.Tests
{
    public class CategoriesTests
    {
        [Fact]
        public void SearchFindsCategoriesAndParametersPastLeaves()
        {
            Categories cats = Fasteners.Load(null);

            // Flange lies two levels below the root, so the search must recurse. G(99) names
            // nothing and gives null.
            Assert.Equal(Fasteners.Flange, cats.FindByInternalName(Fasteners.Flange).InternalName);
            Assert.Null(cats.FindByServerInternalName(Fasteners.G(99)));

            CategoryParameter hexDiameter = cats.FindParameterByInternalName(Fasteners.HexDiameter);
            // The parameter found this way knows the category that holds it.
            Assert.Same(cats.FindByInternalName(Fasteners.Hex), hexDiameter.ParentCategory);
            Assert.Null(cats.FindParameterByInternalName(Fasteners.G(99)));
        }

        [Fact]
        public void EditingATreeKeepsParentsAndPaths()
        {
            Category root = new Category();
            root.DisplayName = "Fasteners";
            Category nuts = new Category();
            nuts.DisplayName = "Nuts";

            root.AddSubcategory(nuts);
            Assert.Same(root, nuts.Parent);
            Assert.Equal(new string[] { "Fasteners", "Nuts" }, nuts.Path);
            Assert.Equal(new Category[] { root, nuts }, nuts.CategoryPath);

            CategoryParameter thread = new CategoryParameter();
            thread.InternalName = Fasteners.G(7);
            root.AddParameter(thread);
            // Passing true lets the lookup climb to root, where thread was added, while false
            // checks nuts alone.
            Assert.Same(thread, nuts.GetParameter(thread.InternalName, true));
            Assert.Null(nuts.GetParameter(thread.InternalName, false));

            // Removal clears Parent and leaves root with an empty collection rather than null.
            nuts.RemoveFromParent();
            Assert.Null(nuts.Parent);
            Assert.Equal(0, root.SubCategories.Count);
        }
    }
}
