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
            Assert.Equal(0, (int)MLG_WSAUTILITYUI.GetIDByString(name));
        }
    }
}
