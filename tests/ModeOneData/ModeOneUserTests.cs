using NORREFEN.ModeOne.Data.RightsManagement;
using Xunit;

namespace NORREFEN.Tests.ModeOneData
{
    public class ModeOneUserTests
    {
        [Fact]
        public void APasswordIsStoredEncryptedAndChecksAgainstTheSamePassword()
        {
            ModeOneUser user = new ModeOneUser { Name = "operator" };
            user.Password = "Secret#2024";

            Assert.True(user.WasChanged);
            Assert.NotEqual("Secret#2024", user.Password);
            Assert.DoesNotContain("Secret#2024", user.Password);

            // A password typed again is checked by storing it the same way and comparing.
            ModeOneUser login = new ModeOneUser { Password = "Secret#2024" };
            ModeOneUser wrong = new ModeOneUser { Password = "secret#2024" };
            Assert.Equal(user.Password, login.Password);
            Assert.NotEqual(user.Password, wrong.Password);

            // An already encrypted password (for example one read back from storage) is kept as it is.
            ModeOneUser restored = new ModeOneUser { Password = user.Password };
            Assert.Equal(user.Password, restored.Password);
        }
    }
}
