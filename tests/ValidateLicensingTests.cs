/*
 * Runs the licensing plugin through the plugin host over three stored licence rows. The tests
 * check which rows remain afterwards, and which rows got a modifiedon later than Host.Stored.
 */
using System.Linq;
using Xunit;
using Host = PluginHost.Program;

namespace LANTEBEX.Tests
{
    public class ValidateLicensingTests
    {
        static readonly string[] Stored = { "SuperGrid", "EditableGridPro", "Other" };

        [Fact]
        public void UpdateOfAGridLicenceKeepsItAndDeletesTheOtherGridProduct()
        {
            var rows = Host.Run("Update", "SuperGrid", Stored);

            // Of the two grid products, only the updated SuperGrid row should remain; Other is not
            // a grid product and stays.
            Assert.Equal(new[] { "Other", "SuperGrid" }, rows.Select(r => (string)r["lantebex_name"]).OrderBy(n => n));
            Assert.True((System.DateTime)rows.Single(r => (string)r["lantebex_name"] == "SuperGrid")["modifiedon"] > Host.Stored);
            Assert.Equal(Host.Stored, rows.Single(r => (string)r["lantebex_name"] == "Other")["modifiedon"]);
        }

        [Theory]
        [InlineData("Update", 2, "lantebex_licensing")]
        [InlineData("Update", 1, "account")]
        [InlineData("Delete", 1, "lantebex_licensing")]
        public void NestedRunsOtherEntitiesAndOtherMessagesDoNothing(string message, int depth, string entity)
        {
            // Depth 2 is a nested run, account is another entity and Delete is another message, so
            // all three rows must stay unchanged.
            var rows = Host.Run(message, "SuperGrid", Stored, depth, entity);

            Assert.Equal(3, rows.Count);
            Assert.All(rows, r => Assert.Equal(Host.Stored, r["modifiedon"]));
        }
    }
}
