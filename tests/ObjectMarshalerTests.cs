/*
 * Sends library objects through ObjectMarshaler to the Content Center proxy types and back,
 * expecting values and links to survive. One test covers a whole category tree, the other covers
 * domains and a per-language file list.
 */
using System;
using System.Collections.Specialized;
using Connectivity.Library.Common.ContentCenter.Objects;
using Xunit;

namespace ContentCenterObjects.Tests
{
    public class ObjectMarshalerTests
    {
        [Fact]
        public void CategoriesRoundTripThroughProxyObjects()
        {
            Categories cats = Fasteners.Load(null);
            // The document gives Bolts no Id, so one is set here to see that it survives the round
            // trip.
            cats[0].Id = 7;
            cats[0].DisplayName = "Bolts";

            Categories back = ObjectMarshaler.FromProxyObject(ObjectMarshaler.ToProxyObject(cats), null);

            Category bolts = back[0];
            Assert.Equal(7, bolts.Id);
            Assert.Equal(Fasteners.Bolts, bolts.InternalName);
            Assert.Equal("Bolts", bolts.DisplayName);
            Assert.True(bolts.IsDomainCategory);
            Assert.Equal("Schrauben", bolts.GetDisplayName("de-DE"));
            Assert.Equal("ISO", bolts.Attributes["Standard"]);

            CategoryParameter diameter = bolts.Parameters[Fasteners.Diameter];
            Assert.Equal("real", diameter.Type);
            Assert.Equal("mm", diameter.Units);
            Assert.Equal("Nominal Diameter", diameter.GetDisplayName("en-US"));

            Category hex = bolts.SubCategories[Fasteners.Hex];
            Assert.Same(bolts, hex.Parent);
            // The rebuilt HexDiameter must point at the rebuilt Diameter instance, so links are
            // resolved inside the new tree.
            Assert.Same(diameter, hex.Parameters[Fasteners.HexDiameter].BaseCategoryParameter);
            Assert.Equal(Fasteners.Flange, hex.SubCategories[0].InternalName);
            // Leaves still come back with null SubCategories, as the loader makes them.
            Assert.Null(bolts.SubCategories[Fasteners.Carriage].SubCategories);
        }

        [Fact]
        public void DomainsAndValueListsConvertBothWays()
        {
            Domain domain = new Domain();
            domain.Id = 3;
            domain.Name = "Fasteners";
            domain.IsVisible = true;
            domain.Version = Guid.NewGuid();

            // Domains convert as arrays, keeping Id, Name, IsVisible and Version.
            Domain back = ObjectMarshaler.FromProxyObject(ObjectMarshaler.ToProxyObject(new Domain[] { domain }))[0];
            Assert.Equal(3, back.Id);
            Assert.Equal("Fasteners", back.Name);
            Assert.True(back.IsVisible);
            Assert.Equal(domain.Version, back.Version);

            StringDictionary files = new StringDictionary();
            files.Add("en-US", "bolts.ipt");
            // StringDictionary keys are case-insensitive, so the en-US lookup finds the entry
            // whatever case the conversion returns.
            Assert.Equal("bolts.ipt", ObjectMarshaler.FromProxyObject2(ObjectMarshaler.ToProxyObject(files))["en-US"]);
        }
    }
}
