/*
 * Exercises CategoriesLoader on the Fasteners document in three ways: a full load checked field by
 * field, inputs that must yield null, and an icon read from disk through an IPathResolver.
 * Documents come from a StringReader, so only the icon test touches the file system.
 */
using System;
using System.Drawing;
using System.IO;
using Connectivity.Library.Common.ContentCenter.Objects;
using Xunit;

namespace ContentCenterObjects.Tests
{
    public class CategoriesLoaderTests
    {
        /// <summary>
        /// Joins icon file names to Folder, which must be set before any lookup.
        /// </summary>
        private class DirectoryResolver : IPathResolver
        {
            public string Folder;

            public string ResolvePath(string filename)
            {
                return Path.Combine(Folder, filename);
            }
        }

        [Fact]
        public void LoadReadsCategoriesParametersAndDefinitionReferences()
        {
            string domainName;
            bool isHidden;
            Categories cats = new CategoriesLoader(new StringReader(Fasteners.Xml), false).Load(out domainName, out isHidden);

            Assert.Equal("Fasteners", domainName);
            Assert.True(isHidden);
            Assert.Equal("Fasteners", cats.DomainName);

            Category bolts = cats[0];
            Assert.Equal(Fasteners.Bolts, bolts.InternalName);
            Assert.True(bolts.IsDomainCategory);
            Assert.Equal("Schrauben", bolts.GetDisplayName("de-DE"));
            // SpecialAuthoring and Standard are XML attributes on the element, while Owner comes
            // from its nested Attributes list, and all three end up in one dictionary.
            Assert.Equal("true", bolts.Attributes[Category.SpecialAuthoringAttributeName]);
            Assert.Equal("ISO", bolts.Attributes["Standard"]);
            Assert.Equal("Library", bolts.Attributes["Owner"]);
            // With no path resolver given, the icon named by the document is not loaded.
            Assert.Null(bolts.Icon);

            CategoryParameter diameter = bolts.Parameters[Fasteners.Diameter];
            Assert.Equal("real", diameter.Type);
            Assert.Equal("mm", diameter.Units);
            Assert.True(diameter.IsDefinitionOnly);

            Assert.Equal(2, bolts.SubCategories.Count);
            // A category without child Category elements gets null SubCategories, not an empty
            // collection.
            Assert.Null(bolts.SubCategories[Fasteners.Carriage].SubCategories);
            Category hex = bolts.SubCategories[Fasteners.Hex];
            Assert.Same(bolts, hex.Parent);
            Assert.Equal(Fasteners.Flange, hex.SubCategories[0].InternalName);

            CategoryParameter hexDiameter = hex.Parameters[Fasteners.HexDiameter];
            // HexDiameter names Diameter through DefinitionInternalName and has no DataType or
            // Units of its own. It still reports them, and its display name, through that same
            // Diameter instance, while IsDefinitionOnly stays false.
            Assert.Same(diameter, hexDiameter.BaseCategoryParameter);
            Assert.Equal("real", hexDiameter.Type);
            Assert.Equal("mm", hexDiameter.Units);
            Assert.Equal("Nominal Diameter", hexDiameter.GetDisplayName("en-US"));
            Assert.False(hexDiameter.IsDefinitionOnly);
            Assert.True(hexDiameter.IsCustom);
            Assert.Equal("1", hexDiameter.Attributes[CategoryParameter.KeyWeightAttributeName]);
            Assert.Equal("10", hexDiameter.Attributes[CategoryParameter.DefaultValueAttributeName]);
        }

        [Fact]
        public void LoadReturnsNullOnMalformedXmlInternalNameOrInvalidDocument()
        {
            string domainName;
            bool isHidden;
            // Truncated XML and an InternalName that is not a Guid both make Load return null
            // rather than throw.
            Assert.Null(new CategoriesLoader(new StringReader("<Categories><Category>"), false).Load(out domainName, out isHidden));
            Assert.Null(new CategoriesLoader(new StringReader("<Categories><Category InternalName='bolts'/></Categories>"), false).Load(out domainName, out isHidden));

            // Adds a Revision element typed xsd:int, which only the validating load (second
            // argument true) rejects, while the unmodified document passes validation.
            string invalid = Fasteners.Xml.Replace("<Categories ", "<Categories xmlns:xsi='http://www.w3.org/2001/XMLSchema-instance' xmlns:xsd='http://www.w3.org/2001/XMLSchema' ")
                                          .Replace("</Categories>", "<Revision xsi:type='xsd:int'/></Categories>");
            Assert.NotNull(new CategoriesLoader(new StringReader(Fasteners.Xml), true).Load(out domainName, out isHidden));
            Assert.NotNull(new CategoriesLoader(new StringReader(invalid), false).Load(out domainName, out isHidden));
            Assert.Null(new CategoriesLoader(new StringReader(invalid), true).Load(out domainName, out isHidden));
        }

        [Fact]
        public void IconNamedByTheDocumentIsLoadedAndConverts()
        {
            DirectoryResolver resolver = new DirectoryResolver();
            // A fresh Guid-named folder keeps separate runs from sharing bolts.ico.
            resolver.Folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(resolver.Folder);
            using (FileStream file = File.Create(resolver.ResolvePath("bolts.ico")))
                SystemIcons.Application.Save(file);

            Category bolts = Fasteners.Load(resolver)[0];
            Assert.Equal(SystemIcons.Application.Size, bolts.Icon.Size);

            // Setting Icon fills IconData. Copying its IconDataString to another Category rebuilds
            // equal bytes and an icon of the same size.
            Category copy = new Category();
            copy.Icon = bolts.Icon;
            Category fromString = new Category();
            fromString.IconDataString = copy.IconDataString;
            Assert.Equal(copy.IconData, fromString.IconData);
            Assert.Equal(bolts.Icon.Size, fromString.Icon.Size);
        }
    }
}
