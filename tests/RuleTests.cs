/*
 * These tests cover reader helpers that need no archive: the escaping of ampersands and control
 * characters, address formatting for display and for MAPI, and how ParseOLMFile picks the item
 * kind and handles a contact that fails to parse.
 */
namespace lanroLor.Tests
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;
    using Xunit;

    public class RuleTests
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets its own reader and temp
        /// folder.
        /// </summary>
        readonly OLMFileReader reader = new OLMFileReader { tempPath = Olm.NewFolder() };

        [Fact]
        public void EscapingRoundTripsItsTokensTurnsControlCharactersIntoSpacesAndIsIdempotent()
        {
            string escaped = reader.RemoveUnSignedChar("a&nbsp;b & c\u0001d");

            Assert.Equal("a--ANDSPACE--;b --AND-- c d", escaped);
            // Escaping already-escaped text must leave it unchanged, because the tokens contain no
            // "&".
            Assert.Equal(escaped, reader.RemoveUnSignedChar(escaped));
            // Reversing restores both ampersand forms, but the control character stays a space, so
            // the round trip is lossy.
            Assert.Equal("a&nbsp;b & c d", reader.ReverseUnSignedChar(escaped));
        }

        [Fact]
        public void AddressStringsUseNameAndBracketedAddressAndMapiListSkipsRefusedAddresses()
        {
            List<OLMEmailAddress> addresses = new List<OLMEmailAddress>
            {
                new OLMEmailAddress { Name = "Ann", Address = "a@x.org" },
                new OLMEmailAddress { Address = "b@y.org" },
                new OLMEmailAddress { Name = "Nobody", Address = "not an address" }
            };

            // A missing name falls back to the address. The text is not validated here, so the
            // invalid entry still appears.
            Assert.Equal("Ann [a@x.org],b@y.org [b@y.org],Nobody [not an address]", reader.EmailAddressToString(addresses));
            // The MAPI list drops the entry whose text is not a valid address and keeps the order
            // of the others.
            Assert.Equal(new[] { "a@x.org", "b@y.org" }, reader.MapiEmailAddressToString(addresses).Select(a => a.Address));
        }

        [Fact]
        public void ParseOLMFileTakesTheKindOfTheLastChildAndAddsAContactThatFailedEmpty()
        {
            // The message type comes from the last child, "note". Ann's contact has an unparsable
            // anniversary, so it is expected as an empty entry with a null display name, still in
            // its place before Bob.
            OLMMessageInfo info = reader.ParseOLMFile(XElement.Parse("<items>"
                + "<contact><OPFContactCopyDisplayName>Ann</OPFContactCopyDisplayName><OPFContactCopyAnniversary>not a date</OPFContactCopyAnniversary></contact>"
                + "<contact><OPFContactCopyDisplayName>Bob</OPFContactCopyDisplayName></contact>"
                + "<note><OPFNoteCopyTitle>N</OPFNoteCopyTitle></note></items>"));

            Assert.Equal("note", info.messagetype);
            Assert.Equal(new[] { null, "Bob" }, info.ContactInfo.Select(c => c.OPFContactCopyDisplayName));
            Assert.Single(info.noteList);
        }
    }
}
