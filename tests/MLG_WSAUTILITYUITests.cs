/*
 * Tests that GetIDByString maps a strID name to its number, and that WSAUTILITYUI.mlg beside the
 * test binaries has text for each strID.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace WSAUtilityUI.Tests
{
    public class MLG_WSAUTILITYUITests
    {
        [Fact]
        public void GetIDByString_MemberName_GivesItsNumber()
        {
            Assert.Equal(34, (int)MLG_WSAUTILITYUI.GetIDByString("PP_BTN_OK"));
        }

        [Theory]
        [InlineData("pp_btn_ok")]
        [InlineData("PP_NO_SUCH_STRING")]
        public void GetIDByString_WrongCaseOrUnknownName_GivesZero(string name)
        {
            // Matching is case-sensitive: a lowercase real name gives zero, the same as an unknown
            // one.
            Assert.Equal(0, (int)MLG_WSAUTILITYUI.GetIDByString(name));
        }

        [Fact]
        public void StringTable_HoldsATextForEveryStringID()
        {
            // Lines are ID=text, split at the first '=' so texts may contain '='; duplicate IDs
            // make ToDictionary throw.
            var table = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "WSAUTILITYUI.mlg"))
                .Select(line => line.Split('=', 2))
                .ToDictionary(pair => int.Parse(pair[0]), pair => pair[1]);
            foreach (MLG_WSAUTILITYUI.strID id in Enum.GetValues(typeof(MLG_WSAUTILITYUI.strID)))
            {
                Assert.True(table.TryGetValue((int)id, out string text) && text.Length > 0, id.ToString());
            }
        }
    }
}
