/*
 * Checks the rules UserData enforces in its constructor and setters: which names, passwords and
 * ids it refuses, the quotes it strips, and that permissions are granted in full only to user id
 * 0.
 */
using Lanrarex.Ixvario.PDBServer.BusinessEntities;
using Xunit;

namespace Business.Tests
{
    // Users are checked when they are loaded and when the GUI changes them.
    public class UserDataTests
    {
        /// <summary>
        /// Each of these is refused: a name of a single space, a password of a single space, and a
        /// 31-character password.
        /// </summary>
        [Theory]
        [InlineData(" ", "secret")]
        [InlineData("anna", " ")]
        [InlineData("anna", "0123456789012345678901234567890")]
        public void BlankNameOrBadPassword_IsRefused(string name, string password)
        {
            Assert.Throws<DataValidatingException>(() => new UserData(1, 2, name, password, "farmer", "EN"));
        }

        [Fact]
        public void Ids_AcceptMinusOne_RefuseBelow_AndQuotesAreRemoved()
        {
            // Both ids are accepted at -1, and the apostrophes in the name and the profession are
            // removed.
            UserData user = new UserData(-1, -1, "o'neil", "secret", "farm'er", "EN");
            Assert.Equal("oneil", user.UserName);
            Assert.Equal("farmer", user.Profession);
            Assert.Throws<DataValidatingException>(() => user.Tid = -2);
            Assert.Throws<DataValidatingException>(() => user.UserId = -2);
            Assert.Throws<DataValidatingException>(() => user.IsActive = 2);
        }

        [Fact]
        public void Permissions_AreAllGrantedForUserZeroOnly()
        {
            // User id 0 gets the value 2 for a permission it never set, while user 5 gets 0 for
            // it; a setting user 5 did set reads back as 7.
            UserData admin = new UserData(1, 0, "admin", "secret", "", "EN");
            UserData user = new UserData(2, 5, "anna", "secret", "", "EN");
            user.setSetting(USER_SETTING.GUISETTINGS_COMP_FROM, "7");

            Assert.Equal(2, admin.getIntSetting(USER_SETTING.P_NEWBATCHDIALOG));
            Assert.Equal(0, user.getIntSetting(USER_SETTING.P_NEWBATCHDIALOG));
            Assert.Equal(7, user.getIntSetting(USER_SETTING.GUISETTINGS_COMP_FROM));
        }
    }
}
