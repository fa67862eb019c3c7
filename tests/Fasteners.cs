/*
 * Holds the categories document shared by the tests, the Guids it uses, and a helper that loads it
 * without validation.
 */
using System;
using System.IO;
using Connectivity.Library.Common.ContentCenter.Objects;

namespace ContentCenterObjects.Tests
{
    /// <summary>
    /// A categories document: Bolts holds the definition Diameter, a leaf (Carriage)
    /// and Hex, whose HexDiameter references Diameter and which holds the leaf Flange
    /// </summary>
    internal static class Fasteners
    {
        /// <summary>
        /// Each field is G(n), where n equals the leading group of the matching InternalName in
        /// Xml.
        /// </summary>
        public static readonly Guid Bolts = G(1), Carriage = G(2), Hex = G(3), Flange = G(4),
                                    Diameter = G(5), HexDiameter = G(6);

        /// <summary>
        /// Single quotes let the document sit unescaped in a verbatim string.
        /// DefinitionInternalName on HexDiameter is what links it to Diameter, and Icon is a file
        /// name handed to a resolver.
        /// </summary>
        public const string Xml =
@"<Categories DomainName='Fasteners' IsHidden='true'>
  <Category InternalName='00000001-0000-0000-0000-000000000000' IsDomain='true' Icon='bolts.ico' SpecialAuthoring='true' Standard='ISO'>
    <DisplayName lang='en-US'>Bolts</DisplayName>
    <DisplayName lang='de-DE'>Schrauben</DisplayName>
    <Attributes><Attribute Name='Owner' Value='Library'/></Attributes>
    <CategoryParameter InternalName='00000005-0000-0000-0000-000000000000' DataType='real' Units='mm' IsDefinitionOnly='true'>
      <DisplayName lang='en-US'>Nominal Diameter</DisplayName>
    </CategoryParameter>
    <Category InternalName='00000002-0000-0000-0000-000000000000'>
      <DisplayName lang='en-US'>Carriage Bolts</DisplayName>
    </Category>
    <Category InternalName='00000003-0000-0000-0000-000000000000'>
      <DisplayName lang='en-US'>Hex Bolts</DisplayName>
      <CategoryParameter InternalName='00000006-0000-0000-0000-000000000000' DefinitionInternalName='00000005-0000-0000-0000-000000000000' KeyWeight='1' IsCustom='true' DefaultValue='10'/>
      <Category InternalName='00000004-0000-0000-0000-000000000000'>
        <DisplayName lang='en-US'>Flange Bolts</DisplayName>
      </Category>
    </Category>
  </Category>
</Categories>";

        public static Guid G(int n)
        {
            // Sets only the first 32-bit field to n and zeroes the rest, so G(6) prints as
            // 00000006-0000-0000-0000-000000000000.
            return new Guid(n, 0, 0, new byte[8]);
        }

        public static Categories Load(IPathResolver iconPathResolver)
        {
            string domainName;
            bool isHidden;
            // The domain name and hidden flag that Load reports are discarded.
            return new CategoriesLoader(new StringReader(Xml), false, iconPathResolver).Load(out domainName, out isHidden);
        }
    }
}
